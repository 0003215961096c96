/*
 * Imports and exports XML key-store packages for an export-store plug-in, and encrypts or decrypts
 * hex payloads. Export reads the encoder engine ID from the card, asks on the UI thread for an
 * optional admin-key passphrase and a file name, then writes keys, key sets, passphrase-encrypted
 * admin keys, work orders and encrypted formats into one package. Import reads a chosen file,
 * checks a passphrase against the package's check hash when one is required, and then either
 * stores a single work order (for .key files) or replays the whole package into the data manager.
 * Encrypt and Decrypt share one Triple DES key, built from the stored user password and a local
 * PIN that is asked for until it is nonzero.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using QuaroFen.Smartcard.CardEdge.Artemis;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;

using Logging = ELBETO.UniversalProgrammer.Base.Logging;

namespace ELBETO.UniversalProgrammer.DefaultCustomKeyStorePlugins
{
    public class DefaultCustomKeyStorePlugin : IExportStore
    {
        #region private member variables
        private string ADD_ENGINE_ID = string.Empty;
        #endregion

        #region Constructor
        public DefaultCustomKeyStorePlugin()
        {
            this.ADD_ENGINE_ID = string.Empty;
        }
        #endregion

        #region exportstore id / properties
        private uint storeID;
        public uint StoreID
        {
            get
            {
                return this.storeID;
            }

            set
            {
                this.storeID = value;
            }
        }
        #endregion

        #region Virtual Properties implement exportstore    
        /// <summary>
        /// Name shown for this store; ToString returns it too.
        /// </summary>
        public virtual string StoreName
        {
            get { return "ISE"; }
        }
        #endregion

        #region Interface Implementations for exportstore
        /// <summary>
        /// Returns true only when a file was chosen, any passphrase check passed, and the import
        /// succeeded; importedWorkOrderIDs is never null, even on failure.
        /// </summary>
        public virtual bool ImportDataFromStore(Control invokableControl, IDataManager dataManager, string encoderName, out IList<int> importedWorkOrderIDs)
        {
            bool cancelled = false;
            string xmlData = null;
            string Passphrase = "";
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "ISE files (IseDataExport*.xml;*.xml.bak)|IseDataExport*.xml;*.xml.bak|Admin.key (Admin.key)|Admin.key|All files (*.*)|*.*";
            dlg.Multiselect = false;
            importedWorkOrderIDs = new List<int>(0);
            // The dialogs run through Invoke so that they show on the control's UI thread. Invoke
            // blocks until the lambda ends, so xmlData, Passphrase and cancelled are already set
            // when the code after it reads them.
            invokableControl.Invoke((MethodInvoker)(() =>
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Logging.Instance.LogEvent(this, TraceEventType.Information, string.Format("Reading iql export package file '{0}'", dlg.FileName));
                    using (StreamReader eStreamReader = new StreamReader(dlg.FileName))
                    {
                        xmlData = eStreamReader.ReadToEnd();
                        Passphrase = "";

                        // Only packages that need a passphrase prompt for one; otherwise
                        // Passphrase stays empty and goes on to the admin-key decryption as is.
                        if (Key.ImportRequirePassphrase(xmlData))
                        {
                            string eHash;
                            string eChipSpecificId;
                            // The expected hash and the engine ID it was salted with both come
                            // from the file, so the passphrase can be checked without the card.
                            Key.GetPassCheckHash(xmlData, out eHash, out eChipSpecificId);
                            bool doContinue = true;
                            // Repeats the prompt until the hash of the entered passphrase matches
                            // or the user cancels; a wrong entry just asks again, with no retry
                            // limit.
                            while (doContinue)
                            {
                                if (PasswordForm.ShowSinglePasswordDialog(out Passphrase) == DialogResult.Cancel)
                                {
                                    cancelled = true;
                                    break;
                                }
                                else if (eHash == GenerateExportPassphraseHash(Passphrase, eChipSpecificId))
                                {
                                    doContinue = false;
                                }
                                else
                                {
                                    doContinue = true;
                                }
                            }

                        }
                    }
                }
            }));

            // xmlData stays null when the file dialog was dismissed, so nothing is imported.
            if (xmlData != null && !cancelled)
            {
                // A file ending in .key is taken as one serialized WorkOrder rather than a full
                // package. The extension test ignores case.
                if (dlg.FileName.ToLower().EndsWith(".key"))
                {
                    int workOrderID;
                    if (ImportOriginalWorkOrderXml(dataManager, xmlData, out workOrderID))
                    {
                        importedWorkOrderIDs.Add(workOrderID);
                        return true;
                    }
                    return false;
                }
                return ImportIsxExportPackage(dataManager, encoderName, xmlData, Passphrase, out importedWorkOrderIDs);
            }
            return false;
        }

        /// <summary>
        /// Engine ID, passphrase and file name are all gathered before anything is written; if
        /// either dialog is dismissed, no file is created.
        /// </summary>
        public virtual void StoreExportData(ExportParameters exportParams)
        {
            string engineID = string.Empty;
            // The engine ID is read from the card first. It salts the passphrase check hash
            // written into the package. The cast throws if the returned SAM is not a
            // SamWithSnmpSupport.
            using (GPDispatcher dispatcher = new GPDispatcher(exportParams.EncoderName))
            {
                using (ArtemisSam sam = dispatcher.GetArtemisSam())
                {
                    engineID = ((SamWithSnmpSupport)sam).ChipSpecificEngineId;
                }
            }

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "XML Files(*.xml)|*.xml";
            sfd.OverwritePrompt = true;

            DialogResult result = DialogResult.Cancel;
            string encodckeyPassphrase = string.Empty;

            exportParams.InvokableControl.Invoke((MethodInvoker)(() =>
            {
                // A passphrase is asked for only when admin keys will be exported. Returning early
                // from the lambda leaves result as Cancel, which skips the save.
                if (exportParams.EncoderAdminKeys != null)
                {
                    DialogResult dr = PasswordForm.ShowDualPasswordDialog(out encodckeyPassphrase);
                    if (!(dr == DialogResult.OK))
                        return;
                }
                result = sfd.ShowDialog();
            }));


            if (result == DialogResult.OK)
            {
                // File.OpenWrite does not truncate an existing file, so the old file is deleted
                // first to keep a shorter package from leaving old bytes at its end. A failed
                // delete is only logged.
                if (File.Exists(sfd.FileName))
                {
                    try
                    {
                        File.Delete(sfd.FileName);
                    }
                    catch (Exception ex)
                    {
                        Logging.Instance.LogException(this, TraceEventType.Error, ex);
                    }
                }
                using (FileStream fs = File.OpenWrite(sfd.FileName))
                {
                    using (XmlTextWriter xmlWriter = new XmlTextWriter(fs, Encoding.UTF8))
                    {

                        // CreateIseExportPackage closes the writer itself; the using blocks then
                        // dispose objects that are already closed.
                        CreateIseExportPackage(exportParams, engineID, xmlWriter, encodckeyPassphrase);
                        Logging.Instance.LogEvent(this, TraceEventType.Information, string.Format("Created iql export package file '{0}'", sfd.FileName));
                    }
                }
            }
        }

        /// <summary>
        /// Takes and returns hex strings. Returns null if the PIN prompt is cancelled or if
        /// conversion or encryption throws.
        /// </summary>
        public virtual string Encrypt(Control invokableControl, IDataManager dataManager, string payload)
        {
            if (!RequestPinCode(invokableControl, dataManager))
            {
                return null;
            }

            try
            {
                // The key depends on both the stored password and the current LocalMachinePIN, so
                // Decrypt only reverses this when both are unchanged.
                using (TripleDESCryptoServiceProvider provider = CreateTripleDesProvider(MakeEncryptionKey(dataManager)))
                {
                    using (ICryptoTransform encryptor = provider.CreateEncryptor())
                    {
                        byte[] payloadBytes = Helper.HexStringToByteArray(payload);
                        return Helper.ByteArrayToHexString(encryptor.TransformFinalBlock(payloadBytes, 0, payloadBytes.Length));
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return null;
            }
        }

        /// <summary>
        /// Mirror of Encrypt: hex ciphertext in, hex plaintext out, with the same key and IV. Null
        /// on a cancelled PIN prompt or on any failure, for example a padding error under a
        /// different key.
        /// </summary>
        public virtual string Decrypt(Control invokableControl, IDataManager dataManager, string payload)
        {
            if (!RequestPinCode(invokableControl, dataManager))
            {
                return null;
            }

            try
            {
                using (TripleDESCryptoServiceProvider provider = CreateTripleDesProvider(MakeEncryptionKey(dataManager)))
                {
                    using (ICryptoTransform encryptor = provider.CreateDecryptor())
                    {
                        byte[] payloadBytes = Helper.HexStringToByteArray(payload);
                        return Helper.ByteArrayToHexString(encryptor.TransformFinalBlock(payloadBytes, 0, payloadBytes.Length));
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return null;
            }
        }
        #endregion

        #region Static utility functions
        /// <summary>
        /// Deserializes only to learn the work order's name; the original XML text is what gets
        /// stored. Exceptions from parsing are not caught here.
        /// </summary>
        public static bool ImportOriginalWorkOrderXml(IDataManager dataManager, string xml, out int importedWorkOrderID)
        {
            WorkOrder workOrder = null;
            XmlSerializer workOrderLoadSerializer = new XmlSerializer(typeof(WorkOrder));
            using (StringReader workOrderLoadReader = new StringReader(xml))
            {
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // DTDs are ignored and no resolver is set, so the parse never loads external
                // entities or documents.
                readerSettings.DtdProcessing = DtdProcessing.Ignore;
                readerSettings.XmlResolver = null;
                using (XmlReader safeReader = XmlReader.Create(workOrderLoadReader, readerSettings))
                {
                    workOrder = (WorkOrder)workOrderLoadSerializer.Deserialize(safeReader);
                }
                if (workOrder == null)
                {
                    importedWorkOrderID = 0;
                    return false;
                }
                return ImportWorkOrderXml(dataManager, workOrder.Name, xml, out importedWorkOrderID);
            }
        }

        /// <summary>
        /// The steps run in order: admin keys, keys, key sets, key import, work orders, formats.
        /// Any exception logs and returns false, but key-set items and work orders saved before the
        /// failure remain saved.
        /// </summary>
        public static bool ImportIsxExportPackage(IDataManager dataManager, string encoderName, string xml, string Passphrase, out IList<int> importedWorkOrderIDs)
        {
            List<Key> eKeys = new List<Key>();
            List<KeySet> eKeySets = new List<KeySet>();
            SnmpEncoderAdminKeys snmpEncoderAdminKeys = null;
            importedWorkOrderIDs = new List<int>(0);

            try
            {

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                // The encadminkeys element is optional. When it is present, all four children must
                // exist, or the null access throws and the whole import returns false.
                XmlNode keyHash = doc.SelectSingleNode("//iseexportpackage/encadminkeys");
                if (keyHash != null)
                {
                    string EncoderEngineID = keyHash["engineid"].InnerText;
                    string AdminKeyAuthKey = keyHash["authkey"].InnerText;
                    string AdminKeyEncKey = keyHash["seckey"].InnerText;
                    string AdminKeySCKey = keyHash["sckey"].InnerText;
                    // The passphrase comes from the prompt in ImportDataFromStore, or is empty if
                    // none was needed. A failed decryption gives null, and the keys are then
                    // imported with no admin keys.
                    snmpEncoderAdminKeys = DecryptSnmpEncoderAdminKeys(Passphrase, EncoderEngineID, AdminKeyAuthKey, AdminKeyEncKey, AdminKeySCKey);
                }


                XmlNodeList keys = doc.SelectNodes("//iseexportpackage/keys/key");
                foreach (XmlNode key in keys)
                {
                    Key eKey = new Key();
                    eKey.KeyLabel = key["keylabel"].InnerText;
                    eKey.OID = key["oid"].InnerText;
                    eKey.KeyLength = Convert.ToInt32(key["keylength"].InnerText);
                    eKey.SnmpExportMessage = key["snmpexportmessage"].InnerText;
                    // engineid is optional per key, unlike keylabel, oid, keylength and
                    // snmpexportmessage, which throw if missing.
                    if (key["engineid"] != null)
                    {
                        eKey.EngineID = key["engineid"].InnerText;
                    }
                    eKeys.Add(eKey);
                }

                XmlNodeList keysets = doc.SelectNodes("//iseexportpackage/keysets/keyset");
                foreach (XmlNode eKeySet in keysets)
                {
                    KeySet keySet = new KeySet(dataManager.KeyManager, eKeySet["name"].InnerText, eKeySet["engineid"].InnerText);
                    XmlNodeList keySetItems = eKeySet.SelectNodes("keysetitem");
                    foreach (XmlNode eKeySetItem in keySetItems)
                    {
                        // Each item is created through the key manager under the set's engine ID
                        // and saved at once, before the keys themselves are imported.
                        IKeySetItem kitem = dataManager.KeyManager.CreateKeySetItem(keySet.EngineID, eKeySetItem["name"].InnerText, eKeySetItem["keysettype"].InnerText);
                        kitem.KeySetTypeName = eKeySetItem["keysettype"].InnerText;
                        kitem.KeyTypeValue = eKeySetItem["keytypevalue"].InnerText;
                        kitem.KeyOID = eKeySetItem["oid"].InnerText;
                        kitem.Save();
                    }
                    eKeySets.Add(keySet);
                }

                // Keys are imported only after every key and key-set node has parsed, so a
                // malformed key node stops the import before any key is written.
                Key.ImportKeys(eKeys, dataManager, encoderName, snmpEncoderAdminKeys);
                // The descendant axis finds WorkOrder elements at any depth under workorders.
                XmlNodeList workOrders = doc.SelectNodes("//iseexportpackage/workorders//WorkOrder");
                foreach (XmlNode workOrder in workOrders)
                {
                    WorkOrder workOrderObject = null;
                    XmlSerializer workOrderLoadSerializer = new XmlSerializer(typeof(WorkOrder));
                    int workOrderID;
                    // Each node is written back out to a string so that it can be deserialized for
                    // its name and then stored as that same text.
                    StringBuilder sb = new StringBuilder();
                    using (XmlWriter writer = XmlWriter.Create(sb))
                        workOrder.WriteTo(writer);
                    string xmlString = sb.ToString();
                    using (StringReader workOrderLoadReader = new StringReader(xmlString))
                    {
                        workOrderObject = (WorkOrder)workOrderLoadSerializer.Deserialize(workOrderLoadReader);
                        if (workOrderObject != null)
                        {
                            // A work order that fails to save is skipped without failing the
                            // package; only the IDs of saved ones are returned.
                            if (ImportWorkOrderXml(dataManager, workOrderObject.Name, xmlString, out workOrderID))
                            {
                                importedWorkOrderIDs.Add(workOrderID);
                            }
                        }
                    }
                }

                XmlNodeList formats = doc.SelectNodes("//iseexportpackage/formats//format");
                foreach (XmlNode format in formats)
                {
                    // A format is installed only when it has a name attribute and non-empty hex
                    // content. Others are skipped silently.
                    XmlNode attributeName = format.Attributes["name"];
                    if (attributeName != null)
                    {
                        string formatData = format.InnerText;
                        if (!string.IsNullOrEmpty(formatData))
                        {
                            dataManager.FormatManager.InstallFormat(Helper.HexStringToByteArray(formatData), attributeName.Value.ToString());
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException("ISE", TraceEventType.Error, ex);
                return false;
            }
        }

        /// <summary>
        /// Replaces by name: the first existing record with the same name is removed before saving,
        /// so importing the same work order twice leaves one copy. Names are compared with case.
        /// </summary>
        private static bool ImportWorkOrderXml(IDataManager dataMgr, string workOrderName, string workOrderXml, out int importedWorkOrderID)
        {
            foreach (WorkOrderRecord workOrder in dataMgr.WorkOrderManager.GetList(false))
            {
                if (workOrder.Name == workOrderName)
                {
                    dataMgr.WorkOrderManager.Remove(workOrder);
                    break;
                }
            }

            return dataMgr.WorkOrderManager.SaveWorkOrder(workOrderName, workOrderXml, out importedWorkOrderID);
        }

        /// <summary>
        /// Writes the package read by ImportIsxExportPackage. Element names on both sides must stay
        /// in step. Empty or null sections are left out, except workorders and formats, which are
        /// written as empty elements when their lists exist but are empty.
        /// </summary>
        public static void CreateIseExportPackage(ExportParameters exportParams, string engineID, XmlTextWriter xml, string encAdminKeyPassphrase)
        {
            xml.Formatting = Formatting.Indented;
            xml.WriteStartDocument();

            xml.WriteStartElement("iseexportpackage");
            // The version attribute comes from the running assembly; the import code does not read
            // it.
            xml.WriteAttributeString("version", Assembly.GetExecutingAssembly().GetName().Version.ToString());

            if (exportParams.CustomKeys != null && exportParams.CustomKeys.Count > 0)
            {
                xml.WriteStartElement("keys");
                foreach (Key key in exportParams.CustomKeys)
                {
                    // Seed-to-key keys are never exported; only the other custom keys are written.
                    if (!key.IsSeedToKey)
                    {
                        xml.WriteStartElement("key");
                        xml.WriteStartElement("engineid");
                        xml.WriteValue(key.EngineID);
                        xml.WriteEndElement();
                        xml.WriteStartElement("oid");
                        xml.WriteValue(key.OID);
                        xml.WriteEndElement();
                        xml.WriteStartElement("keylabel");
                        xml.WriteValue(key.KeyLabel);
                        xml.WriteEndElement();
                        xml.WriteStartElement("keylength");
                        xml.WriteValue(key.KeyLength);
                        xml.WriteEndElement();
                        xml.WriteStartElement("snmpexportmessage");
                        xml.WriteValue(key.SnmpExportMessage);
                        xml.WriteEndElement();
                        xml.WriteEndElement();
                    }
                }
                xml.WriteEndElement();
            }

            if (exportParams.KeySets != null && exportParams.KeySets.Count > 0)
            {
                xml.WriteStartElement("keysets");
                foreach (KeySet eKeySet in exportParams.KeySets)
                {
                    xml.WriteStartElement("keyset");
                    xml.WriteStartElement("name");
                    xml.WriteValue(eKeySet.KeySetName);
                    xml.WriteEndElement();
                    xml.WriteStartElement("engineid");
                    xml.WriteValue(eKeySet.EngineID);
                    xml.WriteEndElement();
                    foreach (IKeySetItem eKeySetItem in eKeySet.KeySetItems)
                    {
                        xml.WriteStartElement("keysetitem");
                        xml.WriteStartElement("name");
                        xml.WriteValue(eKeySetItem.KeySetName);
                        xml.WriteEndElement();
                        xml.WriteStartElement("keysettype");
                        xml.WriteValue(eKeySetItem.KeySetTypeName);
                        xml.WriteEndElement();
                        xml.WriteStartElement("keytypevalue");
                        xml.WriteValue(eKeySetItem.KeyTypeValue);
                        xml.WriteEndElement();
                        xml.WriteStartElement("oid");
                        xml.WriteValue(eKeySetItem.KeyOID);
                        xml.WriteEndElement();
                        xml.WriteEndElement();
                    }
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
            if (exportParams.EncoderAdminKeys != null)
            {
                // The check hash is salted with the engineID argument, the value read from the
                // card in StoreExportData. On import it is checked against the engine ID stored
                // with it. If encryption fails, null comes back and the whole encadminkeys element
                // is left out.
                SnmpEncoderAdminKeys eAdminKeys = EncryptSnmpEncoderAdminKeys(encAdminKeyPassphrase, exportParams.EncoderAdminKeys, engineID);
                if (eAdminKeys != null)
                {
                    xml.WriteStartElement("encadminkeys");
                    xml.WriteStartElement("checkhash");
                    xml.WriteValue(eAdminKeys.CheckHash);
                    xml.WriteEndElement();
                    xml.WriteStartElement("engineid");
                    // This engine ID is taken from SamAuthentication.CurrentSam, not from the
                    // engineID parameter used for the check hash.
                    xml.WriteValue(SamAuthentication.CurrentSam.EngineID);
                    xml.WriteEndElement();
                    xml.WriteStartElement("authkey");
                    xml.WriteValue(eAdminKeys.AuthKey);
                    xml.WriteEndElement();
                    xml.WriteStartElement("seckey");
                    xml.WriteValue(eAdminKeys.PrivacyKey);
                    xml.WriteEndElement();
                    xml.WriteStartElement("sckey");
                    xml.WriteValue(eAdminKeys.SecureChannelKey);
                    xml.WriteEndElement();
                    xml.WriteEndElement();
                }
            }

            if (exportParams.WorkOrderRecords != null)
            {
                xml.WriteStartElement("workorders");
                foreach (WorkOrderRecord eWorkOrder in exportParams.WorkOrderRecords)
                {
                    XmlDocument eKeyGroupDocument = new XmlDocument();
                    eKeyGroupDocument.LoadXml(eWorkOrder.WorkOrderData);
                    // Each record's stored XML is parsed, and its WorkOrder node is copied as is.
                    // A record without a WorkOrder element makes node null and throws.
                    XmlNode node = eKeyGroupDocument.SelectSingleNode("//WorkOrder");
                    node.WriteTo(xml);
                }
                xml.WriteEndElement();
            }

            if (exportParams.Formats != null)
            {
                xml.WriteStartElement("formats");
                foreach (string formatName in exportParams.Formats)
                {
                    // Formats for which the manager returns no bytes are skipped. The bytes are
                    // already encrypted and are written as hex text.
                    byte[] eFormat = exportParams.DataManager.FormatManager.GetEncryptedFormatBytes(formatName);
                    if (eFormat != null)
                    {
                        xml.WriteStartElement("format");
                        xml.WriteAttributeString("name", formatName);
                        xml.WriteValue(Helper.ByteArrayToHexString(exportParams.DataManager.FormatManager.GetEncryptedFormatBytes(formatName)));
                        xml.WriteEndElement();
                    }
                }
                xml.WriteEndElement();
            }

            xml.WriteEndElement();
            xml.WriteEndDocument();
            xml.Close();
        }

        /// <summary>
        /// SHA-256 over the ASCII bytes of passphrase + engine ID + a fixed suffix, as hex. Export
        /// and import must build the same string in the same order for the check to match.
        /// </summary>
        public static string GenerateExportPassphraseHash(string Passphrase, string EncoderEngineID)
        {
            SHA256 sha256 = new SHA256Managed();
            byte[] hash = sha256.ComputeHash(Encoding.ASCII.GetBytes(Passphrase + EncoderEngineID + "NFC Source License"));
            return Helper.ByteArrayToHexString(hash);
        }

        #endregion

        public override string ToString()
        {
            return StoreName;
        }

        #region private utility functions
        /// <summary>
        /// Prompts until LocalMachinePIN is nonzero. A dialog closed with OK but PIN 0 asks again,
        /// and any other result returns false. With no control given, the dialog is shown directly
        /// on the calling thread.
        /// </summary>
        private bool RequestPinCode(Control invokableControl, IDataManager dataManager)
        {
            while (dataManager.LocalMachinePIN == 0)
            {
                DialogResult result = DialogResult.Cancel;
                if (invokableControl != null)
                {
                    invokableControl.Invoke((MethodInvoker)(() =>
                        {
                            using (PinCodeEntryDialog pinEntryForm = new PinCodeEntryDialog())
                            {
                                result = pinEntryForm.ShowDialog(invokableControl.FindForm());
                                // The PIN is stored even when the dialog was cancelled, before
                                // result is checked.
                                dataManager.LocalMachinePIN = pinEntryForm.PinCode;
                            }
                        }));
                }
                else
                {
                    using (PinCodeEntryDialog pinEntryForm = new PinCodeEntryDialog())
                    {
                        result = pinEntryForm.ShowDialog();
                        dataManager.LocalMachinePIN = pinEntryForm.PinCode;
                    }
                }

                if (result != DialogResult.OK)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a 16-byte key from two MD5 digests, both 16 bytes long. At Fibonacci-spaced
        /// 1-based positions the key takes a password-hash byte, and elsewhere a PIN-hash byte.
        /// Trace: i=1 (0+1) password, i=2 (1+1) password, i=3 (1+2) password, i=4 PIN, i=5 (2+3)
        /// password, i=6..7 PIN, i=8 (3+5) password, i=9..12 PIN, i=13 (5+8) password, i=14..16
        /// PIN.
        /// </summary>
        private byte[] MakeEncryptionKey(IDataManager dataManager)
        {
            MD5 md5 = MD5.Create();
            byte[] pwHash = md5.ComputeHash(dataManager.PrimaryUserObfuscatedPassword);
            // The PIN's bytes come from BitConverter, so they follow the machine's byte order.
            byte[] pinHash = md5.ComputeHash(BitConverter.GetBytes(dataManager.LocalMachinePIN));

            List<byte> key = new List<byte>(16);
            int firstInterval = 0;
            int secondInterval = 1;
            for (int i = 1; i <= pwHash.Length; i++)
            {
                // Stops the loop if the PIN digest were ever shorter than the password digest.
                // With two MD5 digests the lengths match and this never breaks.
                if (i > pinHash.Length)
                {
                    break;
                }

                if (i == firstInterval + secondInterval)
                {
                    key.Add(pwHash[i - 1]);
                    firstInterval = secondInterval;
                    secondInterval = i;
                }
                else
                {
                    key.Add(pinHash[i - 1]);
                }
            }

            return key.ToArray();
        }

        /// <summary>
        /// The key must be 16 bytes to match KeySize 128. The IV is built from the key's
        /// even-indexed bytes 0, 2, …, 14, each XORed with 0x0F, so the same key always gives the
        /// same IV.
        /// </summary>
        internal static TripleDESCryptoServiceProvider CreateTripleDesProvider(byte[] key)
        {
            byte[] iv = new byte[8];
            for (int i = 0; i < iv.Length; i++)
                iv[i] = (byte)(0x0F ^ key[i * 2]);

            TripleDESCryptoServiceProvider provider = new TripleDESCryptoServiceProvider();
            provider.KeySize = 128;
            provider.Key = key;
            provider.IV = iv;
            provider.Padding = PaddingMode.PKCS7;
            provider.Mode = CipherMode.CBC;

            return provider;
        }

        /// <summary>
        /// The AES key material is SHA-256 of the passphrase plus the fixed suffix, without the
        /// engine ID. The engine ID only salts CheckHash. One encryptor transforms all three keys
        /// in turn, each as its own final block. Returns null, after logging, on any failure.
        /// </summary>
        private static SnmpEncoderAdminKeys EncryptSnmpEncoderAdminKeys(string Passphrase, SnmpEncoderAdminKeys EncoderAdminKeys, string engineID)
        {
            SnmpEncoderAdminKeys keys = new SnmpEncoderAdminKeys();

            try
            {
                SHA256 sha256 = new SHA256Managed();
                byte[] hash = sha256.ComputeHash(Encoding.ASCII.GetBytes(Passphrase + "NFC Source License"));

                using (RijndaelManaged rijndael = SamAuthentication.GetRijndael(hash))
                {
                    using (ICryptoTransform encryptor = rijndael.CreateEncryptor())
                    {
                        byte[] authkeydata = Helper.HexStringToByteArray(EncoderAdminKeys.AuthKey);
                        byte[] seckeydata = Helper.HexStringToByteArray(EncoderAdminKeys.PrivacyKey);
                        byte[] sckeydata = Helper.HexStringToByteArray(EncoderAdminKeys.SecureChannelKey);

                        keys.AuthKey = Helper.ByteArrayToHexString(encryptor.TransformFinalBlock(authkeydata, 0, authkeydata.Length));
                        keys.PrivacyKey = Helper.ByteArrayToHexString(encryptor.TransformFinalBlock(seckeydata, 0, seckeydata.Length));
                        keys.SecureChannelKey = Helper.ByteArrayToHexString(encryptor.TransformFinalBlock(sckeydata, 0, sckeydata.Length));
                        keys.CheckHash = GenerateExportPassphraseHash(Passphrase, engineID);
                    }
                }
                return keys;
            }
            catch (Exception Ex)
            {
                Logging.Instance.LogEvent(typeof(DefaultCustomKeyStorePlugin), TraceEventType.Error, "Encryption of Encoder Admin Keys failed.");
                Logging.Instance.LogException(typeof(DefaultCustomKeyStorePlugin), TraceEventType.Error, Ex);
                return null;
            }
        }

        /// <summary>
        /// Reverses EncryptSnmpEncoderAdminKeys with the same passphrase-derived key. CheckHash is
        /// not filled in. Returns null, after logging, if hex parsing or decryption throws.
        /// EncoderEngineID is accepted but not used in the derivation.
        /// </summary>
        private static SnmpEncoderAdminKeys DecryptSnmpEncoderAdminKeys(string Passphrase, string EncoderEngineID, string enAuthKey, string enEncryptKey, string enSCKey)
        {
            SnmpEncoderAdminKeys keys = new SnmpEncoderAdminKeys();
            try
            {
                SHA256 sha256 = new SHA256Managed();
                byte[] hash = sha256.ComputeHash(Encoding.ASCII.GetBytes(Passphrase + "NFC Source License"));
                using (RijndaelManaged rijndael = SamAuthentication.GetRijndael(hash))
                {
                    using (ICryptoTransform decryptor = rijndael.CreateDecryptor())
                    {
                        byte[] authkeydata = Helper.HexStringToByteArray(enAuthKey);
                        byte[] enckeydata = Helper.HexStringToByteArray(enEncryptKey);
                        byte[] sckeydata = Helper.HexStringToByteArray(enSCKey);

                        keys.AuthKey = Helper.ByteArrayToHexString(decryptor.TransformFinalBlock(authkeydata, 0, authkeydata.Length));
                        keys.PrivacyKey = Helper.ByteArrayToHexString(decryptor.TransformFinalBlock(enckeydata, 0, enckeydata.Length));
                        keys.SecureChannelKey = Helper.ByteArrayToHexString(decryptor.TransformFinalBlock(sckeydata, 0, sckeydata.Length));
                        return keys;
                    }
                }
            }
            catch (Exception Ex)
            {
                Logging.Instance.LogEvent(typeof(DefaultCustomKeyStorePlugin), TraceEventType.Error, "Decryption of Encoder Admin Keys failed.");
                Logging.Instance.LogException(typeof(DefaultCustomKeyStorePlugin), TraceEventType.Error, Ex);
                return null;
            }
        }

        #endregion
    }
}
