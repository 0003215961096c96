/* Stand-in for pcProxAPI.dll, the USB prox reader SDK of the ProxVolume driver. No prox reader is
 * attached here: connecting fails, the device count is zero and no badge id is ever read. */
#include <stdint.h>

static int32_t lastError = 0;

int32_t USBConnect(int32_t *did) { return 0; }
int16_t GetDevCnt(void) { return 0; }
int32_t SetActDev(int16_t index) { return 0; }
int32_t GetDevName(char *name) { if (name) name[0] = 0; return 0; }
int16_t GetActiveID(uint8_t *buf, int16_t size) { return 0; }
int32_t GetLastLibErr(void) { return lastError; }
int32_t ReadCfg(void) { return 0; }
int32_t WriteCfg(void) { return 0; }
int32_t GetFlags(void *flags) { return 0; }
int32_t SetFlags(void *flags) { return 0; }
int32_t GetIDBitCnts(void *counts) { return 0; }
int32_t SetIDBitCnts(void *counts) { return 0; }
