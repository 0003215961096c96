/*
 * Exposes iCLASS (Picopass) card support through the ITechnologyPlugin interface, as a
 * MarshalByRefObject that can be called across application domains. Each card operation builds a
 * dispatcher for the named reader, takes its Artemis SAM, does its work and disposes both when the
 * using blocks end. Several card reads are delegated to iClassUtils. The capability properties
 * return fixed values. The Create methods return fresh iClass key set, memory map and work order
 * objects, and the two config-card methods throw NotSupportedException. SetDatabaseConnString and
 * SetProgramDataRootDirectory write into static settings in the Base namespace, so they affect
 * every user of those settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Remoting.Lifetime;
using System.Windows.Forms;
using QuaroFen.Smartcard.CardEdge.Artemis;
using QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer;
using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Asn1.Messaging.Artemis.Support;
using QuaroFen.UniversalEncoder.Stubs.BaseProgrammer;

namespace ELBETO.UniversalProgrammer.iClassUniversalPlugin
{
    [Serializable]
    public class iClassTechnologyPlugin : MarshalByRefObject, Base.ITechnologyPlugin
    {
        /// <summary>
        /// Lease properties can only be set while the lease is still in its Initial state, which is
        /// why the check is there. The 1000-day initial and renew-on-call times keep the remote
        /// object from being collected while proxies to it are in use.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();

            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.FromDays(1000);
                lease.RenewOnCallTime = TimeSpan.FromDays(1000);
                lease.SponsorshipTimeout = TimeSpan.FromMinutes(15);
            }

            return lease;
        }

        /// <summary>
        /// This value is what PluginID reports for this plugin.
        /// </summary>
        public const uint PLUGIN_ID_ICLASS = 1;

        #region ITechnologyPlugin Members

        public uint PluginID
        {
            get
            {
                return PLUGIN_ID_ICLASS;
            }
        }

        public string PluginName
        {
            get
            {
                return "iCLASS";
            }
        }

        public string PluginDescription
        {
            get
            {
                return "Universal Encoder UI Plugin for iCLASS.";
            }
        }

        public Image LargePluginImage
        {
            get
            {
                return Properties.Resources.iCLASS_Logo_48x48;
            }
        }

        public string AppletDefinedFormatName
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Each of the capability flags from here down is a constant true, whatever the reader or
        /// card.
        /// </summary>
        public bool SupportsLegacyCredentials
        {
            get
            {
                return true;
            }
        }

        public bool SupportsCustomData
        {
            get
            {
                return true;
            }
        }

        public bool SupportsKeyCreation
        {
            get
            {
                return true;
            }
        }

        public bool SupportsMemoryMapping
        {
            get
            {
                return true;
            }
        }

        public bool SupportsElbetoAppPinEntry
        {
            get
            {
                return true;
            }
        }

        public bool SupportsUniqueCSN
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Takes the same reader name and secure channel key as ConnectToCard and passes them on to
        /// iClassUtils.
        /// </summary>
        public bool GetCredentialCounters(string readerName, string secureChannelKey, out Dictionary<string, int> counterList)
        {
            return iClassUtils.GetCredentialCounters(readerName, secureChannelKey, out counterList);
        }

        public System.Version GetAppletVersion(string readerName)
        {
            return iClassUtils.GetAppletVersion(readerName);
        }

        /// <summary>
        /// The out array is set to empty first, so it is assigned on every path, including the ones
        /// that throw and are caught below. The method returns true only when the scan finds a
        /// card, and in that case the out array holds that card's CSN.
        /// </summary>
        public bool ConnectToCard(string readerName, string secureChannelKey, out byte[] uniqueCardId)
        {
            uniqueCardId = new byte[0];

            try
            {
                using (Base.IUniversalEncoderDispatcher dispatcher = Base.DispatcherFactory.BuildDispatcher(readerName))
                {
                    using (ArtemisSam sam = dispatcher.GetArtemisSam())
                    {
                        using (PicopassProgrammer programmer = new PicopassProgrammer(sam))
                        {
                            try
                            {
                                // The SAM's autonomous mode is suspended before the secure session
                                // starts; the field is switched off again in the finally block.
                                sam.SuspendAutonomousMode();

                                try
                                {
                                    // The master key must be set before StartSecureSession, which
                                    // uses it. Any failure here is logged as a secure-connection
                                    // error and gives false without scanning.
                                    programmer.SecureChannelMasterKey = secureChannelKey;
                                    programmer.StartSecureSession();
                                }
                                catch
                                {
                                    Base.Logging.Instance.LogEvent(this, TraceEventType.Error,
                                        Properties.Resources.ErrorEstablishingSecureConnection);
                                    return false;
                                }

                                QuaroFen.Asn1.Messaging.Artemis.CardInfo cardInfo = programmer.ScanFieldForCard();
                                // A scan that returns null leaves the out array empty and makes
                                // the method return false.
                                uniqueCardId = cardInfo != null ? cardInfo.Csn : new byte[0];
                                return cardInfo != null;
                            }
                            finally
                            {
                                // This runs on every exit from the inner try, including the early
                                // return after a failed secure session, so the RF field is not
                                // left on.
                                sam.TurnOffField();
                            }
                        }
                    }
                }
            }
            catch (ArtemisMessageException aex)
            {
                // The field will be off if a card was not found, we do not want to print for a card not found type error.
                if (Base.SamManager.ProcessOutOfMemoryExceptions(aex, readerName) == false &&
                    aex.ErrorCode != ErrorCode.eErrorCode_Field_OFF)
                    Base.Logging.Instance.LogException(this, TraceEventType.Error, aex);

            }
            catch (Exception ex)
            {
                // Any other exception is logged and the method falls through to return false.
                Base.Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }

            // This is reached only after one of the catch blocks has handled an exception.
            return false;
        }
        
        /// <summary>
        /// The secure channel key is not used here, and no exceptions are caught, so reader or SAM
        /// errors reach the caller.
        /// </summary>
        public byte[] ReadCSN(string targetReaderPcscName, string secureChannelKey)
        {
            using (Base.IUniversalEncoderDispatcher dispatcher = Base.DispatcherFactory.BuildDispatcher(targetReaderPcscName))
            using (ArtemisSam sam = dispatcher.GetArtemisSam())
                return iClassUtils.ReadCSN(sam);
        }

        /// <summary>
        /// Reads the card's books and configuration, including biometric blocks, and builds a
        /// "Type: " label. The result is empty when no books come back, or when the first book has
        /// no pages. If the first page of the first book is not configured, the label ends in " 2k"
        /// for one book and " 32k" for more. Example: an unconfigured card with two books gives
        /// "Type: " + Unconfigured + " 32k".
        /// </summary>
        public string GetCardConfigurationDescription(string readerName, string SecureChannelKey)
        {
            using (Base.IUniversalEncoderDispatcher dispatcher = Base.DispatcherFactory.BuildDispatcher(readerName))
            using (ArtemisSam sam = dispatcher.GetArtemisSam())
            {
                const string wscType = "Type: ";
                PicopassConfiguration config;
                List<PicopassBook> books = iClassUtils.GetPicopassCardConfiguration(sam, SecureChannelKey, readBiometricBlocks: true, config: out config);

                if ((books != null) && (books.Count != 0) && (books[0].Pages.Count != 0))
                {
                    if (!books[0].Pages[0].IsConfigured)
                        return wscType + Properties.Resources.Unconfigured + (books.Count == 1 ? " 2k" : " 32k");

                    switch (config)
                    {
                        // Values not listed in this switch, as well as Type_2k2, get the 2k2
                        // label.
                        case PicopassConfiguration.Type_2k2:
                        default:
                            return wscType + Properties.Resources.ConfigType2k2;

                        case PicopassConfiguration.Type_16k2:
                            return wscType + Properties.Resources.ConfigType16k2;

                        case PicopassConfiguration.Type_16k16:
                            return wscType + Properties.Resources.ConfigType16k16;

                        case PicopassConfiguration.Type_16k2_16k1:
                            return wscType + Properties.Resources.ConfigType16k2Plus16k1;

                        case PicopassConfiguration.Type_16k2_16k2:
                            return wscType + Properties.Resources.ConfigType16k2Plus16k2;

                        case PicopassConfiguration.Type_16k2_16k16:
                            return wscType + Properties.Resources.ConfigType16k2Plus16k16;

                        case PicopassConfiguration.Type_16k16_16k1:
                            return wscType + Properties.Resources.ConfigType16k16Plus16k1;

                        case PicopassConfiguration.Type_16k16_16k2:
                            return wscType + Properties.Resources.ConfigType16k16Plus16k2;

                        case PicopassConfiguration.Type_16k16_16k16:
                            return wscType + Properties.Resources.ConfigType16k16Plus16k16;

                        // The SoOnly variants reuse the base layout label and add the SoOnly text
                        // after a single space.
                        case PicopassConfiguration.Type_2k2_SoOnly:
                            return wscType + Properties.Resources.ConfigType2k2 + " " + Properties.Resources.ConfigTypeSoOnly;

                        case PicopassConfiguration.Type_16k2_SoOnly:
                            return wscType + Properties.Resources.ConfigType16k2 + " " + Properties.Resources.ConfigTypeSoOnly;

                        case PicopassConfiguration.Type_16k16_SoOnly:
                            return  wscType + Properties.Resources.ConfigType16k16 + " " + Properties.Resources.ConfigTypeSoOnly;

                        case PicopassConfiguration.Type_16k2_16k1_SoOnly:
                            return wscType + Properties.Resources.ConfigType16k2Plus16k1 + " " + Properties.Resources.ConfigTypeSoOnly;

                        case PicopassConfiguration.Type_16k16_16k1_SoOnly:
                            return wscType + Properties.Resources.ConfigType16k16Plus16k1 + " " + Properties.Resources.ConfigTypeSoOnly;

                        case PicopassConfiguration.Type_16k16_16k2_SoOnly:
                            return wscType + Properties.Resources.ConfigType16k16Plus16k2 + " " + Properties.Resources.ConfigTypeSoOnly;

                        case PicopassConfiguration.Type_16k16_16k16_SoOnly:
                            return wscType + Properties.Resources.ConfigType16k16Plus16k16 + " " + Properties.Resources.ConfigTypeSoOnly;

                        case PicopassConfiguration.Type_16k2_16k1_SoOnly_NonSo:
                            return wscType + Properties.Resources.ConfigType16k2Plus16k1 + " " + Properties.Resources.ConfigTypeSoOnly;

                        case PicopassConfiguration.Type_16k2_16k16_SoOnly_NonSo:
                            return wscType + Properties.Resources.ConfigType16k2Plus16k16 + " " + Properties.Resources.ConfigTypeSoOnly;
                    }
                }

                return string.Empty;
            }
        }

        public Base.IKeySet CreateKeySet()
        {
            return new iClassKeySet();
        }

        public Base.IMemoryMapConfig CreateMemoryMapConfiguration()
        {
            return new iClassMemoryMapConfig();
        }

        public Base.IWorkOrderInstruction CreateWorkOrderInstruction()
        {
            return new iClassWorkOrderInstruction();
        }

        /// <summary>
        /// The wizard is disposed when the dialog closes. The method returns null when the dialog
        /// ends with anything other than OK, and the wizard's edited instruction on OK.
        /// </summary>
        public Base.IWorkOrderInstruction EditWorkOrderInstruction(IList<Base.IWorkOrderInstruction> previousWorkInstructions, Base.IWorkOrderInstruction workInstruction, Base.WorkOrderExecuteInfo executeInfo)
        {
            using (iClassWorkOrderWizard wizard = new iClassWorkOrderWizard(this, previousWorkInstructions, workInstruction, executeInfo))
            {
                return wizard.ShowDialog() == DialogResult.OK ? wizard.WorkInstruction : null;
            }
        }

        public bool CreateConfigCardInstructionSet(out string configCardXml)
        {
            throw new NotSupportedException();
        }

        public bool ExecuteConfigCardInstructionSet(string targetReaderPcscName, string configCardXml)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The connection string is stored in a static Base setting, so it applies to every
        /// database user in this process, not only this plugin.
        /// </summary>
        public void SetDatabaseConnString(string ConnString)
        {
            Base.SQLiteDbConfiguration.SetConnString(ConnString);
        }

        public void SetProgramDataRootDirectory(string rootDir)
        {
            // The chained assignment gives the log file root and the plugin manager's data
            // directory the same value.
            Base.Logging.LogFileRootDir = Base.PluginManager.RootProgramDataDir = rootDir;
        }

        /// <summary>
        /// The card is read through iClassUtils, and the result goes back as out text together with
        /// its success flag.
        /// </summary>
        public bool GetCardInfo(string targetReaderPcscName, string secureChannelKey, out string cardInfo)
        {
            return iClassUtils.GetPicoPassCardInfo(targetReaderPcscName, secureChannelKey, out cardInfo);
        }

        #endregion

        /// <summary>
        /// Returning PluginName makes lists and combo boxes that show this object display "iCLASS".
        /// </summary>
        public override string ToString()
        {
            return PluginName;
        }
    }
}
