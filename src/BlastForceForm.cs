/*
 * A one-window vertical shooter. The constructor loads embedded images and sounds, then starts a
 * background thread running Game. Game updates every object at a fixed rate, draws into an
 * off-screen bitmap under a lock and asks the UI thread to repaint, where OnPaint copies that
 * bitmap. Input is a single flag, set while any key or mouse button is held. Waves, backgrounds,
 * text and sounds come from script_tbl, whose rows EneSet runs one by one; each spawned enemy
 * takes a slot whose pattern number picks its EneSetXX and EneMoveXX routines.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Configuration;
public partial class BlastForceForm:Form{
/// <summary>
/// With SND_MEMORY the first argument is the address of a complete WAV image in memory, not a file
/// name.
/// </summary>
[DllImport("winmm.dll",SetLastError=true)]private static extern bool PlaySound(IntPtr pszSound,int hModule,int dwFlags);
/// <summary>
/// Bit flags for PlaySound; PlayWav combines SND_MEMORY, SND_ASYNC and SND_NOSTOP.
/// </summary>
const int SND_SYNC=0;
const int SND_ASYNC=1;
const int SND_MEMORY=4;
const int SND_LOOP=8;
const int SND_NOSTOP=16;
const int SND_NOWAIT=8192;
/// <summary>
/// Logical screen size in pixels; Main sizes the client area to match, so drawing coordinates map
/// one to one onto the window.
/// </summary>
const int WIDTH=320;
const int HEIGHT=352;
/// <summary>
/// Color used to clear the frame before each redraw; every assignment in this code sets it to
/// black.
/// </summary>
Color scr_col=Color.Black;
/// <summary>
/// Off-screen frame that Game draws into and OnPaint copies; the bitmap object is also the lock
/// shared by those two threads.
/// </summary>
Bitmap scr_buf;
Graphics scr;
Font font;
/// <summary>
/// Sprite tables indexed by the values in my_gif, ene_gif and bg_gif; -1 in those arrays means the
/// object is not drawn.
/// </summary>
Image[]gif_my=new Image[GIF_MY_MAX];
Image[]gif_ene=new Image[GIF_ENE_MAX];
Image[]gif_bg=new Image[GIF_BG_MAX];
/// <summary>
/// Raw bytes of each embedded sound, plus the pinned address of each buffer, which PlaySound reads
/// while it plays asynchronously.
/// </summary>
byte[][]wav_buf=new byte[WAV_MAX][];
IntPtr[]wav_ptr=new IntPtr[WAV_MAX];
/// <summary>
/// Frame period in milliseconds, read once from the "Wait" application setting.
/// </summary>
int cfg_wait;
/// <summary>
/// Priority recorded for the last sound that started; PlayWav compares each new sound number
/// against it.
/// </summary>
int wav_no;
Random random;
/// <summary>
/// 1 while a key or mouse button is down, 0 otherwise. The UI-thread handlers write it and the game
/// thread reads it; EneSet50, EneSet51 and EneSet60 clear it, so a press must register after they
/// run.
/// </summary>
int key_flag;
/// <summary>
/// Top-level state: 0 resets everything, 1 runs the game, 2 counts down the game-over pause and
/// then returns to 0.
/// </summary>
int game_seq;
/// <summary>
/// In state 1 a frame counter wrapping 0-255, whose bits time blinking and periodic actions; in
/// state 2 the pause frames left.
/// </summary>
int game_frame;
/// <summary>
/// These counts must match the embedded resources, which the constructor loads by names built from
/// an index (Gif/my0.gif, Gif/ene0.gif and so on).
/// </summary>
const int GIF_MY_MAX=12;
const int GIF_ENE_MAX=62;
const int GIF_BG_MAX=11;
/// <summary>
/// Sound numbers serve both as wav_buf indexes and as priorities in PlayWav.
/// </summary>
const int WAV_NONE=-1;
const int WAV_COUNT=0;
const int WAV_MYBOMB=1;
const int WAV_SIGHT=2;
const int WAV_WARNING=3;
const int WAV_BOSSBOMB=4;
const int WAV_GO=5;
const int WAV_BLAST=6;
const int WAV_MYDAMAGE=7;
const int WAV_FIRE=8;
const int WAV_MOVE=9;
const int WAV_CHARGE=10;
const int WAV_ENEBOMB=11;
const int WAV_LASER=12;
const int WAV_SHOT=13;
const int WAV_START=14;
const int WAV_ENDING=15;
const int WAV_MAX=16;
/// <summary>
/// Player slots: 0 is the ship, 1-3 are shots, and 4-7 are the laser head followed by its
/// three-step trail.
/// </summary>
const int MY_MAX=8;
/// <summary>
/// Ship state: -1 absent, 0 flying in, 1 under control, 2 flying out, 3 exploding, 4 continue
/// countdown.
/// </summary>
int my_move_seq;
/// <summary>
/// Signed hold counter from -24 to 24. It counts up while input is held and down while it is
/// released, restarting from 0 on each change; it picks the banking sprite and triggers the laser.
/// </summary>
int my_move_tmr;
/// <summary>
/// Meaning depends on my_move_seq: vertical speed in states 0 and 2, invulnerable frames left in
/// state 1, explosion loops left in state 3.
/// </summary>
int my_move_work;
/// <summary>
/// Frames since the last shot; a new shot needs at least 6.
/// </summary>
int my_shot_cnt;
/// <summary>
/// Laser state: 0 idle, 1 charging, 2 in flight, 3 trail fading.
/// </summary>
int my_laser_seq;
/// <summary>
/// Laser heading: -1 no target (straight up), 0 moving up toward my_laser_y, 1 moving sideways
/// toward my_laser_x. my_laser_x and my_laser_y hold the current turning point.
/// </summary>
int my_laser_flag;
int my_laser_x;
int my_laser_y;
int[]my_x=new int[MY_MAX];
int[]my_y=new int[MY_MAX];
int[]my_gif=new int[MY_MAX];
int[]my_hit=new int[MY_MAX];
/// <summary>
/// Enemy slots; an ene_pat of -1 marks a slot as free.
/// </summary>
const int ENE_MAX=16;
/// <summary>
/// Number of occupied enemy slots. EneSet raises it and EneMove lowers it when a slot is freed; a
/// script row with a negative wait blocks until it reaches 0.
/// </summary>
int ene_move_cnt;
/// <summary>
/// Slot where EneSet starts searching for a free slot. It is reset to 0 once the field is empty, so
/// the next wave fills slots from 0 upward. Routines that read slot 0, slot 1 or slot no-1 depend
/// on this.
/// </summary>
int ene_move_pat;
/// <summary>
/// Shot threshold set by script command 7: a mover fires when GetRandom returns a value no greater
/// than it. With 1 and GetRandom(0,63,1), the chance is 2 in 64 per frame.
/// </summary>
int ene_bomb_pat;
int[]ene_x=new int[ENE_MAX];
int[]ene_y=new int[ENE_MAX];
int[]ene_gif=new int[ENE_MAX];
/// <summary>
/// Hits left. A hit subtracts only when the slot has TYPE_HIT and the value is above 0, so a slot
/// at 0 collides but is never destroyed by damage.
/// </summary>
int[]ene_hp=new int[ENE_MAX];
int[]ene_type=new int[ENE_MAX];
/// <summary>
/// Per-slot scratch values whose meaning each pattern's routines fix: speeds, timers or offsets.
/// </summary>
int[]ene_work1=new int[ENE_MAX];
int[]ene_work2=new int[ENE_MAX];
/// <summary>
/// Pattern number, equal to the script command that spawned the slot. EneMove dispatches on it, and
/// parts test their parent's value to see whether it is still alive.
/// </summary>
int[]ene_pat=new int[ENE_MAX];
/// <summary>
/// Player slot that overlapped this enemy in the last HitCheck, or -1.
/// </summary>
int[]ene_hit=new int[ENE_MAX];
/// <summary>
/// Three values shared by all slots. Script commands 4-6 set them, and several patterns use them as
/// alternation counters, targets or boss phase.
/// </summary>
int[]ene_move_work={0,0,0};
int ene_shot_x;
int ene_shot_y;
/// <summary>
/// Slot asking to fire this frame, or -1. A later request overwrites an earlier one, and an idle
/// pattern-64 slot consumes it.
/// </summary>
int ene_shot_no;
const int BG_MAX=16;
int bg_move_pat;
/// <summary>
/// Set by script command 8. BgMove0 and BgMove2 use it as scroll speed, BgMove4 as a target y, and
/// EneMove3d adds it to its fall speed.
/// </summary>
int bg_move_work;
int[]bg_x=new int[BG_MAX];
int[]bg_y=new int[BG_MAX];
int[]bg_gif=new int[BG_MAX];
/// <summary>
/// Enemy type bits: TYPE_CHK joins collision, TYPE_HIT lets hits lower ene_hp, TYPE_SRCH makes the
/// slot a laser homing target.
/// </summary>
const int TYPE_NONE=0;
const int TYPE_CHK=1;
const int TYPE_HIT=2;
const int TYPE_SRCH=4;
/// <summary>
/// Pixels trimmed from each edge of a player slot's sprite box in HitCheck, indexed like my_x; the
/// ship loses 16 per side.
/// </summary>
int[]hit_range={16,4,4,4,8,8,8,8};
/// <summary>
/// Points for a kill, indexed by the player slot that landed the last hit: 1000 for ramming with
/// the ship, 100 for a shot, 10 for the laser.
/// </summary>
int[]score_tbl={1000,100,100,100,10,10,10,10};
/// <summary>
/// Shield bar color, indexed by shield_cnt from 0 to 5.
/// </summary>
Color[]shield_col={Color.Black,Color.Red,Color.Yellow,Color.Lime,Color.Blue,Color.Blue};
int stage;
int high_score;
int score;
/// <summary>
/// Message that PutText draws, or -1 for none. Values 17-21 show a stage number and 32-35 the
/// continue count, both taken from the low four bits.
/// </summary>
int text_no;
int shield_cnt;
/// <summary>
/// Script state: the current row, the frames left before the next row (negative means wait for an
/// empty field), and the repeats left on a spawning row.
/// </summary>
int script_ptr;
int script_wait;
int script_loop;
/// <summary>
/// Each row is {command, wait, work}. Commands below 16 change state and move on; 16 and above
/// spawn an enemy with that pattern, repeating the row work times. Wait is the number of frames
/// before the next row runs, 0 meaning the same frame, while -1 waits until every slot is free.
/// Command -1 restarts at row 0. For example, {48,2,7} spawns seven pattern-48 slots two frames
/// apart.
/// </summary>
int[,]script_tbl={{83,-1,1},{11,0,0},{1,0,0},{8,0,1},{3,0,0},{9,0,0},{80,-1,1},{9,0,-1},{11,0,1},{1,0,0},{3,0,1},{9,0,17},{81,-1,1},{9,0,1},{2,64,0},{9,0,-1},{7,0,0},{4,0,1},{16,8,1},{4,0,1},{16,8,1},{4,0,1},{16,8,1},{4,0,1},{16,8,1},{4,0,1},{16,8,1},{4,0,1},{16,8,1},{4,0,1},{16,8,1},{4,0,1},{16,32,1},{4,0,0},{16,8,1},{4,0,0},{16,8,1},{4,0,0},{16,8,1},{4,0,0},{16,8,1},{4,0,0},{16,8,1},{4,0,0},{16,8,1},{4,0,0},{16,8,1},{4,0,0},{16,-1,1},{4,0,0},{16,0,1},{16,8,1},{16,0,1},{16,8,1},{16,0,1},{16,8,1},{16,0,1},{16,8,1},{16,0,1},{16,8,1},{16,0,1},{16,8,1},{16,0,1},{16,8,1},{16,0,1},{16,-1,1},{4,0,0},{16,0,1},{64,0,1},{16,0,1},{64,8,1},{16,0,1},{16,8,1},{16,0,1},{64,0,1},{16,0,1},{64,8,1},{16,0,1},{16,8,1},{16,0,1},{64,0,1},{16,0,1},{64,-1,1},{0,24,0},{20,12,1},{20,0,1},{64,12,1},{20,12,1},{20,0,1},{64,12,1},{20,12,1},{20,0,1},{64,12,1},{20,12,1},{20,0,1},{64,12,1},{20,12,1},{20,0,1},{64,12,1},{20,-1,1},{20,12,1},{20,0,1},{64,12,1},{20,12,1},{20,0,1},{64,12,1},{20,12,1},{20,0,1},{48,2,7},{10,0,8},{48,-1,1},{20,0,1},{64,12,1},{20,12,1},{20,0,1},{64,12,1},{20,12,1},{20,0,1},{64,0,1},{48,2,7},{10,0,8},{48,36,1},{48,2,7},{10,0,8},{48,36,1},{48,2,7},{10,0,8},{48,-1,1},{0,24,0},{4,0,0},{19,0,1},{64,0,3},{19,0,1},{64,0,2},{64,48,1},{19,0,1},{64,0,3},{19,0,1},{64,0,2},{64,-1,1},{4,0,0},{19,0,1},{64,0,3},{19,0,1},{64,0,2},{64,48,1},{19,0,1},{64,0,3},{19,0,1},{64,0,2},{64,-1,1},{49,14,9},{49,-1,1},{0,48,0},{25,0,1},{64,16,1},{25,0,1},{64,16,1},{25,0,1},{64,16,1},{25,0,1},{64,16,1},{25,0,1},{64,16,1},{25,0,1},{64,16,1},{25,0,1},{64,16,1},{25,0,1},{64,-1,1},{25,0,1},{64,8,1},{25,0,1},{64,8,1},{25,0,1},{64,8,1},{25,0,1},{64,8,1},{25,0,1},{64,8,1},{25,0,1},{64,8,1},{25,0,1},{64,8,1},{25,0,1},{64,-1,1},{25,4,64},{10,0,3},{9,160,2},{9,-1,-1},{0,48,0},{7,0,2},{4,0,0},{32,0,1},{64,0,6},{32,0,1},{64,0,5},{64,-1,1},{0,48,0},{2,64,2},{11,0,2},{1,0,0},{3,0,2},{9,0,18},{81,-1,1},{9,0,1},{2,64,0},{9,0,-1},{7,0,1},{4,0,0},{17,4,1},{17,4,1},{17,0,1},{64,4,1},{17,4,1},{17,4,1},{17,0,1},{64,4,1},{17,4,1},{17,4,1},{17,0,1},{64,4,1},{17,4,1},{17,4,1},{17,0,1},{64,-1,1},{4,0,1},{17,4,1},{17,0,1},{64,4,1},{17,4,1},{17,0,1},{64,4,1},{17,4,1},{17,0,1},{64,4,1},{17,4,1},{17,0,1},{64,4,1},{17,4,1},{17,0,1},{64,4,1},{17,-1,1},{4,0,0},{17,0,1},{4,0,1},{17,8,1},{4,0,0},{17,0,1},{4,0,1},{17,8,1},{4,0,0},{17,0,1},{4,0,1},{17,8,1},{4,0,0},{17,0,1},{4,0,1},{17,8,1},{4,0,0},{17,0,1},{4,0,1},{17,8,1},{4,0,0},{17,0,1},{4,0,1},{17,8,1},{4,0,0},{17,0,1},{4,0,1},{17,8,1},{4,0,0},{17,0,1},{4,0,1},{17,-1,1},{0,24,0},{50,8,47},{50,-1,1},{4,0,0},{22,0,1},{64,12,1},{22,0,1},{64,12,1},{22,0,1},{64,12,1},{22,0,1},{64,12,1},{22,0,1},{64,12,1},{22,0,1},{64,-1,1},{4,0,1},{22,0,1},{64,12,1},{22,0,1},{64,12,1},{22,0,1},{64,12,1},{22,0,1},{64,12,1},{22,0,1},{64,12,1},{22,0,1},{64,-1,1},{4,0,0},{22,0,1},{64,12,1},{4,0,1},{22,0,1},{64,12,1},{4,0,0},{22,0,1},{64,12,1},{4,0,1},{22,0,1},{64,12,1},{4,0,0},{22,0,1},{64,12,1},{4,0,1},{22,0,1},{64,12,1},{4,0,0},{22,0,1},{64,12,1},{4,0,1},{22,0,1},{64,-1,1},{0,24,0},{26,0,1},{64,16,1},{26,0,1},{64,16,1},{26,0,1},{64,16,1},{26,0,1},{64,-1,1},{26,0,1},{64,8,1},{26,0,1},{64,8,1},{26,0,1},{64,8,1},{26,0,1},{64,8,1},{26,0,1},{64,8,1},{26,0,1},{64,-1,1},{26,0,1},{64,4,1},{26,0,1},{64,4,1},{26,0,1},{64,4,1},{26,0,1},{64,4,1},{26,0,1},{64,4,1},{26,0,1},{64,4,1},{26,0,1},{64,4,1},{26,0,1},{64,-1,1},{0,48,0},{51,4,64},{10,0,3},{9,160,2},{9,-1,-1},{0,48,0},{7,0,2},{33,0,1},{64,0,11},{34,0,3},{34,-1,1},{0,48,0},{2,64,2},{11,0,0},{1,0,0},{8,0,0},{3,0,0},{9,0,48},{96,0,1},{97,0,9},{97,-1,1},{0,48,0},{11,0,3},{1,0,0},{3,0,3},{9,0,19},{81,-1,1},{9,0,1},{2,64,0},{9,0,-1},{7,0,0},{4,0,0},{19,0,1},{19,8,1},{19,0,1},{19,8,1},{19,0,1},{19,8,1},{19,0,1},{19,8,1},{19,0,1},{19,-1,1},{4,0,0},{19,0,1},{64,0,3},{19,0,1},{64,0,2},{64,8,1},{19,0,1},{19,8,1},{19,0,1},{19,8,1},{19,0,1},{19,8,1},{19,0,1},{19,-1,1},{4,0,0},{19,0,1},{19,8,1},{19,0,1},{19,8,1},{19,0,1},{64,0,3},{19,0,1},{64,0,2},{64,8,1},{19,0,1},{19,8,1},{19,0,1},{19,-1,1},{4,0,0},{19,0,1},{19,8,1},{19,0,1},{19,8,1},{19,0,1},{19,8,1},{19,0,1},{19,8,1},{19,0,1},{64,0,3},{19,0,1},{64,0,2},{64,-1,1},{0,24,0},{25,0,1},{64,0,1},{25,0,1},{64,0,1},{25,0,1},{64,0,1},{25,0,1},{64,-1,1},{25,0,1},{64,0,1},{25,0,1},{64,0,1},{25,0,1},{64,0,1},{25,0,1},{64,-1,1},{25,0,1},{64,0,1},{25,0,1},{64,0,1},{25,0,1},{64,0,1},{25,0,1},{64,0,1},{52,24,4},{25,0,4},{52,24,4},{25,0,4},{52,24,31},{52,-1,1},{23,0,1},{64,16,1},{23,0,1},{64,16,1},{23,0,1},{64,16,1},{23,0,1},{64,16,1},{23,0,1},{64,16,1},{23,0,1},{64,16,1},{23,0,1},{64,16,1},{23,0,1},{64,-1,1},{23,0,1},{64,8,1},{23,0,1},{64,8,1},{23,0,1},{64,8,1},{23,0,1},{64,8,1},{23,0,1},{64,8,1},{23,0,1},{64,8,1},{23,0,1},{64,8,1},{23,0,1},{64,-1,1},{23,0,1},{64,4,1},{23,0,1},{64,4,1},{23,0,1},{64,4,1},{23,0,1},{64,4,1},{23,0,1},{64,4,1},{23,0,1},{64,4,1},{23,0,1},{64,4,1},{23,0,1},{64,-1,1},{0,48,0},{53,0,1},{54,128,1},{53,0,1},{54,128,1},{53,0,1},{54,128,1},{53,0,1},{54,128,1},{53,0,1},{54,128,1},{53,0,1},{54,128,1},{53,0,1},{54,128,1},{53,0,1},{54,-1,1},{0,12,0},{10,0,3},{9,160,2},{9,-1,-1},{0,48,0},{7,0,2},{35,0,1},{64,5,1},{35,0,1},{64,5,1},{35,0,1},{64,5,1},{35,0,1},{64,5,1},{35,0,1},{64,5,1},{35,0,1},{64,5,1},{35,0,1},{64,5,1},{35,0,1},{64,-1,1},{0,48,0},{2,64,2},{11,0,4},{1,0,0},{8,0,4},{3,0,0},{9,0,20},{81,-1,1},{9,0,1},{2,64,0},{9,0,-1},{7,0,0},{4,0,0},{16,6,80},{10,0,3},{9,160,2},{9,-1,-1},{0,48,0},{7,0,2},{55,0,1},{64,0,1},{56,0,1},{57,0,1},{64,0,1},{57,0,1},{64,-1,1},{0,48,0},{8,8,5},{8,8,6},{8,8,7},{8,8,8},{8,8,9},{8,8,10},{8,8,11},{8,64,12},{58,0,1},{59,0,4},{59,-1,1},{0,48,0},{8,8,11},{8,8,10},{8,8,9},{8,8,8},{8,8,7},{8,8,6},{8,8,5},{8,96,4},{7,0,0},{4,0,2},{60,12,1},{8,12,3},{8,12,2},{8,12,1},{8,12,0},{61,16,32},{4,0,-2},{8,12,-1},{8,12,-2},{8,12,-3},{8,-1,-4},{0,96,0},{7,0,2},{36,0,1},{64,0,2},{37,0,5},{37,-1,1},{0,48,0},{2,64,2},{11,0,5},{1,0,0},{8,0,1},{3,0,0},{9,0,21},{81,-1,1},{9,0,1},{2,64,0},{9,0,-1},{7,0,0},{4,0,0},{18,0,1},{64,8,1},{18,0,1},{64,8,1},{18,0,1},{64,8,1},{18,0,1},{64,64,1},{4,0,9},{18,0,1},{64,8,1},{18,0,1},{64,8,1},{18,0,1},{64,8,1},{18,0,1},{64,-1,1},{4,0,3},{18,0,1},{64,8,1},{18,8,1},{18,32,1},{4,0,6},{18,0,1},{64,8,1},{18,8,1},{18,32,1},{4,0,1},{18,0,1},{64,8,1},{18,8,1},{18,32,1},{4,0,8},{18,0,1},{64,8,1},{18,8,1},{18,-1,1},{0,24,0},{4,0,0},{24,0,1},{64,10,1},{24,0,1},{64,10,1},{24,0,1},{64,10,1},{24,0,1},{64,10,1},{24,0,1},{64,10,1},{24,0,1},{64,10,1},{24,0,1},{64,10,1},{24,0,1},{64,-1,1},{4,0,1},{24,0,1},{24,0,1},{64,0,1},{24,0,1},{24,0,1},{64,0,1},{24,0,1},{24,0,1},{64,0,1},{24,0,1},{24,0,1},{64,-1,1},{4,0,1},{24,0,1},{64,0,1},{24,0,1},{24,0,1},{64,0,1},{24,0,1},{24,0,1},{64,0,1},{24,0,1},{24,0,1},{64,0,1},{24,-1,1},{4,0,0},{24,0,1},{64,0,1},{24,0,1},{64,0,1},{24,0,1},{24,0,1},{64,0,1},{24,0,1},{64,0,1},{24,0,1},{24,0,1},{64,0,1},{24,0,1},{64,-1,1},{0,48,0},{4,0,-196},{5,0,292},{6,0,0},{62,0,2},{0,180,0},{8,0,0},{3,0,4},{0,90,0},{27,0,6},{27,120,1},{27,0,6},{27,120,1},{27,0,6},{27,120,1},{10,0,9},{5,180,132},{10,0,9},{5,12,292},{10,0,9},{4,180,-36},{10,0,9},{4,150,-196},{10,0,9},{4,0,-132},{5,60,228},{10,0,9},{4,0,-100},{5,150,196},{6,-1,999},{4,0,7},{21,0,1},{64,12,1},{21,0,1},{64,12,1},{21,0,1},{64,12,1},{21,0,1},{64,12,1},{21,0,1},{64,12,1},{21,0,1},{64,12,1},{21,0,1},{64,12,1},{21,0,1},{64,-1,1},{4,0,7},{21,0,1},{64,0,1},{21,0,1},{64,6,1},{21,0,1},{64,0,1},{21,0,1},{64,6,1},{21,0,1},{64,0,1},{21,0,1},{64,6,1},{21,0,1},{64,0,1},{21,0,1},{64,-1,1},{4,0,7},{21,0,1},{64,0,1},{21,0,1},{64,0,1},{21,0,1},{64,0,1},{21,0,1},{64,0,1},{21,0,1},{64,0,1},{21,0,1},{64,0,1},{21,0,1},{64,0,1},{21,0,1},{64,-1,1},{0,24,0},{7,0,2},{4,0,1},{32,0,1},{64,0,3},{32,0,1},{64,0,2},{64,-1,1},{0,96,0},{7,0,0},{4,0,2},{18,8,15},{18,4,1},{4,0,3},{18,4,1},{4,0,4},{18,4,1},{4,0,5},{18,4,1},{4,0,6},{18,4,1},{4,0,7},{18,8,15},{18,4,1},{4,0,6},{18,4,1},{4,0,5},{18,4,1},{4,0,4},{18,4,1},{4,0,3},{18,4,1},{4,0,2},{18,8,15},{18,4,1},{4,0,3},{18,4,1},{4,0,4},{18,4,1},{4,0,5},{18,4,1},{4,0,6},{18,4,1},{4,0,7},{18,8,15},{18,-1,1},{0,96,0},{4,0,-144},{5,0,240},{6,0,0},{62,0,2},{0,240,0},{63,32,15},{63,0,1},{8,8,228},{6,140,999},{10,0,3},{9,160,2},{9,-1,-1},{0,24,0},{3,0,-1},{7,0,2},{38,0,1},{39,0,1},{64,0,13},{40,-1,1},{11,0,0},{1,0,0},{0,80,0},{8,0,-1},{3,0,0},{82,-1,1},{-1,-1,-1}};
public BlastForceForm(){
	// All drawing happens in OnPaint through a back buffer, and the separate background erase is
	// skipped.
	SetStyle(ControlStyles.AllPaintingInWmPaint|ControlStyles.UserPaint|ControlStyles.DoubleBuffer,true);
	scr_col=Color.Black;
	scr_buf=new Bitmap(WIDTH,HEIGHT);
	scr=Graphics.FromImage(scr_buf);
	font=new Font("Courier New",12);
	// A missing setting converts to 0 and so falls back to 30 ms; a non-numeric one throws.
	cfg_wait=Convert.ToInt32(ConfigurationSettings.AppSettings["Wait"]);
	if(cfg_wait<=0)cfg_wait=30;
	Assembly myAssembly=Assembly.GetExecutingAssembly();
	for(int no=0;no<GIF_MY_MAX;no++)gif_my[no]=new Bitmap(myAssembly.GetManifestResourceStream("Gif/my"+no+".gif"));
	for(int no=0;no<GIF_ENE_MAX;no++)gif_ene[no]=new Bitmap(myAssembly.GetManifestResourceStream("Gif/ene"+no+".gif"));
	for(int no=0;no<GIF_BG_MAX;no++)gif_bg[no]=new Bitmap(myAssembly.GetManifestResourceStream("Gif/bg"+no+".gif"));
	for(int no=0;no<WAV_MAX;no++){
		Stream stream=myAssembly.GetManifestResourceStream("Wav/se"+no+".wav");
		wav_buf[no]=new byte[stream.Length];
		stream.Read(wav_buf[no],0,wav_buf[no].Length);
		stream.Close();
		// Pinning keeps each buffer at a fixed address while PlaySound reads it asynchronously.
		// The handle is not stored, so the buffer stays pinned for the rest of the process.
		wav_ptr[no]=GCHandle.Alloc(wav_buf[no],GCHandleType.Pinned).AddrOfPinnedObject();
	}
	random=new Random(Environment.TickCount);
	// As a background thread, the game loop does not keep the process alive once Application.Run
	// returns.
	Thread myThread=new Thread(new ThreadStart(Game));
	myThread.IsBackground=true;
	myThread.Start();
}
void Game(){
	key_flag=0;
	// The title pattern copies this record into score for display.
	high_score=200000;
	score=200000;
	stage=0;
	game_seq=0;
	while(!IsDisposed){
		int tick=Environment.TickCount;
		// Held from the clear until all drawing is done, so OnPaint never copies a half-drawn
		// frame.
		Monitor.Enter(scr_buf);
		scr.FillRectangle(new SolidBrush(scr_col),0,0,WIDTH,HEIGHT);
		// State 0 rebuilds all objects and restarts the script at row 0, then falls into state 1
		// in the same frame.
		if(game_seq==0){
			MyInit();
			EneInit();
			BgInit();
			wav_no=0;
			text_no=-1;
			script_ptr=0;
			script_wait=0;
			script_loop=0;
			game_seq=1;
			game_frame=0;
		}
		if(game_seq==1){
			game_frame++;game_frame&=255;
			MyMove();
			// Shots and laser update only while the ship is controllable; otherwise slots 1-7 are
			// hidden.
			if(my_move_seq==1){
				MyShot();
				MyLaser();
			}else for(int no=1;no<MY_MAX;no++)my_gif[no]=-1;
			// Runs script rows until one leaves a wait pending, so rows with wait 0 chain within
			// one frame. For {16,8,1}, EneSet spawns and sets wait 8, the check below drops it to
			// 7 and stops, and the next row runs 8 frames later.
			for(;;){
				if(script_tbl[script_ptr,0]==-1)script_ptr=0;
				// A negative wait holds here until every slot is free, then resumes with the slot
				// search restarting at 0.
				if(script_wait<0)if(ene_move_cnt<=0){
					ene_move_pat=0;
					script_wait=0;
				}else break;
				// EneSet returns false when all slots are taken; the row is retried next frame
				// without advancing.
				if(script_wait==0)if(!EneSet())break;
				if(script_wait>0){
					script_wait--;
					break;
				}
			}
			// Movers run before HitCheck, so hits found this frame are acted on by MyMove and
			// EneMove in the next one.
			EneMove();
			BgMove();
			HitCheck();
		}
		// Game-over pause in which nothing moves. game_frame was set to 4000/cfg_wait, so at 30 ms
		// the pause lasts 133 frames.
		if(game_seq==2){
			game_frame--;if(game_frame<=0)game_seq=0;
		}
		// Drawn back to front: backgrounds, enemies, then the player. Within each group higher
		// slots are drawn first, so lower slots end up on top.
		for(int no=ENE_MAX-1;no>=0;no--)if(bg_gif[no]!=-1)scr.DrawImage(gif_bg[bg_gif[no]],bg_x[no],bg_y[no]);
		for(int no=ENE_MAX-1;no>=0;no--)if(ene_gif[no]!=-1)scr.DrawImage(gif_ene[ene_gif[no]],ene_x[no],ene_y[no]);
		for(int no=MY_MAX-1;no>=0;no--)if(my_gif[no]!=-1)scr.DrawImage(gif_my[my_gif[no]],my_x[no],my_y[no]);
		PutText();
		// While the score is at or above the record, the record follows it and the label switches.
		if(high_score<=score){
			high_score=score;
			PutString("HIGH-SCORE",2,2,Color.Yellow,Color.Red);
		}else
			PutString("SCORE",2,2,Color.White,Color.Blue);
		// Score shown as eight digits; 1234 becomes 00001234.
		PutString((""+score).PadLeft(8,'0'),4,18,Color.White,Color.Blue);
		PutString("SHIELD",242,2,Color.White,Color.Blue);
		// The bar's frame stays on while shield remains, and blinks 16 frames on, 16 off once it
		// is empty.
		if(shield_cnt>0||(game_frame&16)!=0){
			scr.DrawRectangle(new Pen(Color.Blue),250,23,61,9);
			scr.DrawRectangle(new Pen(Color.White),249,22,61,9);
		}
		// The bar is 12 pixels per shield point, 60 when full; at 0 nothing is filled.
		scr.FillRectangle(new SolidBrush(shield_col[shield_cnt]),250,23,shield_cnt*12,8);
		Monitor.Exit(scr_buf);
		// Refresh runs on the UI thread, and EndInvoke waits for it, keeping the game thread in
		// step with painting. It comes after Monitor.Exit because OnPaint takes the same lock.
		// InvalidOperationException, which BeginInvoke raises once the window handle is gone, is
		// ignored.
		if(IsHandleCreated)try{EndInvoke(BeginInvoke(new MethodInvoker(Refresh)));}catch(InvalidOperationException){}
		while(Environment.TickCount-tick<cfg_wait)Thread.Sleep(1);
	}
}
static void Main(){
	// A named mutex lets only one instance run. WaitOne(0,false) tests it without blocking, and a
	// second instance simply returns.
	Mutex mtx=new Mutex(false,"BLAST FORCE");
	if(mtx.WaitOne(0,false)){
		Form form=new BlastForceForm();
		form.Text="BLAST FORCE";
		form.Icon=new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("Ico/bf1.5.ico"));
		form.MaximizeBox=false;
		form.FormBorderStyle=FormBorderStyle.FixedSingle;
		form.ClientSize=new Size(WIDTH,HEIGHT);
		form.BackColor=Color.Black;
		Application.Run(form);
	}
	// Keeps the mutex reachable until Application.Run returns, so it is not collected while the
	// game runs.
	GC.KeepAlive(mtx);
}
protected override void OnKeyDown(KeyEventArgs e){
	base.OnKeyDown(e);
	// Any key is the single input; releasing any key clears the flag even if another is still
	// held.
	key_flag=1;
}
protected override void OnKeyUp(KeyEventArgs e){
	base.OnKeyUp(e);
	key_flag=0;
}
protected override void OnMouseDown(MouseEventArgs e){
	base.OnMouseDown(e);
	// Mouse buttons act exactly like keys.
	key_flag=1;
}
protected override void OnMouseUp(MouseEventArgs e){
	base.OnMouseUp(e);
	key_flag=0;
}
protected override void OnPaint(PaintEventArgs e){
	base.OnPaint(e);
	lock(scr_buf)e.Graphics.DrawImage(scr_buf,0,0);
}
void MyInit(){
	for(int no=0;no<MY_MAX;no++){
		// Every slot starts hidden just below the screen (362 is past HEIGHT); my_move_seq -1
		// leaves the ship inert until the script calls MySet.
		my_x[no]=144;
		my_y[no]=362;
		my_gif[no]=-1;
		my_hit[no]=-1;
	}
	my_move_seq=-1;
	my_move_tmr=0;
	my_move_work=0;
	my_shot_cnt=0;
	my_laser_seq=0;
	my_laser_flag=-1;
	my_laser_x=0;
	my_laser_y=0;
	shield_cnt=5;
}
void MySet(int no){
	// Enters a ship state and sets its starting values; MyMove then advances that state each
	// frame.
	my_move_seq=no;
	switch(my_move_seq){
	// Starts below the screen at speed -16, and MyMove raises the speed by 1 each frame. The ship
	// climbs to 226, sinks back, and is at exactly 304 when the speed reaches 12, since the speeds
	// -16..12 sum to -58.
	case 0:
		my_x[0]=144;
		my_y[0]=362;
		my_gif[0]=2;
		my_move_work=-16;
		PlayWav(WAV_GO,WAV_GO);
		break;
	case 1:
		my_x[0]=144;
		my_y[0]=304;
		my_gif[0]=0;
		my_move_work=0;
		break;
	// A ship still on screen first dips at speed 6 before climbing; MyMove lowers the speed to -16
	// until the ship is above the top.
	case 2:
		my_gif[0]=0;
		if(my_y[0]<HEIGHT)my_move_work=6;
		else my_move_work=-16;
		PlayWav(WAV_GO,WAV_GO);
		break;
	// Shifts the ship 8 px up and left and starts explosion sprites 9-11, which repeat
	// my_move_work more times.
	case 3:
		my_x[0]-=8;
		my_y[0]-=8;
		my_gif[0]=9;
		my_move_work=3;
		PlayWav(WAV_MYBOMB,WAV_MYBOMB);
		break;
	// States -1 and 4 hide the ship.
	default:
		my_gif[0]=-1;
		my_move_work=0;
		break;
	}
}
void MyMove(){
	switch(my_move_seq){
	case 0:
		my_y[0]+=my_move_work;
		if(my_move_work<12){
			my_move_work++;
			if(my_move_work==6)my_gif[0]=0;
		}else MySet(1);
		break;
	case 1:
		my_gif[0]=0;
		// Released input steers left and held input steers right, 6 px per frame, within x 0-288.
		if(key_flag==0){
			my_x[0]-=6;
			if(my_x[0]<0)my_x[0]=0;
			// Reversing restarts the hold counter from 0, so banking (after 16 frames) and laser
			// charging (at 24) both need an unbroken hold.
			if(my_move_tmr>0)my_move_tmr=0;
			if(my_move_tmr>-24)my_move_tmr--;
			if(my_move_tmr<=-16)my_gif[0]=1;
		}else{
			my_x[0]+=6;
			if(my_x[0]>288)my_x[0]=288;
			if(my_move_tmr<0)my_move_tmr=0;
			if(my_move_tmr<24)my_move_tmr++;
			if(my_move_tmr>=16)my_gif[0]=2;
		}
		// While invulnerable, the ship flashes sprite 8 on even frames and ignores hits. Otherwise
		// a hit costs one shield point and gives 15 invulnerable frames, and a hit with no shield
		// left explodes the ship; that else pairs with the shield test.
		if(my_move_work>0){
			my_move_work--;
			if((game_frame&1)==0)my_gif[0]=8;
		}else if(my_hit[0]!=-1)if(shield_cnt>0){
			shield_cnt--;
			my_move_work=15;
			PlayWav(WAV_MYDAMAGE,WAV_MYDAMAGE);
		}else MySet(3);
		break;
	case 2:
		// Moves by the speed and accelerates upward to -16 until the ship is past y -32.
		my_y[0]+=my_move_work;
		if(my_y[0]>-32){
			my_move_work--;
			if(my_move_work<-16)my_move_work=-16;
		}else MySet(-1);
		break;
	case 3:
		// On even frames the explosion advances to sprite 11. At 11 it restarts from 9 while
		// my_move_work lasts (the else pairs with the sprite test), so 3 gives four passes. The
		// continue countdown then starts at text_no 36.
		if((game_frame&1)==0)if(my_gif[0]<11)my_gif[0]++;
		else if(my_move_work>0){
			my_move_work--;
			my_gif[0]=9;
		}else{
			text_no=36;
			MySet(4);
		}
		break;
	case 4:
		// Every 32 frames text_no steps 36, 35, 34, 33, 32, showing nothing, 3, 2, 1, 0. The tick
		// after 32 reads key_flag once: held continues with full shields, released ends the game.
		// Both elses pair with the text_no test.
		if((game_frame&31)==0)if(text_no>32){
			text_no--;
			PlayWav(WAV_COUNT,WAV_COUNT);
		}else if(key_flag!=0){
			shield_cnt=5;
			text_no=-1;
			MySet(0);
		}else{
			text_no=5;//GAME OVER
			game_seq=2;
			// Pause length in frames for about 4 seconds at the configured frame period.
			game_frame=4000/cfg_wait;
			my_gif[0]=-1;
		}
		break;
	}
}
void MyShot(){
	// Shots climb 16 px per frame and vanish at the top or after touching something in the last
	// HitCheck.
	for(int no=1;no<=3;no++)if(my_gif[no]!=-1){
		my_y[no]-=16;
		if(my_y[no]<=-16||my_hit[no]!=-1)my_gif[no]=-1;
	}
	my_shot_cnt++;
	// After 6 frames a shot takes the first free slot of 1-3. If none is free the counter keeps
	// growing, so a shot fires as soon as one frees.
	if(my_shot_cnt>=6)for(int no=1;no<=3;no++)if(my_gif[no]==-1){
		my_x[no]=my_x[0]+10;
		my_y[no]=my_y[0]-8;
		my_gif[no]=3;
		my_shot_cnt=0;
		PlayWav(WAV_SHOT,WAV_SHOT);
		break;
	}
}
void MyLaser(){
	switch(my_laser_seq){
	case 0:
		// Charging starts after 24 frames of holding. The charge sound is recorded with
		// WAV_LASER's priority, so the later laser sound can replace it.
		if(my_move_tmr==24){
			my_laser_seq=1;
			PlayWav(WAV_CHARGE,WAV_LASER);
		}
		break;
	case 1:
		// While charging, slots 4-7 sit at the ship and blink by toggling their sprite each frame.
		for(int no=4;no<=7;no++){
			my_x[no]=my_x[0]-4;
			my_y[no]=my_y[0]-20;
			if(my_gif[no]==4)my_gif[no]=-1;
			else my_gif[no]=4;
		}
		// -1 occurs on the first frame after release, so the laser fires when the hold ends. It
		// starts with heading 1 and its turning point at its own position, so a target is picked
		// on the next step.
		if(my_move_tmr==-1){
			my_laser_seq=2;
			my_laser_flag=1;
			my_laser_x=my_x[4];
			my_laser_y=my_y[4];
			PlayWav(WAV_LASER,WAV_LASER);
		}
		break;
	case 2:
		// The trail copies the head's earlier positions, each slot one frame behind the one
		// before.
		for(int no=7;no>=5;no--){
			my_x[no]=my_x[no-1];
			my_y[no]=my_y[no-1];
			my_gif[no]=my_gif[no-1];
		}
		my_gif[4]=4;
		// Once within 24 px of the turning point on the current axis, it picks the first visible
		// TYPE_SRCH slot, aims 20 px up-left of that slot's center, and switches axis. With no
		// target it flies straight up.
		if(my_laser_flag==0&&my_y[4]<my_laser_y+24&&my_y[4]+24>my_laser_y
		 ||my_laser_flag==1&&my_x[4]<my_laser_x+24&&my_x[4]+24>my_laser_x){
			int laser_chk=0;
			for(;laser_chk<ENE_MAX;laser_chk++)if(ene_gif[laser_chk]!=-1&&(ene_type[laser_chk]&TYPE_SRCH)!=0)break;
			if(laser_chk<ENE_MAX){
				my_laser_x=ene_x[laser_chk]+gif_ene[ene_gif[laser_chk]].Width/2-20;
				my_laser_y=ene_y[laser_chk]+gif_ene[ene_gif[laser_chk]].Height/2-20;
				my_laser_flag=1-my_laser_flag;
			}else{
				my_laser_x=0;
				my_laser_y=-999;
				my_laser_flag=-1;
			}
		}else if(my_laser_flag<=0){
			// Heads up in 32 px steps, using sprite 5 away from the turning row and 4 near it.
			my_y[4]-=32;
			if(my_y[4]>=my_laser_y+24||my_y[4]+24<=my_laser_y)my_gif[4]=5;
		}else{
			// Moves sideways toward the target in 32 px steps, using sprite 6 away from the
			// turning column.
			if(my_x[4]<my_laser_x)my_x[4]+=32;
			else my_x[4]-=32;
			if(my_x[4]>=my_laser_x+24||my_x[4]+24<=my_laser_x)my_gif[4]=6;
		}
		// The flight ends once the head is above y -20, whatever its heading.
		if(my_y[4]<=-20)my_laser_seq=3;
		break;
	case 3:
		// With the head hidden, the trail drains in three frames, and charging can then start
		// again.
		for(int no=7;no>=5;no--){
			my_x[no]=my_x[no-1];
			my_y[no]=my_y[no-1];
			my_gif[no]=my_gif[no-1];
		}
		my_gif[4]=-1;
		if(my_gif[5]==-1&&my_gif[6]==-1&&my_gif[7]==-1)my_laser_seq=0;
		break;
	}
}
void EneInit(){
	for(int no=0;no<ENE_MAX;no++){
		ene_x[no]=0;
		ene_y[no]=0;
		ene_gif[no]=-1;
		ene_hp[no]=0;
		ene_type[no]=TYPE_NONE;
		ene_work1[no]=0;
		ene_work2[no]=0;
		ene_pat[no]=-1;
		ene_hit[no]=-1;
	}
	ene_move_cnt=0;
	ene_move_pat=0;
	ene_move_work[0]=0;
	ene_move_work[1]=0;
	ene_move_work[2]=0;
	ene_bomb_pat=0;
	ene_shot_x=0;
	ene_shot_y=0;
	ene_shot_no=-1;
}
bool EneSet(){
	// Looks for a free slot from ene_move_pat onward, wrapping. With all 16 taken it returns
	// false, even for commands that spawn nothing.
	int no=ene_move_pat;
	while(ene_pat[no]!=-1){
		no++;
		if(no>=ENE_MAX)no=0;
		if(no==ene_move_pat)return false;
	}
	//0:-, 1:MyInit, 2:MySet, 3:BgSet, 4:ene_move_work0, 5:ene_move_work1, 6:ene_move_work2, 7:ene_bomb_pat, 8:bg_move_work, 9:text_no, 10:PlayWav, 11:stage
	//15: EneSet0f, 16:EneSet10, 17:EneSet11, 18:EneSet12, 32:EneSet20, 33:EneSet21, 34:EneSet22, ...
	//80: EneSet50, 81:EneSet51, 82:EneSet52, 83:EneSet53, 96: EneSet60, 97:EneSet61
	int work=script_tbl[script_ptr,2];
	// The slot no matters only to spawning commands. A command with no case here does nothing, but
	// the bookkeeping below still runs.
	switch(script_tbl[script_ptr,0]){
	case 0:break;case 1:MyInit();break;case 2:MySet(work);break;case 3:BgSet(work);break;
	case 4:ene_move_work[0]=work;break;case 5:ene_move_work[1]=work;break;case 6:ene_move_work[2]=work;break;
	case 7:ene_bomb_pat=work;break;case 8:bg_move_work=work;break;case 9:text_no=work;break;case 10:PlayWav(work,work);break;
	case 11:stage=work;break;
	case 15:EneSet0f(no);break;case 16:EneSet10(no);break;case 17:EneSet11(no);break;
	case 18:EneSet12(no);break;case 19:EneSet13(no);break;
	case 20:EneSet14(no);break;case 21:EneSet15(no);break;case 22:EneSet16(no);break;
	case 23:EneSet17(no);break;case 24:EneSet18(no);break;case 25:EneSet19(no);break;
	case 26:EneSet1a(no);break;case 27:EneSet1b(no);break;
	case 32:EneSet20(no);break;case 33:EneSet21(no);break;case 34:EneSet22(no);break;
	case 35:EneSet23(no);break;case 36:EneSet24(no);break;case 37:EneSet25(no);break;
	case 38:EneSet26(no);break;case 39:EneSet27(no);break;case 40:EneSet28(no);break;
	case 48:EneSet30(no);break;case 49:EneSet31(no);break;case 50:EneSet32(no);break;
	case 51:EneSet33(no);break;case 52:EneSet34(no);break;case 53:EneSet35(no);break;
	case 54:EneSet36(no);break;case 55:EneSet37(no);break;case 56:EneSet38(no);break;
	case 57:EneSet39(no);break;case 58:EneSet3a(no);break;case 59:EneSet3b(no);break;
	case 60:EneSet3c(no);break;case 61:EneSet3d(no);break;case 62:EneSet3e(no);break;
	case 63:EneSet3f(no);break;case 64:EneSet40(no);break;
	case 80:EneSet50(no);break;case 81:EneSet51(no);break;case 82:EneSet52(no);break;
	case 83:EneSet53(no);break;
	case 96:EneSet60(no);break;case 97:EneSet61(no);break;
	}
	script_wait=script_tbl[script_ptr,1];
	// On its first pass a spawning row loads script_loop from work, and the row advances when the
	// count runs out: work 7 gives seven spawns, while 0 or 1 gives one. The next search starts
	// after the slot just used.
	if(script_tbl[script_ptr,0]>=16){
		if(script_loop<=0)script_loop=work;
		script_loop--;if(script_loop<=0)script_ptr++;
		if(ene_move_cnt<ENE_MAX)ene_move_cnt++;
		ene_move_pat=no+1;if(ene_move_pat>=ENE_MAX)ene_move_pat=0;
	}else{
		script_loop=0;
		script_ptr++;
	}
	return true;
}
void EneMove(){
	for(int no=0;no<ENE_MAX;no++)if(ene_pat[no]!=-1){
		// Damage comes from the last HitCheck, one point per frame of contact. At 0 the hitter's
		// score is added and the sound depends on sprite width. The position moves so a 32-pixel
		// box is centered on the old sprite, and the slot then runs as pattern 15.
		if(ene_hit[no]!=-1&&(ene_type[no]&TYPE_HIT)!=0&&ene_hp[no]>0){
			ene_hp[no]--;
			if(ene_hp[no]==0){
				score+=score_tbl[ene_hit[no]];
				if(gif_ene[ene_gif[no]].Width>32)PlayWav(WAV_BOSSBOMB,WAV_BOSSBOMB);
				else PlayWav(WAV_ENEBOMB,WAV_ENEBOMB);
				ene_x[no]+=gif_ene[ene_gif[no]].Width/2-16;
				ene_y[no]+=gif_ene[ene_gif[no]].Height/2-16;
				EneSet0f(no);
			}
		}
		switch(ene_pat[no]){
		case 15:EneMove0f(no);break;case 16:EneMove10(no);break;case 17:EneMove11(no);break;
		case 18:EneMove12(no);break;case 19:EneMove13(no);break;
		case 20:EneMove14(no);break;case 21:EneMove15(no);break;case 22:EneMove16(no);break;
		case 23:EneMove17(no);break;case 24:EneMove18(no);break;case 25:EneMove19(no);break;
		case 26:EneMove1a(no);break;case 27:EneMove1b(no);break;
		case 32:EneMove20(no);break;case 33:EneMove21(no);break;case 34:EneMove22(no);break;
		case 35:EneMove23(no);break;case 36:EneMove24(no);break;case 37:EneMove25(no);break;
		case 38:EneMove26(no);break;case 39:EneMove27(no);break;case 40:EneMove28(no);break;
		case 48:EneMove30(no);break;case 49:EneMove31(no);break;case 50:EneMove32(no);break;
		case 51:EneMove33(no);break;case 52:EneMove34(no);break;case 53:EneMove35(no);break;
		case 54:EneMove36(no);break;case 55:EneMove37(no);break;case 56:EneMove38(no);break;
		case 57:EneMove39(no);break;case 58:EneMove3a(no);break;case 59:EneMove3b(no);break;
		case 60:EneMove3c(no);break;case 61:EneMove3d(no);break;case 62:EneMove3e(no);break;
		case 63:EneMove3f(no);break;case 64:EneMove40(no);break;
		case 80:EneMove50(no);break;case 81:EneMove51(no);break;case 82:EneMove52(no);break;
		case 83:EneMove53(no);break;
		case 96:EneMove60(no);break;case 97:EneMove61(no);break;
		}
		// A visible slot more than 32 px past any edge is freed. Slots with sprite -1 are never
		// freed here, so routines free themselves by setting a sprite, often 60, together with y
		// -999.
		if(ene_gif[no]!=-1&&(ene_x[no]<-gif_ene[ene_gif[no]].Width-32||ene_x[no]>WIDTH+32||ene_y[no]<-gif_ene[ene_gif[no]].Height-32||ene_y[no]>HEIGHT+32)){
			ene_pat[no]=-1;
			ene_gif[no]=-1;
			ene_move_cnt--;
		}
	}
}
/// <summary>
/// Explosion using sprites 1-3, about 4 frames each, after which EneMove0f moves it off screen so
/// it is freed; parts whose parent is gone also become this.
/// </summary>
void EneSet0f(int no){
	ene_gif[no]=1;
	ene_hp[no]=0;
	ene_type[no]=TYPE_NONE;
	ene_pat[no]=15;
}
void EneMove0f(int no){
	if((game_frame&3)==0)ene_gif[no]++;
	if(ene_gif[no]>3)ene_y[no]=-999;
}
void EneSet10(int no){
	// Alternates spawning at x 32 and 256 by flipping ene_move_work[0].
	if(ene_move_work[0]==0)ene_x[no]=32;
	else ene_x[no]=256;
	ene_y[no]=-32;
	ene_gif[no]=4;
	ene_hp[no]=1;
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_work1[no]=16;
	ene_pat[no]=16;
	ene_move_work[0]=1-ene_move_work[0];
}
void EneMove10(int no){
	// Falls 4 px per frame; after 16 frames it also closes on the ship's x by 2 px per frame.
	ene_y[no]+=4;
	if(ene_work1[no]>0)ene_work1[no]--;
	else if(ene_x[no]<my_x[0])ene_x[no]+=2;
	else if(ene_x[no]>my_x[0])ene_x[no]-=2;
	// Fires each frame with chance (ene_bomb_pat+1)/64.
	if(GetRandom(0,63,1)<=ene_bomb_pat)ene_shot_no=no;
}
void EneSet11(int no){
	// Starts at the top or bottom according to ene_move_work[0], which is not flipped here.
	if(ene_move_work[0]==0){
		ene_y[no]=-32;
		ene_work1[no]=10;
	}else{
		ene_y[no]=HEIGHT;
		ene_work1[no]=-10;
	}
	ene_x[no]=304;
	ene_gif[no]=7;
	ene_hp[no]=1;
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_pat[no]=17;
}
void EneMove11(int no){
	// The vertical speed decays to 0, covering 55 px (10+9+...+1), after which the enemy moves
	// left 4 px per frame.
	ene_y[no]+=ene_work1[no];
	if(ene_work1[no]>0)ene_work1[no]--;
	else if(ene_work1[no]<0)ene_work1[no]++;
	else ene_x[no]-=4;
	if(GetRandom(0,63,1)<=ene_bomb_pat)ene_shot_no=no;
}
void EneSet12(int no){
	// Rises from y 340 in column 32*ene_move_work[0].
	ene_x[no]=ene_move_work[0]*32;
	ene_y[no]=340;
	ene_gif[no]=4;
	ene_hp[no]=1;
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_work1[no]=8;
	ene_pat[no]=18;
}
void EneMove12(int no){
	// Speed 8 loses 1 every 4 frames down to -6, so the enemy climbs, stops and falls back.
	ene_y[no]-=ene_work1[no];
	if((game_frame&3)==0&&ene_work1[no]>-6)ene_work1[no]--;
	if(GetRandom(0,63,1)<=ene_bomb_pat)ene_shot_no=no;
}
void EneSet13(int no){
	// Alternates sides, sliding 55 px inward as its horizontal speed decays from 10.
	if(ene_move_work[0]==0){
		ene_x[no]=-32;
		ene_work1[no]=10;
	}else{
		ene_x[no]=WIDTH;
		ene_work1[no]=-10;
	}
	ene_y[no]=-16;
	ene_gif[no]=7;
	ene_hp[no]=1;
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_pat[no]=19;
	ene_move_work[0]=1-ene_move_work[0];
}
void EneMove13(int no){
	ene_x[no]+=ene_work1[no];
	ene_y[no]+=3;
	if(ene_work1[no]>0)ene_work1[no]--;
	else if(ene_work1[no]<0)ene_work1[no]++;
	if(GetRandom(0,63,1)<=ene_bomb_pat)ene_shot_no=no;
}
void EneSet14(int no){
	// Column 0-240 in steps of 16, with a descent of 32-96 px.
	ene_x[no]=GetRandom(0,15,16);
	ene_y[no]=-32;
	ene_gif[no]=10;
	ene_hp[no]=3;
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_work1[no]=GetRandom(2,6,16);
	ene_pat[no]=20;
}
void EneMove14(int no){
	// Descends 2 px per frame until work1 reaches 0 (64 takes 32 frames), then hovers 48 frames
	// firing with chance (ene_bomb_pat+1)/16, then leaves downward at 4 px per frame.
	if(ene_work1[no]>0){
		ene_y[no]+=2;
		ene_work1[no]-=2;
	}else if(ene_work1[no]>-48){
		ene_work1[no]--;
		if(GetRandom(0,15,1)<=ene_bomb_pat)ene_shot_no=no;
	}else ene_y[no]+=4;
}
void EneSet15(int no){
	// Bit 0 of ene_move_work[0] picks the side and the remaining bits the row: 5 gives the right
	// side at y 2*64+96=224. The counter then steps down through 7..0.
	if((ene_move_work[0]&1)==0){
		ene_x[no]=-32;
		ene_work2[no]=5;
	}else{
		ene_x[no]=WIDTH;
		ene_work2[no]=-5;
	}
	ene_y[no]=(ene_move_work[0]>>1)*64+96;
	ene_gif[no]=10;
	ene_hp[no]=3;
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_work1[no]=0;
	ene_pat[no]=21;
	ene_move_work[0]--;
	ene_move_work[0]&=7;
}
void EneMove15(int no){
	ene_x[no]+=ene_work2[no];
	ene_work1[no]++;
	// Weaves at -2 px for 16 frames, then +2 for 16, as bit 4 of work1 flips.
	ene_y[no]+=((ene_work1[no]>>4)&1)*4-2;
	if(GetRandom(0,63,1)<=ene_bomb_pat)ene_shot_no=no;
}
void EneSet16(int no){
	if(ene_move_work[0]==0){
		ene_x[no]=-32;
		ene_work1[no]=3;
	}else{
		ene_x[no]=WIDTH;
		ene_work1[no]=-3;
	}
	// Random y 32-224, crossing at 3 px per frame from the side set by ene_move_work[0].
	ene_y[no]=GetRandom(1,7,32);
	ene_gif[no]=10;
	ene_hp[no]=3;
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_pat[no]=22;
}
void EneMove16(int no){
	ene_x[no]+=ene_work1[no];
	if(GetRandom(0,63,1)<=ene_bomb_pat)ene_shot_no=no;
}
void EneSet17(int no){
	ene_x[no]=GetRandom(0,15,16);
	ene_y[no]=-32;
	ene_gif[no]=10;
	ene_hp[no]=3;
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_work1[no]=GetRandom(15,35,1);
	ene_work2[no]=0;
	ene_pat[no]=23;
}
void EneMove17(int no){
	// Falls 4 px per frame for 15-35 frames, then picks the side toward the ship once (work2 keeps
	// ±3 afterwards) and slides diagonally down. The else pairs with the inner position test.
	if(ene_work1[no]>0){
		ene_work1[no]--;
		ene_y[no]+=4;
	}else{
		if(ene_work2[no]==0)if(ene_x[no]<my_x[0])ene_work2[no]=3;
		else ene_work2[no]=-3;
		ene_x[no]+=ene_work2[no];
		ene_y[no]+=2;
		if(GetRandom(0,63,1)<=ene_bomb_pat)ene_shot_no=no;
	}
}
void EneSet18(int no){
	// Uses columns 4, 44, ..., 284 in turn; the enemy is harmless until it settles.
	ene_x[no]=ene_move_work[0]*40+4;
	ene_y[no]=-32;
	ene_gif[no]=13;
	ene_hp[no]=1;
	ene_type[no]=TYPE_NONE;
	ene_work1[no]=8;
	ene_work2[no]=8;
	ene_pat[no]=24;
	ene_move_work[0]++;
	ene_move_work[0]&=7;
}
void EneMove18(int no){
	// Drops 64 px in 8 frames, becomes hittable and hovers about 32 frames while work2 falls every
	// 4 frames, then leaves at 6 px per frame.
	if(ene_work1[no]>0){
		ene_work1[no]--;
		ene_y[no]+=8;
	}else if(ene_work2[no]>0){
		ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
		if((game_frame&3)==0)ene_work2[no]--;
		if(GetRandom(0,63,1)<=ene_bomb_pat)ene_shot_no=no;
	}else ene_y[no]+=6;
}
void EneSet19(int no){
	ene_x[no]=GetRandom(0,18,16);
	ene_y[no]=HEIGHT;
	ene_gif[no]=13;
	ene_hp[no]=1;
	ene_type[no]=TYPE_NONE;
	ene_work1[no]=GetRandom(24,32,1);
	ene_work2[no]=-8;
	ene_pat[no]=25;
}
void EneMove19(int no){
	// Rises 8 px per frame while work1 counts down 24-32 frames. The speed then grows by 1 per
	// frame up to 4, so the enemy slows, reverses and falls, and it is hittable from then on.
	ene_y[no]+=ene_work2[no];
	if(ene_work1[no]>0)ene_work1[no]--;
	else if(ene_work2[no]<4){
		ene_work2[no]++;
		ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
		if(GetRandom(0,15,1)<=ene_bomb_pat)ene_shot_no=no;
	}
}
void EneSet1a(int no){
	// Appears at a random spot with x 96-320 and y 32-192.
	ene_x[no]=GetRandom(3,10,32);
	ene_y[no]=GetRandom(1,6,32);
	ene_gif[no]=13;
	ene_hp[no]=1;
	ene_type[no]=TYPE_NONE;
	ene_work1[no]=24;
	ene_pat[no]=26;
}
void EneMove1a(int no){
	// Sprite goes 15, 14, 13 as work1/8 falls from 2 to 0; only then can the enemy be hit, and it
	// slides down-left.
	if(ene_work1[no]>0){
		ene_work1[no]--;
		ene_gif[no]=13+ene_work1[no]/8;
	}else{
		ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
		ene_x[no]-=2;
		ene_y[no]+=2;
		if(GetRandom(0,63,1)<=ene_bomb_pat)ene_shot_no=no;
	}
}
void EneSet1b(int no){
	ene_x[no]=GetRandom(1,8,32);
	ene_y[no]=GetRandom(0,5,32);
	ene_gif[no]=13;
	ene_hp[no]=1;
	ene_type[no]=TYPE_NONE;
	ene_work1[no]=24;
	ene_work2[no]=0;
	ene_pat[no]=27;
}
void EneMove1b(int no){
	if(ene_work1[no]>0){
		ene_work1[no]--;
		ene_gif[no]=13+ene_work1[no]/8;
		// Keeps updating the x gap to the ship over 48, so the enemy reaches the ship's column
		// about 48 frames after release; a gap of 100 gives 2 px per frame, since the division
		// truncates.
		ene_work2[no]=(my_x[0]-ene_x[no])/48;
	}else{
		ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
		ene_x[no]+=ene_work2[no];
		ene_y[no]+=4;
	}
}
void EneSet20(int no){
	// Slot 0 enters from the left moving right, any other slot from the right.
	if(no==0){
		ene_x[no]=-32;
		ene_work2[no]=1;
	}else{
		ene_x[no]=WIDTH;
		ene_work2[no]=-1;
	}
	ene_y[no]=96;
	ene_gif[no]=17;
	ene_hp[no]=75;
	ene_type[no]=TYPE_NONE;
	ene_work1[no]=0;
	ene_pat[no]=32;
}
void EneMove20(int no){
	// Enters at 2 px per frame until inside x 16-256, then becomes hittable. It bounces between 0
	// and 272 at ene_move_work[0]+1 px per frame, y swings 96±32 on a sine of work1/16, and every
	// 16 frames it may fire with chance (ene_bomb_pat+1)/3.
	if(ene_type[no]==TYPE_NONE){
		ene_x[no]+=ene_work2[no]*2;
		if(ene_x[no]>=16&&ene_x[no]<=256)ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	}else{
		ene_x[no]+=ene_work2[no]*(ene_move_work[0]+1);
		if(ene_x[no]<=0||ene_x[no]>=272)ene_work2[no]=-ene_work2[no];
		ene_work1[no]++;
		ene_y[no]=96+(int)(32*Math.Sin(ene_work1[no]/16.0));
		if((ene_work1[no]&15)==0&&GetRandom(0,2,1)<=ene_bomb_pat)ene_shot_no=no;
	}
}
void EneSet21(int no){
	ene_x[no]=WIDTH;
	ene_y[no]=160;
	ene_gif[no]=18;
	ene_hp[no]=75;
	ene_type[no]=TYPE_NONE;
	ene_work1[no]=-1;
	ene_work2[no]=0;
	ene_pat[no]=33;
	// Resets the shared values its parts read: [0] frame counter, [1] target x 176, [2] orbit
	// radius.
	ene_move_work[0]=0;
	ene_move_work[1]=176;
	ene_move_work[2]=16;
}
void EneMove21(int no){
	// Steps 2 px toward the target x. On arrival it becomes hittable and picks a new multiple of
	// 32 from 0 to 256; all these gaps are even, so the steps land exactly.
	if(ene_x[no]>ene_move_work[1])ene_x[no]-=2;
	else if(ene_x[no]<ene_move_work[1])ene_x[no]+=2;
	else{
		ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
		ene_move_work[1]=GetRandom(0,8,32);
	}
	ene_move_work[0]++;
	// Radius is a 16-48 triangle wave with period 64: counter 0 gives 48, 32 gives 16.
	ene_move_work[2]=16+Math.Abs((ene_move_work[0]&63)-32);
	if(ene_type[no]!=TYPE_NONE&&(ene_move_work[0]&7)==0&&GetRandom(0,2,1)<=ene_bomb_pat)ene_shot_no=no;
}
void EneSet22(int no){
	// Reads the sprite of slot no-1, so it must follow another slot. Sprites 19→20→21→22→19 give
	// each new part the next of four diagonal directions.
	switch(ene_gif[no-1]){
	case 19:
		ene_gif[no]=20;ene_work1[no]=1;ene_work2[no]=-1;
		break;
	case 20:
		ene_gif[no]=21;ene_work1[no]=-1;ene_work2[no]=1;
		break;
	case 21:
		ene_gif[no]=22;ene_work1[no]=1;ene_work2[no]=1;
		break;
	default:
		ene_gif[no]=19;ene_work1[no]=-1;ene_work2[no]=-1;
		break;
	}
	ene_x[no]=WIDTH;
	ene_y[no]=160;
	ene_hp[no]=0;
	ene_type[no]=TYPE_CHK|TYPE_HIT;
	ene_pat[no]=34;
}
void EneMove22(int no){
	// Orbits at the ene_move_work[2] radius around slot 0 offset by 16. With hp 0 it collides but
	// never dies, and it explodes once slot 0 leaves pattern 33.
	ene_x[no]=ene_x[0]+16+ene_work1[no]*ene_move_work[2];
	ene_y[no]=ene_y[0]+16+ene_work2[no]*ene_move_work[2];
	if(ene_pat[0]!=33)EneSet0f(no);
}
void EneSet23(int no){
	// Slot 0 is the damageable core with 90 hp; the other slots move the same way with hp 0.
	if(no==0){
		ene_gif[no]=23;
		ene_hp[no]=90;
	}else{
		ene_gif[no]=24;
		ene_hp[no]=0;
	}
	ene_x[no]=144;
	ene_y[no]=-32;
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_work1[no]=6;
	ene_work2[no]=4;
	ene_pat[no]=35;
}
void EneMove23(int no){
	ene_x[no]+=ene_work1[no];
	ene_y[no]+=ene_work2[no];
	// Bounces off x 0 and 288 and off y 192, and off the top only while moving up. Non-core slots
	// explode once slot 0 leaves pattern 35.
	if(ene_x[no]<=0||ene_x[no]>=288)ene_work1[no]=-ene_work1[no];
	if(ene_y[no]>=192||ene_y[no]<=0&&ene_work2[no]<0)ene_work2[no]=-ene_work2[no];
	if(ene_pat[0]!=35)EneSet0f(no);
	else if(GetRandom(0,63,1)<=ene_bomb_pat)ene_shot_no=no;
}
void EneSet24(int no){
	ene_x[no]=122;
	ene_y[no]=HEIGHT;
	ene_gif[no]=25;
	ene_hp[no]=120;
	ene_type[no]=TYPE_NONE;
	ene_work1[no]=32;
	ene_pat[no]=36;
}
void EneMove24(int no){
	// Rises 2 px per frame to y 32, then becomes hittable and fires every 32 frames.
	if(ene_y[no]>ene_work1[no])ene_y[no]-=2;
	else{
		ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
		if((game_frame&31)==0)ene_shot_no=no;
	}
}
void EneSet25(int no){
	// Spawn point and velocity depend on the slot number, 3 to 8: three slots start from x 115
	// moving left, three from 190 moving right.
	switch(no){
	case 3:
		ene_x[no]=115;ene_work1[no]=-4;ene_work2[no]=2;
		break;
	case 4:
		ene_x[no]=115;ene_work1[no]=-4;ene_work2[no]=4;
		break;
	case 5:
		ene_x[no]=115;ene_work1[no]=-2;ene_work2[no]=4;
		break;
	case 6:
		ene_x[no]=190;ene_work1[no]=2;ene_work2[no]=4;
		break;
	case 7:
		ene_x[no]=190;ene_work1[no]=4;ene_work2[no]=4;
		break;
	case 8:
		ene_x[no]=190;ene_work1[no]=4;ene_work2[no]=2;
		break;
	}
	ene_y[no]=155;
	ene_gif[no]=-1;
	ene_hp[no]=0;
	ene_type[no]=TYPE_CHK;
	ene_pat[no]=37;
}
void EneMove25(int no){
	// Removed once slot 0 leaves pattern 36. A visible part flies until it leaves the screen; a
	// hidden one relaunches from its spawn point every 64 frames while slot 0 is hittable. It
	// collides but cannot be damaged.
	if(ene_pat[0]!=36){
		ene_y[no]=-999;
		ene_gif[no]=26;
	}else if(ene_gif[no]!=-1){
		ene_x[no]+=ene_work1[no];
		ene_y[no]+=ene_work2[no];
		if(ene_x[no]<-16||ene_x[no]>WIDTH||ene_y[no]>HEIGHT)ene_gif[no]=-1;
	}else if(ene_type[0]!=TYPE_NONE&&(game_frame&63)==0){
		if(ene_work1[no]<0)ene_x[no]=115;
		else ene_x[no]=190;
		ene_y[no]=155;
		ene_gif[no]=26;
	}
}
void EneSet26(int no){
	ene_x[no]=144;
	ene_y[no]=0;
	ene_gif[no]=-1;
	ene_hp[no]=0;
	ene_type[no]=TYPE_CHK|TYPE_SRCH;
	ene_work1[no]=32;
	ene_pat[no]=38;
	// Resets the shared phase (ene_move_work[0]) and timer (ene_move_work[2]).
	ene_move_work[0]=0;
	ene_move_work[1]=0;
	ene_move_work[2]=0;
}
void EneMove26(int no){
	// Anchored to slot 1. Phase 0 waits for slot 1 to reach y 0, and phase 1 makes this slot
	// visible and hittable with 150 hp. Later phases fire every 8 frames while below phase 4 and
	// advance every 64 frames, cycling 3, 4, 5, 3 with a sound for each.
	ene_x[no]=ene_x[1]+146;
	ene_y[no]=ene_y[1]+32;
	ene_move_work[2]++;
	switch(ene_move_work[0]){
	case 0:
		if(ene_y[1]>=0)ene_move_work[0]=1;
		break;
	case 1:
		ene_gif[no]=28;
		ene_hp[no]=150;
		ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
		ene_move_work[0]=2;
		ene_move_work[2]=0;
		break;
	default:
		if((ene_move_work[2]&7)==0&&ene_move_work[0]<4)ene_shot_no=no;
		if(ene_move_work[2]>=64){
			ene_move_work[0]++;
			ene_move_work[2]=0;
			if(ene_move_work[0]>5)ene_move_work[0]=3;
			if(ene_move_work[0]==3)PlayWav(WAV_CHARGE,WAV_CHARGE);
			if(ene_move_work[0]==4)PlayWav(WAV_SIGHT,WAV_SIGHT);
			if(ene_move_work[0]==5)PlayWav(WAV_LASER,WAV_LASER);
		}
		break;
	}
}
void EneSet27(int no){
	ene_x[no]=-2;
	ene_y[no]=-100;
	ene_gif[no]=29;
	ene_hp[no]=0;
	ene_type[no]=TYPE_NONE;
	ene_work1[no]=0;
	ene_pat[no]=39;
}
void EneMove27(int no){
	// Slides down 1 px per frame to y 0. Once slot 0 leaves pattern 38 it plays the blast sound
	// once (work1 marks this), shakes x between -4 and 0, and sinks 2 px per frame until freed off
	// screen.
	if(ene_pat[0]!=38){
		if(ene_work1[no]==0)PlayWav(WAV_BLAST,WAV_BLAST);
		ene_work1[no]=1;
		ene_x[no]=GetRandom(-4,0,1);
		ene_y[no]+=2;
	}else if(ene_y[no]<0)ene_y[no]++;
}
void EneSet28(int no){
	ene_x[no]=ene_x[1]+133;
	ene_y[no]=ene_y[1]+74;
	ene_gif[no]=-1;
	ene_hp[no]=0;
	ene_type[no]=TYPE_CHK|TYPE_HIT;
	ene_pat[no]=40;
}
void EneMove28(int no){
	// Cancels any shot request still pending when this slot moves.
	ene_shot_no=-1;
	if(ene_pat[0]==38)switch(ene_move_work[0]){
	case 0:
		break;
	case 1:
		break;
	case 2:
		break;
	case 3:
		// In phase 3, once the timer reaches 3, it blinks sprite 30 at its anchor.
		if(ene_move_work[2]>=3){
			ene_x[no]=ene_x[1]+133;
			ene_y[no]=ene_y[1]+73;
			if((game_frame&1)==0)ene_gif[no]=30;
			else ene_gif[no]=-1;
		}
		break;
	case 4:
		break;
	case 5:
		// In phase 5 it shows sprite 31 at x 0, with y jittering ±1 around slot 1's offset.
		ene_x[no]=0;
		ene_y[no]=GetRandom(ene_y[1]+72,ene_y[1]+74,1);
		ene_gif[no]=31;
		break;
	}else{
		ene_y[no]=-999;
		ene_gif[no]=30;
	}
}
void EneSet30(int no){
	ene_x[no]=61;
	ene_y[no]=336;
	// Debris launched from (61,336), using sprite 32 or 33 by frame parity.
	ene_gif[no]=(game_frame&1)+32;
	ene_hp[no]=0;
	ene_type[no]=TYPE_CHK|TYPE_HIT;
	ene_work1[no]=14;
	ene_work2[no]=-13;
	ene_pat[no]=48;
}
void EneMove30(int no){
	// Drifts sideways by slot mod 5 minus 2 (-2..2) and is thrown up at 13 px per frame, the speed
	// rising by 1 every other frame.
	ene_x[no]+=no%5-2;
	ene_y[no]+=ene_work2[no];
	if((game_frame&1)==0)ene_work2[no]++;
}
void EneSet31(int no){
	// x is 147 for even slots and 211 for odd ones.
	if((no&1)==0)ene_x[no]=147;
	else ene_x[no]=211;
	ene_y[no]=-357;
	ene_gif[no]=-1;
	ene_hp[no]=0;
	ene_type[no]=TYPE_CHK|TYPE_HIT;
	ene_work1[no]=0;
	ene_work2[no]=222;
	ene_pat[no]=49;
}
void EneMove31(int no){
	ene_y[no]+=4;
	// Stays invisible, so it is neither drawn, hit nor freed, until within 32 px of the top, which
	// takes 82 frames at 4 px per frame.
	if(ene_y[no]>=-32)ene_gif[no]=34;
}
void EneSet32(int no){
	if((no&1)==0){
		ene_x[no]=-32;
		// Chosen so the 45° path at 4 px per frame crosses the ship's x at y my_y[0]+8 as of
		// spawn. With the ship at (144,304), the start is y 136, and after 44 frames x is 144 and
		// y is 312; clamping to -32 shifts the path.
		ene_y[no]=my_y[0]-my_x[0]-24;
		ene_gif[no]=35;
		ene_work1[no]=1;
	}else{
		ene_x[no]=WIDTH;
		ene_y[no]=my_y[0]-(288-my_x[0])-24;
		ene_gif[no]=36;
		ene_work1[no]=-1;
	}
	if(ene_y[no]<-32)ene_y[no]=-32;
	ene_hp[no]=1;
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_work2[no]=1;
	ene_pat[no]=50;
}
void EneMove32(int no){
	ene_x[no]+=ene_work1[no]*4;
	ene_y[no]+=ene_work2[no]*4;
}
void EneSet33(int no){
	ene_x[no]=WIDTH;
	ene_y[no]=GetRandom(0,20,16);
	ene_gif[no]=GetRandom(37,39,1);
	// hp 999 makes it practically indestructible; it moves 2-7 px per frame leftward at y 0-320 in
	// steps of 16.
	ene_hp[no]=999;
	ene_type[no]=TYPE_CHK|TYPE_HIT;
	ene_work1[no]=GetRandom(2,7,1);
	ene_pat[no]=51;
}
void EneMove33(int no){
	ene_x[no]-=ene_work1[no];
}
void EneSet34(int no){
	ene_x[no]=GetRandom(-1,19,16);
	ene_y[no]=-32;
	ene_gif[no]=GetRandom(40,41,1);
	// hp of 15, 30, 45, 60 or 75.
	ene_hp[no]=GetRandom(1,5,15);
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_pat[no]=52;
}
void EneMove34(int no){
	ene_y[no]+=2;
}
void EneSet35(int no){
	ene_x[no]=GetRandom(0,9,32);
	ene_y[no]=-21;
	ene_gif[no]=42;
	ene_hp[no]=24;
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_work1[no]=88;
	ene_pat[no]=53;
}
void EneMove35(int no){
	ene_work1[no]--;
	// work1 counts down from 88: the enemy moves down 2 px per frame while work1 is above 0, halts
	// for 48 frames, then moves on.
	if(ene_work1[no]>0||ene_work1[no]<=-48)ene_y[no]+=2;
}
void EneSet36(int no){
	ene_x[no]=0;
	ene_y[no]=0;
	ene_gif[no]=-1;
	ene_hp[no]=0;
	ene_type[no]=TYPE_CHK|TYPE_HIT;
	ene_work1[no]=88;
	ene_work2[no]=0;
	ene_pat[no]=54;
}
void EneMove36(int no){
	// Follows the previous slot, wrapping from 0 to 15; the script spawns it right after its
	// partner. Counting down from the same 88 shows its sprite exactly during the partner's
	// 48-frame halt, and it is removed when the partner leaves pattern 53.
	int ene_no=(no+ENE_MAX-1)%ENE_MAX;
	ene_work1[no]--;
	ene_x[no]=ene_x[ene_no]+8;
	ene_y[no]=ene_y[ene_no]+21;
	if(ene_pat[ene_no]!=53){
		ene_y[no]=-999;
		ene_gif[no]=60;
	}else if(ene_work1[no]<=0&&ene_work1[no]>-48)ene_gif[no]=43;
	else ene_gif[no]=-1;
}
void EneSet37(int no){
	ene_x[no]=144;
	ene_y[no]=-32;
	ene_gif[no]=44;
	ene_hp[no]=75;
	ene_type[no]=TYPE_NONE;
	ene_work1[no]=24;
	ene_work2[no]=0;
	ene_pat[no]=55;
}
void EneMove37(int no){
	// Descends 1 px per frame to y 24, then becomes hittable; x swings 144±64 on a sine of
	// work2/32, and it fires every 16 frames.
	if(ene_y[no]<ene_work1[no])ene_y[no]++;
	else{
		ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
		ene_work2[no]++;
		ene_x[no]=144+(int)(64*Math.Sin(ene_work2[no]/32.0));
		if((ene_work2[no]&15)==0)ene_shot_no=no;
	}
}
void EneSet38(int no){
	ene_x[no]=144;
	ene_y[no]=0;
	ene_gif[no]=45;
	ene_hp[no]=0;
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_work1[no]=0;
	ene_pat[no]=56;
}
void EneMove38(int no){
	// Follows slot 0 at offset (6,32) and explodes once slot 0 leaves pattern 55.
	ene_x[no]=ene_x[0]+6;
	ene_y[no]=ene_y[0]+32;
	if(ene_pat[0]!=55)EneSet0f(no);
}
void EneSet39(int no){
	// Placed left of slot 0 (-68) if the previous slot shows sprite 45, otherwise right of it
	// (+80).
	if(ene_gif[no-1]==45)ene_work1[no]=-68;
	else ene_work1[no]=80;
	ene_x[no]=ene_x[0]+ene_work1[no];
	ene_y[no]=-24;
	ene_gif[no]=46;
	ene_hp[no]=0;
	ene_type[no]=TYPE_NONE;
	ene_pat[no]=57;
}
void EneMove39(int no){
	ene_x[no]=ene_x[0]+ene_work1[no];
	ene_y[no]=ene_y[0]+8;
	if(ene_pat[0]!=55)EneSet0f(no);
	else if(ene_type[0]!=TYPE_NONE&&GetRandom(0,31,1)<=ene_bomb_pat)ene_shot_no=no;
}
void EneSet3a(int no){
	ene_x[no]=112;
	ene_y[no]=112;
	ene_gif[no]=47;
	ene_hp[no]=90;
	ene_type[no]=TYPE_NONE;
	ene_work1[no]=0;
	ene_work2[no]=1;
	ene_pat[no]=58;
}
void EneMove3a(int no){
	// work1 counts frames and drives the orbiters' radius and angle; the enemy becomes hittable
	// after 64 frames.
	ene_work1[no]++;
	if(ene_work1[no]>=64)ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
}
void EneSet3b(int no){
	ene_x[no]=0;
	ene_y[no]=0;
	ene_gif[no]=-1;
	ene_hp[no]=0;
	ene_type[no]=TYPE_CHK|TYPE_HIT;
	ene_work1[no]=0;
	ene_pat[no]=59;
}
void EneMove3b(int no){
	// Radius is a triangle wave over slot 0's counter: 48 at 0, 48+128*7/8=160 at 128. The angle
	// is the counter times work2 over 32, plus 1.2566 (2π/5) per slot, so five orbiters sit evenly
	// around (144,144); they explode once slot 0 leaves pattern 58.
	int range=48+(128-Math.Abs((ene_work1[0]&255)-128))*7/8;
	double angle=ene_work1[0]*ene_work2[0]/32.0+no*1.2566;
	ene_x[no]=144+(int)(range*Math.Cos(angle));
	ene_y[no]=144+(int)(range*Math.Sin(angle));
	ene_gif[no]=48;
	if(ene_pat[0]!=58)EneSet0f(no);
}
void EneSet3c(int no){
	ene_x[no]=0;
	ene_y[no]=-24;
	ene_gif[no]=50;
	ene_hp[no]=999;
	ene_type[no]=TYPE_CHK|TYPE_HIT;
	ene_pat[no]=60;
}
void EneMove3c(int no){
	// Moves by ene_move_work[0] while above y 8; a negative value set by script command 4 moves it
	// whatever its y.
	if(ene_y[no]<8||ene_move_work[0]<0)ene_y[no]+=ene_move_work[0];
}
void EneSet3d(int no){
	ene_x[no]=GetRandom(0,9,32);
	ene_y[no]=48;
	ene_gif[no]=51;
	ene_hp[no]=15;
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_work1[no]=0;
	ene_work2[no]=0;
	ene_pat[no]=61;
}
void EneMove3d(int no){
	// Falls 2 px per frame plus bg_move_work.
	ene_y[no]+=2+bg_move_work;
}
void EneSet3e(int no){
	// x is ene_move_work[0] for even slots and [1] for odd ones; the enemy starts 383 px above the
	// top.
	ene_x[no]=ene_move_work[no&1];
	ene_y[no]=-383;
	ene_gif[no]=53;
	ene_hp[no]=0;
	ene_type[no]=TYPE_CHK|TYPE_HIT;
	ene_pat[no]=62;
}
void EneMove3e(int no){
	// Falls 8 px per frame until y reaches 0, and always once ene_move_work[2] is 999. x follows
	// its shared target at 2 px per frame, so script commands 4 and 5 steer it.
	if(ene_y[no]<0||ene_move_work[2]==999)ene_y[no]+=8;
	if(ene_x[no]<ene_move_work[no&1])ene_x[no]+=2;
	else if(ene_x[no]>ene_move_work[no&1])ene_x[no]-=2;
}
void EneSet3f(int no){
	ene_x[no]=80;
	ene_y[no]=-20;
	ene_gif[no]=54;
	ene_hp[no]=9;
	ene_type[no]=TYPE_CHK|TYPE_HIT|TYPE_SRCH;
	ene_work1[no]=1;
	ene_pat[no]=63;
}
void EneMove3f(int no){
	// Zigzags between x 80 and 208 at 4 px per frame while falling 2.
	ene_x[no]+=ene_work1[no]*4;
	ene_y[no]+=2;
	if(ene_x[no]<=80||ene_x[no]>=208)ene_work1[no]=-ene_work1[no];
}
void EneSet40(int no){
	// Bullet carrier, idle and invisible until some slot asks to fire.
	ene_x[no]=0;
	ene_y[no]=0;
	ene_gif[no]=-1;
	ene_hp[no]=0;
	ene_type[no]=TYPE_CHK;
	ene_work1[no]=0;
	ene_work2[no]=0;
	ene_pat[no]=64;
}
void EneMove40(int no){
	// A live bullet moves by its velocity and vanishes on touching the ship (player slot 0) or
	// leaving the screen. An idle carrier takes a pending request while the shooter is visible,
	// launching from the shooter's center. An idle carrier frees itself once only carriers remain.
	if(ene_gif[no]!=-1){
		ene_x[no]+=ene_work1[no];
		ene_y[no]+=ene_work2[no];
		if(ene_hit[no]==0||ene_x[no]<-8||ene_x[no]>WIDTH||ene_y[no]<-8||ene_y[no]>HEIGHT)ene_gif[no]=-1;
	}else if(ene_shot_no!=-1&&ene_gif[ene_shot_no]!=-1){
		EneShot(ene_shot_no);
		ene_x[no]=ene_x[ene_shot_no]+gif_ene[ene_gif[ene_shot_no]].Width/2-4;
		ene_y[no]=ene_y[ene_shot_no]+gif_ene[ene_gif[ene_shot_no]].Height/2-4;
		ene_work1[no]=ene_shot_x;
		ene_work2[no]=ene_shot_y;
		ene_gif[no]=0;
		ene_shot_no=-1;
	}else{
		int ene_no=0;
		for(;ene_no<ENE_MAX;ene_no++)if(ene_pat[ene_no]!=-1&&ene_pat[ene_no]!=64)break;
		if(ene_no==ENE_MAX){
			ene_y[no]=-999;
			ene_gif[no]=60;
		}
	}
}
void EneSet50(int no){
	// Title: sprite 59 slides down to y 48, and the stored record is shown as the score.
	ene_x[no]=0;
	ene_y[no]=-32;
	ene_gif[no]=59;
	ene_hp[no]=0;
	ene_type[no]=TYPE_NONE;
	ene_work1[no]=48;
	ene_pat[no]=80;
	score=high_score;
	key_flag=0;
}
void EneMove50(int no){
	if(ene_y[no]<ene_work1[no])ene_y[no]+=2;
	else if(key_flag!=0){
		score=0;
		PlayWav(WAV_START,WAV_START);
		ene_y[no]=-999;
	}
}
void EneSet51(int no){
	// Invisible slot that holds a negative-wait script row until the next press.
	ene_x[no]=0;
	ene_y[no]=0;
	ene_gif[no]=-1;
	ene_hp[no]=0;
	ene_type[no]=TYPE_NONE;
	ene_pat[no]=81;
	key_flag=0;
}
void EneMove51(int no){
	if(key_flag!=0){
		ene_y[no]=-999;
		ene_gif[no]=60;
	}
}
void EneSet52(int no){
	ene_x[no]=159;
	ene_y[no]=-3;
	ene_gif[no]=-1;
	ene_hp[no]=0;
	ene_type[no]=TYPE_NONE;
	ene_work1[no]=0;
	ene_work2[no]=256;
	ene_pat[no]=82;
	PlayWav(WAV_GO,WAV_GO);
}
void EneMove52(int no){
	// work2 counts 256 frames per message: text 3 for 255 frames, then the ending sound with text
	// 4 for 255 more. It then clears the text and frees itself.
	ene_work2[no]--;
	if(ene_work2[no]>0)text_no=3+ene_work1[no];
	else if(ene_work1[no]==0){
		ene_work1[no]=1;
		ene_work2[no]=256;
		PlayWav(WAV_ENDING,WAV_ENDING);
	}else{
		text_no=-1;
		ene_y[no]=-999;
		ene_gif[no]=60;
	}
}
void EneSet53(int no){
	ene_x[no]=0;
	ene_y[no]=0;
	ene_gif[no]=-1;
	ene_hp[no]=0;
	ene_type[no]=TYPE_NONE;
	// Frees itself after 4 frames, so a negative-wait row holds the script at least that long.
	ene_work1[no]=4;
	ene_work2[no]=0;
	ene_pat[no]=83;
}
void EneMove53(int no){
	ene_work1[no]--;
	if(ene_work1[no]<=0){
		ene_y[no]=-999;
		ene_gif[no]=60;
	}
}
void EneSet60(int no){
	ene_x[no]=0;
	ene_y[no]=0;
	ene_gif[no]=-1;
	ene_hp[no]=0;
	ene_type[no]=TYPE_NONE;
	ene_work1[no]=12;
	ene_work2[no]=0;
	ene_pat[no]=96;
	// The bonus counter starts at 1000.
	ene_move_work[0]=1000;
	key_flag=0;
}
void EneMove60(int no){
	// Waits for a press, then drops the ship from y -32 at 2 px per frame. It steers +6 while held
	// and -6 when released (key_flag*12-6) within 0-288. When the ship passes the bottom, ten
	// times the counter is added: two hits leave 900, giving 9000.
	if(ene_work2[no]==0){
		if(key_flag!=0){
			ene_work2[no]=1;
			text_no=-1;
			my_x[0]=144;
			my_y[0]=-32;
			my_gif[0]=0;
		}
	}else if(my_y[0]<HEIGHT){
		my_x[0]=Math.Min(Math.Max(my_x[0]+key_flag*12-6,0),288);
		my_y[0]+=2;
	}else{
		score+=ene_move_work[0]*10;
		my_gif[0]=-1;
		ene_y[no]=-999;
		ene_gif[no]=60;
	}
}
void EneSet61(int no){
	// Bars at y no*32-8, even slots moving right at 4-8 px per frame and odd ones left.
	if((no&1)==0)ene_work2[no]=GetRandom(4,8,1);
	else ene_work2[no]=GetRandom(-8,-4,1);
	ene_x[no]=140;
	ene_y[no]=no*32-8;
	ene_gif[no]=61;
	ene_hp[no]=0;
	ene_type[no]=TYPE_CHK;
	ene_work1[no]=0;
	ene_pat[no]=97;
}
void EneMove61(int no){
	ene_x[no]+=ene_work2[no];
	// Bounces between x 0 and 288. Each contact takes 50 from the bonus counter and explodes the
	// bar, and all bars go once slot 0 leaves pattern 96.
	if(ene_x[no]<=0||ene_x[no]>=288)ene_work2[no]=-ene_work2[no];
	if(ene_pat[0]!=96)ene_y[no]=-999;
	else if(ene_hit[no]!=-1){
		ene_move_work[0]-=50;
		PlayWav(WAV_MYDAMAGE,WAV_MYDAMAGE);
		EneSet0f(no);
	}
}
void EneShot(int no){
	// Aims from the shooter's center at the ship's position plus 16. The longer axis gets speed 6
	// and the shorter a tenth-step fraction: gap (50,100) gives 50*10/100=5 and 5*6/10=3, so
	// (3,6). Signs are restored and the vertical speed raised to at least 2, so gap (100,-30)
	// becomes (6,-1), then (6,2).
	int x=my_x[0]+16-(ene_x[no]+gif_ene[ene_gif[no]].Width/2);
	int sign_x;
	int y=my_y[0]+16-(ene_y[no]+gif_ene[ene_gif[no]].Height/2);
	int sign_y;
	if(x<0)sign_x=-1;else sign_x=1;
	if(y<0)sign_y=-1;else sign_y=1;
	x*=sign_x;
	y*=sign_y;
	ene_shot_x=6;
	ene_shot_y=6;
	if(x<y)
		if(y!=0)ene_shot_x=x*10/y*6/10;
		else ene_shot_x=0;
	else
		if(x!=0)ene_shot_y=y*10/x*6/10;
		else ene_shot_y=0;
	ene_shot_x*=sign_x;
	ene_shot_y*=sign_y;
	if(ene_shot_y<2)ene_shot_y=2;
}
void BgInit(){
	scr_col=Color.Black;
	for(int no=0;no<BG_MAX;no++){
		bg_x[no]=0;
		bg_y[no]=0;
		bg_gif[no]=-1;
	}
	bg_move_pat=-1;
	bg_move_work=0;
}
void BgSet(int no){
	// Hides every background sprite before the chosen layout sets its own; BgMove then runs the
	// matching mover.
	for(int n=0;n<BG_MAX;n++)bg_gif[n]=-1;
	bg_move_pat=no;
	switch(bg_move_pat){
	case 0:BgSet0();break;case 1:BgSet1();break;case 2:BgSet2();break;case 3:BgSet3();break;case 4:BgSet4();break;
	}
}
void BgMove(){
	switch(bg_move_pat){
	case 0:BgMove0();break;case 1:BgMove1();break;case 2:BgMove2();break;case 3:BgMove3();break;case 4:BgMove4();break;
	}
}
void BgSet0(){
	scr_col=Color.Black;
	for(int no=0;no<BG_MAX;no++){
		// Stars at x 5-315 in steps of 10 and y 0-341 in steps of 11; the sprite index 0-2 also
		// adds to each star's speed.
		bg_x[no]=GetRandom(0,31,1)*10+5;
		bg_y[no]=GetRandom(0,31,11);
		bg_gif[no]=no%3;
	}
}
void BgMove0(){
	for(int no=0;no<BG_MAX;no++){
		// With bg_move_work 0 the stars stand still. Otherwise each moves by its sprite index plus
		// the scroll speed in the scroll's direction, and wraps between -3 and HEIGHT with a new
		// x.
		if(bg_move_work>0)bg_y[no]=bg_y[no]+bg_gif[no]+bg_move_work;
		else if(bg_move_work<0)bg_y[no]=bg_y[no]-bg_gif[no]+bg_move_work;
		if(bg_y[no]<=-3){
			bg_x[no]=GetRandom(0,31,1)*10+5;
			bg_y[no]=HEIGHT;
		}else if(bg_y[no]>=HEIGHT){
			bg_x[no]=GetRandom(0,31,1)*10+5;
			bg_y[no]=-3;
		}
	}
}
void BgSet1(){
	scr_col=Color.Black;
	bg_x[0]=-16;
	bg_y[0]=282;
	bg_gif[0]=3;
	bg_x[1]=-16;
	bg_y[1]=222;
	bg_gif[1]=4;
	bg_x[2]=-16;
	bg_y[2]=261;
	bg_gif[2]=5;
	// Items sit 22 px apart in three height bands chosen by no%3.
	for(int no=3;no<BG_MAX;no++){
		bg_x[no]=(no-1)*22;
		bg_y[no]=GetRandom(32+44*(no%3),76+44*(no%3),1);
		bg_gif[no]=GetRandom(0,2-no%3,1);
	}
}
void BgMove1(){
	bg_x[0]=-(my_x[0]/9);
	bg_x[1]=-(my_x[0]/36+12);
	// Parallax against the ship's x, with divisor bg_y/8: items with larger y shift less. At y 40
	// the divisor is 5, so a ship at 144 shifts the item 28 px; y stays at least 32, so the
	// divisor is never 0.
	for(int no=3;no<BG_MAX;no++)bg_x[no]=(no-1)*22-my_x[0]/(bg_y[no]/8);
}
void BgSet2(){
	scr_col=Color.Black;
	// Items 0-8 are columns 32-288 whose sprite index (1 or 2) is also a speed factor; items 11-15
	// drift near y 140 or 208.
	for(int no=0;no<=8;no++){
		bg_x[no]=(no+1)*32;
		bg_y[no]=GetRandom(0,21,16)+8;
		bg_gif[no]=no%2+1;
	}
	bg_x[9]=64;bg_y[9]=144;bg_gif[9]=6;
	bg_x[10]=128;bg_y[10]=144;bg_gif[10]=7;
	for(int no=11;no<BG_MAX;no++){
		bg_x[no]=GetRandom(0,31,10);
		if((no&1)==0)bg_y[no]=140-GetRandom(0,10,8);
		else bg_y[no]=208+GetRandom(0,10,8);
		bg_gif[no]=0;
	}
}
void BgMove2(){
	for(int no=0;no<=8;no++){
		// Each column moves by sprite × bg_move_work and wraps from the bottom to -3.
		bg_y[no]+=bg_gif[no]*bg_move_work;
		if(bg_y[no]>=HEIGHT)bg_y[no]=-3;
	}
	for(int no=11;no<BG_MAX;no++){
		// Drifters move right 1 px per frame and wrap to -3.
		bg_x[no]++;
		if(bg_x[no]>=WIDTH)bg_x[no]=-3;
	}
}
void BgSet3(){
	scr_col=Color.Black;
	bg_x[0]=-24;
	bg_y[0]=-96;
	bg_gif[0]=8;
	bg_x[1]=-24;
	bg_y[1]=-16;
	bg_gif[1]=9;
	for(int no=2;no<BG_MAX;no++){
		bg_x[no]=GetRandom(0,31,1)*10+5;
		bg_y[no]=GetRandom(0,31,11);
		bg_gif[no]=no%3;
	}
}
void BgMove3(){
	// Layer 0 jumps back 24 px every 12 frames while creeping down, wrapping to -96; layer 1's y
	// cycles from -16 to 0 every 16 frames. Stars fall at sprite index + 2.
	bg_x[0]+=2;
	if(bg_x[0]>=0)bg_x[0]=-24;
	bg_y[0]+=1;
	if(bg_y[0]>=HEIGHT)bg_y[0]=-96;
	bg_x[1]+=2;
	if(bg_x[1]>=336)bg_x[1]=-24;
	bg_y[1]+=1;
	if(bg_y[1]>=0)bg_y[1]=-16;
	for(int no=2;no<BG_MAX;no++){
		bg_y[no]=bg_y[no]+bg_gif[no]+2;
		if(bg_y[no]>=HEIGHT){
			bg_x[no]=GetRandom(0,31,1)*10+5;
			bg_y[no]=-3;
		}
	}
}
void BgSet4(){
	scr_col=Color.Black;
	// Both items start hidden; BgMove4 shows them from the next frame.
	bg_x[0]=0;bg_y[0]=160;bg_gif[0]=-1;
	bg_x[1]=-48;bg_y[1]=360;bg_gif[1]=-1;
}
void BgMove4(){
	bg_gif[0]=10;
	// Item 0 falls 8 px per frame and wraps to -128; item 1 rises 1 px per frame toward y
	// bg_move_work while that is positive.
	bg_y[0]+=8;
	if(bg_y[0]>=HEIGHT)bg_y[0]=-128;
	bg_gif[1]=10;
	if(bg_y[1]>bg_move_work&&bg_move_work>0)bg_y[1]--;
}
void HitCheck(){
	// Both hit tables are rebuilt each frame.
	for(int no=0;no<MY_MAX;no++)my_hit[no]=-1;
	for(int no=0;no<ENE_MAX;no++)ene_hit[no]=-1;
	// Only player sprites 0-6 count, so the damage flash (8) and explosion (9-11) never collide.
	// The player box, shrunk by hit_range per side, must strictly overlap the enemy's sprite box.
	// Loops run downward, so the lowest-numbered partner is the one kept.
	for(int my_no=MY_MAX-1;my_no>=0;my_no--)if(my_gif[my_no]>=0&&my_gif[my_no]<=6)
		for(int ene_no=ENE_MAX-1;ene_no>=0;ene_no--)if(ene_gif[ene_no]!=-1&&(ene_type[ene_no]&TYPE_CHK)!=0)
		 if(my_y[my_no]+hit_range[my_no]<ene_y[ene_no]+gif_ene[ene_gif[ene_no]].Height
		 && my_y[my_no]+gif_my[my_gif[my_no]].Height-hit_range[my_no]>ene_y[ene_no]
		 && my_x[my_no]+hit_range[my_no]<ene_x[ene_no]+gif_ene[ene_gif[ene_no]].Width
		 && my_x[my_no]+gif_my[my_gif[my_no]].Width-hit_range[my_no]>ene_x[ene_no]
		 ){
			my_hit[my_no]=ene_no;
			ene_hit[ene_no]=my_no;
		}
}
void PutText(){
	switch(text_no){
	case 0:
		if((game_frame&48)!=0)PutString("PRESS ANY KEY",240,Color.Red,Color.FromArgb(127,0,0));
		PutString("2005,2007  ixneno",296,Color.White,Color.Blue);
		break;
	case 1:
		if((game_frame&8)!=0)PutString("G O !!",160,Color.Yellow,Color.Red);
		break;
	case 2:
		if((game_frame&16)!=0)PutString("W A R N I N G !!",160,Color.Red,Color.FromArgb(127,0,0));
		break;
	case 3:
		PutString("M I S S I O N",152,Color.Cyan,Color.Blue);
		PutString("C O M P L E T E",168,Color.Cyan,Color.Blue);
		break;
	case 4:
		PutString("THANKS FOR PLAYING!!",96,Color.Yellow,Color.Red);
		PutString("PRESENTED BY",152,Color.Cyan,Color.Blue);
		PutString("ixneno",168,Color.White,Color.Blue);
		break;
	case 5:
		PutString("G A M E   O V E R",160,Color.Yellow,Color.Red);
		break;
	case 17:
	case 18:
	case 19:
	case 20:
	case 21:
		// Stage number from the low four bits: 19 shows STAGE 3.
		PutString("S T A G E  "+(text_no&15),152,Color.White,Color.Blue);
		if((game_frame&48)!=0)PutString("R E A D Y ?",168,Color.Red,Color.FromArgb(127,0,0));
		break;
	case 32:
	case 33:
	case 34:
	case 35:
		PutString("C O N T I N U E ?",136,Color.White,Color.Blue);
		PutString(""+(text_no&15),152,Color.Cyan,Color.Blue);
		// The highlight follows key_flag live, the same value MyMove reads when the count ends.
		if(key_flag==0){
			PutString("Y E S",184,Color.Gray,Color.Black);
			PutString("[  N O  ]",200,Color.Yellow,Color.Red);
		}else{
			PutString("[ Y E S ]",184,Color.Yellow,Color.Red);
			PutString("N O",200,Color.Gray,Color.Black);
		}
		break;
	case 48:
		PutString("B O N U S  S T A G E",152,Color.Yellow,Color.Red);
		if((game_frame&48)!=0)PutString("R E A D Y ?",168,Color.Red,Color.FromArgb(127,0,0));
		break;
	}
}
void PutString(string s,int x,int y,Color fc,Color bc){
	// Draws a one-pixel-offset shadow in bc, then the text in fc.
	scr.DrawString(s,font,new SolidBrush(bc),x+1,y+1);
	scr.DrawString(s,font,new SolidBrush(fc),x,y);
}
void PutString(string s,int y,Color fc,Color bc){
	// Centers the text across the full width in a 20 px band at y; counting trailing spaces
	// centers space-padded strings by their whole width.
	StringFormat sf=new StringFormat();
	sf.Alignment=StringAlignment.Center;
	sf.FormatFlags=StringFormatFlags.MeasureTrailingSpaces;
	RectangleF rcInfo=new RectangleF(1,y+1,WIDTH,20);
	scr.DrawString(s,font,new SolidBrush(bc),rcInfo,sf);
	rcInfo=new RectangleF(0,y,WIDTH,20);
	scr.DrawString(s,font,new SolidBrush(fc),rcInfo,sf);
}
void PlayWav(int n,int p){
	// Starts sound n from memory without blocking. If n is above the recorded priority, SND_NOSTOP
	// makes the call fail while any sound is playing, so a sound interrupts only one recorded with
	// an equal or higher number. On success p, not n, is recorded.
	int flag=SND_MEMORY|SND_ASYNC;
	if(n>wav_no)flag|=SND_NOSTOP;
	if(PlaySound(wav_ptr[n],0,flag))wav_no=p;
}
int GetRandom(int l,int h,int m){
	// Uniform integer from l to h inclusive, times m: GetRandom(0,15,16) gives 0, 16, ..., 240.
	int rnd=random.Next(h-l+1);
	rnd+=l;
	rnd*=m;
	return rnd;
}}
