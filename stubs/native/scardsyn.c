/* Stand-in for scardsyn.dll, the vendor's contactless extensions of PC/SC (SCardCL* calls of the
 * MiFare reader and the SecureIssuance encoder). No reader or card is attached here, so there is
 * never a valid card handle to act on. */
#include <stdint.h>

#define SCARD_E_INVALID_HANDLE 0x80100003u

typedef intptr_t HANDLE;

uint32_t SCardCLICCTransmit(HANDLE card, const uint8_t *send, uint32_t sendLen, uint8_t *recv, uint32_t *recvLen) { return SCARD_E_INVALID_HANDLE; }
uint32_t SCardCLGetUID(HANDLE card, uint8_t *uid, uint32_t uidBufLen, uint32_t *uidLen) { return SCARD_E_INVALID_HANDLE; }
uint32_t SCardCLMifareLightWrite(HANDLE card, uint32_t block, const uint8_t *data, uint32_t len) { return SCARD_E_INVALID_HANDLE; }
uint32_t SCardCLMifareStdDecrementVal(HANDLE card, uint32_t block, const uint8_t *value, uint32_t len) { return SCARD_E_INVALID_HANDLE; }
uint32_t SCardCLMifareStdIncrementVal(HANDLE card, uint32_t block, const uint8_t *value, uint32_t len) { return SCARD_E_INVALID_HANDLE; }
uint32_t SCardCLMifareStdRestoreVal(HANDLE card, uint32_t oldBlock, uint32_t newBlock, int32_t sameSector) { return SCARD_E_INVALID_HANDLE; }
uint32_t SCardCLWriteMifareKeyToReader(HANDLE card, HANDLE ctx, const char *reader, uint32_t keyNr, uint32_t keyLen, const uint8_t *key, int32_t secured, uint32_t mode) { return SCARD_E_INVALID_HANDLE; }
