/*
 * Reassembles a utility command response that arrives split over several S-packets into one byte
 * buffer, and maps the ASCII result string in its header to a UtilCommandResult. A caller passes
 * each received SPacket to AddPacket in arrival order until it returns true. The first packet
 * fixes Class, Instruction, UsrString and the expected data length, and later packets are appended
 * whole. Two static tables, built lazily under one lock, map result codes to strings and back and
 * must stay exact inverses. The enums give S-packet channels, message types, sentinels and sizes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using ELBETO.AsureID.Common;

using ELBETO.AsureID.Common.Communication;
using ELBETO.AsureID.Printing;
// Disabling XmlDoc warnings for self-explanatory data structs and enums
#pragma warning disable 1591

namespace ELBETO.AsureID.Printing.Leonardo
{
    public class UtilCommandResponse
    {
        /// <summary>
        /// Byte index in the first packet where the response fields start: Class is read at 8 and
        /// Instruction at 12.
        /// </summary>
        private const int MESSAGE_HEADER_DATA_OFFSET = 8;
        /// <summary>
        /// Relative to MESSAGE_HEADER_DATA_OFFSET, so the expected data length is read from
        /// absolute bytes 16 to 19 of the first packet.
        /// </summary>
        private const int UTIL_CMD_RESPONSE_DATA_LENGTH_OFFSET = 8;

        /// <summary>
        /// Shared by both lookup-table getters, so concurrent first reads build each table only
        /// once.
        /// </summary>
        public static object _lookupTableLock = new object();
        private static volatile SortedDictionary<UtilCommandResult, string> _commandResultUsrStringLookupTable = null;

        /// <summary>
        /// These strings are matched exactly, case included, against UsrString, and each must
        /// appear in both lookup tables.
        /// </summary>
        public const string UTIL_CMD_USR_STRING_SUCCESS = "USR_CMD_SUCCESSFUL";
        public const string UTIL_CMD_USR_STRING_LEN_INCORRECT = "USR_LEN_INCORRECT";
        public const string UTIL_CMD_USR_STRING_PARAM_INCORRECT = "USR_PARAM_INCORRECT";
        public const string UTIL_CMD_USR_STRING_INVALID_INS = "USR_INVALID_INS";
        public const string UTIL_CMD_USR_STRING_INVALID_CLA = "USR_INVALID_CLA";
        public const string UTIL_CMD_USR_STRING_SYSTEM_ERROR = "USR_SYSTEM_ERROR";
        public const string UTIL_CMD_USR_STRING_CMD_FLOW_INCORRECT = "USR_CMD_FLOW_INCORRECT";
        public const string UTIL_CMD_USR_STRING_PRINTER_RESET = "USR_PRINTER_RESET";
        public const string UTIL_CMD_USR_STRING_CMD_UNAVAILABLE = "USR_CMD_UNAVAILABLE";
        public const string UTIL_CMD_USR_STRING_PRINTER_BUSY = "USR_PRINTER_BUSY";

        private static volatile SortedDictionary<string, UtilCommandResult> _usrStringUtilCommandResultLookupTable = null;

        /// <summary>
        /// Built on the first call while holding _lookupTableLock; every later call returns the
        /// same instance, which all callers share.
        /// </summary>
        public static SortedDictionary<UtilCommandResult, string> CommandResultUsrStringLookupTable
        {
            get
            {
                lock (_lookupTableLock)
                {
                    if (_commandResultUsrStringLookupTable == null)
                    {
                        _commandResultUsrStringLookupTable = new SortedDictionary<UtilCommandResult, string>();
                        _commandResultUsrStringLookupTable.Add(UtilCommandResult.USR_CMD_SUCCESSFUL, UtilCommandResponse.UTIL_CMD_USR_STRING_SUCCESS);
                        _commandResultUsrStringLookupTable.Add(UtilCommandResult.USR_LEN_INCORRECT, UtilCommandResponse.UTIL_CMD_USR_STRING_LEN_INCORRECT);
                        _commandResultUsrStringLookupTable.Add(UtilCommandResult.USR_PARAM_INCORRECT, UtilCommandResponse.UTIL_CMD_USR_STRING_PARAM_INCORRECT);
                        _commandResultUsrStringLookupTable.Add(UtilCommandResult.USR_INVALID_INS, UtilCommandResponse.UTIL_CMD_USR_STRING_INVALID_INS);
                        _commandResultUsrStringLookupTable.Add(UtilCommandResult.USR_INVALID_CLA, UtilCommandResponse.UTIL_CMD_USR_STRING_INVALID_CLA);
                        _commandResultUsrStringLookupTable.Add(UtilCommandResult.USR_SYSTEM_ERROR, UtilCommandResponse.UTIL_CMD_USR_STRING_SYSTEM_ERROR);
                        _commandResultUsrStringLookupTable.Add(UtilCommandResult.USR_CMD_FLOW_INCORRECT, UtilCommandResponse.UTIL_CMD_USR_STRING_CMD_FLOW_INCORRECT);
                        _commandResultUsrStringLookupTable.Add(UtilCommandResult.USR_PRINTER_RESET, UtilCommandResponse.UTIL_CMD_USR_STRING_PRINTER_RESET);
                        _commandResultUsrStringLookupTable.Add(UtilCommandResult.USR_CMD_UNAVAILABLE, UtilCommandResponse.UTIL_CMD_USR_STRING_CMD_UNAVAILABLE);
                        _commandResultUsrStringLookupTable.Add(UtilCommandResult.USR_PRINTER_BUSY, UtilCommandResponse.UTIL_CMD_USR_STRING_PRINTER_BUSY);
                    }
                    return _commandResultUsrStringLookupTable;
                }
            }
        }

        /// <summary>
        /// Reverse of CommandResultUsrStringLookupTable and used by CommandResult;
        /// USR_CMD_RESULT_UNKNOWN has no entry in either table.
        /// </summary>
        internal  static SortedDictionary<string, UtilCommandResult> UsrStringUtilCommandResultLookupTable
        {
            get
            {
                lock (_lookupTableLock)
                {
                    if (_usrStringUtilCommandResultLookupTable == null)
                    {
                        _usrStringUtilCommandResultLookupTable = new SortedDictionary<string, UtilCommandResult>();
                        _usrStringUtilCommandResultLookupTable.Add(UtilCommandResponse.UTIL_CMD_USR_STRING_SUCCESS, UtilCommandResult.USR_CMD_SUCCESSFUL);
                        _usrStringUtilCommandResultLookupTable.Add(UtilCommandResponse.UTIL_CMD_USR_STRING_LEN_INCORRECT, UtilCommandResult.USR_LEN_INCORRECT);
                        _usrStringUtilCommandResultLookupTable.Add(UtilCommandResponse.UTIL_CMD_USR_STRING_PARAM_INCORRECT, UtilCommandResult.USR_PARAM_INCORRECT);
                        _usrStringUtilCommandResultLookupTable.Add(UtilCommandResponse.UTIL_CMD_USR_STRING_INVALID_INS, UtilCommandResult.USR_INVALID_INS);
                        _usrStringUtilCommandResultLookupTable.Add(UtilCommandResponse.UTIL_CMD_USR_STRING_INVALID_CLA, UtilCommandResult.USR_INVALID_CLA);
                        _usrStringUtilCommandResultLookupTable.Add(UtilCommandResponse.UTIL_CMD_USR_STRING_SYSTEM_ERROR, UtilCommandResult.USR_SYSTEM_ERROR);
                        _usrStringUtilCommandResultLookupTable.Add(UtilCommandResponse.UTIL_CMD_USR_STRING_CMD_FLOW_INCORRECT, UtilCommandResult.USR_CMD_FLOW_INCORRECT);
                        _usrStringUtilCommandResultLookupTable.Add(UtilCommandResponse.UTIL_CMD_USR_STRING_PRINTER_RESET, UtilCommandResult.USR_PRINTER_RESET);
                        _usrStringUtilCommandResultLookupTable.Add(UtilCommandResponse.UTIL_CMD_USR_STRING_CMD_UNAVAILABLE, UtilCommandResult.USR_CMD_UNAVAILABLE);
                        _usrStringUtilCommandResultLookupTable.Add(UtilCommandResponse.UTIL_CMD_USR_STRING_PRINTER_BUSY, UtilCommandResult.USR_PRINTER_BUSY);
                    }
                }
                    
                return _usrStringUtilCommandResultLookupTable;
            }
        }

        /// <summary>
        /// Null until a first packet is parsed, then sized to the expected total data length.
        /// </summary>
        public byte[] Data = null;
        public int Class;
        public int Instruction;
        public string UsrString;
        /// <summary>
        /// Becomes true once the data received reaches the expected length; AddPacket returns this
        /// value.
        /// </summary>
        public bool UtilCommandComplete = false;

        /// <summary>
        /// _fullCmdDataPayloadLen is the expected data length set from the first packet;
        /// _curDataPayloadLen counts the bytes copied so far and is the write offset for the next
        /// packet.
        /// </summary>
        bool _isCardbuilderOrX6CommandResponse = false;
        int  _fullCmdDataPayloadLen  = 0;
        int  _curDataPayloadLen      = 0;
        

        /// <summary>
        /// A null or unrecognised string yields USR_CMD_RESULT_UNKNOWN instead of throwing.
        /// </summary>
        public UtilCommandResult CommandResult
        {
            get
            {
                if (UsrString != null && UsrStringUtilCommandResultLookupTable.ContainsKey(UsrString))
                {
                    return UsrStringUtilCommandResultLookupTable[UsrString];
                }
                return UtilCommandResult.USR_CMD_RESULT_UNKNOWN;
            }
        }

        /// <summary>
        /// Returns true only when the whole response has been collected. A null packet, a null
        /// payload or a payload under 16 bytes is ignored and returns the current state. Parse
        /// errors and oversized follow-up packets are logged and return false.
        /// </summary>
        public bool AddPacket(SPacket spacket)
        {
            if (spacket != null && spacket.PayloadData != null && spacket.PayloadData.Length >= 16)
            {
                // Data still being null means no first packet has been accepted yet, so this
                // packet's header is parsed.
                if (this.Data == null)
                    // first packet received for this command response:
                {
                    try
                    {
                        int curByteIndx = MESSAGE_HEADER_DATA_OFFSET;
                        // Only the low byte of the message type is compared: the unchecked cast
                        // turns CBUtilRes 0x2CB into 0xCB, and X6UtilRes is 0x62.
                        _isCardbuilderOrX6CommandResponse = (spacket.PayloadData[0] == unchecked((byte)SPacketMessageType.CBUtilRes) || spacket.PayloadData[0] == (byte)SPacketMessageType.X6UtilRes);
                        this.Class = BitConverter.ToInt32(spacket.PayloadData, curByteIndx);

                        this.Instruction = BitConverter.ToInt32(spacket.PayloadData, curByteIndx + 4);

                        if (_isCardbuilderOrX6CommandResponse)
                        {
                            // The result-string length sits at bytes 20 to 23 and the string
                            // starts at byte 24. If the packet is shorter than 24 bytes, it is
                            // only logged, Data stays null and the next packet is again parsed as
                            // a first packet.
                            if (spacket.PayloadData.Length >= 24)
                            {
                                int lenUsrString = BitConverter.ToInt32(spacket.PayloadData, curByteIndx + 12);
                                this.UsrString = System.Text.Encoding.ASCII.GetString(spacket.PayloadData, curByteIndx + 16 , lenUsrString);

                                _fullCmdDataPayloadLen = BitConverter.ToInt32(spacket.PayloadData, curByteIndx + UTIL_CMD_RESPONSE_DATA_LENGTH_OFFSET);
                                // Raises the expected length to at least the data bytes that
                                // follow the 48-byte header. Example: a 100-byte first packet
                                // holds 52 data bytes, so a stated length of 200 stays 200 but a
                                // stated length of 10 becomes 52.
                                if (_fullCmdDataPayloadLen < spacket.PayloadData.Length - curByteIndx - 40)
                                {
                                    _fullCmdDataPayloadLen = spacket.PayloadData.Length - curByteIndx - 40;
                                }
                                curByteIndx += 40;

                                // Example: with 100 bytes and a length of 200, 100 >= 48 + 200 is
                                // false, so more packets are needed; the 52 bytes present are
                                // copied now.
                                this.UtilCommandComplete = spacket.PayloadData.Length >= curByteIndx + _fullCmdDataPayloadLen;
                                this.Data = new byte[_fullCmdDataPayloadLen];
                                Array.Copy(spacket.PayloadData, curByteIndx, this.Data, _curDataPayloadLen, spacket.PayloadData.Length - curByteIndx);
                            }
                            else
                            {
                                Logging.Instance.LogEvent(this, TraceEventType.Error, "Incomplete packet received: " + BitConverter.ToString(spacket.PayloadData));
                            }
                        }
                        else
                        {
                            // The catch below logs this, and AddPacket returns false.
                            throw new NotSupportedException("SPacket message header not a valid utility command response type: " + spacket.PayloadData[0].ToString());
                        }

                        _curDataPayloadLen += spacket.PayloadData.Length - curByteIndx;
                    }
                    catch (Exception ex)
                    {
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                        return false;
                    }
                }
                else
                {
                    // Follow-up packets carry only data, with no header. Example: after 52 of 200
                    // bytes, a 148-byte packet fits exactly and completes the response, while a
                    // 149-byte packet is rejected here without copying.
                    if (spacket.PayloadData.Length > this.Data.Length - _curDataPayloadLen)
                    {
                        Logging.Instance.LogEvent(this, TraceEventType.Error, "Packet exceeds expected command response length: " + BitConverter.ToString(spacket.PayloadData));
                        return false;
                    }
                    Array.Copy(spacket.PayloadData, 0, this.Data, _curDataPayloadLen, spacket.PayloadData.Length);
                    _curDataPayloadLen += spacket.PayloadData.Length;
                    this.UtilCommandComplete = (_curDataPayloadLen >= _fullCmdDataPayloadLen);
                }
            }

            return this.UtilCommandComplete;
        }
    };

    /// <summary>
    /// Result codes of a utility command response.
    /// </summary>
    public enum UtilCommandResult : int
    {
        USR_CMD_SUCCESSFUL = 0,
        USR_LEN_INCORRECT = 1,
        USR_PARAM_INCORRECT = 2,
        USR_INVALID_INS = 3,
        USR_INVALID_CLA = 4,
        USR_SYSTEM_ERROR = 5,
        USR_CMD_FLOW_INCORRECT = 6,
        USR_PRINTER_RESET = 7,
        USR_CMD_UNAVAILABLE = 8,
        USR_PRINTER_BUSY = 9,
        /// <summary>
        /// Values 0 to 9 each have a string in both lookup tables; this value is only the fallback
        /// of CommandResult.
        /// </summary>
        USR_CMD_RESULT_UNKNOWN = 10,
    }

    #region Transmission API extracted enums
    /// <summary>
    /// S-Packet channel.
    /// </summary>
    public enum SPacketChannel : ushort
    {
        Command = 0,
        Data = 1,
    };

    /// <summary>
    /// S-Packet message types describing how incoming S-packet data is handled.
    /// </summary>
    public enum SPacketMessageType : uint
    {
        LegacyData = 0,
        LegacyCmd = 1,
        LegacyCmdRsp = 2,

        X6PrintJob = 96, //0x60
        X6UtilReq = 97, //0x61
        X6UtilRes = 98, //0x62
        X6AsyncMsg = 99, //0x63
        X6Upgrade = 103, //0x67
        X6OptChange = 104, //0x68
        X6OptInit = 105, //0x69

        /// <summary>
        /// All CB values share the low byte 0xCB and differ only in the bits above it, so a cast to
        /// byte cannot tell them apart.
        /// </summary>
        CBPrintJob = 203, //0xCB
        CBUtilReq = 459, //0x1CB
        CBUtilRes = 715, //0x2CB
        CBAsyncMsg = 971, //0x3CB
        CBSerialIn = 1483, //0x5CB
        CBSerialOut = 1739, //0x6CB
        CBUpgrade = 1995, //0x7CB
        CBOptChange = 2251, //0x8CB
        CBOptInit = 2507, //0x9CB

        CarbuilderLaserJob = 7883, //0x1ECB

        DisplayFileChange = 10443, //0x28CB
    };

    /// <summary>
    /// Sentinel marks the beginning of an S-packet.
    /// </summary>
    public enum SPacketSentinel : ushort
    {
        Fs = 0x7346,
        Fg = 0x6746,
        Fa = 0x6146,
        eP = 0x5065,
    };
    /// <summary>
    /// Sizes of S-Packets.
    /// </summary>
    public enum SPacketSizeOfPackets : ushort
    {
        /// <summary>
        /// 0xFFFF is 65535, the largest ushort, one short of 65536.
        /// </summary>
        Small512 = 0x200,
        Large64k = 0xFFFF,
    };
    #endregion
};
