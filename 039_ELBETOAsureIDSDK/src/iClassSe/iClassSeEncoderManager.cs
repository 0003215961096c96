/*
 * Manages key import and export, custom key loading and deletion, firmware upgrades and card
 * checks for one named encoder, on top of the EncoderManager base. Most operations come in two
 * overloads. One takes a user name and password: it authenticates that user, selects this encoder
 * as the current SAM reader and reads the admin keys passively from it. The other takes the SNMP
 * admin keys directly, either by answering the static PromptUserForAdminKeys event or by handing
 * them to a ConfigurationManager. Shared state lives in static SamAuthentication and PluginManager
 * members, so the order of the setup calls matters.
 */
using System;
using UserAuthentication = ELBETO.UniversalProgrammer.Base.UserAuthentication;
using System.Collections.Generic;
using System.Xml;

using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Asn1.Messaging.Artemis.Support;
using QuaroFen.Smartcard.CardEdge.Artemis;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;

using ELBETO.AsureID.Common;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.DefaultCustomKeyStorePlugins;
using ELBETO.UniversalProgrammer.EncoderManagement;

namespace ELBETO.AsureID.SDK.iClassSe
{
    public class iClassSeEncoderManager : EncoderManager
    {
        /// <summary>
        /// Reader names reported by UEReaderManager; any of them can be passed to the constructor
        /// as encoderName.
        /// </summary>
        public static List<string> AvailableEncoders => UEReaderManager.GetAvailableReaders();

        /// <summary>
        /// Each manager gets its own new iClassSeDataManager. The base class holds it and exposes
        /// it as DataManager, next to EncoderName.
        /// </summary>
        public iClassSeEncoderManager(string encoderName)
            : base(new iClassSeDataManager(), encoderName)
        { 
        }

        /// <summary>
        /// Passing three empty strings selects the overload that takes auth, privacy and secure
        /// channel keys, so the prompt handler supplies empty admin keys.
        /// </summary>
        public bool ImportKeys(string xml, string passphrase)
        {
            return this.ImportKeys(xml, passphrase, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// The user is authenticated before the SAM. If the SAM refuses, nothing is imported and
        /// false is returned. Otherwise any failure while importing surfaces as an exception from
        /// the import call, and true is returned only after it completes.
        /// </summary>
        public bool ImportKeys(string xml, string passphrase, string asureIdUserName, string asureIdPassword)
        {
            UserAuthentication.AuthenticateAsureIdUser(asureIdUserName, asureIdPassword, true);

            if (!SamAuthentication.CurrentSam.Authenticate())
            {
                return false;
            }

            IList<int> logonCredentials;
            DefaultCustomKeyStorePlugin.ImportIsxExportPackage(this.DataManager, this.EncoderName, xml, passphrase, out logonCredentials);

            return true;
        }

        public bool ImportKeys(string xml, string passphrase, string authKey, string privKey, string secureChannelKey)
        {
            // Registers a handler on the static prompt event that answers every admin key request
            // with the given keys and reports success. The import below then runs without asking
            // anyone for keys.
            SamAuthentication.PromptUserForAdminKeys += delegate (bool newKeys, out SnmpEncoderAdminKeys adminKeys)
            {
                adminKeys = new SnmpEncoderAdminKeys { AuthKey = authKey, PrivacyKey = privKey, SecureChannelKey = secureChannelKey };

                return true;
            };

            IList<int> logonCredentials;
            DefaultCustomKeyStorePlugin.ImportIsxExportPackage(this.DataManager, this.EncoderName, xml, passphrase, out logonCredentials);

            return true;
        }

        /// <summary>
        /// The two empty strings bind to the user name and password overload, not to the admin key
        /// overload.
        /// </summary>
        public bool ExportKeys(XmlTextWriter xmlWriter, ExportFlags exportOpts, string passPhrase)
        {
            return this.ExportKeys(xmlWriter, exportOpts, passPhrase, string.Empty, string.Empty);
        }
        
        /// <summary>
        /// Returns true only when an export package was written to xmlWriter. Both lists start
        /// empty and non-null, so the key set condition below can pass even when no key sets exist.
        /// </summary>
        public bool ExportKeys(XmlTextWriter xmlWriter, ExportFlags exportOpts, string passPhrase, string asureIdUserName, string asureIdPassword)
        {   
            var exportParameters = new ExportParameters(null, this.DataManager, this.EncoderName) { KeySets = new List<KeySet>(), CustomKeys = new List<Key>() };

            // The user must be authenticated before the current reader is selected and the SAM is
            // queried for keys.
            UserAuthentication.AuthenticateAsureIdUser(asureIdUserName, asureIdPassword, true);

            // Need to set the SAM status in order to completely re-create the XML string.
            SamAuthentication.SetCurrentReader(this.DataManager.SamAuthManager, this.EncoderName);

            if ((exportOpts & ExportFlags.EncoderAdminKeys) != 0)
            {
                // Passive read from the SAM. If this returns null, the admin key clause of the
                // final check cannot trigger.
                exportParameters.EncoderAdminKeys = SamAuthentication.CurrentSam.GetEncoderAdminKeysPassive();
            }

            if ((exportOpts & ExportFlags.CustomKeys) != 0)
            {
                // This replaces the empty list and may leave CustomKeys null. A null value makes
                // the custom key clause of the final check fail.
                exportParameters.CustomKeys = Key.RetrieveAllCustomerKeys(SamAuthentication.CurrentSam.EngineID, this.DataManager.KeyManager, this.EncoderName, true);
            }

            // Key sets are gathered here for the current engine ID without testing the KeySets
            // flag. Whether they count toward writing a package is still decided by the flag in
            // the final check.
            foreach (var keySetName in this.DataManager.KeyManager.ListKeySetNames(SamAuthentication.CurrentSam.EngineID))
            {
                exportParameters.KeySets.Add(new KeySet(this.DataManager.KeyManager, keySetName, SamAuthentication.CurrentSam.EngineID));
            }

            // Runs before the package is built so that the custom keys carry their SNMP messages
            // when they are serialized.
            Key.GenerateCustomKeySnmpMessages(this.DataManager.SamAuthManager, this.EncoderName, exportParameters.CustomKeys);

            // Example: with only ExportFlags.KeySets set, the KeySets list is never null, so a
            // package is written and true is returned. With only EncoderAdminKeys set and a null
            // passive read, every clause fails and false is returned.
            if ((((exportOpts & ExportFlags.CustomKeys) != 0) && (exportParameters.CustomKeys != null)) 
                || (((exportOpts & ExportFlags.KeySets) != 0) && (exportParameters.KeySets != null))
                || (((exportOpts & ExportFlags.EncoderAdminKeys) != 0) && (exportParameters.EncoderAdminKeys != null)))
            {
                DefaultCustomKeyStorePlugin.CreateIseExportPackage(exportParameters, SamAuthentication.CurrentSam.EngineID, xmlWriter, passPhrase);

                return true;
            }

            // If we reach this point, we have not actually written an ISX xml file.

            return false;
        }

        public bool ExportKeys(XmlTextWriter xmlWriter, ExportFlags exportOpts, string passPhrase, string authKey, string privKey, string secureChannelKey)
        {
            // Same prompt handler pattern as in ImportKeys, so later SAM operations get these keys
            // instead of prompting.
            SamAuthentication.PromptUserForAdminKeys += delegate (bool newKeys, out SnmpEncoderAdminKeys adminKeys)
            {
                adminKeys = new SnmpEncoderAdminKeys { AuthKey = authKey, PrivacyKey = privKey, SecureChannelKey = secureChannelKey };

                return true;
            };

            // Unlike the user credential overload, this one does not select the current reader. It
            // works with whichever SAM SamAuthentication.CurrentSam already holds.
            var exportParameters = new ExportParameters(null, this.DataManager, this.EncoderName) { KeySets = new List<KeySet>(), CustomKeys = new List<Key>() };

            if ((exportOpts & ExportFlags.CustomKeys) != 0)
            {
                exportParameters.CustomKeys = Key.RetrieveAllCustomerKeys(SamAuthentication.CurrentSam.EngineID, this.DataManager.KeyManager, this.EncoderName, true);
            }
            
            if ((exportOpts & ExportFlags.EncoderAdminKeys) != 0)
            {
                // The admin keys are exported exactly as supplied instead of being read from the
                // SAM.
                exportParameters.EncoderAdminKeys = new SnmpEncoderAdminKeys { AuthKey = authKey, PrivacyKey = privKey, SecureChannelKey = secureChannelKey };
            }

            // Here key sets are collected only when the KeySets flag is set.
            if ((exportOpts & ExportFlags.KeySets) != 0)
            {
                foreach (var keySetName in this.DataManager.KeyManager.ListKeySetNames(SamAuthentication.CurrentSam.EngineID))
                {
                    exportParameters.KeySets.Add(new KeySet(this.DataManager.KeyManager, keySetName, SamAuthentication.CurrentSam.EngineID));
                }
            }

            Key.GenerateCustomKeySnmpMessages(this.DataManager.SamAuthManager, this.EncoderName, exportParameters.CustomKeys);

            // Same rule as the other overload: a package is written only if a requested part is
            // present.
            if ((((exportOpts & ExportFlags.CustomKeys) != 0) && (exportParameters.CustomKeys != null))
                || (((exportOpts & ExportFlags.KeySets) != 0) && (exportParameters.KeySets != null))
                || (((exportOpts & ExportFlags.EncoderAdminKeys) != 0) && (exportParameters.EncoderAdminKeys != null)))
            {
                DefaultCustomKeyStorePlugin.CreateIseExportPackage(exportParameters, SamAuthentication.CurrentSam.EngineID, xmlWriter, passPhrase);

                return true;
            }

            // If we reach this point, we have not actually written an ISX xml file.

            return false;
        }

        /// <summary>
        /// Sets the plugin data directory, authenticates the user and the SAM, then reads the admin
        /// keys passively and delegates to the key-based overload. The SAM's Authenticate result is
        /// not checked here.
        /// </summary>
        public bool LoadCustomKeys(CustomKeyType keyType, List<iClassSeCustomKey> customKeys, string asureIdUserName, string asureIdPassword, out string errorMsg)
        {
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;

            UserAuthentication.AuthenticateAsureIdUser(asureIdUserName, asureIdPassword, true);

            SamAuthentication.SetCurrentReader(this.DataManager.SamAuthManager, this.EncoderName);

            SamAuthentication.CurrentSam.Authenticate();

            // Only the key-based overload converts them into iClassSeEncoderSnmpAuthKeys, using
            // the constructor form.
            SnmpEncoderAdminKeys encKeys = SamAuthentication.CurrentSam.GetEncoderAdminKeysPassive();

            return this.LoadCustomKeys(keyType, customKeys, new iClassSeEncoderSnmpAuthKeys(encKeys.AuthKey, encKeys.PrivacyKey, encKeys.SecureChannelKey), out errorMsg);
        }

        /// <summary>
        /// Returns false with an empty errorMsg when EncoderName is null or empty. It returns false
        /// with a message when the SNMP keys fail validation, and true after every key has been
        /// loaded. Both the dispatcher and the SAM are disposed on every exit path.
        /// </summary>
        public bool LoadCustomKeys(CustomKeyType keyType, List<iClassSeCustomKey> customKeys, iClassSeEncoderSnmpAuthKeys encoderAuthKeys, out string errorMsg)
        {
            errorMsg = string.Empty;

            if (!string.IsNullOrEmpty(this.EncoderName))
            {
                using (var dispatcher = DispatcherFactory.BuildDispatcher(this.EncoderName))
                {
                    using (var artemisSam = dispatcher.GetArtemisSam())
                    {
                        var configMgr = new ConfigurationManager(artemisSam, "03010704")
                        {
                            ConfigurationMode = ConfigurationMode.ReplaceOem
                        };

                        // Only the authentication and privacy keys are used for SNMP. The secure
                        // channel key is not used in this method.
                        configMgr.SetSNMPKeys(encoderAuthKeys.AuthenticationKey, encoderAuthKeys.PrivacyKey);

                        try
                        {
                            // Try and obtain some data in secure messaging mode as validation of the snmp keys:
                            configMgr.GetData("030107010C", true);
                        }
                        catch (ArtemisMessageException mex)
                        {
                            // An invalid secure messaging request is mapped to a hint about
                            // misconfigured SNMP admin keys. Any other Artemis error passes its
                            // own message through. Exceptions of other types are not caught.
                            errorMsg = (mex.ErrorCode == ErrorCode.EnumType.InvalidSecureMessagingRequest) ? "Error: unable to establish secure connection.  Check that your encoder's SNMP Admin Keys are configured properly for the target encoder." : mex.Message;

                            return false;
                        }

                        // The validation call above always runs in ReplaceOem mode. The mode used
                        // for loading depends on the key type: non-reference keys go to ReplaceOem
                        // and reference keys go to ReplaceCud.
                        configMgr.ConfigurationMode = (keyType == CustomKeyType.NonReference) ? ConfigurationMode.ReplaceOem : ConfigurationMode.ReplaceCud;
                        // Autonomous mode is suspended once, before any key is loaded.
                        artemisSam.SuspendAutonomousMode();

                        foreach (var key in customKeys)
                        {
                            // A key without an OID gets a fresh one: 14 random bytes after the
                            // non-reference prefix, or 4 random bytes after the reference prefix.
                            // The OID is written back into the caller's key object, so the caller
                            // can read the OIDs that were assigned.
                            if (string.IsNullOrEmpty(key.OID))
                            {
                                if (keyType == CustomKeyType.NonReference)
                                {
                                    key.OID = "03010709" + Helper.ByteArrayToHexString(Helper.GenerateRandomBytes(14));
                                }
                                else
                                {
                                    key.OID = "2B0601040181E43801010201038522" + Helper.ByteArrayToHexString(Helper.GenerateRandomBytes(4));
                                }
                            }

                            // Keys with no description are loaded through the two-argument
                            // LoadKey, so no description entry is written for them.
                            if (string.IsNullOrEmpty(key.Description))
                            {
                                configMgr.LoadKey(key.OID, key.Value);
                            }
                            else
                            {
                                configMgr.LoadKey(key.OID, key.Value, key.Description);
                            }
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Follows the same setup order as LoadCustomKeys, but builds the auth keys with an object
        /// initializer instead of the constructor.
        /// </summary>
        public bool DeleteCustomKeys(List<iClassSeCustomKey> customKeys, string asureIdUserName, string asureIdPassword)
        {
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;

            UserAuthentication.AuthenticateAsureIdUser(asureIdUserName, asureIdPassword, true);

            SamAuthentication.SetCurrentReader(this.DataManager.SamAuthManager, this.EncoderName);

            SamAuthentication.CurrentSam.Authenticate();

            SnmpEncoderAdminKeys encKeys = SamAuthentication.CurrentSam.GetEncoderAdminKeysPassive();

            return this.DeleteCustomKeys(customKeys, new iClassSeEncoderSnmpAuthKeys { AuthenticationKey = encKeys.AuthKey, PrivacyKey = encKeys.PrivacyKey, SecureChannelKey = encKeys.SecureChannelKey });
        }

        /// <summary>
        /// Returns false only when EncoderName is null or empty. There is no try/catch here, so a
        /// failed SNMP key check or a failed delete throws to the caller.
        /// </summary>
        public bool DeleteCustomKeys(List<iClassSeCustomKey> customKeys, iClassSeEncoderSnmpAuthKeys encoderAuthKeys)
        {
            if (!string.IsNullOrEmpty(this.EncoderName))
            {
                using (var dispatcher = DispatcherFactory.BuildDispatcher(this.EncoderName))
                {
                    using (var artemisSam = dispatcher.GetArtemisSam())
                    {
                        var configMgr = new ConfigurationManager(artemisSam, "03010704");

                        configMgr.ConfigurationMode = ConfigurationMode.ReplaceOem;

                        configMgr.SetSNMPKeys(encoderAuthKeys.AuthenticationKey, encoderAuthKeys.PrivacyKey);

                        // Try and obtain some data in secure messaging mode as validation of the snmp keys:
                        configMgr.GetData("030107010C", true);

                        // The mode is set to ReplaceOem again before deleting, although deletes
                        // target CUD storage explicitly.
                        configMgr.ConfigurationMode = ConfigurationMode.ReplaceOem;
                        artemisSam.SuspendAutonomousMode();

                        foreach (var key in customKeys)
                        {
                            // Keys without an OID are skipped, so keys that were never loaded are
                            // ignored.
                            if (!string.IsNullOrEmpty(key.OID))
                            {
                                try
                                {
                                    // A failure to delete the description is swallowed, so keys
                                    // that have no description are still deleted on the next line.
                                    configMgr.DeleteKeyDescription(key.OID, StorageType.CUD);
                                }
                                catch
                                {
                                }

                                configMgr.Delete(key.OID, StorageType.CUD);
                            }
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Enumerates under the same prefixes LoadCustomKeys uses when it generates OIDs, so keys
        /// loaded there show up here by type. Returns an empty list when no encoder is named. No
        /// SNMP keys are set before enumerating.
        /// </summary>
        public List<string> GetCustomKeyOIDs(CustomKeyType keyType)
        {
            if (!string.IsNullOrEmpty(this.EncoderName))
            {
                using (var dispatcher = DispatcherFactory.BuildDispatcher(this.EncoderName))
                {
                    using (var artemisSam = dispatcher.GetArtemisSam())
                    {
                        var configManager = new ConfigurationManager(artemisSam, "03010704")
                        {
                            ConfigurationMode = ConfigurationMode.ReplaceOem
                        };

                        return configManager.EnumerateOIDs(keyType == CustomKeyType.NonReference ? "03010709" : "2B0601040181E43801010201038522");
                    }
                }
            }

            return new List<string>(0);
        }
        
        public List<string> GetElbetoKeyOIDs()
        {
            if (!string.IsNullOrEmpty(this.EncoderName))
            {
                using (var dispatcher = DispatcherFactory.BuildDispatcher(this.EncoderName))
                {
                    using (var ArtemisSam = dispatcher.GetArtemisSam())
                    {
                        var configManager = new ConfigurationManager(ArtemisSam, "03010704")
                        {
                            ConfigurationMode = ConfigurationMode.ReplaceOem
                        };

                        // This prefix is the leading part of the reference custom key prefix used
                        // in GetCustomKeyOIDs.
                        return configManager.EnumerateOIDs("2B0601040181E43801010201");
                    }
                }
            }

            return new List<string>(0);
        }

        /// <summary>
        /// The base upgrade runs against the reader selected here, after the user is authenticated.
        /// </summary>
        public bool UpgradeFirmwareToCurrentVersion(string asureIdUserName, string asureIdPassword)
        {
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;

            UserAuthentication.AuthenticateAsureIdUser(asureIdUserName, asureIdPassword, true);
            SamAuthentication.SetCurrentReader(this.DataManager.SamAuthManager, this.EncoderName);

            return base.UpgradeFirmwareToCurrentVersion();
        }

        /// <summary>
        /// Admin keys are supplied through the prompt event before the reader is selected and the
        /// base upgrade starts.
        /// </summary>
        public bool UpgradeFirmwareToCurrentVersion(string authKey, string privKey, string secureChannelKey)
        {
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;

            SamAuthentication.PromptUserForAdminKeys += delegate (bool newKeys, out SnmpEncoderAdminKeys adminKeys)
            {
                adminKeys = new SnmpEncoderAdminKeys { AuthKey = authKey, PrivacyKey = privKey, SecureChannelKey = secureChannelKey };
                   
                return true;
            };

            SamAuthentication.SetCurrentReader(this.DataManager.SamAuthManager, this.EncoderName);

            return base.UpgradeFirmwareToCurrentVersion();
        }

        public AssemblyUploadResult UploadAppletDllsToSam(string pluginName)
        {
            // The plugin data directory must be set before the base class looks for the applet
            // files.
            PluginManager.RootProgramDataDir = Global.AppDataUserPath;

            return base.UploadAppletDllsToSam(pluginName);
        }


        public bool InstallFormatFile(string formatFilePath)
        {
            // A new format manager is used as the store for each install.
            var formatStore = new iClassSeFormatManager();

            return base.InstallFormatFile(formatStore, formatFilePath);
        }

        /// <summary>
        /// Returns false on bad credentials, on failed SAM authentication or on any exception, with
        /// csn left empty. A separate data manager is created only to validate the user and select
        /// the reader. The card check itself uses the SAM's secure channel key.
        /// </summary>
        public bool IsCardPresentOnEncoder(iClassSeTechnology techType, string asureIdUserName, string asureIdPassword, out string csn)
        {
            // The plugin ID returned here is discarded. Any exception this call throws happens
            // before the try block, so it is not caught.
            iClassSeEncoding.GetPluginIdForTechType(techType);
            
            csn = string.Empty;

            try
            {
                var dm = new iClassSeDataManager();

                if (!dm.SamAuthManager.ValidateUser(asureIdUserName, asureIdPassword))
                {
                    return false;
                }

                SamAuthentication.SetCurrentReader(dm.SamAuthManager, this.EncoderName);

                UserAuthentication.AuthenticateAsureIdUser(asureIdUserName, asureIdPassword, true);

                if (!SamAuthentication.CurrentSam.Authenticate())
                {
                    return false;
                }

                return iClassSeEncoding.IsCardPresentOnEncoder(techType, this.EncoderName, SamAuthentication.CurrentSam.GetSecureChannelKey(), out csn);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Suspends autonomous mode, then changes the OEM admin keys and then the secure channel
        /// key. Any exception gives false. If the secure channel change fails after the OEM keys
        /// were changed, the new OEM keys stay in place even though false is returned.
        /// </summary>
        public bool ChangeSNMPKey(string currentAuthKey, string currentPrivKey, string currentSecureChannelKey, string newAuthKey, string newPrivKey, string newSecureKey)
        {
            try
            {
                using (var dispatcher = DispatcherFactory.BuildDispatcher(this.EncoderName))
                {
                    using (var sam = dispatcher.GetArtemisSam())
                    {
                        sam.SuspendAutonomousMode();
                        ChangeOEMAdminKeys(sam, currentAuthKey, currentPrivKey, newAuthKey, newPrivKey);
                        ChangeSecureChannelKey(sam, currentSecureChannelKey, newSecureKey);

                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Changes the Artemis secure channel key from its current value to the new one, with the
        /// configuration mode left unset.
        /// </summary>
        private static void ChangeSecureChannelKey(ArtemisSam sam, string currentSecureKey, string newSecureKey)
        {
            var cfgMgr = new ConfigurationManager(sam, "03010704");

            cfgMgr.ChangeSecureChannelKey(SecureChannelKeyType.ArtemisSecureChannel, currentSecureKey, newSecureKey);
        }

        /// <summary>
        /// The current SNMP keys are set first, in ReplaceCud mode, so the change request is made
        /// with the existing credentials.
        /// </summary>
        private static void ChangeOEMAdminKeys(ArtemisSam sam, string currentAuthKey, string currentPrivKey, string newAuthKey, string newPrivKey)
        {
            var cfgMgr = new ConfigurationManager(sam, "03010704") { ConfigurationMode = ConfigurationMode.ReplaceCud };
            cfgMgr.SetSNMPKeys(currentAuthKey, currentPrivKey);

            cfgMgr.ChangeOEMAdminKeys(newAuthKey, newPrivKey);
        }
    }
}
