/*
 * Drives the BlastForceForm game through its non-public fields and methods by reflection, with a
 * fresh form for each test that Dispose releases. A test most often puts the game at a script row
 * with StartAt and makes its changes inside Paused, so they land between two frames. It then waits
 * with Until, which counts game frames through Run and not loop passes. Run stops when its
 * condition holds, after its frame limit or after two minutes of wall time. Until turns a miss
 * into a failed assertion naming the script row, text and ship state, and only the title test
 * shows the form in a window on its own thread.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
public class GameTests:IDisposable{
	/// <summary>
	/// Only non-public instance members are found, so each name passed below must be such a field
	/// or method of the form, or the lookup returns null and the call throws.
	/// </summary>
	const BindingFlags ALL=BindingFlags.NonPublic|BindingFlags.Instance;
	BlastForceForm form=new BlastForceForm();
	int frames,last;
	/// <summary>
	/// A wait of 1 lets frames follow each other quickly; Paused raises it and sets it back to 1.
	/// </summary>
	public GameTests(){Set("cfg_wait",1);}
	public void Dispose(){form.Dispose();}
	int Get(string name){return (int)typeof(BlastForceForm).GetField(name,ALL).GetValue(form);}
	/// <summary>
	/// The array returned is the form's own, so a write such as Arr("my_x")[0]=0 changes the
	/// running game at once.
	/// </summary>
	int[] Arr(string name){return (int[])typeof(BlastForceForm).GetField(name,ALL).GetValue(form);}
	void Set(string name,int value){typeof(BlastForceForm).GetField(name,ALL).SetValue(form,value);}
	void Call(string name,params object[] args){typeof(BlastForceForm).GetMethod(name,ALL).Invoke(form,args);}
	// the frame waits while cfg_wait is long: what is done then falls between two frames
	void Paused(Action action){
		Set("cfg_wait",1000000);
		// The 100 ms sleep gives the frame in progress time to reach its wait before action runs.
		Thread.Sleep(100);
		action();
		Set("cfg_wait",1);
	}
	// runs frames until done, at most max of them; with play, the ship is kept alive and the key is held 32 frames and released 32
	bool Run(Func<bool> done,int max,bool play=false){
		last=Get("game_frame");
		frames=0;
		for(var clock=Stopwatch.StartNew();frames<max&&clock.ElapsedMilliseconds<120000;Thread.Sleep(1)){
			if(done())return true;
			if(play){
				Set("shield_cnt",5);
				// frames>>5 ends in 0 for frames 0 to 31 and in 1 for 32 to 63, so the key is
				// released first and then held.
				Set("key_flag",(frames>>5)&1);
			}
			int now=Get("game_frame");
			// game_frame is read as a counter that wraps at 256, so the shorter way round is
			// taken: from 250 to 3 the forward distance (3-250)&255 is 9 and the backward one is
			// 247, so 9 frames are counted.
			frames+=Math.Min((now-last)&255,(last-now)&255);
			last=now;
		}
		// A last check lets a condition met on the final pass still succeed.
		return done();
	}
	void Until(Func<bool> done,int max,bool play=false){
		Assert.True(Run(done,max,play),"not after "+frames+" frames, at row "+Get("script_ptr")+", text "+Get("text_no")+", ship "+Get("my_move_seq"));
	}
	void StartAt(int row,int wait){
		Paused(()=>{
			Call("EneInit");
			Call("MyInit");
			Set("script_ptr",row);
			Set("script_wait",wait);
			Set("script_loop",0);
			Set("game_seq",1);
			Set("score",0);
		});
	}
	/// <summary>
	/// Returns -1 when no slot holds that pattern, which the tests use to see that an enemy is
	/// gone.
	/// </summary>
	int Slot(int pat){return Array.IndexOf(Arr("ene_pat"),pat);}
	void PlaysThrough(int from,int to,int max){
		StartAt(from,0);
		Until(()=>Get("script_ptr")>=to,max,true);
	}
	[Fact]
	public void Stage1PlaysThrough(){PlaysThrough(8,200,10000);}
	[Fact]
	public void RisingEnemyIsHurtOnlyOnceIn(){
		StartAt(8,100000);
		Paused(()=>{
			Call("MySet",1);
			Arr("my_x")[0]=0;
			Call("EneSet19",5);
			Arr("ene_x")[5]=0;
		});
		Until(()=>Arr("ene_pat")[5]==25&&Arr("ene_type")[5]==0&&Arr("ene_y")[5]<=200,100);
		Until(()=>Arr("ene_pat")[5]==15,100);
		Assert.Equal(100,Get("score"));
	}
	[Fact]
	public void Stage2PlaysThrough(){PlaysThrough(200,378,10000);}
	[Fact]
	public void BonusStageAddsItsBonus(){
		PlaysThrough(378,387,1000);
		Assert.InRange(Get("score"),5000,10000);
	}
	[Fact]
	public void Stage3PlaysThrough(){PlaysThrough(387,569,12000);}
	[Fact]
	public void ChainBossPartsEndWithItsHead(){
		StartAt(550,0);
		Until(()=>Get("script_ptr")==567,1000);
		Assert.Equal(0,Arr("ene_hp")[2]);
		Paused(()=>{
			Arr("ene_hp")[0]=1;
			Arr("ene_hit")[0]=1;
		});
		Until(()=>Slot(35)==-1,100);
	}
	[Fact]
	public void Stage4PlaysThrough(){PlaysThrough(569,635,10000);}
	[Fact]
	public void GunBulletsLeaveInTheirOwnDirections(){
		StartAt(628,0);
		Until(()=>Array.TrueForAll(new[]{3,4,5,6,7,8},no=>Arr("ene_gif")[no]==26&&Arr("ene_y")[no]>155),1000);
		int[]x=null,y=null;
		Paused(()=>{
			x=(int[])Arr("ene_x").Clone();
			y=(int[])Arr("ene_y").Clone();
		});
		for(int no=3;no<=8;no++){
			// Slots 3 to 5 are measured from x 115 and slots 6 to 8 from x 190, all at y 155. The
			// check asks that (work1,work2) point the same way as (dx,dy): dx=10 and dy=20 pass
			// with work1=2 and work2=4, since 10*2>0 and 10*4==20*2.
			int dx=x[no]-(no<6?115:190),dy=y[no]-155;
			Assert.True(dx*Arr("ene_work1")[no]>0&&dx*Arr("ene_work2")[no]==dy*Arr("ene_work1")[no],"slot "+no);
		}
	}
	[Fact]
	public void Stage5PlaysThrough(){PlaysThrough(635,890,15000);}
	[Fact]
	public void FinalLaserFiresAcrossAndEndsWithCore(){
		StartAt(884,0);
		Until(()=>Arr("ene_move_work")[0]==5&&Arr("ene_gif")[15]==31,2000);
		Assert.Equal(0,Arr("ene_x")[15]);
		Paused(()=>{
			Arr("ene_hp")[0]=1;
			Arr("ene_hit")[0]=1;
		});
		Until(()=>Arr("ene_pat")[15]==-1,100);
	}
	[Fact]
	public void EndingShowsItsTextsAndReturnsToTitle(){
		StartAt(889,0);
		Set("score",250000);
		Until(()=>Get("text_no")==3,500);
		Until(()=>Get("text_no")==4,1000);
		Until(()=>Slot(80)!=-1,1000);
		Assert.Equal(250000,Get("score"));
	}
	[Fact]
	public void TitleThenKeyLeadsIntoStage1(){
		// shown in its window, with cross-thread calls refused as under a debugger
		Control.CheckForIllegalCrossThreadCalls=true;
		// Application.Run owns the form on this thread, so closing goes through Invoke, and Join
		// waits for that loop to end before the flag is reset.
		var window=new Thread(()=>Application.Run(form));
		window.Start();
		Until(()=>form.IsHandleCreated,500);
		Until(()=>Get("text_no")==0&&Slot(80)!=-1&&Arr("ene_y")[Slot(80)]>=48,500);
		Assert.Equal(Get("high_score"),Get("score"));
		Set("key_flag",1);
		Until(()=>Get("text_no")==17,500);
		Assert.Equal(0,Get("score"));
		Set("key_flag",0);
		// Ten frames with the key released come between the two presses.
		Run(()=>false,10);
		Set("key_flag",1);
		Until(()=>Get("text_no")==1&&Get("my_move_seq")==0,100);
		Until(()=>Get("my_move_seq")==1,100);
		form.Invoke(new MethodInvoker(form.Close));
		window.Join();
		Control.CheckForIllegalCrossThreadCalls=false;
	}
	[Fact]
	public void KeyMovesShipRightAndReleaseLeft(){
		StartAt(8,100000);
		Paused(()=>Call("MySet",1));
		Set("key_flag",1);
		Until(()=>Arr("my_x")[0]==288,200);
		Set("key_flag",0);
		Until(()=>Arr("my_x")[0]==0,200);
	}
	[Fact]
	public void ShotDestroysFirstWaveEnemyAndScores(){
		StartAt(17,0);
		Paused(()=>Call("MySet",1));
		Until(()=>Get("score")>0,2000);
		Assert.True(Get("score")>=100&&Get("score")<=900,"score "+Get("score"));
	}
	[Fact]
	public void ChargedLaserHomesOnTarget(){
		StartAt(8,100000);
		Paused(()=>{
			Call("MySet",1);
			Call("EneSet14",5);
			Arr("ene_x")[5]=0;
			Arr("ene_y")[5]=40;
			Arr("ene_work1")[5]=-1;
			Arr("ene_hp")[5]=1;
		});
		Set("key_flag",1);
		Until(()=>Get("my_laser_seq")==1,100);
		Set("key_flag",0);
		Until(()=>Arr("ene_pat")[5]==15,100);
		Assert.Equal(10,Get("score"));
	}
	[Fact]
	public void LastShieldLostGivesContinueThenGameOverOrShipBack(){
		StartAt(8,100000);
		Paused(()=>Call("MySet",1));
		Set("score",201234);
		int shield=Get("shield_cnt");
		HitShip();
		Until(()=>Get("shield_cnt")==shield-1,20);
		Set("shield_cnt",0);
		Run(()=>false,20);
		// With no shields left, this hit must reach my_move_seq 3, then texts 35 and 32, where a
		// key gives the ship back with 5 shields. A later hit without the key leads to text 5 and
		// then to text 0 with the score kept.
		HitShip();
		Until(()=>Get("my_move_seq")==3,20);
		Until(()=>Get("text_no")==35,200);
		Until(()=>Get("text_no")==32,200);
		Set("key_flag",1);
		Until(()=>Get("my_move_seq")==1,200);
		Assert.Equal(5,Get("shield_cnt"));
		Set("key_flag",0);
		Set("shield_cnt",0);
		Run(()=>false,20);
		HitShip();
		Until(()=>Get("text_no")==5,400);
		Until(()=>Get("text_no")==0,6000);
		Assert.Equal(201234,Get("score"));
	}
	/// <summary>
	/// EneSet40 fills slot 9, which is then placed at x 12 with a y 12 more than the ship's, while
	/// the ship stands at x 0.
	/// </summary>
	void HitShip(){
		Paused(()=>{
			Arr("my_x")[0]=0;
			Call("EneSet40",9);
			Arr("ene_x")[9]=12;
			Arr("ene_y")[9]=Arr("my_y")[0]+12;
			Arr("ene_gif")[9]=0;
		});
	}
}
