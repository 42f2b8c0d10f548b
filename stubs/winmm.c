/* Stand-in for PlaySound of Windows' winmm.dll (the sound device), which Linux lacks.
   Built into libwinmm.so beside BlastForce.exe; Mono loads it for [DllImport("winmm.dll")].
   It plays nothing: it takes a WAV from memory, keeps how long it would play (from its header),
   and with SND_NOSTOP refuses a new sound while the last one would still be playing. */
#include <stdio.h>
#include <string.h>
#include <time.h>
#define SND_NOSTOP 16
static double busy_until;
static double now(void){
	struct timespec t;
	clock_gettime(CLOCK_MONOTONIC,&t);
	return t.tv_sec+t.tv_nsec/1e9;
}
static unsigned le32(const unsigned char*p){
	return p[0]|p[1]<<8|p[2]<<16|(unsigned)p[3]<<24;
}
int PlaySound(const unsigned char*wav,int module,int flags){
	unsigned pos=12,end=le32(wav+4)+8,rate=le32(wav+28),len=0;
	if((flags&SND_NOSTOP)&&now()<busy_until)return 0;
	while(pos+8<=end){
		if(memcmp(wav+pos,"data",4)==0){
			len=le32(wav+pos+4);
			break;
		}
		pos+=8+le32(wav+pos+4);
	}
	busy_until=now()+(rate?(double)len/rate:0);
	fprintf(stderr,"PlaySound: %u bytes of sound, %.2f s, flags %d\n",len,rate?(double)len/rate:0,flags);
	return 1;
}
