using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using ELBETO.UniversalProgrammer.Base;
using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Smartcard.CardEdge.Artemis;
using QuaroFen.Smartcard.CardEdge.Artemis.Interpreter;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;
using QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer;

namespace ELBETO.UniversalProgrammer.iClassUniversalPlugin
{
    /// <summary>
    /// The SAM and card calls the iCLASS plug-in and its work instructions share: credential
    /// counters, applet version, CSN, card configuration and card information.
    /// </summary>
    internal static class iClassUtils
    {
        /// <summary>
        /// The name of the iCLASS programmer applet on the SAM.
        /// </summary>
        private const string ICLASS_APPLET_NAME = "picopassprogrammerapp";

        /// <summary>
        /// The iCLASS credential counters of the SAM, each with its display name.
        /// </summary>
        private static readonly KeyValuePair<CounterType, string>[] _counters = new KeyValuePair<CounterType, string>[]
        {
            new KeyValuePair<CounterType, string>(CounterType.iClassGenuineLegacyCredits, Properties.Resources.CounterGenuineLegacy),
            new KeyValuePair<CounterType, string>(CounterType.iClassGenuineSoCredits, Properties.Resources.CounterGenuineSo),
            new KeyValuePair<CounterType, string>(CounterType.iClassGenuineEliteLegacyCredits, Properties.Resources.CounterGenuineEliteLegacy),
            new KeyValuePair<CounterType, string>(CounterType.iClassGenuineEliteSoCredits, Properties.Resources.CounterGenuineEliteSo),
            new KeyValuePair<CounterType, string>(CounterType.iClassGenuineCustomCredits, Properties.Resources.CounterGenuineCustom),
            new KeyValuePair<CounterType, string>(CounterType.iClassKeyRollingCredits, Properties.Resources.CounterKeyRolling)
        };

        /// <summary>
        /// Reads every iCLASS counter of the encoder's SAM; false (and the error logged) when the
        /// SAM does not answer.
        /// </summary>
        public static bool GetCredentialCounters(string readerName, string secureChannelKey, out Dictionary<string, int> counterList)
        {
            counterList = new Dictionary<string, int>(_counters.Length);
            try
            {
                using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(readerName))
                using (ArtemisSam sam = dispatcher.GetArtemisSam())
                {
                    if (sam == null)
                    {
                        Logging.Instance.LogEvent(typeof(iClassUtils), TraceEventType.Error, Properties.Resources.ErrorConnectingToSam);
                        return false;
                    }
                    sam.SuspendAutonomousMode();
                    foreach (KeyValuePair<CounterType, string> counter in _counters)
                    {
                        counterList[counter.Value] = (int)GetCredentialCounter(sam, counter.Key);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogEvent(typeof(iClassUtils), TraceEventType.Error, Properties.Resources.ErrorRetrievingCredentialCount);
                Logging.Instance.LogException(typeof(iClassUtils), TraceEventType.Error, ex);
                return false;
            }
        }

        /// <summary>
        /// The last known value of one SAM counter (never below zero).
        /// </summary>
        public static uint GetCredentialCounter(ArtemisSam artemisSam, CounterType counterType)
        {
            ConfigurationManager configManager = new ConfigurationManager(artemisSam);
            configManager.ConfigurationMode = ConfigurationMode.Volatile;
            return (uint)Math.Max(0, configManager.GetCounter(counterType));
        }

        /// <summary>
        /// The version of the iCLASS applet on the encoder's SAM; null when it is not loaded or
        /// the SAM does not answer.
        /// </summary>
        public static Version GetAppletVersion(string readerName)
        {
            try
            {
                using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(readerName))
                using (ArtemisSam sam = dispatcher.GetArtemisSam())
                {
                    ResidentAssemblyInfo assemblyInfo;
                    if (new ApplicationManager(sam).IsAssemblyPresent(ICLASS_APPLET_NAME, out assemblyInfo))
                    {
                        return assemblyInfo.Version;
                    }
                }
            }
            catch (ArtemisMessageException aex)
            {
                if (!SamManager.ProcessOutOfMemoryExceptions(aex, readerName))
                {
                    Logging.Instance.LogException(typeof(iClassUtils), TraceEventType.Error, aex);
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(typeof(iClassUtils), TraceEventType.Error, ex);
            }
            return null;
        }

        /// <summary>
        /// The CSN of the card in the field; the field is turned off afterwards.
        /// </summary>
        public static byte[] ReadCSN(ArtemisSam sam)
        {
            using (PicopassProgrammer programmer = new PicopassProgrammer(sam))
            {
                try
                {
                    sam.SuspendAutonomousMode();
                    CardInfo cardInfo = programmer.ScanFieldForCard();
                    return cardInfo != null ? cardInfo.Csn : new byte[0];
                }
                finally
                {
                    sam.TurnOffField();
                }
            }
        }

        /// <summary>
        /// The books of the card in the field with its configuration, read in a secure session.
        /// </summary>
        public static List<PicopassBook> GetPicopassCardConfiguration(ArtemisSam sam, string secureChannelKey, bool readBiometricBlocks, out PicopassConfiguration config)
        {
            using (PicopassProgrammer programmer = new PicopassProgrammer(sam))
            {
                try
                {
                    sam.SuspendAutonomousMode();
                    programmer.SecureChannelMasterKey = secureChannelKey;
                    programmer.StartSecureSession();
                    programmer.ScanFieldForCard();
                    return programmer.GetCurrentChipConfiguration(out config);
                }
                finally
                {
                    sam.TurnOffField();
                }
            }
        }

        /// <summary>
        /// A text of the card in the field (CSN and configuration); false and
        /// an empty text when no card answers.
        /// </summary>
        public static bool GetPicoPassCardInfo(string readerName, string secureChannelKey, out string cardInfo)
        {
            cardInfo = string.Empty;
            try
            {
                using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(readerName))
                using (ArtemisSam sam = dispatcher.GetArtemisSam())
                using (PicopassProgrammer programmer = new PicopassProgrammer(sam))
                {
                    try
                    {
                        sam.SuspendAutonomousMode();
                        programmer.SecureChannelMasterKey = secureChannelKey;
                        programmer.StartSecureSession();
                        CardInfo card = programmer.ScanFieldForCard();
                        if (card == null)
                            return false;
                        PicopassConfiguration config;
                        programmer.GetCurrentChipConfiguration(out config);
                        StringBuilder info = new StringBuilder();
                        info.AppendLine("CSN:" + Helper.ByteArrayToHexString(card.Csn));
                        info.AppendLine("Configuration:" + config);
                        cardInfo = info.ToString();
                        return true;
                    }
                    finally
                    {
                        sam.TurnOffField();
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(typeof(iClassUtils), TraceEventType.Error, ex);
                return false;
            }
        }
    }
}
