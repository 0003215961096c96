/*
 * Exposes the Prox encoder to the universal programmer host as a technology plugin: fixed
 * properties report its ID, its name and which optional features it offers, and each card or SAM
 * operation builds a fresh dispatcher for the named reader, takes its SAM and disposes both when
 * done. Card access goes through a ProxProgrammer on that SAM in a set order: set the secure
 * channel key, start the secure session, turn the field on, set gain, configure for reading, then
 * read blocks or log in. Once the field stage is entered, it is turned off in a finally block.
 * ReadCSN and GetCardInfo reuse ConnectToCard, and work instructions are created and edited
 * through ProxWorkInstruction and its wizard. Errors caught during card work are logged and turned
 * into false, null or empty results, while the two config-card methods throw
 * NotSupportedException.
 */
using ELBETO.UniversalProgrammer.Base;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ELBETO.PACSFormat;
using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Asn1.Messaging.Artemis.Support;
using QuaroFen.Smartcard.CardEdge.Artemis;
using QuaroFen.Smartcard.CardEdge.Artemis.Interpreter;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;
using QuaroFen.UniversalEncoder.Stubs.ProxProgrammer;
using QuaroFen.UniversalEncoder.Stubs.ProxProgrammer.EM4305;
using ELBETO.UniversalProgrammer.ProxUniversalPlugin.Properties;

namespace ELBETO.UniversalProgrammer.ProxUniversalPlugin
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets a host in another application domain call this plugin
    /// through a proxy rather than a copy.
    /// </summary>
    [Serializable]
    public class ProxTechnologyPlugin : MarshalByRefObject, ITechnologyPlugin
    {
        /// <summary>
        /// Shared with ProxWorkInstruction.PluginID, so the plugin and its instructions report the
        /// same ID, 4.
        /// </summary>
        internal const int PROX_PLUGIN_ID = 4;

        /// <summary>
        /// Passed to ProxProgrammer.Login before the configuration block or the credential is read;
        /// ProxWorkInstruction uses it as well.
        /// </summary>
        internal const string APP_PIN = "<APP_PIN>";

        public uint PluginID
        {
            get { return PROX_PLUGIN_ID; }
        }

        public string PluginName
        {
            get { return "Prox"; }
        }

        public string PluginDescription
        {
            get { return "Universal Encoder UI Plugin for Prox."; }
        }

        public Image LargePluginImage
        {
            // A one-pixel bitmap, so no large image is shown.
            get { return new Bitmap(1, 1); }
        }

        public string AppletDefinedFormatName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Capability flags read by the host: legacy credentials are supported, while custom data,
        /// key creation, memory mapping, app PIN entry and unique CSN are not.
        /// </summary>
        public bool SupportsLegacyCredentials
        {
            get { return true; }
        }

        public bool SupportsCustomData
        {
            get { return false; }
        }

        public bool SupportsKeyCreation
        {
            get { return false; }
        }

        public bool SupportsMemoryMapping
        {
            get { return false; }
        }

        public bool SupportsElbetoAppPinEntry
        {
            get { return false; }
        }

        public bool SupportsUniqueCSN
        {
            get { return false; }
        }

        /// <summary>
        /// Reports one counter, the remaining genuine ELBETO prox credits, keyed by a resource name.
        /// It returns false, with the dictionary left empty, when no SAM is available or the read
        /// throws.
        /// </summary>
        public bool GetCredentialCounters(string readerName, string secureChannelKey, out Dictionary<string, int> counterList)
        {
            // Assigned before anything can fail, so every return inside the try leaves a non-null
            // dictionary, empty unless the counter was read.
            counterList = new Dictionary<string, int>(1);

            using (IUniversalEncoderDispatcher dispatcherImpl = DispatcherFactory.BuildDispatcher(readerName))
            using (ArtemisSam sam = dispatcherImpl.GetArtemisSam())
            {
                try
                {
                    if (sam == null)
                    {
                        Logging.Instance.LogEvent(this, TraceEventType.Error, "Error connecting to SAM Dispatcher.");
                        return false;
                    }

                    ConfigurationManager configManager = new ConfigurationManager(sam);
                    configManager.ConfigurationMode = ConfigurationMode.Volatile;
                    sam.SuspendAutonomousMode();

                    // The counter is stored under the Resources.CounterGenuineELBETO name;
                    // ProxWorkInstruction.Execute takes the first value of this dictionary and
                    // needs it above zero before writing.
                    counterList.Add(Resources.CounterGenuineELBETO, configManager.GetCounter(CounterType.ProxGenuineElbetoCredits));
                    return true;
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogEvent(this, TraceEventType.Error, "Error getting number of Prox Genuine ELBETO credential credits.");
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the version of the resident SAM assembly named "proxprogrammerapp", or null when
        /// it is absent or any lookup step throws.
        /// </summary>
        public Version GetAppletVersion(string readerName)
        {
            using (IUniversalEncoderDispatcher dispatcherImpl = DispatcherFactory.BuildDispatcher(readerName))
            using (ArtemisSam sam = dispatcherImpl.GetArtemisSam())
            {
                try
                {
                    ApplicationManager appManager = new ApplicationManager(sam);
                    ResidentAssemblyInfo assemblyInfo;
                    if (appManager.IsAssemblyPresent("proxprogrammerapp", out assemblyInfo))
                    {
                        return assemblyInfo.Version;
                    }
                }
                catch (ArtemisMessageException aex)
                {
                    // When ProcessOutOfMemoryExceptions returns true the exception is not logged
                    // here.
                    if (!SamManager.ProcessOutOfMemoryExceptions(aex, readerName))
                    {
                        Logging.Instance.LogException(this, TraceEventType.Error, aex);
                    }
                }
                catch (ApplicationManagerException amex)
                {
                    // A missing assembly is logged only as information; other statuses are logged
                    // as errors.
                    if (amex.Status == ApplicationManagerStatus.AssemblyNotPresent)
                    {
                        Logging.Instance.LogEvent(this, TraceEventType.Information, "Unable to get version info.  SeOS applet not loaded to SAM.");
                    }
                    else
                    {
                        Logging.Instance.LogException(this, TraceEventType.Error, amex);
                    }
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null, in line with SupportsKeyCreation being false; CreateMemoryMapConfiguration
        /// does the same for memory mapping.
        /// </summary>
        public IKeySet CreateKeySet()
        {
            return null;
        }

        public IMemoryMapConfig CreateMemoryMapConfiguration()
        {
            return null;
        }

        public IWorkOrderInstruction CreateWorkOrderInstruction()
        {
            return new ProxWorkInstruction();
        }

        /// <summary>
        /// Shows the wizard modally with the earlier instructions and the execute info's format
        /// store; returns the edited instruction on OK and null on any other dialog result.
        /// </summary>
        public IWorkOrderInstruction EditWorkOrderInstruction(IList<IWorkOrderInstruction> previousWorkInstructions, IWorkOrderInstruction workInstruction, WorkOrderExecuteInfo executeInfo)
        {
            using (ProxWorkInstructionWizard wizard = new ProxWorkInstructionWizard(this, previousWorkInstructions, workInstruction, executeInfo.FormatStore))
            {
                if (wizard.ShowDialog() == DialogResult.OK)
                {
                    return wizard.WorkInstruction;
                }
                return null;
            }
        }

        /// <summary>
        /// Config cards are not supported: this method and ExecuteConfigCardInstructionSet both
        /// throw NotSupportedException.
        /// </summary>
        public bool CreateConfigCardInstructionSet(out string configCardXml)
        {
            throw new NotSupportedException();
        }

        public bool ExecuteConfigCardInstructionSet(string targetReaderPcscName, string configCardXml)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads blocks 0 and 1 and returns their concatenated strings, converted by GetBytes, as
        /// the card ID. uniqueCardId stays an empty array unless true is returned.
        /// </summary>
        public bool ConnectToCard(string readerName, string secureChannelKey, out byte[] uniqueCardId)
        {
            uniqueCardId = new byte[0];
            try
            {
                using (IUniversalEncoderDispatcher dispatcherImpl = DispatcherFactory.BuildDispatcher(readerName))
                using (ArtemisSam proxSam = dispatcherImpl.GetArtemisSam())
                using (ProxProgrammer programmer = new ProxProgrammer(proxSam))
                {
                    // A failure setting the key or starting the session is logged as a secure
                    // channel error and returns before the field is turned on, so TurnOff is not
                    // reached.
                    try
                    {
                        programmer.SecureChannelMasterKey = secureChannelKey;
                        programmer.StartSecureSession();
                    }
                    catch
                    {
                        Logging.Instance.LogEvent(this, TraceEventType.Error, Resources.SecureChannelError);
                        return false;
                    }

                    LFCommandResponseCardInfo info = null;
                    try
                    {
                        // Same step order as GetCardConfigurationDescription and
                        // ProxWorkInstruction.Execute: field on, gain, reading mode, then the
                        // block reads.
                        info = programmer.TurnOn();
                        programmer.SetGain(8);
                        programmer.ConfigureForReading();

                        StringBuilder data = new StringBuilder(programmer.ReadBlock(0));
                        data.Append(programmer.ReadBlock(1));

                        uniqueCardId = data.ToString().GetBytes();
                        // The finally block below still turns the field off after this return.
                        return true;
                    }
                    catch (ArtemisMessageException aex)
                    {
                        // A missing card, or an out-of-memory case for which
                        // ProcessOutOfMemoryExceptions returns true, is not logged; every path
                        // here falls through to return false.
                        if (!SamManager.ProcessOutOfMemoryExceptions(aex, readerName) && aex.ErrorCode != ErrorCode.EnumType.NoCardPresent)
                        {
                            Logging.Instance.LogException(this, TraceEventType.Error, aex);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                    }
                    finally
                    {
                        // TurnOff errors are logged and swallowed, so they cannot replace the
                        // result already chosen by the try or catch blocks.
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
            catch (Exception ex)
            {
                // Catches failures from building the dispatcher, SAM or programmer, or from
                // disposing them.
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
            return false;
        }

        /// <summary>
        /// Returns the ID from ConnectToCard, or an empty array when it fails.
        /// </summary>
        public byte[] ReadCSN(string targetReaderPcscName, string secureChannelKey)
        {
            byte[] uniqueCardId;
            if (ConnectToCard(targetReaderPcscName, secureChannelKey, out uniqueCardId))
            {
                return uniqueCardId;
            }
            return new byte[0];
        }

        /// <summary>
        /// Returns Resources.ELBETO_Prox when the card's configuration block reports ELBETO Prox
        /// encoding. Dispatcher, SAM and programmer are built outside any try here, so their
        /// exceptions reach the caller.
        /// </summary>
        public string GetCardConfigurationDescription(string readerName, string SecureChannelKey)
        {
            using (IUniversalEncoderDispatcher dispatcherImpl = DispatcherFactory.BuildDispatcher(readerName))
            using (ArtemisSam proxSam = dispatcherImpl.GetArtemisSam())
            using (ProxProgrammer programmer = new ProxProgrammer(proxSam))
            {
                try
                {
                    programmer.SecureChannelMasterKey = SecureChannelKey;
                    programmer.StartSecureSession();
                }
                catch
                {
                    Logging.Instance.LogEvent(this, TraceEventType.Error, Resources.SecureChannelError);
                    return string.Empty;
                }

                LFCommandResponseCardInfo info = null;
                try
                {
                    info = programmer.TurnOn();
                    programmer.SetGain(8);
                    programmer.ConfigureForReading();
                    // The app PIN login must precede ReadConfigurationBlock in this sequence.
                    programmer.Login(APP_PIN);

                    ConfigurationBlock configBlock = programmer.ReadConfigurationBlock();
                    // Only ELBETO Prox encoding gets a description. Any other encoding, a null block
                    // or an error returns an empty string.
                    if (configBlock != null && configBlock.Encoder == EncodingType.ElbetoProx)
                    {
                        return Resources.ELBETO_Prox;
                    }
                }
                catch (ArtemisMessageException aex)
                {
                    // A missing card is silent; other messaging errors are logged, and both end
                    // with an empty string.
                    if (aex.ErrorCode != ErrorCode.EnumType.NoCardPresent)
                    {
                        Logging.Instance.LogException(this, TraceEventType.Error, aex);
                    }
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }
                finally
                {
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
            return string.Empty;
        }

        public void SetDatabaseConnString(string ConnString)
        {
            SQLiteDbConfiguration.SetConnString(ConnString);
        }

        public void SetProgramDataRootDirectory(string rootDir)
        {
            // One value sets both the log file root directory and the plugin manager's program
            // data root.
            Logging.LogFileRootDir = PluginManager.RootProgramDataDir = rootDir;
        }

        /// <summary>
        /// Succeeds exactly when ConnectToCard does and then writes "IsGenuineELBETOCard:True" plus
        /// a newline; no other check is made here, and cardInfo stays empty on failure.
        /// </summary>
        public bool GetCardInfo(string targetReaderPcscName, string secureChannelKey, out string cardInfo)
        {
            cardInfo = string.Empty;
            byte[] uniqueCardId;
            if (ConnectToCard(targetReaderPcscName, secureChannelKey, out uniqueCardId))
            {
                cardInfo = string.Format("{0}{1}{2}", "IsGenuineELBETOCard:", "True", Environment.NewLine);
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            return PluginName;
        }
    }
}
