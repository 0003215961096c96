namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    /// <summary>
    /// The values SAMComm works with: the block layout and PCB bits of the T=1 protocol
    /// (ISO/IEC 7816-3, one-byte LRC), the SAM reader board's escape commands and its log and
    /// error texts. No SAM reader board is attached here, so no escape command is ever sent.
    /// </summary>
    internal static class Constants
    {
        // T=1 block: prologue NAD, PCB, LEN; information field; epilogue LRC.
        internal const int NAD_INDEX = 0;
        internal const int NAD_CHN_INDEX = 0;
        internal const int PCB_INDEX = 1;
        internal const int LEN_INDEX = 2;
        internal const int NAD_CHN_SIZE = 2;
        internal const int LEN_SIZE = 1;
        internal const int CRC_SIZE = 1;
        internal const int SWx_SIZE = 2;
        internal const byte LEN_NONE = 0x00;
        internal const byte PROTOCOL_T1_SIZE_ONE_BYTE_INF = 0x01;
        internal const byte PROTOCOL_T1_NAD = 0x00;

        // I-block: bit 8 clear; bit 7 is N(S), bit 6 the more-data bit.
        internal const byte PROTOCOL_T1_I_PCB_BIT8 = 0x80;
        internal const byte PROTOCOL_T1_PCB_I_NS_BIT = 0x40;
        internal const byte PROTOCOL_T1_PCB_I_NS_DEFAULT = 0x40;
        internal const byte PROTOCOL_T1_PCB_I_MORE_BIT = 0x20;
        internal const byte PROTOCOL_T1_PCB_I_MORE_DEFAULT = 0x20;

        // R-block: bits 8 and 7 are 10; bit 5 is N(R).
        internal const byte PROTOCOL_T1_R_PCB_BIT87 = 0xC0;
        internal const byte PROTOCOL_T1_PCB_R_BIT8 = 0x80;
        internal const byte PROTOCOL_T1_PCB_ACK = 0x80;
        internal const byte PROTOCOL_T1_PCB_R_NR_BIT = 0x10;
        internal const byte PROTOCOL_T1_PCB_BIT_NONE = 0x00;

        // S-block: bits 8 and 7 are 11; the low bits give the type (0 resync, 1 IFS, 2 abort,
        // 3 waiting time extension); bit 6 marks the response.
        internal const byte PROTOCOL_T1_S_PCB_BIT8 = 0xC0;
        internal const byte PROTOCOL_T1_S_PCB_NOT_BIT8 = 0x3F;
        internal const byte PROTOCOL_T1_S_PCB_RESYNCH_REQUEST = 0x00;
        internal const byte PROTOCOL_T1_S_PCB_IFS_REQUEST = 0x01;
        internal const byte PROTOCOL_T1_PCB_S_RESYNC = 0xE0;
        internal const byte PROTOCOL_T1_PCB_S_IFS_REQUEST = 0xE1;

        // The SAM reader board and its escape commands.
        internal const string BOARD_SAM_CARD_READER_NAMETAG = "sam board";
        internal const string BOARD_SAM_CARD_READER_NOT_FOUND = "The SAM card reader was not found.";
        internal const string EXTERNAL_SAM_READER_BOARD_IDENTIFYNAME = "Checking whether ";
        internal const string PCSCCONTROLMETHOD_BOARD_RUNNING = " is an external SAM reader board.";
        internal const string CTRL_CMD_CRYPTO_PROTOCOLTX_STRING = "E2";
        internal const string CTRL_CMD_CRYPTO_PROTOCOLTXEXT_STRING = "E3";
        internal const string BOARD_STOPCLOCK_ESC_COMMAND = "E4";
        internal const string BOARD_RESTARTCLOCK_ESC_COMMAND = "E5";
        internal const string BOARD_ESCCMD_SUCCESS_STATE = "00";
        internal const string BOARD_ESCCMD_STOPCLOCK_FAILED = "Stopping the SAM clock failed on ";
        internal const string BOARD_ESCCMD_RESTARTLOCK_FAILED = "Restarting the SAM clock failed on ";
        internal const string HEXADECIMAL_BASENUMBER = "X2";

        // Extended APDUs through the reader's control channel.
        internal const uint SCARD_CTL_CODE_4_SETEXTENDEDAPDU_VALUE = 0x00313520;
        internal const string SCARD_CTL_CODE_4_SETEXTENDEDAPDU_PREFIX = "FF";
        internal const string SCARD_CTL_CODE_4_SETEXTENDEDAPDU = "00";
        internal const string SCARD_CTL_CODE_4_SETEXTENDEDAPD_FAILED = "Sending the extended APDU failed: ";
        internal const string SCARD_CTL_CODE_4_SETEXTENDEDAPD_ERROR = "The reader refused the extended APDU.";
        internal const string SW1_CORRECTLY_EXECUTED = "90";
        internal const string PCSC_SCardEXECUTEOK = "0000";

        // Locking, reset and logging.
        internal const int SAMCOMM_LOCKTIMEOUT = 10000;
        internal const string SAMCOMM_LOCKOPERATIONFAILED = "The SAM channel was not free within {0} ms.";
        internal const string SAMCOMM_LOCKTIMEOUT_FORSAMCARD = "The SAM channel was not free in time.";
        internal const int COLDRESET_CONNECTION_WAITTime = 500;
        internal const string COLDRESET_RETURNED_ERROR = "The SAM cold reset failed: {0}";
        internal const string SAM_ATR_DEBUGTAG = "SAM ATR: ";
        internal const string META_LOG_REQDATA = "SAM request: {0}";
        internal const string META_LOG_RSPDATA = "SAM response: {0}";
        internal const string META_LOG_RSPTAIL = "SAM status: {0}";
        internal const string FORMAT_NOT_UNDERSTOOD = "The block from the SAM channel is not understood.";
        internal const string WRITE_TO_PCSC_READER_FAILED = "Writing to the PC/SC reader failed.";
    }
}
