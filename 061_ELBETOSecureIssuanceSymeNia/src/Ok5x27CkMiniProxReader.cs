using System;
using System.Linq;

namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// Reader that switches an encoder into Prox polling and returns the historical bytes of the
    /// ATR it reports for a Prox card.
    /// </summary>
    public class Ok5x27CkMiniProxReader : Ok5x27CkMiniBaseReader
    {
        public Ok5x27CkMiniProxReader(String pcscReaderName) : base(pcscReaderName) { }

        /// <summary>
        /// MIB used to read the prox ATR format and to set it to Wiegand raw output.
        /// </summary>
        AntennaeConfigMibInfo proxFormatMibInfo = new AntennaeConfigMibInfo {
            MibEnableApdu = ConversionUtils.HexStringToByteArray("FF6800000F0200000D07020203010A020002010000"),
            MibGetValueApdu = ConversionUtils.HexStringToByteArray("FF6800000E0000000D07020203010A0200050000"),
            MibOid = new byte[]{ 0x02, 0x02, 0x03, 0x01, 0x0A, 0x02}
        };

        /// <summary>
        /// Returns true if any reader setting was changed, so the caller knows a commit and RF
        /// reset is needed. The connection is always dropped before returning, whatever the
        /// outcome.
        /// </summary>
        protected override bool ConfigureEncoderPollingMode(out string errorMsg)
        {
            byte[] response;
            bool modeSet = false;

            /* Enable Wiegand output if it is not already in "on state. */
            if (SendEscapeCommand(proxFormatMibInfo.MibGetValueApdu, out response, out errorMsg) == true)
            {
                if (GetMibError(response) == 0)
                {
                    byte[] tlvMetaData;
                    if (GetMibPayload(response, proxFormatMibInfo.MibOid, 2, out tlvMetaData))
                    {
                        // The MIB value may come back as one or two bytes; a nonzero significant
                        // byte means output is not yet in the state this method wants, so the
                        // enable APDU is sent.
                        if ((tlvMetaData.Length == 1 && tlvMetaData[0] != 0x00) || (tlvMetaData.Length == 2 && tlvMetaData[1] != 0x00))
                        {
                            /*
                             * The output for the PROX card is disabled; re-enable it
                             */
                            if (SendEscapeCommand(proxFormatMibInfo.MibEnableApdu, out response, out errorMsg) && GetMibError(response) == 0)
                            {
                                modeSet = true;
                            }
                            else
                            {
                                errorMsg = "Error: setting \"proxAtrFormat MIB\" to Wiegand Raw mode: " + errorMsg;
                            }
                        }
                    }
                }
            }

            // errorMsg is overwritten by every later call, so a message set by the MIB step above
            // does not survive if polling calls run.
            try
            {
                if (SupportMultiTechCards == true)
                {
                    // Any other technology still being polled, or Prox not being polled, means the
                    // reader is not in Prox-only mode and must be reconfigured.
                    if (PollingIsEnabledForProtocol(RfProtocol.ElbetoProx, out errorMsg) == false ||
                        PollingIsEnabledForProtocol(RfProtocol._14443A, out errorMsg) == true ||
                        PollingIsEnabledForProtocol(RfProtocol._14443B, out errorMsg) == true ||
                        PollingIsEnabledForProtocol(RfProtocol.iClass15693, out errorMsg) == true ||
                        PollingIsEnabledForProtocol(RfProtocol.Felica, out errorMsg) == true ||
                        PollingIsEnabledForProtocol(RfProtocol.JCOP, out errorMsg) == true)
                    {
                        // Short-circuit order: the first failing call stops the chain and its
                        // errorMsg is the one returned; earlier changes stay applied.
                        if (EnablePollingForProtocol(RfProtocol.ElbetoProx, out errorMsg) &&
                            DisablePollingForProtocol(RfProtocol._14443B, out errorMsg) &&
                            DisablePollingForProtocol(RfProtocol.iClass15693, out errorMsg) &&
                            DisablePollingForProtocol(RfProtocol.Felica, out errorMsg) &&
                            DisablePollingForProtocol(RfProtocol.JCOP, out errorMsg) &&
                            DisablePollingForProtocol(RfProtocol._14443A, out errorMsg))
                        {
                            modeSet = true;
                        }
                    }
                }
                else
                {
                    /* If not supporting multi-tech cards, then we must read within time out for PROX card after detecting
                     * an events. If we are already in the mode to read PROX cards, we do not need to do anything here;
                     * otherwise, just set the encoder to this mode. */
                    if (PollingIsEnabledForProtocol(RfProtocol.ElbetoProx, out errorMsg) == false)
                    {
                        if (EnablePollingForProtocol(RfProtocol.ElbetoProx, out errorMsg))
                        {
                            modeSet = true;
                        }
                    }
                }

                /* Make sure that PROX rf protocol is at the top of the list of detection order. If the call failed, the
                 * polling order is not changed and PROX card reading will work if card is not complete card that supports
                 * different technologies types. If the call succeeded, the polling order was changed and PROX card reading
                 * will now work if the card is complete card that supports different technology types. */
                if (MakeFirstInTechnologyPollingOrder(TechData.TechnologyType.Prox, out errorMsg))
                {
                    modeSet = true;
                }

                return modeSet;
            }
            finally
            {
                Disconnect();
            }
        }


        /// <summary>
        /// Reads the PACS format from a Prox card. The encoder should be placed in Prox polling mode.
        /// </summary>
        public override byte[] ReadPacsFormatData(ELBETO.SecureIssuance.CredentialEncoder.CredentialType credentialType, out String errorMsg)
        {
            byte[] hexByteArray = new byte[0];

            // A false result means either nothing changed or a step failed; in both cases reading
            // still goes ahead without a commit.
            if (ConfigureEncoderPollingMode(out errorMsg) == true)
            {
                /* Commit changes to the new MIB value and reset the RF field of the encoder. */
                if (CommitMibChangesAndResetRfField(out errorMsg) == false)
                {
                    return new byte[] { };
                }
            }

            /* In case of a 15693 datalabel card, a no card present result will be returned. All other
             * RF protocols will either timeout or present a card when one is detected. */
            if (IsCardPresent(5, out hexByteArray) == false)
            {
                errorMsg = "Error: no card detected on encoder.";
                return new byte[] { };
            }
            
            bool cardPresent = false;
            // Up to 50 tries at 100 ms apart, roughly 5 seconds, before giving up.
            for (int timeout = 0; timeout < 50; timeout++)
            {
                // Not relevant to the PROX card as it is always present if the SCardConnect succeeds.
                if (IsCardPresent(0, out hexByteArray))
                {
                    cardPresent = true;
                    // The ATR must start with 0x3B; byte 1 is taken as the length of the
                    // historical data that follows it.
                    if (hexByteArray[0] == 0x3B)
                    {
                        int len = hexByteArray[1];
                        
                        // Example: ATR 3B 03 AA BB CC has length 5, len 3 <= 3, so AA BB CC is
                        // returned.
                        if (len <= (hexByteArray.Length - 2))
                        {
                            return hexByteArray.Skip(2).Take((int)hexByteArray[1]).ToArray();
                        }
                        else
                        {
                            errorMsg = "Error: invalid length of historical data.  It is: " + len;
                        }
                    }
                    else
                    {
                        errorMsg = "Error: 1st byte of ATR is not 0x3B, it is: " + hexByteArray[0];
                    }
                }

                System.Threading.Thread.Sleep(100);
            }
            // An ATR that was seen but rejected keeps its specific errorMsg instead of this one.
            if (cardPresent == false) { errorMsg = "Error: no card present on reader."; }

            return new byte[] { };
        }
    }
}
