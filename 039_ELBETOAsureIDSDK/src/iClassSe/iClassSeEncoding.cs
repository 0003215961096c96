/*
 * Drives a card encoder in three ways. Card-presence, info, configuration-description and counter
 * queries go straight to a plugin picked by technology type through PluginManager. Chip layout
 * work opens a GPDispatcher, its SAM and a PicopassProgrammer to read or change the book and page
 * configuration. The encode and read methods build key set items and key lists, patch an embedded
 * XML work instruction template, serialize it, deserialize it into a WorkOrder and execute each
 * instruction against the named encoder. The plugin and work-order methods assign
 * PluginManager.RootProgramDataDir first. Plugin and programmer calls replace a null or empty
 * secure channel key with one fixed default key string.
 */
using System;
using Logging = ELBETO.UniversalProgrammer.Base.Logging;
using System.Collections.Generic;
using ELBETO.AsureID.Common;
using QuaroFen.Smartcard.CardEdge.Artemis;
using QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer;
using ELBETO.UniversalProgrammer.Base;
using System.IO;
using System.Xml;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;

namespace ELBETO.AsureID.SDK.iClassSe
{
    /// <summary>
    /// Static, with no instance state; the only field is the static Random at the end of the class.
    /// </summary>
    public static class iClassSeEncoding
    {
        /// <summary>
        /// Asks the plugin for techType to connect to the card on encoderName and returns true with
        /// the card serial number as hex when ConnectToCard succeeds. On failure csn is
        /// String.Empty and the result is false. A null or empty secureChannelKey is replaced by
        /// the fixed default key before the call.
        /// </summary>
        public static bool IsCardPresentOnEncoder(iClassSeTechnology techType, string encoderName, string secureChannelKey, out string csn)
        {
            byte[] csnData;

            // Assigned before PluginManager.Instance is first touched in each method, so the
            // plugins resolve their data under Global.AppDataUserPath. Every plugin-based and
            // work-order method in this class repeats this assignment.
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;
            // PluginList is indexed with the id from GetPluginIdForTechType, so Seos goes to entry
            // 5 and any technology that switch does not list goes to entry 1.
            if (PluginManager.Instance.PluginList[GetPluginIdForTechType(techType)]
                .ConnectToCard(encoderName,
                    (string.IsNullOrEmpty(secureChannelKey) ? "DEFAULT_SECURE_CHANNEL_KEY_PLACEHOLDER" : secureChannelKey),
                    out csnData))
            {
                // The raw serial bytes from the plugin are turned into a hex string by
                // Helper.ByteArrayToHexString.
                csn = Helper.ByteArrayToHexString(csnData);
                return true;
            }

            // The out parameter must be assigned on the failure path too, so callers get an empty
            // string rather than an unassigned value.
            csn = String.Empty;
            return false;
        }

        /// <summary>
        /// Returns whatever text the plugin wrote to its out parameter. A false result from
        /// GetCardInfo is only logged, at Information level, and the method still returns info. The
        /// caller must therefore not treat a returned value as proof of success.
        /// </summary>
        public static string GetCardInfo(string encoderName, string secureChannelKey, iClassSeTechnology techType)
        {
            string info;

            PluginManager.RootProgramDataDir = Global.AppDataUserPath;
            // The plugin call uses the same key defaulting as IsCardPresentOnEncoder: a null or
            // empty key becomes the fixed default string.
            if (!PluginManager.Instance.PluginList[GetPluginIdForTechType(techType)]
                .GetCardInfo(encoderName,
                    (string.IsNullOrEmpty(secureChannelKey) ? "DEFAULT_SECURE_CHANNEL_KEY_PLACEHOLDER" : secureChannelKey),
                    out info))
            {
                //do nothing except log the error
                Logging.Instance.LogEvent(typeof(iClassSeEncoding), System.Diagnostics.TraceEventType.Information,
                    "Error: unable to get card info for \"{0}\".", techType);
            }

            // Reached on both success and failure; the plugin's out value is passed back
            // unchanged.
            return info;
        }

        /// <summary>
        /// Returns the plugin's configuration description for the card. A null or empty result
        /// counts as failure: it is logged at Information level and is still returned, so callers
        /// see null or "" rather than an exception.
        /// </summary>
        public static string GetCardConfiguration(string encoderName, string secureChannelKey, iClassSeTechnology techType)
        {
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;
            string cardConfig =
                PluginManager.Instance.PluginList[GetPluginIdForTechType(techType)]
                    .GetCardConfigurationDescription(
                        encoderName,
                        (string.IsNullOrEmpty(secureChannelKey)
                            ? "DEFAULT_SECURE_CHANNEL_KEY_PLACEHOLDER"
                            : secureChannelKey));
            // string.IsNullOrEmpty covers both a null and a zero-length description, so either one
            // leads to the log entry below.
            if (string.IsNullOrEmpty(cardConfig))
            {
                //do nothing except log the error
                Logging.Instance.LogEvent(typeof(iClassSeEncoding), System.Diagnostics.TraceEventType.Information,
                    "Error: unable to get card info for \"{0}\".", techType);
            }
            return cardConfig;
        }

        /// <summary>
        /// Brings an iCLASS chip to the layout in cardConfig. It starts a secure session and checks
        /// for a card. If book 0 page 0 is not configured, it applies a chip-level configuration.
        /// Four targets then get book 1 set to 8 pages. Last, each requested page not yet
        /// configured is set up. Returns true on success. Otherwise it returns false with errorMsg
        /// set to a fixed message (session or no card) or to the exception text.
        /// </summary>
        public static bool ConfigureiClassCard(iClassCardConfiguration cardConfig, string encoderName, string secureChannelKey, out string errorMsg)
        {
            // Cleared first so a successful run returns an empty message.
            errorMsg = String.Empty;
            // The nested using blocks dispose the programmer, then the SAM, then the encoder, on
            // every return path, including the early returns inside the try blocks.
            using (var encoder = new GPDispatcher(encoderName))
            {
                using (var sam = encoder.GetArtemisSam())
                {
                    using (var programmer = new PicopassProgrammer(sam))
                    {
                        try
                        {
                            // A null or empty key is replaced by the fixed default key string
                            // before the session is started.
                            programmer.SecureChannelMasterKey = (!string.IsNullOrEmpty(secureChannelKey)
                                ? secureChannelKey
                                : "DEFAULT_SECURE_CHANNEL_KEY_PLACEHOLDER");
                            // Any exception from setting the key or from StartSecureSession is
                            // replaced by the fixed message below. The exception details are
                            // discarded and not logged.
                            programmer.StartSecureSession();
                        }
                        catch
                        {
                            errorMsg = "Error: unable to establish secure connection.  Check that your Secure Channel Key is configured properly for the target encoder.";
                            return false;
                        }

                        try
                        {
                            // Scanning happens only after the secure session is up. Any exception
                            // here is reported as no card present, whatever its cause.
                            programmer.ScanFieldForCard();
                        }
                        catch
                        {
                            errorMsg = "No card present on encoder";
                            return false;
                        }

                        try
                        {
                            PicopassConfiguration config1;
                            // curConfig is indexed first by book and then by page. Each page
                            // exposes IsConfigured, which drives every skip decision below.
                            var curConfig = programmer.GetCurrentChipConfiguration(out config1);
                            // Book 0 page 0 decides whether the whole chip needs configuring. A
                            // card whose first page is already configured skips straight to the
                            // book 1 check and the per-page loop.
                            bool alreadyProgrammed = curConfig[0].Pages[0].IsConfigured;

                            // The caller's TargetConfiguration is translated to a
                            // PicopassConfiguration through ICLASS_CONFIG_MAPPING. This lookup
                            // sits inside the try, so a failure here ends in the catch at the
                            // bottom with errorMsg set to the exception message.
                            var targetConfig =
                                iClassCardConfiguration.ICLASS_CONFIG_MAPPING[cardConfig.TargetConfiguration];
                            if (!alreadyProgrammed)
                            {
                                PicopassELBETOConfigurationParameters configParams =
                                    new PicopassELBETOConfigurationParameters();
                                // The two transport key OIDs are fixed values passed to
                                // ConfigureMedia as the chip-level default debit and credit keys.
                                configParams.DefaultTransportDebitKeyOID = "2B0601040181E43801010201070301";
                                configParams.DefaultTransportCreditKeyOID = "2B0601040181E43801010201070302";

                                // The chip-level configuration collapses each HI/LO pair to a
                                // single base configuration; for example, OBCM_SECURE_LO becomes
                                // OBCM_16k_iCLASS. Any other target is used unchanged. Later
                                // checks still test the uncollapsed targetConfig, not
                                // configParams.Configuration.
                                switch (targetConfig)
                                {
                                    case PicopassConfiguration.CP01_SECURE_HI:
                                    case PicopassConfiguration.CP01_SECURE_LO:
                                        configParams.Configuration = PicopassConfiguration.CP01_SECURE_16K_ICLASS;
                                        break;
                                    case PicopassConfiguration.OBCM_SECURE_HI:
                                    case PicopassConfiguration.OBCM_SECURE_LO:
                                        configParams.Configuration = PicopassConfiguration.OBCM_16k_iCLASS;
                                        break;
                                    case PicopassConfiguration.CP2_SECURE_HIGH:
                                    case PicopassConfiguration.CP2_SECURE_LOW:
                                        configParams.Configuration = PicopassConfiguration.CP2_MEDIUM_ICLASS;
                                        break;
                                    case PicopassConfiguration.TORTENIX_ELBETO_HICO_16KB_HI:
                                    case PicopassConfiguration.TORTENIX_ELBETO_HICO_16KB_LO:
                                        configParams.Configuration = PicopassConfiguration.TORTENIX_HICO_16k_ICLASS;
                                        break;
                                    default:
                                        configParams.Configuration = targetConfig;
                                        break;
                                }
                                // A fresh dictionary each run; only book 0 entries that pass the
                                // filter below are added to it.
                                configParams.Book0KeyPairs = new Dictionary<PicopassPageIndex, PicopassKeyPairInfo>();
                                
                                // Each requested page contributes a key pair made from its debit
                                // OID (KdOID) and credit OID (KcOID). Whether that pair is used
                                // depends on its book and page.
                                foreach (var configPages in cardConfig.iClassConfigPages)
                                {
                                    PicopassKeyPairInfo pairInfo = new PicopassKeyPairInfo();
                                    pairInfo.KdOID = configPages.DebitKeyOID;
                                    pairInfo.KcOID = configPages.CreditKeyOID;

                                    if (configPages.BookNumber == 0)
                                    {
                                        // Book 0 entries are kept only for page 2 or higher, and
                                        // only when the collapsed configuration is one of the
                                        // listed multi-page layouts. Example: book 0 page 3 with
                                        // ARTEMIS_16K_2K is stored under PicopassPageIndex 3,
                                        // while book 0 page 1 is never stored. Because the CP2
                                        // secure targets collapse to CP2_MEDIUM_ICLASS, which is
                                        // not in this list, they add no book 0 pairs.
                                        if ((configPages.BookNumber == 0 && configPages.PageNumber >= 2
                                             && (configParams.Configuration == PicopassConfiguration.ARTEMIS_33K_16K_2K
                                                 || configParams.Configuration == PicopassConfiguration.ARTEMIS_16K_16K_2K
                                                 || configParams.Configuration == PicopassConfiguration.ARTEMIS_33K_2K
                                                 || configParams.Configuration == PicopassConfiguration.ARTEMIS_16K_2K
                                                 || configParams.Configuration == PicopassConfiguration.ARTEMIS_MINI2_33K_2K
                                                 || configParams.Configuration == PicopassConfiguration.ARTEMIS_MINI2_33K_16K_2K
                                                 || configParams.Configuration == PicopassConfiguration.CP2_MEDIUM_16K_2K
                                                 || configParams.Configuration == PicopassConfiguration.CP2_HIGH_16K_2K
                                                 || configParams.Configuration == PicopassConfiguration.CP2_MEDIUM_ELITE_16K_2K
                                                 || configParams.Configuration == PicopassConfiguration.CP2_HIGH_ELITE_16K_2K)))
                                        {
                                            // Dictionary.Add throws ArgumentException if two
                                            // requested pages share a book 0 page number. That
                                            // exception is caught below and returned as errorMsg.
                                            configParams.Book0KeyPairs.Add((PicopassPageIndex) configPages.PageNumber, pairInfo);
                                        }
                                    }
                                    else
                                    {
                                        // For books other than 0, only page 0 matters here, and
                                        // only for the listed targets. Book1Page0KeyPair gets only
                                        // the debit OID. If several entries have a nonzero book
                                        // and page 0, each one overwrites the pair, so the last
                                        // one wins.
                                        if (configPages.PageNumber == 0)
                                        {
                                            switch (targetConfig)
                                            {
                                                case PicopassConfiguration.CP01_SECURE_16K_ICLASS:
                                                case PicopassConfiguration.OBCM_16k_iCLASS:
                                                case PicopassConfiguration.CP2_MEDIUM_ICLASS:
                                                case PicopassConfiguration.TORTENIX_HICO_16k_ICLASS:
                                                
                                                case PicopassConfiguration.CP01_SECURE_HI:
                                                case PicopassConfiguration.CP01_SECURE_LO:
                                                case PicopassConfiguration.OBCM_SECURE_HI:
                                                case PicopassConfiguration.OBCM_SECURE_LO:
                                                case PicopassConfiguration.CP2_SECURE_HIGH:
                                                case PicopassConfiguration.CP2_SECURE_LOW:
                                                case PicopassConfiguration.TORTENIX_ELBETO_HICO_16KB_HI:
                                                case PicopassConfiguration.TORTENIX_ELBETO_HICO_16KB_LO:
                                                    configParams.Book1Page0KeyPair = new PicopassKeyPairInfo();
                                                    configParams.Book1Page0KeyPair.KdOID = pairInfo.KdOID;
                                                    break;
                                            }
                                        }
                                    }
                                }
                                // Applies the chip-level layout, then scans and re-reads. This way
                                // curConfig describes the new layout before the book 1 check and
                                // the page loop use it.
                                programmer.ConfigureMedia(configParams);
                                programmer.ScanFieldForCard();
                                curConfig = programmer.GetCurrentChipConfiguration(out config1);
                            }

                            // Only these four targets need book 1 split into 8 pages. The check
                            // runs whether or not the chip-level step above ran.
                            if (targetConfig == PicopassConfiguration.OBCM_SECURE_HI ||
                                targetConfig == PicopassConfiguration.OBCM_16k_iCLASS ||
                                targetConfig == PicopassConfiguration.TORTENIX_ELBETO_HICO_16KB_HI ||
                                targetConfig == PicopassConfiguration.TORTENIX_HICO_16k_ICLASS)
                            {
                                // Uses book 1 page 0 as the marker. Once it is configured, later
                                // calls skip ConfigureBook1To8Pages. After a change the card is
                                // rescanned and curConfig re-read, so the page loop below sees the
                                // new page count.
                                if (!curConfig[1].Pages[0].IsConfigured)
                                {
                                    Logging.Instance.LogEvent(typeof(iClassSeEncoding), System.Diagnostics.TraceEventType.Information, "Configuring iCLASS Book 1 to 8 Pages.");
                                    programmer.ConfigureBook1To8Pages("2B0601040181E438010102010714");
                                    programmer.ScanFieldForCard();
                                    curConfig = programmer.GetCurrentChipConfiguration(out config1);
                                }
                            }

                            // Requested pages that fall outside the card's current layout are
                            // skipped without error. For example, with 8 pages in book 1, a
                            // request for book 1 page 9 does nothing while book 1 page 5 is
                            // processed.
                            foreach (var page in cardConfig.iClassConfigPages)
                            {
                                if ((page.BookNumber < curConfig.Count) && (page.PageNumber < curConfig[page.BookNumber].Pages.Count))
                                {
                                    // Book 0 page 0 is left to the chip-level configuration above
                                    // and is never configured page by page.
                                    if ((page.BookNumber == 0 && page.PageNumber == 0)
                                        )
                                    {
                                        //skip
                                        continue;
                                    }

                                    // Pages already configured are left alone, so a repeated call
                                    // only writes pages that are still unconfigured.
                                    if (curConfig[page.BookNumber].Pages[page.PageNumber].IsConfigured)
                                    {
                                        //skip
                                        continue;
                                    }

                                    PicopassPageConfigurationParameters pageConfig = new PicopassPageConfigurationParameters();
                                    // The page's AppLimit becomes the application area 1 limit.
                                    // The log line below formats it as two hex digits, so 31 is
                                    // written as 0x1F.
                                    pageConfig.AppArea1Limit = page.AppLimit;
                                    pageConfig.Book = (PicopassBookIndex) page.BookNumber;
                                    pageConfig.Page = (PicopassPageIndex) page.PageNumber;
                                    pageConfig.ShouldFuse = page.Fuse;
                                    // Authentication for the page write uses the page's debit key
                                    // OID, the same value that went into KdOID above.
                                    pageConfig.CurrentAuthenticationKeyOID = page.DebitKeyOID;

                                    Logging.Instance.LogEvent(typeof(iClassSeEncoding),
                                        System.Diagnostics.TraceEventType.Information,
                                        string.Format(
                                            "Configuring iCLASS Book {0}, Page {1}, AppLimit=0x{2}, Fused={3}",
                                            page.BookNumber, page.PageNumber, page.AppLimit.ToString("X2"), page.Fuse));
                                    // Each page is configured in its own ConfigureMedia call. An
                                    // exception partway through leaves earlier pages configured
                                    // and reports the error through the catch below.
                                    programmer.ConfigureMedia(pageConfig);
                                }
                            }

                            return true;
                        }
                        catch (Exception exp)
                        {
                            // Any exception from reading or configuring the chip is logged at
                            // Error level, and its Message becomes errorMsg.
                            Logging.Instance.LogException(typeof(iClassSeEncoding), System.Diagnostics.TraceEventType.Error, exp);
                            errorMsg = exp.Message;
                            return false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns one text line per page of every book, formatted as "Book b, Page p:
        /// ConfigBlock=&lt;hex&gt; IsFused=&lt;bool&gt;". The IsFused value is the page's
        /// IsConfigured flag. Unlike ConfigureiClassCard, an exception from setting the key or
        /// starting the session is not caught and reaches the caller. Only a failed scan returns an
        /// empty string with errorMsg set.
        /// </summary>
        public static string GetIClassBookPageConfig(string encoderName, string secureChannelKey, out string errorMsg)
        {
            errorMsg = String.Empty;
            using (var encoder = new GPDispatcher(encoderName))
            {
                using (var sam = encoder.GetArtemisSam())
                {
                    using (var programmer = new PicopassProgrammer(sam))
                    {
                        System.Text.StringBuilder info = new System.Text.StringBuilder();
                        // The same key defaulting as ConfigureiClassCard: a null or empty key
                        // becomes the fixed default string.
                        programmer.SecureChannelMasterKey = (!string.IsNullOrEmpty(secureChannelKey)
                            ? secureChannelKey
                            : "DEFAULT_SECURE_CHANNEL_KEY_PLACEHOLDER");
                        programmer.StartSecureSession();

                        try
                        {
                            programmer.ScanFieldForCard();
                        }
                        catch
                        {
                            errorMsg = "No card present on encoder";
                            return string.Empty;
                        }

                        PicopassConfiguration config1;
                        // The card's current layout is read once; books and pages are listed in
                        // the order this list returns them.
                        var curConfig = programmer.GetCurrentChipConfiguration(out config1);
                        foreach (var book in curConfig)
                        {
                            foreach (var page in book.Pages)
                            {
                                // Book and page indexes are cast to int, so the text shows numbers
                                // rather than enum names. Each line ends with Environment.NewLine,
                                // including the last.
                                info.Append(string.Format("Book {0}, Page {1}: ConfigBlock={2} IsFused={3}{4}", (int)book.BookIndex, (int)page.PageIndex, Helper.ByteArrayToHexString(page.ConfigurationBlock), page.IsConfigured, System.Environment.NewLine));
                            }
                        }
                        return info.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Passes straight through to the plugin for techType. Both the bool result and the
        /// counters dictionary are whatever that plugin's GetCredentialCounters produces.
        /// </summary>
        public static bool GetCredentialCounters(string encoderName, string secureChannelKey, iClassSeTechnology techType, out Dictionary<string, int> counters)
        {
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;

            return PluginManager.Instance.PluginList[GetPluginIdForTechType(techType)]
                .GetCredentialCounters(encoderName,
                    (string.IsNullOrEmpty(secureChannelKey) ? "DEFAULT_SECURE_CHANNEL_KEY_PLACEHOLDER" : secureChannelKey),
                    out counters);
        }

        #region Seos Encoding

        /// <summary>
        /// Encodes a Seos credential through a work order. It gathers key set items and required
        /// keys: the standard GDF table, the caller's GDF and ADF auth sets, the SO encryption key
        /// and the secure channel key OID. It then renames the key set references in the
        /// SeosWorkInstruction template and executes each instruction with the caller's PACS bits.
        /// It stops at the first instruction that fails. On success csn holds the serial number
        /// from the last instruction.
        /// </summary>
        public static bool EncodeSeosCredential(SeosEncodeParameters encodeParams, out string csn, out string errorMsg)
        {
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;

            // Writes the Seos plugin version to the console before encoding.
            Console.WriteLine(PluginManager.Instance.GetPluginVersion("Seos"));

            // additionalStatorageKeys stays empty in this method; the work order receives it as an
            // empty list.
            IList<Key> additionalRequiredKeys = new List<Key>();
            IList<Key> additionalStatorageKeys = new List<Key>();

            var keySetItems = new List<KeySetItem>();
            // Each entry of StandardSeosGdfKeyTable adds one KeySetItem named "Standard", whose
            // type value is the table key's name. It also adds a matching Key carrying that name
            // as its label.
            foreach (var keyPair in SeosGdfKeySet.StandardSeosGdfKeyTable)
            {
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = "Standard",
                    KeyOID = keyPair.Value,
                    KeySetTypeName = "Seos GDF",
                    KeyTypeValue = keyPair.Key.ToString()
                });
                additionalRequiredKeys.Add(new Key(){OID = keyPair.Value, KeyLabel = keyPair.Key.ToString()});
            }

            // Both helpers add nothing for a null set, so either auth set may be omitted.
            AddGdfKeys("Seos GDF Auth Key Set", encodeParams.GdfAuthKeySet, keySetItems, additionalRequiredKeys);
            AddSoAdfKeys("Seos ADF Auth Key Set", encodeParams.SoAdfAuthKeySet, keySetItems, additionalRequiredKeys);

            // SoAdfAuthKeySet must not be null here, because SoEncryptionKeyOid is read from it
            // directly, even though AddSoAdfKeys accepts a null set.
            keySetItems.Add(new KeySetItem
            {
                KeySetName = "SO Encryption Key Set",
                KeyOID = encodeParams.SoAdfAuthKeySet.SoEncryptionKeyOid,
                KeySetTypeName = "SO",
                KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_KEY_SO_EXPLICIT_MANAGEMENT_DEK.ToString()
            });
            additionalRequiredKeys.Add(new Key(){OID = encodeParams.SoAdfAuthKeySet.SoEncryptionKeyOid});

            //add key for iclass secure channel key
            additionalRequiredKeys.Add(new Key(){OID = "2B0601040181E438010102010C0301"});

            csn = String.Empty;

            var data = Properties.Resources.SeosWorkInstruction;
            var doc = new XmlDocument();
            // LoadXml throws XmlException if the embedded template is not well formed.
            doc.LoadXml(data);
            //resolve all of theh keyset names
            doc.FirstChild.ChildNodes[0]["KeySet"].ChildNodes[0].Attributes["Name"].Value = "Seos ADF Auth Key Set";
            doc.FirstChild.ChildNodes[0]["KeySet"].ChildNodes[1].Attributes["Name"].Value = "Seos ADF Change Key Set";
            doc.FirstChild.ChildNodes[0]["KeySet"].ChildNodes[3].Attributes["Name"].Value = "SO Encryption Key Set";
            doc.FirstChild.ChildNodes[0]["KeySet"].ChildNodes[4].Attributes["Name"].Value = "Seos GDF Auth Key Set";
            doc.FirstChild.ChildNodes[0]["KeySet"].ChildNodes[5].Attributes["Name"].Value = "Seos GDF Change Key Set";
            
            using (var stringWriter = new StringWriter())
            using (var writer = new XmlTextWriter(stringWriter))
            {
                // The patched document is written to a string and echoed to the console. That same
                // string is then parsed back into a WorkOrder.
                doc.WriteTo(writer);
                writer.Flush();
                Console.WriteLine(stringWriter.GetStringBuilder().ToString());
            
                // The two trailing constructor arguments are passed as null.
                var workOrderExecuteInfo = new WorkOrderExecuteInfo(encodeParams.EncoderName, additionalRequiredKeys, keySetItems, additionalStatorageKeys, null, null);
                
                // The errorMsg from deserialization is overwritten by each Execute call. If the
                // work order has no instructions, the method returns true with csn empty and
                // errorMsg left from deserialization.
                var workOrder = WorkOrder.DeserializeWorkOrderData(stringWriter.GetStringBuilder().ToString(), out errorMsg);
                foreach(var workInstructionElement in workOrder.WorkInstructions)
                {
                    workInstructionElement.GeneratedPacsData = encodeParams.PacsBits;
                    workInstructionElement.SecureChannelKey = encodeParams.SecureChannelKey;
                    // The first failing instruction ends the method with false and its errorMsg.
                    // csn then still holds the previous instruction's serial number, or
                    // String.Empty if none had run.
                    if (!workInstructionElement.Execute(workOrderExecuteInfo, out errorMsg))
                    {
                        return false;
                    }
                    csn = Helper.ByteArrayToHexString(workInstructionElement.CardSerialNumber);
                    
                }

                Console.WriteLine(workOrder.Name);
            }
            return true;
        }

        /// <summary>
        /// Reads a Seos credential with the same key gathering as EncodeSeosCredential, minus the
        /// GDF auth set. The template is switched to a read instruction, and only KeySet children 0
        /// and 3 are renamed. The SO encryption OID goes into keySetItems but not into
        /// additionalRequiredKeys. The PACS bytes come from the last instruction's Data.
        /// </summary>
        public static bool ReadSeosCredential(SeosEncodeParameters encodeParams, out string csn, out byte[] pacsCredentialBytes, out string errorMsg)
        {
            // Both out values are set up front, so a failed run returns an empty byte array and an
            // empty serial number unless an earlier instruction already set them.
            pacsCredentialBytes = new byte[0];
            csn = String.Empty;
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;

            Console.WriteLine(PluginManager.Instance.GetPluginVersion("Seos"));

            IList<Key> additionalRequiredKeys = new List<Key>();
            IList<Key> additionalStatorageKeys = new List<Key>();

            var keySetItems = new List<KeySetItem>();
            foreach (var keyPair in SeosGdfKeySet.StandardSeosGdfKeyTable)
            {
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = "Standard",
                    KeyOID = keyPair.Value,
                    KeySetTypeName = "Seos GDF",
                    KeyTypeValue = keyPair.Key.ToString()
                });
                additionalRequiredKeys.Add(new Key() { OID = keyPair.Value, KeyLabel = keyPair.Key.ToString() });
            }

            AddSoAdfKeys("Seos ADF Auth Key Set", encodeParams.SoAdfAuthKeySet, keySetItems, additionalRequiredKeys);

            keySetItems.Add(new KeySetItem
            {
                KeySetName = "SO Encryption Key Set",
                KeyOID = encodeParams.SoAdfAuthKeySet.SoEncryptionKeyOid,
                KeySetTypeName = "SO",
                KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_KEY_SO_EXPLICIT_MANAGEMENT_DEK.ToString()
            });

            //add key for iclass secure channel key
            additionalRequiredKeys.Add(new Key() { OID = "2B0601040181E438010102010C0301" });

            var data = Properties.Resources.SeosWorkInstruction;
            var doc = new XmlDocument();
            doc.LoadXml(data);
            //set as a read op
            doc.FirstChild["WorkInstruction"].SetAttribute("InstructionType", "Read");
            //resolve all of theh keyset names
            doc.FirstChild.ChildNodes[0]["KeySet"].ChildNodes[0].Attributes["Name"].Value = "Seos ADF Auth Key Set";
            // Only the auth and SO encryption key set names are resolved here. The other KeySet
            // children keep their template names, matching the smaller key list built above.
            doc.FirstChild.ChildNodes[0]["KeySet"].ChildNodes[3].Attributes["Name"].Value = "SO Encryption Key Set";
            
            using (var stringWriter = new StringWriter())
            using (var writer = new XmlTextWriter(stringWriter))
            {
                doc.WriteTo(writer);
                writer.Flush();
                Console.WriteLine(stringWriter.GetStringBuilder().ToString());

                var workOrderExecuteInfo = new WorkOrderExecuteInfo(encodeParams.EncoderName, additionalRequiredKeys, keySetItems, additionalStatorageKeys, null, null);
                
                var workOrder = WorkOrder.DeserializeWorkOrderData(stringWriter.GetStringBuilder().ToString(), out errorMsg);
                foreach(var workInstructionElement in workOrder.WorkInstructions)
                {
                    // No PACS data is set on this path; only the secure channel key is passed to
                    // each instruction before it runs.
                    workInstructionElement.SecureChannelKey = encodeParams.SecureChannelKey;
                    if (!workInstructionElement.Execute(workOrderExecuteInfo, out errorMsg))
                    {
                        return false;
                    }
                    // Data and the serial number are taken from each successful instruction in
                    // turn, so the last one's values are returned.
                    pacsCredentialBytes = workInstructionElement.Data;
                    csn = Helper.ByteArrayToHexString(workInstructionElement.CardSerialNumber);
                    
                }
                
                Console.WriteLine(workOrder.Name);
            }
            return true;
        }

        /// <summary>
        /// Adds the six ADF keys under one key set name, each tagged with its key identifier. The
        /// same OIDs go into knownElbetoKeys. A null set adds nothing.
        /// </summary>
        private static void AddSoAdfKeys(string keysetName, SeosSoAdfKeySet adfKeySet, IList<KeySetItem> keySetItems, IList<Key> knownElbetoKeys)
        {
            // KeySetTypeName is "Seos" here, while AddGdfKeys uses "Seos GDF". Each KeyTypeValue
            // is the enum member name produced by ToString().
            if (adfKeySet != null)
            {
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = keysetName,
                    KeyOID = adfKeySet.AdfOID,
                    KeySetTypeName = "Seos",
                    KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_ADMINISTRATION_DEK_ADF.ToString()
                });
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = keysetName,
                    KeyOID = adfKeySet.AdfPrivacyEncryptionKeyOID,
                    KeySetTypeName = "Seos",
                    KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_ADMINISTRATION_DEK_ADF_PRIVACY.ToString()
                });
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = keysetName,
                    KeyOID = adfKeySet.AdfPrivacyMacOID,
                    KeySetTypeName = "Seos",
                    KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_ADMINISTRATION_DEK_ADF_PRIVACY_MAC.ToString()
                });
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = keysetName,
                    KeyOID = adfKeySet.AdfReadKeyOID,
                    KeySetTypeName = "Seos",
                    KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_ADMINISTRATION_DEK_ADF_READ.ToString()
                });
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = keysetName,
                    KeyOID = adfKeySet.AdfWriteKeyOID,
                    KeySetTypeName = "Seos",
                    KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_ADMINISTRATION_DEK_ADF_WRITE.ToString()
                });
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = keysetName,
                    KeyOID = adfKeySet.AdfAdminKeyOID,
                    KeySetTypeName = "Seos",
                    KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_ADMINISTRATION_DEK_ADF_ADMIN.ToString()
                });

                // These Key entries carry only the OID, with no KeyLabel, unlike the
                // standard-table entries the callers add.
                knownElbetoKeys.Add(new Key() { OID = adfKeySet.AdfOID });
                knownElbetoKeys.Add(new Key() { OID = adfKeySet.AdfPrivacyEncryptionKeyOID });
                knownElbetoKeys.Add(new Key() { OID = adfKeySet.AdfPrivacyMacOID });
                knownElbetoKeys.Add(new Key() { OID = adfKeySet.AdfReadKeyOID });
                knownElbetoKeys.Add(new Key() { OID = adfKeySet.AdfWriteKeyOID });
                knownElbetoKeys.Add(new Key() { OID = adfKeySet.AdfAdminKeyOID });
            }
        }

        /// <summary>
        /// Adds the seven GDF keys under one key set name, each tagged with its key identifier. The
        /// same OIDs go into knownElbetoKeys. A null set adds nothing.
        /// </summary>
        private static void AddGdfKeys(string keysetName, SeosGdfKeySet gdfKeySet, IList<KeySetItem> keySetItems, IList<Key> knownElbetoKeys)
        {
            // Every GDF item is tagged with KeySetTypeName "Seos GDF", the same type the callers
            // use for the standard GDF table.
            if (gdfKeySet != null)
            {
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = keysetName,
                    KeyOID = gdfKeySet.gdfAdmin0AuthKeyOID,
                    KeySetTypeName = "Seos GDF",
                    KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_ADMINISTRATION_DEK_GDF.ToString()
                });
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = keysetName,
                    KeyOID = gdfKeySet.gdfAdmin0PrivacyEncKeyOID,
                    KeySetTypeName = "Seos GDF",
                    KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_ADMINISTRATION_DEK_GDF_ADM0_PRIVACY.ToString()
                });
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = keysetName,
                    KeyOID = gdfKeySet.gdfAdmin0PrivacyMacOID,
                    KeySetTypeName = "Seos GDF",
                    KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_ADMINISTRATION_DEK_GDF_ADM0_PRIVACY_MAC.ToString()
                });
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = keysetName,
                    KeyOID = gdfKeySet.gdfAdminChangeKey,
                    KeySetTypeName = "Seos GDF",
                    KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_ADMINISTRATION_DEK_GDF_CHANGE.ToString()
                });
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = keysetName,
                    KeyOID = gdfKeySet.gdfIssuerAuthKeyOID,
                    KeySetTypeName = "Seos GDF",
                    KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_DEK_GDF_ISSUER.ToString()
                });
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = keysetName,
                    KeyOID = gdfKeySet.gdfIssuerPrivacyEncKeyOID,
                    KeySetTypeName = "Seos GDF",
                    KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_DEK_GDF_ISSUER_PRIVACY.ToString()
                });
                keySetItems.Add(new KeySetItem
                {
                    KeySetName = keysetName,
                    KeyOID = gdfKeySet.gdfIssuerPrivacyMacOID,
                    KeySetTypeName = "Seos GDF",
                    KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_DEK_GDF_ISSUER_PRIVACY_MAC.ToString()
                });
                
                // The seven OIDs follow the same order as the KeySetItems above; the change key is
                // included with the others.
                knownElbetoKeys.Add(new Key() { OID = gdfKeySet.gdfAdmin0AuthKeyOID });
                knownElbetoKeys.Add(new Key() { OID = gdfKeySet.gdfAdmin0PrivacyEncKeyOID });
                knownElbetoKeys.Add(new Key() { OID = gdfKeySet.gdfAdmin0PrivacyMacOID });
                knownElbetoKeys.Add(new Key() { OID = gdfKeySet.gdfAdminChangeKey });
                knownElbetoKeys.Add(new Key() { OID = gdfKeySet.gdfIssuerAuthKeyOID });
                knownElbetoKeys.Add(new Key() { OID = gdfKeySet.gdfIssuerPrivacyEncKeyOID });
                knownElbetoKeys.Add(new Key() { OID = gdfKeySet.gdfIssuerPrivacyMacOID });
            }
        }

        #endregion

        #region iClass Encoding

        /// <summary>
        /// Encodes an iCLASS credential. It registers three fixed "Standard" keys and the caller's
        /// "iCLASS SDK Auth Key Set" and "SO SDK Auth Key Set". For authentication it takes a
        /// change key OID whenever one is given. It then patches the iCLASSWriteInstruction
        /// template with the credential type, the encryption type and the key set names, and
        /// executes each instruction with the caller's PACS bits.
        /// </summary>
        public static bool EncodeIClassCredential(iClassEncodeParameters encodeParams, out string csn, out string errorMsg)
        {
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;

            // Writes the iCLASS plugin version to the console before encoding.
            Console.WriteLine(PluginManager.Instance.GetPluginVersion("iCLASS"));
            //**********************
            //PARAMETERS
            IList<Key> additionalRequiredKeys = new List<Key>();
            IList<Key> additionalStatorageKeys = new List<Key>();

            var keySetItems = new List<KeySetItem>();
            // The three "Standard" items use fixed OIDs and are mirrored one-to-one in
            // additionalRequiredKeys below.
            keySetItems.Add(new KeySetItem
            {
                KeySetName = "Standard",
                KeyOID = "2B0601040181E438010102010701",
                KeySetTypeName = "iCLASS",
                KeyTypeValue = KeyIdentifier.ICLASS_LEGACY_AUTHENTICATION_KEY.ToString()
            });
            keySetItems.Add(new KeySetItem
            {
                KeySetName = "Standard",
                KeyOID = "2B0601040181E438010102010721",
                KeySetTypeName = "iCLASS",
                KeyTypeValue = KeyIdentifier.ICLASS_SO_AUTHENTICATION_KEY.ToString()
            });
            keySetItems.Add(new KeySetItem
            {
                KeySetName = "Standard",
                KeyOID = "2B0601040181E438010102010C0301",
                KeySetTypeName = "SO",
                KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_KEY_SO_EXPLICIT_MANAGEMENT_DEK.ToString()
            });

            additionalRequiredKeys.Add(new Key() { OID = "2B0601040181E438010102010701" });
            additionalRequiredKeys.Add(new Key() { OID = "2B0601040181E438010102010721" });
            additionalRequiredKeys.Add(new Key() { OID = "2B0601040181E438010102010C0301" });

            // The change key is used when supplied. If LegacyAuthenticationChangeKeyOID is null or
            // empty, LegacyAuthenticationKeyOID is used; so with a change OID of "" and a key OID
            // of "A", the item gets "A".
            keySetItems.Add(new KeySetItem
            {
                KeySetName = "iCLASS SDK Auth Key Set",
                KeyOID = string.IsNullOrEmpty(encodeParams.LegacyAuthenticationChangeKeyOID) ?
                            encodeParams.LegacyAuthenticationKeyOID :
                            encodeParams.LegacyAuthenticationChangeKeyOID,
                KeySetTypeName = "iCLASS",
                KeyTypeValue = KeyIdentifier.ICLASS_LEGACY_AUTHENTICATION_KEY.ToString()
            });

            keySetItems.Add(new KeySetItem
            {
                KeySetName = "iCLASS SDK Auth Key Set",
                KeyOID = encodeParams.LegacyEncryptionKeyOID,
                KeySetTypeName = "iCLASS",
                KeyTypeValue = KeyIdentifier.ICLASS_LEGACY_ENCRYPTION_KEY.ToString()
            });

            // The same choice for the SO authentication key: SOAuthenticationChangeKeyOID if
            // non-empty, otherwise SOAuthenticationKeyOID.
            keySetItems.Add(new KeySetItem
            {
                KeySetName = "iCLASS SDK Auth Key Set",
                KeyOID = string.IsNullOrEmpty(encodeParams.SOAuthenticationChangeKeyOID) ?
                           encodeParams.SOAuthenticationKeyOID :
                           encodeParams.SOAuthenticationChangeKeyOID,
                KeySetTypeName = "iCLASS",
                KeyTypeValue = KeyIdentifier.ICLASS_SO_AUTHENTICATION_KEY.ToString()
            });

            keySetItems.Add(new KeySetItem
            {
                KeySetName = "SO SDK Auth Key Set",
                KeyOID = encodeParams.SOEncryptionKeyOID,
                KeySetTypeName = "SO",
                KeyTypeValue = KeyIdentifier.GLOBAL_PLATFORM_KEY_SO_EXPLICIT_MANAGEMENT_DEK.ToString()
            });

            // Repeats the same change-key choices so that additionalRequiredKeys and keySetItems
            // name the same OIDs. An edit to one selection must be copied to the other.
            additionalRequiredKeys.Add(new Key()
            {
                OID = string.IsNullOrEmpty(encodeParams.LegacyAuthenticationChangeKeyOID) ?
                        encodeParams.LegacyAuthenticationKeyOID :
                        encodeParams.LegacyAuthenticationChangeKeyOID
            });
            additionalRequiredKeys.Add(new Key(){OID = encodeParams.LegacyEncryptionKeyOID});
            additionalRequiredKeys.Add(new Key()
            {
                OID = string.IsNullOrEmpty(encodeParams.SOAuthenticationChangeKeyOID) ?
                        encodeParams.SOAuthenticationKeyOID :
                        encodeParams.SOAuthenticationChangeKeyOID
            });
            additionalRequiredKeys.Add(new Key(){OID = encodeParams.SOEncryptionKeyOID});
            //**********************
            csn = String.Empty;
            
            var data = Properties.Resources.iCLASSWriteInstruction;
            var doc = new XmlDocument();
            doc.LoadXml(data);
            //set the credential type
            doc.FirstChild["WorkInstruction"].SetAttribute("CredentialType", GetInternalCredentialType(encodeParams.CredentialType).ToString());
            // The attribute gets the enum member name from EncryptionType.ToString(), not a
            // number.
            doc.FirstChild.ChildNodes[0]["MemoryMapConfig"].SetAttribute("LegacyEncryptionType", encodeParams.EncryptionType.ToString());
            // These attribute values match the KeySetName strings given to keySetItems above.
            doc.FirstChild.ChildNodes[0]["KeySet"].SetAttribute("Configuration", "iCLASS SDK Auth Key Set");
            doc.FirstChild.ChildNodes[0]["KeySet"].SetAttribute("SoKeyConfiguration", "SO SDK Auth Key Set");
                        
            using (var stringWriter = new StringWriter())
            using (var writer = new XmlTextWriter(stringWriter))
            {
                doc.WriteTo(writer);
                writer.Flush();
                Console.WriteLine(stringWriter.GetStringBuilder().ToString());
            
                var workOrderExecuteInfo = new WorkOrderExecuteInfo(encodeParams.EncoderName, additionalRequiredKeys, keySetItems, additionalStatorageKeys, null, null);
                
                var workOrder = WorkOrder.DeserializeWorkOrderData(stringWriter.GetStringBuilder().ToString(), out errorMsg);
                // The PACS bits and the secure channel key are set on each instruction before it
                // executes. The first failure returns false with that instruction's errorMsg.
                foreach(var workInstructionElement in workOrder.WorkInstructions)
                {
                    //if iclass card, set the pacs data value
                    workInstructionElement.GeneratedPacsData = encodeParams.PacsBits;
                    workInstructionElement.SecureChannelKey = encodeParams.SecureChannelKey;
                    if (!workInstructionElement.Execute(workOrderExecuteInfo, out errorMsg))
                    {
                        return false;
                    }
                    csn = Helper.ByteArrayToHexString(workInstructionElement.CardSerialNumber); 
                }
                Console.WriteLine(workOrder.Name);
            }
            return true;
        }

        /// <summary>
        /// Reads an iCLASS credential. The caller's three OIDs are registered under "iCLASS SDK
        /// Auth Key Set" and go into additionalStatorageKeys, leaving additionalRequiredKeys empty.
        /// The iCLASSReadInstruction template is patched with the credential type, the key set
        /// names and the encryption type. The PACS bytes and serial number come from the last
        /// instruction to succeed.
        /// </summary>
        public static bool ReadIClassCredential(iClassReadParameters readParams, out string csn, out byte[] pacsCredentialBytes, out string errorMsg)
        {
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;

            Console.WriteLine(PluginManager.Instance.GetPluginVersion("iCLASS"));
            //**********************
            //PARAMETERS
            IList<Key> additionalRequiredKeys = new List<Key>();
            IList<Key> additionalStatorageKeys = new List<Key>();

            var keySetItems = new List<KeySetItem>();
            keySetItems.Add(new KeySetItem
            {
                KeySetName = "iCLASS SDK Auth Key Set",
                KeyOID = readParams.LegacyAuthenticationKeyOID,
                KeySetTypeName = "iCLASS",
                KeyTypeValue = KeyIdentifier.ICLASS_LEGACY_AUTHENTICATION_KEY.ToString()
            });
            keySetItems.Add(new KeySetItem
            {
                KeySetName = "iCLASS SDK Auth Key Set",
                KeyOID = readParams.LegacyEncryptionKeyOID,
                KeySetTypeName = "iCLASS",
                KeyTypeValue = KeyIdentifier.ICLASS_LEGACY_ENCRYPTION_KEY.ToString()
            });
            keySetItems.Add(new KeySetItem
            {
                KeySetName = "iCLASS SDK Auth Key Set",
                KeyOID = readParams.SOAuthenticationKeyOID,
                KeySetTypeName = "iCLASS",
                KeyTypeValue = KeyIdentifier.ICLASS_SO_AUTHENTICATION_KEY.ToString()
            });

            // Unlike the encode path, these OIDs are passed as storage keys, not required keys.
            additionalStatorageKeys.Add(new Key() { OID = readParams.LegacyAuthenticationKeyOID });
            additionalStatorageKeys.Add(new Key() { OID = readParams.LegacyEncryptionKeyOID });
            additionalStatorageKeys.Add(new Key() { OID = readParams.SOAuthenticationKeyOID });
            //**********************

            pacsCredentialBytes = new byte[0];
            csn = String.Empty;
            var data = Properties.Resources.iCLASSReadInstruction;
            var doc = new XmlDocument();
            doc.LoadXml(data);
            //set the credential type
            doc.FirstChild["WorkInstruction"].SetAttribute("CredentialType", GetInternalCredentialType(readParams.CredentialType).ToString());
            doc.FirstChild.ChildNodes[0]["KeySet"].SetAttribute("Configuration", "iCLASS SDK Auth Key Set");
            doc.FirstChild.ChildNodes[0]["KeySet"].SetAttribute("SoKeyConfiguration", "SO SDK Auth Key Set");
            doc.FirstChild.ChildNodes[0]["MemoryMapConfig"].SetAttribute("LegacyEncryptionType", readParams.EncryptionType.ToString());
            
            using (var stringWriter = new StringWriter())
            using (var writer = new XmlTextWriter(stringWriter))
            {
                doc.WriteTo(writer);
                writer.Flush();
                Console.WriteLine(stringWriter.GetStringBuilder().ToString());
            
                var workOrderExecuteInfo = new WorkOrderExecuteInfo(readParams.EncoderName, additionalRequiredKeys, keySetItems, additionalStatorageKeys, null, null);
                
                var workOrder = WorkOrder.DeserializeWorkOrderData(stringWriter.GetStringBuilder().ToString(), out errorMsg);
                foreach(var workInstructionElement in workOrder.WorkInstructions)
                {
                    // Only the secure channel key is set before each read; no PACS data is
                    // supplied.
                    workInstructionElement.SecureChannelKey = readParams.SecureChannelKey;
                    if (!workInstructionElement.Execute(workOrderExecuteInfo, out errorMsg))
                    {
                        return false;
                    }
                    csn = Helper.ByteArrayToHexString(workInstructionElement.CardSerialNumber);
                    pacsCredentialBytes = workInstructionElement.Data;
                    
                }
                
                Console.WriteLine(workOrder.Name);

            }
                
            return true;
        }

        /// <summary>
        /// Writes a custom application area to an iCLASS card. Auth keys come per page from
        /// AuthKeyTable, and change keys come from ChangeKeyTable only when ApplyChangeKeys is
        /// true. Each selected memory area is appended to the template as an
        /// iClassMemoryMapLocation element. Every instruction is given ApplicationBytes as its
        /// value to write.
        /// </summary>
        public static bool EncodeCustomIClassApplication(iClassCustomApplicationParameters customParams, out string csn, out string errorMsg)
        {
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;

            Console.WriteLine(PluginManager.Instance.GetPluginVersion("iCLASS"));

            IList<Key> additionalRequiredKeys = new List<Key>();
            IList<Key> additionalStatorageKeys = new List<Key>();

            var keySetItems = new List<KeySetItem>();

            iClassSeEncoderSnmpAuthKeys authKeys = new iClassSeEncoderSnmpAuthKeys();
            
            var data = Properties.Resources.iCLASSCustomWrite;
            var doc = new XmlDocument();
            doc.LoadXml(data);

            // The KeySet Configuration attribute and every auth KeySetItem share this name.
            string keySetAuth = "iCLASS Custom Auth Keyset";
            doc.FirstChild.ChildNodes[0]["KeySet"].SetAttribute("Configuration", keySetAuth);

            // Each AuthKeyTable entry maps a page to a key OID. The page is turned into a key type
            // through GetAuthKeyIdForiClassPage, and the OID is always added to
            // additionalRequiredKeys, even if repeated.
            foreach (var authKeyTablePair in customParams.AuthKeyTable)
            {
                keySetItems.Add(
                    new KeySetItem
                    {
                        KeySetName = keySetAuth,
                        KeyOID = authKeyTablePair.Value,
                        KeySetTypeName = "iCLASS",
                        KeyTypeValue = iClassCustomApplicationParameters.GetAuthKeyIdForiClassPage(authKeyTablePair.Key).ToString()
                    });
                additionalRequiredKeys.Add(new Key() { OID = authKeyTablePair.Value });
            }

            // The ChangeKeyConfiguration attribute and the change key set are added only when
            // ApplyChangeKeys is true; otherwise the template keeps its own attribute state.
            if (customParams.ApplyChangeKeys)
            {
                string keySetChange = "iCLASS Custom Change Keyset";
                doc.FirstChild.ChildNodes[0]["KeySet"].SetAttribute("ChangeKeyConfiguration", keySetChange);
                foreach (var changeKeyTablePair in customParams.ChangeKeyTable)
                {
                    var key = new Key() {OID = changeKeyTablePair.Value};
                    keySetItems.Add(
                        new KeySetItem
                        {
                            KeySetName = keySetChange,
                            KeyOID = key.OID,
                            KeySetTypeName = "iCLASS",
                            KeyTypeValue = iClassCustomApplicationParameters.GetAuthKeyIdForiClassPage(changeKeyTablePair.Key).ToString()
                        });
                    // Contains compares with Key's Equals, so whether an OID already added from
                    // AuthKeyTable counts as present depends on how Key defines equality.
                    if (!additionalRequiredKeys.Contains(key))
                        {
                        additionalRequiredKeys.Add(key);
                    }
                }
            }
            
            //add memory map locations
            csn = String.Empty;
            // Each selected area becomes one element. For example, BookIndex 1, PageIndex 0,
            // AppArea 2, StartBlock 6 and EndBlock 18 give Book="Book_1", Page="Page_0",
            // AppArea="AppArea_2", StartBlock="6" and EndBlock="18". The prefixed values take
            // whatever text each index's ToString yields.
            foreach (iClassCustomMemoryArea loc in customParams.SelectedMemoryLocations)
            {
                // The element is created in no namespace, and its five attributes are appended
                // empty before their values are set.
                XmlNode location = doc.CreateNode(XmlNodeType.Element, "iClassMemoryMapLocation", "");
                location.Attributes.Append(doc.CreateAttribute("Book"));
                location.Attributes.Append(doc.CreateAttribute("Page"));
                location.Attributes.Append(doc.CreateAttribute("AppArea"));
                location.Attributes.Append(doc.CreateAttribute("StartBlock"));
                location.Attributes.Append(doc.CreateAttribute("EndBlock"));
                location.Attributes["Book"].Value = "Book_" + loc.BookIndex;
                location.Attributes["Page"].Value = "Page_" + loc.PageIndex;
                location.Attributes["AppArea"].Value = "AppArea_" + loc.AppArea;
                location.Attributes["StartBlock"].Value = loc.StartBlockNumber.ToString();
                location.Attributes["EndBlock"].Value = loc.EndBlockNumber.ToString();
                // The locations are appended after any existing children of MemoryMapConfig, in
                // the order of SelectedMemoryLocations.
                doc.FirstChild.ChildNodes[0]["MemoryMapConfig"].AppendChild(location);
            }
            
            using (var stringWriter = new StringWriter())
            using (var writer = new XmlTextWriter(stringWriter))
            {
                doc.WriteTo(writer);
                writer.Flush();
                Console.WriteLine(stringWriter.GetStringBuilder().ToString());

                var workOrderExecuteInfo = new WorkOrderExecuteInfo(customParams.EncoderName, additionalRequiredKeys, keySetItems, additionalStatorageKeys, null, null);

                var workOrder = WorkOrder.DeserializeWorkOrderData(stringWriter.GetStringBuilder().ToString(), out errorMsg);
                foreach(var workInstructionElement in workOrder.WorkInstructions)
                {
                    // Every instruction receives the same ApplicationBytes before it executes.
                    workInstructionElement.CustomInfo.CurrentValue = customParams.ApplicationBytes;
                    workInstructionElement.SecureChannelKey = customParams.SecureChannelKey;
                    if (!workInstructionElement.Execute(workOrderExecuteInfo, out errorMsg))
                    {
                        return false;
                    }
                    csn = Helper.ByteArrayToHexString(workInstructionElement.CardSerialNumber);
                }

                Console.WriteLine(workOrder.Name);
            }

            return true;
        }

        /// <summary>
        /// Reads a custom application area. The auth key set and memory locations are built as in
        /// EncodeCustomIClassApplication, but without change keys, using the iCLASSCustomRead
        /// template. All out values are initialised first. bytesRead and csn come from the last
        /// instruction to succeed.
        /// </summary>
        public static bool ReadCustomIClassApplication(iClassCustomApplicationParameters customParams, out string csn, out byte[] bytesRead, out string errorMsg)
        {
            csn = String.Empty;
            // Starts as a zero-length array, so a failure before any instruction succeeds returns
            // an empty result rather than null.
            bytesRead = new byte[]{};
            errorMsg = String.Empty;
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;

            Console.WriteLine(PluginManager.Instance.GetPluginVersion("iCLASS"));

            IList<Key> additionalRequiredKeys = new List<Key>();
            IList<Key> additionalStatorageKeys = new List<Key>();

            var keySetItems = new List<KeySetItem>();

            iClassSeEncoderSnmpAuthKeys authKeys = new iClassSeEncoderSnmpAuthKeys();

            var data = Properties.Resources.iCLASSCustomRead;
            var doc = new XmlDocument();
            doc.LoadXml(data);

            string keySetAuth = "iCLASS Custom Auth Keyset";
            doc.FirstChild.ChildNodes[0]["KeySet"].SetAttribute("Configuration", keySetAuth);

            foreach (var authKeyTablePair in customParams.AuthKeyTable)
            {
                keySetItems.Add(
                    new KeySetItem
                    {
                        KeySetName = keySetAuth,
                        KeyOID = authKeyTablePair.Value,
                        KeySetTypeName = "iCLASS",
                        KeyTypeValue = iClassCustomApplicationParameters.GetAuthKeyIdForiClassPage(authKeyTablePair.Key).ToString()
                    });
                additionalRequiredKeys.Add(new Key() { OID = authKeyTablePair.Value });
            }

            //add memory map locations
            foreach (iClassCustomMemoryArea loc in customParams.SelectedMemoryLocations)
            {
                XmlNode location = doc.CreateNode(XmlNodeType.Element, "iClassMemoryMapLocation", "");
                location.Attributes.Append(doc.CreateAttribute("Book"));
                location.Attributes.Append(doc.CreateAttribute("Page"));
                location.Attributes.Append(doc.CreateAttribute("AppArea"));
                location.Attributes.Append(doc.CreateAttribute("StartBlock"));
                location.Attributes.Append(doc.CreateAttribute("EndBlock"));
                location.Attributes["Book"].Value = "Book_" + loc.BookIndex;
                location.Attributes["Page"].Value = "Page_" + loc.PageIndex;
                location.Attributes["AppArea"].Value = "AppArea_" + loc.AppArea;
                location.Attributes["StartBlock"].Value = loc.StartBlockNumber.ToString();
                location.Attributes["EndBlock"].Value = loc.EndBlockNumber.ToString();
                doc.FirstChild.ChildNodes[0]["MemoryMapConfig"].AppendChild(location);
            }

            using (var stringWriter = new StringWriter())
            using (var writer = new XmlTextWriter(stringWriter))
            {
                doc.WriteTo(writer);
                writer.Flush();
                Console.WriteLine(stringWriter.GetStringBuilder().ToString());

                var workOrderExecuteInfo = new WorkOrderExecuteInfo(customParams.EncoderName, additionalRequiredKeys, keySetItems, additionalStatorageKeys, null, null);

                var workOrder = WorkOrder.DeserializeWorkOrderData(stringWriter.GetStringBuilder().ToString(), out errorMsg);
                foreach (var workInstructionElement in workOrder.WorkInstructions)
                {
                    // ApplicationBytes is assigned on the read path too, exactly as in the encode
                    // method.
                    workInstructionElement.CustomInfo.CurrentValue = customParams.ApplicationBytes;
                    workInstructionElement.SecureChannelKey = customParams.SecureChannelKey;
                    if (!workInstructionElement.Execute(workOrderExecuteInfo, out errorMsg))
                    {
                        return false;
                    }
                    // Each successful instruction replaces bytesRead, so only the last
                    // instruction's Data is returned.
                    bytesRead = workInstructionElement.Data;
                    csn = Helper.ByteArrayToHexString(workInstructionElement.CardSerialNumber); 
                }

                Console.WriteLine(workOrder.Name);
            }

            return true;
        }

        /// <summary>
        /// Converts the SDK CredentialType into the programmer's enum. SE and SR map to their
        /// counterparts, and every other value, including any added later, becomes
        /// CARD_CREDENTIAL_TYPE_ICLASS.
        /// </summary>
        private static ELBETO.UniversalProgrammer.Base.CredentialType GetInternalCredentialType(CredentialType credType)
        {
            switch (credType)
            {
                case CredentialType.SE:
                    return ELBETO.UniversalProgrammer.Base.CredentialType.CARD_CREDENTIAL_TYPE_SE;
                case CredentialType.SR:
                    return ELBETO.UniversalProgrammer.Base.CredentialType.CARD_CREDENTIAL_TYPE_SR;
                default:
                    return ELBETO.UniversalProgrammer.Base.CredentialType.CARD_CREDENTIAL_TYPE_ICLASS;
            }
        }

        /// <summary>
        /// Maps a technology to its PluginList id: Prox to 4, MiFARE to 2, DESFire to 3 and Seos to
        /// 5. Every other value, including iClass and any enum value added later, falls to 1.
        /// </summary>
        internal static uint GetPluginIdForTechType(iClassSeTechnology techType)
        {
            switch (techType)
            {
                case iClassSeTechnology.Prox:
                    return 4;
                case iClassSeTechnology.MiFARE:
                    return 2;
                case iClassSeTechnology.DESFire:
                    return 3;
                case iClassSeTechnology.Seos:
                    return 5;
                default:
                    return 1;
            }
        }

        #endregion

        /// <summary>
        /// Seeded with DateTime.Now.Millisecond, so the seed is the millisecond part of the time
        /// the class is first initialised, a value from 0 to 999.
        /// </summary>
        private static Random _randomNumberGenerator = new Random(DateTime.Now.Millisecond);
    }
}
