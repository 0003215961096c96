/*
 * Drives a PC/SC contactless encoder through two channels: ordinary APDUs over a shared or
 * exclusive card connection, and vendor escape commands sent with SCardControl over a separate
 * direct connection that reads or writes MIB items. Every escape command first tears down the
 * normal connection and then rebuilds the reader context, so callers must call Connect again
 * before SendData or SendSecureData. Polling changes follow a fixed order: a subclass's
 * ConfigureEncoderPollingMode edits MIB items, CommitMibChangesAndResetRfField applies them and
 * reboots, and only then do card reads connect. MIB replies are parsed as type/length/value items
 * that start at offset 3, with byte 1 holding the status.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using ELBETO.SecureIssuance.CredentialEncoder;

namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// Reader for this encoder family; subclasses supply the polling setup by overriding
    /// ConfigureEncoderPollingMode.
    /// </summary>
    public class Ok5x27CkMiniBaseReader : Reader
    {
        /// <summary>
        /// Non-null only from a successful secure Connect until the next Disconnect, which also
        /// runs inside every escape command.
        /// </summary>
        protected Ok5x27CkMiniSecureChannel _okSecureChannel = null;
        public override bool UsingSecureChannel { get { return _okSecureChannel != null; } }
        public bool SupportMultiTechCards { get; set; }
        /// <summary>
        /// Holds, per RF protocol, three prebuilt escape APDUs plus the OID that GetMibPayload must
        /// find in the reply; the indexer throws KeyNotFoundException for a protocol not added in
        /// the constructor.
        /// </summary>
        protected SortedList<RfProtocol, AntennaeConfigMibInfo> MIB_CONFIG_ITEM_TABLE = new SortedList<RfProtocol, AntennaeConfigMibInfo>();
        /// <summary>
        /// Maps technology types to the one-byte ids used in the reader's polling-order list;
        /// MakeFirstInTechnologyPollingOrder searches that list for these ids.
        /// </summary>
        protected SortedList<TechnologyType, byte> TECHTYPE_TO_TECHORDER_ID_TABLE = new SortedList<TechnologyType, byte>();

        /// <summary>
        /// Only fills the lookup tables and stores the reader name; no connection is opened here.
        /// </summary>
        public Ok5x27CkMiniBaseReader(string pcscReaderName)
        {
            this.TECHTYPE_TO_TECHORDER_ID_TABLE.Add(TechnologyType.Prox, 0x01);
            this.TECHTYPE_TO_TECHORDER_ID_TABLE.Add(TechnologyType.iClass, 0x02);
            this.TECHTYPE_TO_TECHORDER_ID_TABLE.Add(TechnologyType.DESFire, 0x06);
            this.TECHTYPE_TO_TECHORDER_ID_TABLE.Add(TechnologyType.MiFARE, 0x03);
            this.TECHTYPE_TO_TECHORDER_ID_TABLE.Add(TechnologyType.Seos, 0x09);

            // Each entry keeps its enable, disable and get-value APDUs together with the matching
            // OID bytes, so the three polling methods stay in step for a given protocol.
            this.MIB_CONFIG_ITEM_TABLE.Add(RfProtocol.ProxAcsIso, new AntennaeConfigMibInfo()
            {
                MibEnableApdu = ConversionUtils.HexStringToByteArray("FF6800000F0200000D07020203010A01000101FF00"),
                MibDisableApdu = ConversionUtils.HexStringToByteArray("FF6800000F0200000D07020203010A010001010000"),
                MibGetValueApdu = ConversionUtils.HexStringToByteArray("FF6800000E0000000D07020203010A0100050000"),
                MibOid = new byte[] { 0x02, 0x02, 0x03, 0x01, 0x0A, 0x01 }
            });

            this.MIB_CONFIG_ITEM_TABLE.Add(RfProtocol.Felica, new AntennaeConfigMibInfo()
            {
                MibEnableApdu = ConversionUtils.HexStringToByteArray("FF6800000F0200000D07020203010704000101FF00"),
                MibDisableApdu = ConversionUtils.HexStringToByteArray("FF6800000F0200000D070202030107040001010000"),
                MibGetValueApdu = ConversionUtils.HexStringToByteArray("FF6800000E0000000D0702020301070400050000"),
                MibOid = new byte[] { 0x02, 0x02, 0x03, 0x01, 0x07, 0x04 }
            });

            this.MIB_CONFIG_ITEM_TABLE.Add(RfProtocol.ISO14443A, new AntennaeConfigMibInfo()
            {
                MibEnableApdu = ConversionUtils.HexStringToByteArray("FF6800000F0200000D07020203010301000101FF00"),
                MibDisableApdu = ConversionUtils.HexStringToByteArray("FF6800000F0200000D070202030103010001010000"),
                MibGetValueApdu = ConversionUtils.HexStringToByteArray("FF6800000E0000000D0702020301030100050000"),
                MibOid = new byte[] { 0x02, 0x02, 0x03, 0x01, 0x03, 0x01 }
            });

            this.MIB_CONFIG_ITEM_TABLE.Add(RfProtocol.ISO14443BCLASSIC, new AntennaeConfigMibInfo()
            {
                MibEnableApdu = ConversionUtils.HexStringToByteArray("FF6800000F0200000D07020203010401000101FF00"),
                MibDisableApdu = ConversionUtils.HexStringToByteArray("FF6800000F0200000D070202030104010001010000"),
                MibGetValueApdu = ConversionUtils.HexStringToByteArray("FF6800000E0000000D0702020301040100050000"),
                MibOid = new byte[] { 0x02, 0x02, 0x03, 0x01, 0x04, 0x01 }
            });

            this.MIB_CONFIG_ITEM_TABLE.Add(RfProtocol.ISO15693, new AntennaeConfigMibInfo()
            {
                MibEnableApdu = ConversionUtils.HexStringToByteArray("FF6800000F0200000D07020203010601000101FF00"),
                MibDisableApdu = ConversionUtils.HexStringToByteArray("FF6800000F0200000D070202030106010001010000"),
                MibGetValueApdu = ConversionUtils.HexStringToByteArray("FF6800000E0000000D0702020301060100050000"),
                MibOid = new byte[] { 0x02, 0x02, 0x03, 0x01, 0x06, 0x01 }
            });

            this.MIB_CONFIG_ITEM_TABLE.Add(RfProtocol.ISO14443ASTCNFC, new AntennaeConfigMibInfo()
            {
                MibEnableApdu = ConversionUtils.HexStringToByteArray("FF6800000F0200000D0702020301030A000101FF00"),
                MibDisableApdu = ConversionUtils.HexStringToByteArray("FF6800000F0200000D0702020301030A0001010000"),
                MibGetValueApdu = ConversionUtils.HexStringToByteArray("FF6800000E0000000D0702020301030A00050000"),
                MibOid = new byte[] { 0x02, 0x02, 0x03, 0x01, 0x03, 0x0A }
            });

            // Connect does nothing without this name, and the direct connection opened by
            // SendEscapeCommand uses it too.
            this.PcscReaderName = pcscReaderName;
        }

        /// <summary>
        /// Reads one MIB item by escape command and returns the value item that follows the OID
        /// item, or null on any failure; CommitMibChangesAndResetRfField reads bytes 0 to 3 of this
        /// result.
        /// </summary>
        public override byte[] GetReaderFirmwareVersion(out string errorMsg)
        {
            byte[] mibResponse = null;
            errorMsg = string.Empty;

            if (this.SendEscapeCommand(ConversionUtils.HexStringToByteArray("FF6800000A0000000D03010100050000"), out mibResponse, out errorMsg)
                    && GetMibError(mibResponse) == 0x00)
            {
                byte[] payload;
                // The OID passed here must match the start of the first item in the reply,
                // otherwise the result is null.
                if (GetMibPayload(mibResponse, new byte[] { 0x01, 0x01 }, 2, out payload))
                {
                    return payload;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first payload byte as two-digit hex text, for example 0x1A gives "0x1A", or
        /// "Unknown" when the escape command or parsing fails.
        /// </summary>
        public override string GetReaderBoardType(out string errorMsg)
        {
            byte[] mibResponse = null;
            errorMsg = string.Empty;

            if (this.SendEscapeCommand(ConversionUtils.HexStringToByteArray("FF6800000A0000000D03010200050000"), out mibResponse, out errorMsg)
                    && GetMibError(mibResponse) == 0x00)
            {
                byte[] payload;
                if (GetMibPayload(mibResponse, new byte[] { 0x01, 0x02 }, 2, out payload))
                {
                    return ("0x" + payload[0].ToString("X2"));
                }
            }

            return "Unknown";
        }

        /// <summary>
        /// Follows the same read pattern as GetReaderFirmwareVersion and returns the raw value
        /// bytes, or null.
        /// </summary>
        public override byte[] GetReaderUniqueID(out string errorMsg)
        {
            byte[] mibResponse = null;
            errorMsg = string.Empty;

            if (this.SendEscapeCommand(ConversionUtils.HexStringToByteArray("FF6800000A0000000D03010a00050000"), out mibResponse, out errorMsg)
                    && GetMibError(mibResponse) == 0x00)
            {
                byte[] payload;
                if (GetMibPayload(mibResponse, new byte[] { 0x01, 0x0A }, 2, out payload))
                {
                    return payload;
                }
            }

            return null;
        }

        /// <summary>
        /// The base version reports that nothing was changed, so ReadPacsFormatData and
        /// ReadCardSerialNumber skip the commit and reboot step unless a subclass overrides this.
        /// </summary>
        protected virtual bool ConfigureEncoderPollingMode(out string errorMsg)
        {
            errorMsg = string.Empty;
            return false;
        }

        /// <summary>
        /// Reads the polling-order list, swaps the wanted id into slot 0 and writes the whole list
        /// back. Example: list {01,02,06} with DESFire (06) becomes {06,02,01}. Returns true only
        /// when a write was sent and accepted, so a list that already starts with the id also
        /// yields false.
        /// </summary>
        protected bool MakeFirstInTechnologyPollingOrder(TechnologyType techType, out string errorMsg)
        {
            errorMsg = string.Empty;
            byte[] mibResponse = null;
            List<byte> apduList;

            if (this.SendEscapeCommand(ConversionUtils.HexStringToByteArray("FF6800000B0000000D0404010B00050000"), out mibResponse, out errorMsg)
                    && GetMibError(mibResponse) == 0x00)
            {
                byte[] mibPayload;
                if (GetMibPayload(mibResponse, new byte[] { 0x04, 0x01, 0x0B }, 2, out mibPayload)
                        && (mibPayload.Length >= 1))
                {
                    // If the id is absent from the list, the loop swaps nothing and the list is
                    // written back unchanged.
                    if (mibPayload[0] != this.TECHTYPE_TO_TECHORDER_ID_TABLE[techType])
                    {
                        // The fixed header is followed by the edited list and a trailing 0x00, so
                        // the APDU's length depends on how many ids the reader returned.
                        apduList = new List<byte>(ConversionUtils.HexStringToByteArray("FF6800001C0200000D0404010B000411"));
                        for (int index = 1; index < mibPayload.Length; index++)
                        {
                            if (mibPayload[index] == this.TECHTYPE_TO_TECHORDER_ID_TABLE[techType])
                            {
                                mibPayload[index] = mibPayload[0];
                                mibPayload[0] = this.TECHTYPE_TO_TECHORDER_ID_TABLE[techType];
                                break;
                            }
                        }
                        apduList.AddRange(mibPayload);
                        apduList.Add(0x00);
                        if (this.SendEscapeCommand(apduList.ToArray(), out mibResponse, out errorMsg)
                            && GetMibError(mibResponse) == 0x00)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the protocol's MIB value and treats only a first byte of 0xFF as enabled; an empty
        /// or missing value counts as disabled.
        /// </summary>
        protected bool PollingIsEnabledForProtocol(RfProtocol rfProtocol, out string errorMsg)
        {
            errorMsg = string.Empty;
            byte[] mibResponse = null;
            byte[] mibValueBytes = null;

            if (!this.SendEscapeCommand(MIB_CONFIG_ITEM_TABLE[rfProtocol].MibGetValueApdu, out mibResponse, out errorMsg)
                    || GetMibError(mibResponse) != 0x00
                    || !GetMibPayload(mibResponse, MIB_CONFIG_ITEM_TABLE[rfProtocol].MibOid, 2, out mibValueBytes))
            {
                errorMsg = "Error: unable to enable polling for protocol \"" + rfProtocol.ToString() + "\" Error code: " + errorMsg;
                return false;
            }
            // Example: a value of {FF} gives true, while {00} or an empty array gives false.
            return (mibValueBytes == null) ? false : (mibValueBytes.Length > 0) ? (mibValueBytes[0] == 0xFF) ? true : false : false;
        }

        /// <summary>
        /// Only sends the enable APDU and checks the MIB status byte; the change does not take
        /// effect until CommitMibChangesAndResetRfField runs.
        /// </summary>
        protected bool EnablePollingForProtocol(RfProtocol rfProtocol, out string errorMsg)
        {
            errorMsg = string.Empty;
            byte[] mibResponse = null;

            if (!this.SendEscapeCommand(MIB_CONFIG_ITEM_TABLE[rfProtocol].MibEnableApdu, out mibResponse, out errorMsg)
                    || GetMibError(mibResponse) != 0x00)
            {
                errorMsg = "Error: unable to enable polling for protocol \"" + rfProtocol.ToString() + "\" Error code: " + errorMsg;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Needs three detections before it returns true and gives up after two misses, whether or
        /// not they are consecutive; misses do not reset the hit count. Example: hit, miss, hit,
        /// hit gives true, while hit, miss, miss gives false. Each hit before the third waits 1.25
        /// s, so success takes at least 2.5 s.
        /// </summary>
        protected bool VerifyCardPresent(out string errorMsg)
        {
            byte[] atr;
            int cardPresentCount = 0;
            int checkCardAttempts = 0;
            errorMsg = string.Empty;

            do
            {
                if (IsCardPresent(5, out atr))
                {
                    cardPresentCount++;
                    if (cardPresentCount == 3)
                    {
                        return true;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(1250);
                    }
                }
                else
                {
                    errorMsg = "Error: no card present on encoder.";
                    // The error text stays set even if later checks reach three hits and the
                    // method returns true.
                    checkCardAttempts++;
                }
            } while (checkCardAttempts < 2);

            return false;
        }

        /// <summary>
        /// Reads the firmware version first, sends the apply command, sends an extra commit command
        /// only on older firmware, then reboots through ResetEncoder. The finally block always
        /// disconnects, so callers must reconnect afterwards.
        /// </summary>
        protected virtual bool CommitMibChangesAndResetRfField(out string errorMsg)
        {
            try
            {
                // The version is read before the apply command because ResetEncoder reboots the
                // device afterwards; the errorMsg from this read is overwritten by the next call.
                var firmwareVersionBytes = this.GetReaderFirmwareVersion(out errorMsg);

                if (this.SendEscapeCommandNoResponse(ConversionUtils.HexStringToByteArray("FF6800010101"), out errorMsg))
                {
                    // Bytes 2 and 3 form a big-endian number, for example {01,00,00,68} gives
                    // 0x0068 = 104.
                    var firmwareVersionInt = ((firmwareVersionBytes != null) && (firmwareVersionBytes.Length >= 4)) ? (ushort)((firmwareVersionBytes[2] << 8) | firmwareVersionBytes[3]) : (ushort)0;
                    // With that example, 104 < 105 and the first two bytes are 01 00, so the extra
                    // commit command is sent; a null or short version skips it.
                    if ((firmwareVersionBytes != null) && (firmwareVersionBytes.Length >= 4) && (firmwareVersionBytes[0] == 0x01) && (firmwareVersionBytes[1] == 0x00) && (firmwareVersionInt < 105))
                    {
                        if (!this.SendEscapeCommandNoResponse(ConversionUtils.HexStringToByteArray("FF6800010103"), out errorMsg))
                        {
                            errorMsg = "Error: unable to commit MIB changes: " + errorMsg;
                            return false;
                        }
                    }
                    // The commit result is the reboot result, which in turn depends on a card
                    // being detected after the reboot.
                    return ResetEncoder(out errorMsg);
                }
                else
                {
                    errorMsg = "Error: unable to apply MIB changes: " + errorMsg;
                    return false;
                }
            }
            finally
            {
                // Runs on success, failure or exception, so any secure channel is also gone after
                // this method.
                Disconnect();
            }
        }

        protected bool DisablePollingForProtocol(RfProtocol rfProtocol, out string errorMsg)
        {
            errorMsg = string.Empty;
            byte[] mibResponse = null;

            if (!this.SendEscapeCommand(MIB_CONFIG_ITEM_TABLE[rfProtocol].MibDisableApdu, out mibResponse, out errorMsg)
                    || GetMibError(mibResponse) != 0x00)
            {
                errorMsg = "Error: unable to disable polling for protocol: " + rfProtocol.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends one escape command and then blocks for 7 s before returning, which leaves time for
        /// the device to reboot.
        /// </summary>
        public override bool RestoreReaderDefaultConfiguration(out string errorMsg)
        {
            if (this.SendEscapeCommandNoResponse(ConversionUtils.HexStringToByteArray("FF680001010C"), out errorMsg))
            {
                System.Threading.Thread.Sleep(7000);
                return true;
            }
            else
            {
                errorMsg = "Error sending MIB Control command to Restore Defaults and Reboot Device.  Error code: " + errorMsg;
                return false;
            }
        }

        /// <summary>
        /// Sends the reboot command, waits 7.5 s, then reports success only if IsCardPresent
        /// detects a card; with no card on the encoder this returns false even though the reboot
        /// was sent.
        /// </summary>
        public virtual bool ResetEncoder(out string errorMsg)
        {
            if (this.SendEscapeCommandNoResponse(ConversionUtils.HexStringToByteArray("FF6800010108"), out errorMsg))
            {
                System.Threading.Thread.Sleep(7500);
                byte[] atr;
                return IsCardPresent(5, out atr);
            }
            else
            {
                errorMsg = "Error: unable to reboot device: " + errorMsg;
                return false;
            }
        }

        /// <summary>
        /// Connects in exclusive mode when a secure channel is requested and in shared mode
        /// otherwise, both with T0 or T1, then sets up the secure channel over the new connection.
        /// With an empty reader name nothing is attempted and the current connection state is
        /// returned.
        /// </summary>
        public override bool Connect(out string errorMsg, bool useSecureChannel = false, bool reconnect = false)
        {
            errorMsg = string.Empty;
            if (!string.IsNullOrEmpty(PcscReaderName))
            {
                if (useSecureChannel)
                {
                    this._activeProtocol = ProtocolType.SCARD_PROTOCOL_T0 | ProtocolType.SCARD_PROTOCOL_T1;
                    this._shareMode = ShareMode.SCARD_SHARE_EXCLUSIVE;
                }
                else
                {
                    this._activeProtocol = ProtocolType.SCARD_PROTOCOL_T0 | ProtocolType.SCARD_PROTOCOL_T1;
                    this._shareMode = ShareMode.SCARD_SHARE_SHARED;
                }

                if (base.Connect(out errorMsg, useSecureChannel, reconnect))
                {
                    if (useSecureChannel)
                    {
                        _okSecureChannel = new Ok5x27CkMiniSecureChannel();
                        // The secure channel is dropped again if its setup fails, so
                        // UsingSecureChannel stays false after a failed Connect.
                        if (Ok5x27CkMiniSecureSession.InitSecureChannel(_okSecureChannel, this, out errorMsg))
                        {
                            return true;
                        }
                        _okSecureChannel = null;
                        return false;
                    }
                }
            }
            // Reached when no secure channel was requested or when base.Connect failed, so the
            // result follows the base connection state.
            return this._isConnected;
        }

        /// <summary>
        /// Ends the secure session only when it is active on an exclusive connection, always drops
        /// the channel object, and after a successful base disconnect releases and rebuilds the
        /// reader context so that later escape commands and connects can start fresh.
        /// </summary>
        public override bool Disconnect()
        {
            if (this._shareMode == ShareMode.SCARD_SHARE_EXCLUSIVE && this._isConnected && _okSecureChannel != null && _okSecureChannel.secureSessionActive)
            {
                string errorMsg;
                Ok5x27CkMiniSecureSession.EndSecureChannel(_okSecureChannel, this, out errorMsg);
            }
            _okSecureChannel = null;

            if (base.Disconnect())
            {
                SCardInterop.SCardReleaseContext(this._readerContext);
                this._isInitialized = false;
                InitializeReader();
                return true;
            }
            return false;
        }

        /// <summary>
        /// May reconfigure and reboot the encoder first, then connects in shared mode and sends a
        /// vendor APDU that expects up to 32 bytes of ASCII hex text. Always returns an array,
        /// which is empty on any failure.
        /// </summary>
        public override byte[] ReadPacsFormatData(CredentialType credentialType, out string errorMsg)
        {
            byte[] receiveBuffer;
            errorMsg = string.Empty;

            // The commit step runs only when the override reports a change; a failed commit ends
            // the read before any connect.
            if (ConfigureEncoderPollingMode(out errorMsg))
            {
                if (!CommitMibChangesAndResetRfField(out errorMsg))
                {
                    return new byte[] { };
                }
            }

            // Connect is required here because the commit step, and every escape command, leaves
            // the reader disconnected.
            if (Connect(out errorMsg))
            {
                if (SendData(new byte[] { 0xFF, 0x68, 0x0D, 0x00, 0x00 }, 32, out receiveBuffer, out errorMsg))
                {
                    try
                    {
                        // Example: the ASCII text "3F2A" becomes the bytes {0x3F,0x2A}.
                        return ConversionUtils.HexStringToByteArray(Encoding.ASCII.GetString(receiveBuffer, 0, receiveBuffer.Length));
                    }
                    catch (System.Exception ex)
                    {
                        errorMsg = "Error converting PACS payload from ASCII hex characters to bytes: " + ex.Message;
                    }
                }
            }
            else
            {
                errorMsg = "Error: unable to connect.  Error code: " + errorMsg;

            }
            return new byte[] { };
        }

        /// <summary>
        /// Sends the APDU with room for the status word only, so any data returned with it is not
        /// kept.
        /// </summary>
        public virtual bool SendDataNoResponse(byte[] sendBuffer, out string errorCode)
        {
            byte[] receiveBuffer;
            return SendData(sendBuffer, 0, out receiveBuffer, out errorCode);
        }

        /// <summary>
        /// Parses the hex text with HexStringToByteArray and passes it to SendData with the same
        /// receive-length rules.
        /// </summary>
        public virtual bool SendStringData(string apduStr, int numRecBytes, out byte[] receiveBuffer, out string errorMsg)
        {
            byte[] sendBuffer = ConversionUtils.HexStringToByteArray(apduStr);
            return SendData(sendBuffer, numRecBytes, out receiveBuffer, out errorMsg);
        }

        public virtual bool SendStringDataNoResponse(string apduStr, out string errorMsg)
        {
            byte[] receiveBuffer;
            byte[] sendBuffer = ConversionUtils.HexStringToByteArray(apduStr);
            return SendData(sendBuffer, 0, out receiveBuffer, out errorMsg);
        }

        /// <summary>
        /// Follows the same configure, commit and connect order as ReadPacsFormatData, then sends
        /// the PC/SC Get Data command for the card UID, allowing up to 8 data bytes.
        /// </summary>
        public override string ReadCardSerialNumber(out string errorMsg)
        {
            byte[] receiveBuffer;
            errorMsg = string.Empty;

            if (ConfigureEncoderPollingMode(out errorMsg))
            {
                if (!CommitMibChangesAndResetRfField(out errorMsg))
                {
                    return string.Empty;
                }
            }

            if (Connect(out errorMsg))
            {
                if (SendData(new byte[] { 0xFF, 0xCA, 0x00, 0x00, 0x00 }, 8, out receiveBuffer, out errorMsg))
                {
                    // BitConverter gives dash-separated hex, for example {04,A1,B2,C3} becomes
                    // "04-A1-B2-C3"; an empty string means failure.
                    return BitConverter.ToString(receiveBuffer);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Passes the APDU to the secure session only on a connected reader that has a channel;
        /// receiveBuffer stays an empty array whenever it fails before that point.
        /// </summary>
        public virtual bool SendSecureData(byte[] sendBuffer, out byte[] receiveBuffer, out string errorMsg)
        {
            errorMsg = string.Empty;
            receiveBuffer = new byte[0];

            if (this._isConnected)
            {
                // The exclusive share mode is taken to mean a secure channel was requested in
                // Connect; a failed setup leaves no channel.
                if (this._shareMode == ShareMode.SCARD_SHARE_EXCLUSIVE && UsingSecureChannel)
                {
                    return Ok5x27CkMiniSecureSession.SecureTransceive(_okSecureChannel, this, sendBuffer, out receiveBuffer, out errorMsg);
                }
                else
                {
                    errorMsg = "Error: secure channel not established.  Constructor must be create with \"secureSession\" parameter set to true.";
                    return false;
                }
            }
            else
            {
                errorMsg = "Reader not connected.";
                return false;
            }
        }

        /// <summary>
        /// Drops the reply and, on failure, wraps the session's error with the command bytes as
        /// hex.
        /// </summary>
        public virtual bool SendSecureDataNoResponse(byte[] sendBuffer, out string errorMsg)
        {
            byte[] receiveBuffer;
            if (SendSecureData(sendBuffer, out receiveBuffer, out errorMsg))
            {
                return true;
            }
            else
            {
                errorMsg = string.Format("Error sending command: {0}.  Error code: {1}", ConversionUtils.BytesToHexString(sendBuffer), errorMsg);
                return false;
            }
        }

        /// <summary>
        /// Transmits over the normal card connection and returns only the data bytes, without the
        /// trailing two-byte status word.
        /// </summary>
        public virtual bool SendData(byte[] sendBuffer, int numRecBytes, out byte[] receiveBuffer, out string errorMsg)
        {
            // Two extra bytes are reserved for the status word. Example: numRecBytes 8 gives a
            // 10-byte buffer; a reply of 6 data bytes plus status sets recLen to 8 and the buffer
            // is cut to 6.
            uint recLen = (uint)(numRecBytes + 2);
            errorMsg = string.Empty;
            receiveBuffer = new byte[recLen];

            if (this._isConnected)
            {
                var errCode = SCardInterop.SCardTransmit(
                    this._cardHandle,
                    new IORequest(this._activeProtocol),
                    sendBuffer,
                    (uint)sendBuffer.Length,
                    0,
                    receiveBuffer,
                    ref recLen);

                if (SCardInterop.SCardOperationSuccess(errCode, receiveBuffer, recLen))
                {
                    // Success is judged on the full reply including the status word, and only then
                    // is the status word dropped.
                    Array.Resize<byte>(ref receiveBuffer, (int)recLen - 2);
                    return true;
                }
                else
                {
                    errorMsg = SCardInterop.GetErrorCodeString(errCode, receiveBuffer, recLen);
                    return false;
                }
            }
            else
            {
                errorMsg = "Reader not connected.";
                return false;
            }
        }

        /// <summary>
        /// Sends a vendor control command over its own direct-mode connection, which works without
        /// a card present. The normal connection is closed first and again afterwards, so neither
        /// the shared connection nor a secure channel survives this call. Up to 200 reply bytes are
        /// accepted.
        /// </summary>
        protected bool SendEscapeCommand(byte[] sendApduBytes, out byte[] recBytes, out string errorMsg)
        {
            ErrorType errCode;
            var activeProtocol = ProtocolType.SCARD_PROTOCOL_UNDEFINED;
            uint recBytesLen = 200;
            IntPtr cardHandle = IntPtr.Zero;
            IntPtr readerContext = IntPtr.Zero;

            recBytes = new byte[recBytesLen];
            errorMsg = string.Empty;

            // Closes the normal connection first, ending any secure session.
            Disconnect();

            if ((uint)SCardInterop.SCardEstablishContext(0x00000000, IntPtr.Zero, IntPtr.Zero, ref readerContext) == 0x00000000)
            {
                // Direct share mode with an undefined protocol opens the reader itself rather than
                // a card.
                errCode = SCardInterop.SCardConnect(
                    readerContext,
                    PcscReaderName,
                    ShareMode.SCARD_SHARE_DIRECT,
                    activeProtocol,
                    ref cardHandle,
                    ref activeProtocol);
                if ((uint)errCode != 0x00000000)
                {
                    errorMsg = "Error establishing direct connection for sending SCardControl command.  Error code: " + errCode;
                    return false;
                }

                try
                {
                    // Control code 3500 is passed through SCardCtlCode; the reply length is
                    // updated in place.
                    errCode = SCardInterop.SCardControl(
                        cardHandle,
                        SCardInterop.SCardCtlCode(3500),
                        sendApduBytes,
                        (uint)sendApduBytes.Length,
                        recBytes,
                        recBytesLen,
                        out recBytesLen);

                    if ((uint)errCode == 0x00000000)
                    {
                        if (SCardInterop.SCardOperationSuccess(errCode, recBytes, recBytesLen))
                        {
                            // The reply is trimmed to the length actually received, keeping the
                            // MIB status at index 1 where GetMibError reads it.
                            Array.Resize<byte>(ref recBytes, (int)recBytesLen);
                            return true;
                        }
                        else
                        {
                            errorMsg = SCardInterop.GetErrorCodeString(errCode, recBytes, recBytesLen);
                        }
                    }
                    else
                    {
                        errorMsg = errCode.ToString();
                    }
                    return false;
                }
                finally
                {
                    // Releases the direct handle and its context on every path, then resets the
                    // normal reader state so that a later Connect can start again.
                    SCardInterop.SCardDisconnect(cardHandle, CardDispositionMode.SCARD_LEAVE_CARD);
                    SCardInterop.SCardReleaseContext(readerContext);
                    Disconnect();
                    InitializeReader();
                }
            }
            else
            {
                // On this path errorMsg stays empty.
                return false;
            }
        }

        /// <summary>
        /// Returns only the success flag and discards the reply bytes.
        /// </summary>
        protected bool SendEscapeCommandNoResponse(byte[] sendApduBytes, out string errorMsg)
        {
            byte[] recBytes;
            if (this.SendEscapeCommand(sendApduBytes, out recBytes, out errorMsg))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns byte 1 of an escape reply, or 0x05 when the reply is null or shorter than two
        /// bytes, so a short reply never passes the callers' zero check.
        /// </summary>
        protected byte GetMibError(byte[] mibResponse)
        {
            return ((mibResponse == null) || (mibResponse.Length <= 1)) ? (byte)0x05 : mibResponse[1];
        }

        /// <summary>
        /// Checks that the first item, at offset 3, starts with mibOID and then returns the next
        /// item's bytes. Example: reply {x,00,y,t0,02,01,01,t1,04,a,b,c,d} matches OID {01,01},
        /// continues at index 7 and returns {a,b,c,d}. All callers here pass 2 for
        /// desiredItemIndex.
        /// </summary>
        protected bool GetMibPayload(byte[] mibResponse, byte[] mibOID, int desiredItemIndex, out byte[] mibPayload)
        {
            mibPayload = null;
            MibItemType mibItemType;
            byte[] itemBytes;
            int mibIndex;

            // The item at index 3 holds the OID; its type byte is read but not checked.
            if (GetMibItem(mibResponse, 3, out mibItemType, out itemBytes, out mibIndex))
            {
                // Compares only mibOID.Length bytes, so a longer OID item that starts with mibOID
                // also matches.
                if (iClassUtils.Compare(mibOID, itemBytes, mibOID.Length))
                {
                    if (desiredItemIndex == 1)
                    {
                        return true;
                    }
                    else if (mibIndex > 0)
                    {
                        // Each pass reads the item at mibIndex and moves mibIndex past it; with
                        // desiredItemIndex 2 the first item read is returned.
                        while (GetMibItem(mibResponse, mibIndex, out mibItemType, out mibPayload, out mibIndex))
                        {
                            int currentItemIndex = 2;
                            if (desiredItemIndex == currentItemIndex)
                            {
                                return true;
                            }
                            else if (mibIndex <= 0)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads one type/length/value item at itemStartIndex and reports where the next item
        /// starts; it returns false when the header or the value would run past the end of the
        /// array.
        /// </summary>
        protected bool GetMibItem(byte[] mibResponse, int itemStartIndex, out MibItemType itemType, out byte[] itemBytes, out int nextMibIndex)
        {
            itemType = MibItemType.Null;
            itemBytes = null;
            nextMibIndex = 0;

            // Both the type byte and the length byte must lie inside the array.
            if ((itemStartIndex + 1) < mibResponse.Length)
            {
                itemType = (MibItemType)mibResponse[itemStartIndex];
                byte itemLen = mibResponse[itemStartIndex + 1];

                // itemLen + itemStartIndex + 1 is the index of the last value byte, so this test
                // requires the whole value to fit. Example: start 7, length 4, array length 13
                // gives 12 < 13.
                if ((itemLen + itemStartIndex + 1) < mibResponse.Length)
                {
                    itemBytes = new byte[itemLen];
                    Array.Copy(mibResponse, itemStartIndex + 2, itemBytes, 0, itemLen);

                    // The next item starts after the 2 header bytes plus the value.
                    nextMibIndex = itemStartIndex + 2 + itemLen;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Disposal goes through Disconnect, so an active secure session is ended before the
        /// connection closes.
        /// </summary>
        public override void Dispose()
        {
            this.Disconnect();
        }
    }
}
