/*
 * Managed forms of the PC/SC (winscard) constants and structures that reader code passes through
 * P/Invoke: return codes, protocol and share modes, card disposition, state bits, a vendor control
 * code and the SCARD_READERSTATE and SCARD_IO_REQUEST layouts. The enums are uint to match the
 * DWORD values winscard takes and returns, and the structs use sequential layout so their fields
 * line up with the native ones. InternalsVisibleTo lets the named driver assembly reach this
 * assembly's internal members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// The OK MiFare reader driver (027) sends its APDUs through this DLL's PC/SC API.
[assembly: InternalsVisibleTo("ELBETO.iDirector.Driver.OkMiFareReader")]

namespace ELBETO.iDirector.Driver.OKiClassReader
{
    /// <summary>
    /// PC/SC (winscard) return codes, and the Win32 codes the readers give.
    /// </summary>
    public enum ErrorType : uint
    {
        /// <summary>
        /// Success is zero, Win32 codes are small numbers and PC/SC codes sit at 0x80100000 and up;
        /// casting a returned uint to this enum keeps an unlisted code as its plain number.
        /// </summary>
        SCARD_S_SUCCESS = 0x00000000,
        ERROR_ACCESS_DENIED = 0x00000005,
        ERROR_GEN_FAILURE = 0x0000001F,
        SCARD_E_INVALID_HANDLE = 0x80100003,
        SCARD_E_INVALID_PARAMETER = 0x80100004,
        SCARD_E_INSUFFICIENT_BUFFER = 0x80100008,
        SCARD_E_UNKNOWN_READER = 0x80100009,
        SCARD_E_TIMEOUT = 0x8010000A,
        SCARD_E_SHARING_VIOLATION = 0x8010000B,
        SCARD_E_NO_READERS_AVAILABLE = 0x8010002E,
        SCARD_W_REMOVED_CARD = 0x80100069,
        SCARD_W_CARD_NOT_AUTHENTICATED = 0x8010006F
    }

    /// <summary>
    /// Flags because protocols are bits that combine: T0 | T1 = 3 offers either protocol and lets
    /// the reader choose.
    /// </summary>
    [Flags]
    public enum ProtocolType : uint
    {
        SCARD_PROTOCOL_UNDEFINED = 0x00000000,
        SCARD_PROTOCOL_T0 = 0x00000001,
        SCARD_PROTOCOL_T1 = 0x00000002
    }

    public enum ShareMode : uint
    {
        SCARD_SHARE_EXCLUSIVE = 1,
        SCARD_SHARE_SHARED = 2,
        SCARD_SHARE_DIRECT = 3
    }

    public enum CardDispositionMode : uint
    {
        SCARD_LEAVE_CARD = 0,
        SCARD_RESET_CARD = 1,
        SCARD_UNPOWER_CARD = 2,
        SCARD_EJECT_CARD = 3
    }

    /// <summary>
    /// The same values 0 to 2 as CardDispositionMode without eject, matching what SCardReconnect
    /// accepts as its initialization.
    /// </summary>
    public enum InitializationMode : uint
    {
        SCARD_LEAVE_CARD = 0,
        SCARD_RESET_CARD = 1,
        SCARD_UNPOWER_CARD = 2
    }

    public enum DeviceAttribute : uint
    {
        SCARD_ATTR_ATR_STRING = 0x00090303
    }

    /// <summary>
    /// Vendor reader control codes (SCARD_CTL_CODE(n) = 0x42000000 + n).
    /// </summary>
    public enum ReaderControlCode : uint
    {
        /// <summary>
        /// 3001 is 0xBB9, so the code is 0x42000BB9.
        /// </summary>
        CM_IOCTL_GET_FW_VERSION = 0x42000000 + 3001
    }

    /// <summary>
    /// Flags because an event state combines bits, e.g. CHANGED | PRESENT = 0x22 after a card
    /// arrives.
    /// </summary>
    [Flags]
    public enum CardState : uint
    {
        SCARD_STATE_UNAWARE = 0x00000000,
        SCARD_STATE_IGNORE = 0x00000001,
        SCARD_STATE_CHANGED = 0x00000002,
        SCARD_STATE_UNKNOWN = 0x00000004,
        SCARD_STATE_UNAVAILABLE = 0x00000008,
        SCARD_STATE_EMPTY = 0x00000010,
        SCARD_STATE_PRESENT = 0x00000020
    }

    /// <summary>
    /// Card family told by the ATR.
    /// </summary>
    public enum CardType
    {
        Unknown,
        Prox,
        iCLASS,
        MiFare,
        DesFire
    }

    /// <summary>
    /// SCARD_READERSTATE of SCardGetStatusChange.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ReaderState
    {
        /// <summary>
        /// With CharSet.Ansi on the struct the reader name marshals as an ANSI string pointer,
        /// matching the ANSI winscard entry points.
        /// </summary>
        public string szReader;
        public IntPtr pvUserData;
        public CardState dwCurrentState;
        public CardState dwEventState;
        public uint cbAtr;
        /// <summary>
        /// A fixed 36-byte array inline in the struct, as in the native layout; cbAtr tells how
        /// many of its bytes hold the ATR.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        public byte[] rgbAtr;
    }

    /// <summary>
    /// SCARD_IO_REQUEST: the protocol of an APDU sent with SCardTransmit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IORequest
    {
        public uint dwProtocol;
        public uint cbPciLength;

        public IORequest(ProtocolType protocol)
        {
            dwProtocol = (uint)protocol;
            // The length is the struct's own marshalled size: two uints, 8 bytes.
            cbPciLength = (uint)Marshal.SizeOf(typeof(IORequest));
        }
    }
}
