/*
 * Declares the interop struct and constants used with the PC/SC smart-card API: a reader-state
 * record laid out for native calls, plus card disposition, protocol and card-state codes and a set
 * of ASN.1 item type numbers.
 */
using System;
using System.Runtime.InteropServices;

namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// Sequential layout keeps the fields in declared order, and the ANSI charset marshals szReader
    /// as a narrow char pointer, matching the native ANSI reader-state record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct ReaderState
    {
        [MarshalAs(UnmanagedType.LPStr)]
        public string szReader;

        public IntPtr pvUserData;

        public CardState dwCurrentState;

        public CardState dwEventState;

        /// <summary>
        /// Counts how many bytes of rgbAtr are valid, since the array is always marshaled as 36
        /// bytes.
        /// </summary>
        public uint cbAtr;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        public byte[] rgbAtr;  
    }

    /// <summary>
    /// The values are the ASN.1 universal tag numbers of each type; for example, OctetString is 4
    /// and Utf8String is 12.
    /// </summary>
    public enum MibItemType
    {
        Boolean = 1,
        Integer = 2,
        OctetString = 4,
        Null = 5,
        ObjectIdentifier = 6,
        Utf8String = 12,
        RelativeOID = 13
    }

    public enum CardDispositionMode
    {
        SCARD_LEAVE_CARD = 0,
        SCARD_RESET_CARD = 1,
        SCARD_UNPOWER_CARD = 2,
        SCARD_EJECT_CARD = 3,
        /// <summary>
        /// An alias with the same value 0, so both names compare equal.
        /// </summary>
        LeaveCard = SCARD_LEAVE_CARD
    }

    public enum ProtocolType
    {
        SCARD_PROTOCOL_UNDEFINED = 0x00000000,
        SCARD_PROTOCOL_T0 = 0x00000001,
        SCARD_PROTOCOL_T1 = 0x00000002,
        SCARD_PROTOCOL_RAW = 0x00010000,
        Undefined = SCARD_PROTOCOL_UNDEFINED,
        PCSC_T0 = SCARD_PROTOCOL_T0,
        PCSC_T1 = SCARD_PROTOCOL_T1
    }

    /// <summary>
    /// Flags combine bitwise; for example, SCARD_STATE_CHANGED | SCARD_STATE_PRESENT gives 0x22, so
    /// test single bits with a mask.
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
        SCARD_STATE_PRESENT = 0x00000020,
        SCARD_STATE_ATRMATCH = 0x00000040,
        SCARD_STATE_EXCLUSIVE = 0x00000080,
        SCARD_STATE_INUSE = 0x00000100,
        SCARD_STATE_MUTE = 0x00000200,
        SCARD_STATE_UNPOWERED = 0x00000400
    }
}
