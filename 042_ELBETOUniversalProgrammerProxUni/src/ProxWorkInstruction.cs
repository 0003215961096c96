/*
 * Runs one Prox work order against a card. Execute opens a fresh dispatcher, SAM and
 * ProxProgrammer on each attempt, resets the SAM, starts the secure session, reads blocks 0 and 1
 * as the card serial number and then reads or writes the credential. A write first needs a
 * positive genuine-credit count from ProxTechnologyPlugin.GetCredentialCounters. Up to three
 * attempts are made, each waiting longer after the field is turned on. ReadProxCredential fills
 * Data from the card, and WriteProxCredential builds the hex string from the format store, or from
 * Data when there is none; both rely on the format store that Execute saves first.
 */
using ELBETO.UniversalProgrammer.Base;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using QuaroFen.Smartcard.CardEdge.Artemis;
using QuaroFen.UniversalEncoder.Stubs.ProxProgrammer;
using ELBETO.PACSFormat;
using System.Diagnostics;
using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Asn1.Messaging.Artemis.Support;
using System.Linq;
using ELBETO.UniversalProgrammer.ProxUniversalPlugin.Properties;

namespace ELBETO.UniversalProgrammer.ProxUniversalPlugin
{
    public class ProxWorkInstruction : WorkOrderInstruction
    {
        /// <summary>
        /// Failed reads or writes, exceptions whose message contains "Invalid Card Response", and
        /// instruction types other than Read or Write move on to the next attempt; other outcomes
        /// return at once.
        /// </summary>
        private const int NUM_RETRIES = 3;

        #region Overrides of WorkOrderInstruction

        public override uint PluginID
        {
            get { return ProxTechnologyPlugin.PROX_PLUGIN_ID; }
        }

        public override bool Execute(WorkOrderExecuteInfo encoderInfo, out string errorMsg)
        {
            errorMsg = string.Empty;

            // Saved so ReadProxCredential and WriteProxCredential can look up the instruction's
            // format in it.
            _formatStore = encoderInfo.FormatStore;

            for (var retryCount = 1; retryCount <= NUM_RETRIES; ++retryCount)
            {

                using (IUniversalEncoderDispatcher dispatcherImpl = DispatcherFactory.BuildDispatcher(encoderInfo.EncoderName))
                using (ArtemisSam proxSam = dispatcherImpl.GetArtemisSam())
                using (ProxProgrammer programmer = new ProxProgrammer(proxSam))
                {
                    try
                    {
                        // The SAM is reset at the start of every attempt, before the secure
                        // session is opened.
                        proxSam.Reset();
                        try
                        {
                            programmer.SecureChannelMasterKey = SecureChannelKey;
                            programmer.StartSecureSession();
                        }
                        catch
                        {
                            // A secure session failure ends Execute at once; it is not retried.
                            errorMsg = Resources.SecureChannelError;
                            return false;
                        }

                        LFCommandResponseCardInfo info = programmer.TurnOn();

                        // The wait grows with the attempt: 1000 ms on the first, 2000 ms on the
                        // second and 3000 ms on the third.
                        Thread.Sleep(1000 * retryCount);

                        programmer.SetGain(8);
                        programmer.ConfigureForReading();

                        StringBuilder data = new StringBuilder(programmer.ReadBlock(0));
                        data.Append(programmer.ReadBlock(1));

                        // Blocks 0 and 1 are read for both reads and writes and stored as
                        // CardSerialNumber.
                        CardSerialNumber = data.GetBytes();

                        if (InstructionType == WorkInstructionType.Write)
                        {
                            Dictionary<string, int> dictionary;
                            // A new plugin instance opens its own dispatcher for the same encoder
                            // while this attempt's dispatcher is still open. The first counter
                            // value must be above zero, and an empty dictionary counts as zero.
                            if (new ProxTechnologyPlugin().GetCredentialCounters(encoderInfo.EncoderName, SecureChannelKey, out dictionary))
                            {
                                int num = dictionary.Count > 0 ? dictionary.Values.ToArray()[0] : 0;
                                if (num > 0)
                                {
                                    if (WriteProxCredential(programmer, out errorMsg))
                                    {
                                        return true;
                                    }
                                    Logging.Instance.LogEvent(this, TraceEventType.Information, "Prox write attempt {0} of {1} failed.", retryCount, NUM_RETRIES);
                                    continue;
                                }
                            }
                            // Both a failed counter read and a zero count give this error and stop
                            // without retrying.
                            errorMsg = Resources.ErrorNoCredentialsRemaining;
                            return false;
                        }

                        if (InstructionType == WorkInstructionType.Read)
                        {
                            if (ReadProxCredential(programmer, out errorMsg))
                            {
                                return true;
                            }
                            Logging.Instance.LogEvent(this, TraceEventType.Information, "Prox read attempt {0} of {1} failed.", retryCount, NUM_RETRIES);
                            continue;
                        }

                    }
                    catch (ArtemisMessageException aex)
                    {
                        // Any ArtemisMessageException ends Execute with no further attempt;
                        // ProcessArtemisMessaginException fills errorMsg.
                        ProcessArtemisMessaginException(aex, out errorMsg);
                        return false;
                    }
                    catch (Exception ex)
                    {
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);

                        // Only this message text leads to another attempt; any other exception
                        // returns the generic work instruction error.
                        if (ex.Message.Contains("Invalid Card Response"))
                        {
                            Logging.Instance.LogEvent(this, TraceEventType.Information, "Prox encoding attempt {0} of {1} failed.", retryCount, NUM_RETRIES);
                            continue;
                        }

                        errorMsg = Resources.ErrorExecutingWorkInstruction;
                        return false;
                    }
                    finally
                    {
                        // Runs on every exit from the attempt, including the returns and continue
                        // statements above, so the field is turned off before the next attempt or
                        // the final return.
                        try
                        {
                            programmer.TurnOff();
                        }
                        catch (Exception ex)
                        {
                            Logging.Instance.LogException(this, TraceEventType.Error, ex);
                        }
                    }
                }
            }

            // Reached only after the third attempt ends by continue or by falling through.
            errorMsg = string.Format("Maximum number of retries exceeded ({0}) for Prox encoding operation.", NUM_RETRIES);
            Logging.Instance.LogEvent(this, TraceEventType.Error, "Maximum number of retries exceeded ({0}) for Prox encoding operation.", NUM_RETRIES);
            return false;
        }

        /// <summary>
        /// Returns true only when Data is non-null and CheckForBlankCard does not judge the read
        /// string blank. Failures set the ProxReadError message.
        /// </summary>
        private bool ReadProxCredential(ProxProgrammer programmer, out string errorMsg)
        {
            errorMsg = string.Empty;
            try
            {
                programmer.Login(ProxTechnologyPlugin.APP_PIN);
                string fullBitString = programmer.ReadCredential();

                Data = fullBitString.GetBytes();

                var cdfParser = _formatStore != null ? _formatStore.GetFormatInfo(FormatInfo.FormatName, out errorMsg) : null;

                // For a format whose CDF has customer number 74 and a clock-and-data field A, Data
                // is replaced by the bits with the customer number stripped.
                if(cdfParser != null && cdfParser.CustomerNumber == 74 && cdfParser.GetFieldDefinition('A').Type == CDFFileParser.FieldDefinition.TType.ClockAndData)
                {
                    StringBuilder newFullBitString = new StringBuilder(fullBitString);
                    // Insert(0, 0) inserts the text of the int 0 at the start, so "ABC" becomes
                    // "0ABC" before the hex-to-bit conversion.
                    newFullBitString.Insert(0, 0);
                    var fullBitArray = newFullBitString.ToString().HexStringToBoolArray();
                    Data = FormatUtils.StipOffProxCustomerNumberForClockAndDataFormats(cdfParser, fullBitArray, out errorMsg);
                }

                // The blank check uses the string as read from the card, not the padded copy.
                return Data != null && !CheckForBlankCard(fullBitString);
            }
            catch (Exception ex)
            {
                errorMsg = Resources.ProxReadError;
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true when the bits are zeros followed only by ones, including all zeros: "0F"
        /// gives 00001111 and counts as blank, while "F0" gives 11110000 and does not, because a
        /// zero follows a one. Null or empty input returns false.
        /// </summary>
        private bool CheckForBlankCard(string strHexData)
        {
            // we don't have a hex string here (with no leading zero)
            // so we need check to see if we are off by 1
            if (!string.IsNullOrEmpty(strHexData))
            {
                bool[] hexBoolArray = (strHexData.Length % 2 == 1) ? ("0" + strHexData).HexStringToBoolArray() : strHexData.HexStringToBoolArray();
                bool oneFoundOnBlock = false;
                foreach (var bitElement in hexBoolArray)
                {
                    if (bitElement)
                    {
                        if (!oneFoundOnBlock)
                        {
                            oneFoundOnBlock = true;
                        }
                    }
                    else
                    {
                        if (oneFoundOnBlock)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true once WriteCredential completes without throwing. When overwriting is not
        /// allowed, a successful ReadProxCredential means the card already holds a credential, so
        /// the write is refused.
        /// </summary>
        private bool WriteProxCredential(ProxProgrammer programmer, out string errorMsg)
        {
            errorMsg = string.Empty;
            try
            {
                if (!AllowOverwriteExistingData)
                {
                    if (ReadProxCredential(programmer, out errorMsg))
                    {
                        errorMsg = Resources.UnableToOverwriteExistingElbetoAccessApp;
                        return false;
                    }
                }

                // Login comes after the optional check read, and writing mode is set only after
                // login.
                programmer.Login(ProxTechnologyPlugin.APP_PIN);
                programmer.ConfigureForWriting();

                var cdfParser = _formatStore != null ? _formatStore.GetFormatInfo(FormatInfo.FormatName, out errorMsg) : null;

                string writeBytes = null;

                // With a format store, the string comes from the format's generated bits; without
                // one, the existing Data bytes are written as hex.
                if (_formatStore != null)
                {
                    var formatBits = new List<bool>(_formatStore.GenerateFormatData(FormatInfo));
                    writeBytes = _formatStore.GenerateProxPacsWriteByteString(FormatInfo.FormatName, formatBits, out errorMsg);
                }
                else
                {
                    writeBytes = Data.ByteArrayToHexString();
                }

                programmer.WriteCredential(writeBytes);
                return true;
            }
            catch (ProxProgrammerException ex)
            {
                // Known ProxProgrammer statuses get specific messages; any other status gets the
                // generic write error.
                switch (ex.Status)
                {
                    case ProxProgrammerStatus.NoCreditsRemaining:
                        errorMsg = Resources.ErrorNoCredentialsRemaining;
                        break;

                    case ProxProgrammerStatus.NotGenuineELBETO:
                        errorMsg = Resources.ErrorNotGenuineELBETO;
                        break;

                    default:
                        errorMsg = Resources.ProxWriteError;
                        break;
                }
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }
            catch (Exception ex)
            {
                errorMsg = Resources.ProxWriteError;
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }
        }

        #endregion
    }
}
