/* Stand-in for winscard.dll, the Windows smart card service (PC/SC): the service answers, but no
   reader is attached, so listing finds none, connecting to any reader name or asking for its state
   fails with SCARD_E_NO_READERS_AVAILABLE, and no card handle exists. Mapped by Mono dllmap in
   bin/ELBETO.AsureID.Core.dll.config. */
#include <stdint.h>

#define SCARD_S_SUCCESS 0x00000000
#define SCARD_E_INVALID_HANDLE 0x80100003
#define SCARD_E_NO_READERS_AVAILABLE 0x8010002E

typedef int32_t LONG;
typedef uint32_t DWORD;
typedef uintptr_t SCARDCONTEXT;
typedef uintptr_t SCARDHANDLE;

static SCARDCONTEXT lastContext = 0;

LONG SCardEstablishContext(DWORD scope, const void *reserved1, const void *reserved2, SCARDCONTEXT *context)
{
    *context = ++lastContext;
    return SCARD_S_SUCCESS;
}

LONG SCardReleaseContext(SCARDCONTEXT context)
{
    return context != 0 ? SCARD_S_SUCCESS : (LONG)SCARD_E_INVALID_HANDLE;
}

LONG SCardListReadersA(SCARDCONTEXT context, const char *groups, char *readers, DWORD *readersLen)
{
    return context != 0 ? (LONG)SCARD_E_NO_READERS_AVAILABLE : (LONG)SCARD_E_INVALID_HANDLE;
}

LONG SCardConnect(SCARDCONTEXT context, const char *reader, DWORD shareMode, DWORD preferredProtocols, SCARDHANDLE *card, DWORD *activeProtocol)
{
    return context != 0 ? (LONG)SCARD_E_NO_READERS_AVAILABLE : (LONG)SCARD_E_INVALID_HANDLE;
}

LONG SCardGetStatusChangeA(SCARDCONTEXT context, DWORD timeout, void *readerStates, DWORD readerCount)
{
    return context != 0 ? (LONG)SCARD_E_NO_READERS_AVAILABLE : (LONG)SCARD_E_INVALID_HANDLE;
}

LONG SCardDisconnect(SCARDHANDLE card, DWORD disposition)
{
    return SCARD_E_INVALID_HANDLE;
}

LONG SCardTransmit(SCARDHANDLE card, const void *sendPci, const uint8_t *sendBuffer, DWORD sendLength, void *recvPci, uint8_t *recvBuffer, DWORD *recvLength)
{
    return SCARD_E_INVALID_HANDLE;
}

LONG SCardControl(SCARDHANDLE card, DWORD controlCode, const void *inBuffer, DWORD inSize, void *outBuffer, DWORD outSize, DWORD *bytesReturned)
{
    *bytesReturned = 0;
    return SCARD_E_INVALID_HANDLE;
}

/* Further calls of the iDirector PC/SC readers (030, 027): the context calls succeed, and every
   call on a card handle fails, as there is never a card connected. */
LONG SCardIsValidContext(SCARDCONTEXT context)
{
    return context != 0 ? SCARD_S_SUCCESS : (LONG)SCARD_E_INVALID_HANDLE;
}

LONG SCardCancel(SCARDCONTEXT context)
{
    return SCardIsValidContext(context);
}

LONG SCardFreeMemory(SCARDCONTEXT context, void *memory)
{
    return SCARD_S_SUCCESS;
}

LONG SCardReconnect(SCARDHANDLE card, DWORD shareMode, DWORD preferredProtocols, DWORD initialization, DWORD *activeProtocol)
{
    return SCARD_E_INVALID_HANDLE;
}

LONG SCardBeginTransaction(SCARDHANDLE card)
{
    return SCARD_E_INVALID_HANDLE;
}

LONG SCardEndTransaction(SCARDHANDLE card, DWORD disposition)
{
    return SCARD_E_INVALID_HANDLE;
}

LONG SCardStatus(SCARDHANDLE card, char *reader, DWORD *readerLen, DWORD *state, DWORD *protocol, uint8_t *atr, DWORD *atrLen)
{
    return SCARD_E_INVALID_HANDLE;
}

LONG SCardGetAttrib(SCARDHANDLE card, DWORD attribute, uint8_t *buffer, DWORD *length)
{
    return SCARD_E_INVALID_HANDLE;
}

LONG SCardSetAttrib(SCARDHANDLE card, DWORD attribute, const uint8_t *buffer, DWORD length)
{
    return SCARD_E_INVALID_HANDLE;
}
