/*
 * Reads card data through a PC/SC contactless encoder into a template's data fields, and keeps the
 * list of configured read applications for that template. Encode walks the requested application
 * IDs in order. For a multi-technology application it first reconfigures the reader:
 * DisablePollingForAllTechType, then SetCSNBitOff or ProxATRModCheckAndChange, then
 * SaveInfomationInReader. It then reads PACS data through GetPacsData and the card serial through
 * GetCSNData, and writes the parsed values into linked data fields. Reader-level commands go
 * through ConnectAndTransmitCommand and card commands through
 * ConnectAndTransmitCommandWithCardCheck; each call opens and closes its own PC/SC context. The
 * configuration methods and Encode share the ActiveApplications collection, and Encode also relies
 * on the _cancelEncoding flag that CancelEncoding sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template.DataField;
using ELBETO.PACSFormat;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;
using ELBETO.SecureIssuance.SymeNia;
using ProtocolType = ELBETO.SecureIssuance.SymeNia.ProtocolType;
using ShareMode = ELBETO.SecureIssuance.SymeNia.ShareMode;
using ELBETO.AsureID.Core.Properties;

namespace ELBETO.AsureID.Template.Objects
{
    /// <summary>
    /// Holds the configured mini-encoding applications for a template and performs the reader work
    /// for them. Save serializes the object as a whole, and the two delegate properties marked
    /// XmlIgnore are kept out of the XML.
    /// </summary>
    [XmlRoot(ElementName = "TemplateMiniTechnology")]
    public class TemplateMiniTechnology : SerializableObject, ICloneable, ITemplateTechnology
    {
        // Most of the time, we're searching by Phrase when checking for ELBETO technologies, but since
        // we actually want to match an exact name at this point we don't do so.
        public static string MINI_TECH_NAME = Resources.MiniEncoding;

        /// <summary>
        /// Creates the technology with an empty set of active applications.
        /// </summary>
        public TemplateMiniTechnology()
        {
            // Starts with a non-null ActiveApplications, so the lookups and ID generation that
            // enumerate MiniEncodingApplications have something to walk before any XML is loaded.
            ActiveApplications = new ActiveApplications();
        }

        #region ITemplateTechnology Implementation

        /// <summary>
        /// Builds a new description object on every read. It differs from GetTemplateDeviceInfo
        /// only in using MiniEncodingDescription as its description resource.
        /// </summary>
        public static TechnologyDeviceInfo MiniTechnologyDeviceInfo
        {
            get
            {
                return new TechnologyDeviceInfo(
                    false,
                    false,
                    false,
                    Resources.MiniEncoding,
                    Resources.MiniEncodingDescription,
                    Resources.GenuineElbetoLogo48x48,
                    Resources.GenuineELBETO16x16);
            }
        }

        /// <summary>
        /// Serialized as the ActiveApplications element. Every lookup, ID generation and the Encode
        /// loop go through its MiniEncodingApplications list, so it must not be null when those
        /// run.
        /// </summary>
        [XmlElement(ElementName = "ActiveApplications")]
        public ActiveApplications ActiveApplications { get; set; }

        /// <summary>
        /// Queries the PC/SC layer and probes each candidate reader on every access, so each read
        /// of this property costs hardware round trips.
        /// </summary>
        public static List<string> AvailableReaders { get { return GetAvailableReaders(); } }

        /// <summary>
        /// The name of the selected encoder hardware.
        /// </summary>
        public string SelectedEncoderName { get; set; }

        /// <summary>
        /// Gets the name of the technology.
        /// </summary>
        /// <value>The name of the technology.</value>
        public string Name { get { return Resources.MiniEncoding; } }

        /// <summary>
        /// Gets the name of the driver.
        /// </summary>
        /// <value>The name of the driver.</value>
        public string DriverName { get { return Resources.MiniEncoding; } }

        /// <summary>
        /// Gets the type of the technology.
        /// </summary>
        /// <value>The type of the technology.</value>
        public TechnologyType TechType { get { return TechnologyType.cKMiniEncoding; } }

        /// <summary>
        /// Gets a value indicating whether this instance supports read back.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance supports read back; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsReadBack { get { return true; } }

        /// <summary>
        /// Gets a value indicating whether this instance supports card information.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance supports card information; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsCardInfo { get { return true; } }

        /// <summary>
        /// Gets a value indicating whether this instance supports card tracking.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance supports card tracking; otherwise, <c>false</c>.
        /// </value>
        public bool SupportsCardTracking { get { return true; } }

        /// <summary>
        /// Chooses the printer dock command from the application's selected card technology. Prox
        /// maps to Prox and Mifare to MiFare. Every other technology falls through to Contactless,
        /// and so does an unknown appID, because a null app skips the switch.
        /// </summary>
        public PrinterDockCommandType GetApplicationPrinterDockCommand(uint appID)
        {
            var app = GetApplication(appID);
            if (app != null)
                switch (app.SelectedTechType)
                {
                    case CardTechnology.Prox:
                        return PrinterDockCommandType.Prox;
                    case CardTechnology.Mifare:
                        return PrinterDockCommandType.MiFare;
                }
            return PrinterDockCommandType.Contactless;
        }

        /// <summary>
        /// Populates a single DeviceInfo object for mini encoding technology.
        /// </summary>
        /// <returns></returns>
        public TechnologyDeviceInfo GetDeviceInfo()
        {
            TechnologyDeviceInfo miniEncodingTechDeviceInfo = GetTemplateDeviceInfo();
            // Copies SelectedEncoderName onto the fresh template info; it is null when no encoder
            // has been chosen.
            miniEncodingTechDeviceInfo.ActiveReader = SelectedEncoderName;      // Adding this member 'caches' the selected 5127, if any exice
            return miniEncodingTechDeviceInfo;
        }

        /// <summary>
        /// Returns a new object on each call, so a caller such as GetDeviceInfo can set
        /// ActiveReader without affecting other results.
        /// </summary>
        public TechnologyDeviceInfo GetTemplateDeviceInfo()
        {
            return new TechnologyDeviceInfo(
                    false,
                    false,
                    false,
                    Resources.MiniEncoding,
                    Resources.iClassSeEncodingShortDescription,
                    Resources.GenuineElbetoLogo48x48,
                    Resources.GenuineELBETO16x16);
        }

        /// <summary>
        /// Linear search that returns the first application whose ID matches, or null when none
        /// does. Most per-application methods here check for that null and then do nothing.
        /// </summary>
        public MiniEncodingApplication GetApplication( uint appID )
        {
            foreach (var item in ActiveApplications.MiniEncodingApplications)
            {
                if (item.ID == appID)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Returns one more than the largest ID in use. An empty collection yields 1 and IDs {1, 4}
        /// yield 5; gaps left by removed applications are not reused.
        /// </summary>
        private uint GetNextAvailableAppID()
        {
            uint maxID = 0;
            foreach (var mininEncodingApp in ActiveApplications.MiniEncodingApplications)
            {
                if (mininEncodingApp.ID > maxID)
                    maxID = mininEncodingApp.ID;
            }
            return (maxID + 1);
        }

        /// <summary>
        /// Offers exactly one creatable application, pre-labelled with the ID that
        /// GetNextAvailableAppID gives now. AddActiveApplication recomputes and overwrites the ID
        /// itself, so this value is only a preview.
        /// </summary>
        public List<TechnologyApplicationInfo> GetAvailableApplications()
        {
            return new List<TechnologyApplicationInfo>( new TechnologyApplicationInfo[]
            {
                new TechnologyApplicationInfo(
                    GetNextAvailableAppID(),
                    Resources.MiniEncoding,
                    string.Empty,
                    false,
                    true)
            });
        }

        /// <summary>
        /// Builds a fresh list of IDs in collection order on each read; changing the returned list
        /// does not change the applications.
        /// </summary>
        public IList<uint> ActiveApplicationIDs
        {
            get
            {
                var returnVal = new List<uint>(ActiveApplications.MiniEncodingApplications.Count);
                foreach( var activeApp in ActiveApplications.MiniEncodingApplications)
                {
                    returnVal.Add(activeApp.ID);
                }
                return returnVal;
            }
        }

        /// <summary>
        /// Wraps the matching application in a new TechnologyApplicationInfo, or returns null for
        /// an unknown appID.
        /// </summary>
        public TechnologyApplicationInfo GetActiveApplicationInfo(uint appID)
        {
            var miniApp = GetApplication(appID);

            return (miniApp != null) ? new TechnologyApplicationInfo(miniApp) : null;
        }

        /// <summary>
        /// Returns one info object per active application, in collection order; an empty collection
        /// gives an empty list.
        /// </summary>
        public List<TechnologyApplicationInfo> GetActiveApplicationInfoObjects()
        {
            var returnVal = new List<TechnologyApplicationInfo>(ActiveApplications.MiniEncodingApplications.Count);
            foreach( var activeApp in ActiveApplications.MiniEncodingApplications)
            {
                returnVal.Add(new TechnologyApplicationInfo(activeApp));
            }
            return returnVal;
        }

        /// <summary>
        /// Searches the application's FormatParams for the parameter whose ID equals paramID.
        /// Returns null when either the application or the parameter is missing, so callers must
        /// check before use.
        /// </summary>
        public MiniEncodingParameter GetApplicationParameter(uint appID, uint paramID)
        {
            var miniApp = GetApplication(appID);

            if (miniApp != null)
            {
                foreach (var param in miniApp.FormatParams)
                {
                    if (param.ID == paramID)
                        return param;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs the same FormatParams search as GetApplicationParameter but wraps the match
        /// together with fieldID. Returns null for a missing application or field.
        /// </summary>
        public TechnologyFieldInfo GetApplicationFieldInfo(uint appID, uint fieldID)
        {
            var miniApp = GetApplication(appID);
            if (miniApp != null)
            {
                foreach (var param in miniApp.FormatParams)
                {
                    if (param.ID == fieldID)
                        return new TechnologyFieldInfo(param, fieldID);
                }
            }
            return null;
        }

        /// <summary>
        /// Walks the application's _miniEncodingParams field directly, not FormatParams, and tags
        /// each entry with that parameter's own ID. An unknown appID yields an empty list rather
        /// than null.
        /// </summary>
        public List<TechnologyFieldInfo> GetApplicationFieldInfoObjects(uint appID)
        {
            var fieldEntryInfo = new List<TechnologyFieldInfo>();

            var miniApp = GetApplication(appID);
            if (miniApp != null)
            {
                for (var i = 0U; i < miniApp._miniEncodingParams.Count; i++)
                {
                    var param = miniApp._miniEncodingParams[(int)i];
                    
                    fieldEntryInfo.Add(new TechnologyFieldInfo(param, param.ID));
                }
            }
            
            return fieldEntryInfo;
        }

        /// <summary>
        /// Gets the data field types supported by a given field.
        /// </summary>
        /// <param name="appID"></param>
        /// <param name="fieldID"></param>
        /// <returns></returns>
        public List<DataFieldType> GetApplicationFieldSupportedDataTypes(uint appID, uint fieldID)
        {
            // All of the existing Mini fields are of type Number64 but a few are editable (ReadOnly = False).  In order to allow
            // the user to correctly enter values in them, we need to expose more options.
            // Leave the Number64 option at the beginning, since a lot of fields passed to the TorteNix are in that format.
            return new List<DataFieldType>
            {
                DataFieldType.Text,
                DataFieldType.List,
                DataFieldType.Number64,
                DataFieldType.Date
            };
        }

        /// <summary>
        /// Returns false for every input and links nothing. Links are stored through
        /// SetDataFieldName instead.
        /// </summary>
        public bool UpdateLinkedDataField(uint appID, uint fieldID, string dataFieldName, FieldAccess accessType)
        {
            return false;
        }

        /// <summary>
        /// Assigns the next free ID, overwriting any ID the caller set, so IDs stay unique and
        /// increasing. It appends by building a new list from the current one and assigning it back
        /// through the MiniEncodingApplications setter. This method does not check MaxApplications.
        /// Returns the assigned ID so the caller can address the application afterwards.
        /// </summary>
        public uint AddActiveApplication(MiniEncodingApplication miniApp)
        {
            miniApp.ID = GetNextAvailableAppID();
            var tempList = new List<MiniEncodingApplication>(ActiveApplications.MiniEncodingApplications);
            tempList.Add(miniApp);

            ActiveApplications.MiniEncodingApplications = tempList;
            return miniApp.ID;
        }

        /// <summary>
        /// Stores the data field name on the matching parameter, found through the application's
        /// GetParameter. An unknown appID or fieldID is ignored silently. GetLinkedDataField
        /// resolves this name later, during Encode.
        /// </summary>
        public void SetDataFieldName(uint appID, uint fieldID, string dataFieldName)
        {
            var miniApp = GetApplication(appID);
            if(miniApp != null)
            {
                var miniEncPram = miniApp.GetParameter(fieldID);
                if (miniEncPram != null)
                    miniEncPram.LinkedDataFieldName = dataFieldName;
            }
        }
        
        /// <summary>
        /// Removes matching entries by index: it takes the list from the property, removes the
        /// entry at i and assigns the list back through the setter. An unknown appID changes
        /// nothing.
        /// </summary>
        public void RemoveActiveApplication(uint appID)
        {
            for (var i = 0; i < ActiveApplications.MiniEncodingApplications.Count(); i++)
            {
                if (ActiveApplications.MiniEncodingApplications[i].ID == appID)
            {
                    var tempList = ActiveApplications.MiniEncodingApplications;
                    tempList.RemoveAt(i);
                    ActiveApplications.MiniEncodingApplications = tempList;
                }
            }
        }

        /// <summary>
        /// Returns an empty string for every input. Names stored by SetDataFieldName are read only
        /// by GetLinkedDataField.
        /// </summary>
        public string GetDataFieldName(uint appID, uint fieldID)
        {
            return string.Empty;
        }

        /// <summary>
        /// Card information reading is not performed for this technology; the method returns false
        /// with a fixed message on every call.
        /// </summary>
        public bool GetCardInfo(TechnologyEncodeInfo encodeInfo, out string descriptiveInfo)
        {
            descriptiveInfo = "Feature not supported for this technology.";
            return false;
        }

        /// <summary>
        /// Runs the requested applications one after another, in encodeInfo.AppIDs order, and
        /// returns the result of the last step that set it. For each application it may reconfigure
        /// the reader for multi-technology support, then reads PACS data when InstructionType is 0
        /// and ReadElbetoAccessApp is set, then reads the CSN when ReadCSN is set. Cancellation is
        /// checked only between steps. Database records are updated once after all applications,
        /// and only when no early return happened.
        /// </summary>
        public EncodeResult Encode(TechnologyEncodeInfo encodeInfo, out string errorMessage)
        {
            Logging.Instance.LogEvent(this, TraceEventType.Information, "Encoding process started.");
            var result = EncodeResult.Success;
            errorMessage = string.Empty;
            // Any CancelEncoding call made before this point is discarded, so only cancels
            // requested while this run is in progress take effect.
            _cancelEncoding = false;

            // Loop once for each application that was handed to us

            int numOfAppId = 0;

            foreach (var appID in encodeInfo.AppIDs)
            {

                // Counts the applications processed so far, including the current one. It decides
                // below whether the card-type hint is added to a PACS failure message.
                numOfAppId++;
                // Checked at the top of each iteration, so a cancel requested during the previous
                // application's reads stops the run before any new reader work.
                if (_cancelEncoding)
                {
                    return EncodeResult.UserCancel;
                }

                // Retrieve the application class that corresponds to this ID
                // NOTE:  The encodeInfo is defined (by extension) as containing the MiniEncodingApplication, however we
                //        don't know that so we have to search for the matching app
                var miniApp = GetApplication(appID);
                // Reconfiguration repeats for each multi-technology application, so with two such
                // applications the reader is reconfigured, rebooted and waited for twice.
                if (miniApp.SupportMultiTechCards == true)
                {
                    // Disable polling
                    if ( DisablePollingForAllTechType(encodeInfo,miniApp) )
                    {
                        // Prox applications get the ATR mode check; all other technologies get the
                        // CSN setting check. Both run before the save below, which sends the apply
                        // and reboot commands. If DisablePollingForAllTechType reports that no
                        // command succeeded, this block and the save are skipped and reading
                        // continues with the reader as it was.
                        if (miniApp.SelectedTechType != CardTechnology.Prox)
                            SetCSNBitOff(encodeInfo, miniApp);
                        else
                            ProxATRModCheckAndChange(encodeInfo);

                        // Save 
                        result = SaveInfomationInReader(encodeInfo, out errorMessage);
                        // A failed save ends Encode at once with that result. After a successful
                        // save, a cancel requested during the save's wait is still honoured.
                        if (result == EncodeResult.Success)
                        {
                            if (_cancelEncoding)
                            {
                                return EncodeResult.UserCancel;
                            }
                        }
                        else
                            return result;

                    }
                }

                // Only InstructionType 0 is handled. Any other value logs an error and records
                // UnkownError, but the loop continues, and a later CSN read can replace that
                // result.
                if (miniApp.InstructionType == 0 )
                {
                    if (miniApp.ReadElbetoAccessApp == true)
                        {
                            result = GetPacsData(encodeInfo, miniApp, out errorMessage);
                        // A failed PACS read also skips the remaining applications and the records
                        // update.
                        if (result != EncodeResult.Success)
                        {
                            if (numOfAppId > 1)
                            {
                                // Appends the distinct technologies of all requested applications,
                                // joined by '+'. Example: an iClass application followed by a Prox
                                // application, failing on the second, gives 'Expected:
                                // iClass+Prox'. The hint is not added when the first application
                                // fails, because numOfAppId is then 1.
                                errorMessage = errorMessage + string.Format("{0}Please verify card type. Expected: {1}", Environment.NewLine,
                                    string.Join("+", encodeInfo.AppIDs.Select(p => Convert.ToString(GetApplication(p).SelectedTechType)).Distinct().ToList()));
                            }
                            return result; // If result is unsucessful don't continue to do CSN
                        }
                        
                    }                  
                }
                else
                {
                    Logging.Instance.LogEvent(this, TraceEventType.Error, "Currenlty 5127 CK Mini only supports read feature");
                    result = EncodeResult.UnkownError;
                }
                // Checked again, so a cancel requested during the PACS read prevents the CSN read.
                if (_cancelEncoding)
                {
                    return EncodeResult.UserCancel;
                }

                // The CSN read overwrites result, so its success replaces an earlier non-fatal
                // error for this application. A CSN failure does not stop the loop.
                if (miniApp.ReadCSN && !_cancelEncoding)
                {
                    result = GetCSNData(encodeInfo, miniApp, out errorMessage);
                }
            }

            // Asks the card database to update records once, after linked fields for all
            // applications have been set.
            if (encodeInfo.UpdateRecords)
                encodeInfo.DataFieldManager.CardDatabase.UpdateRecords();


            
            return result;
        }

        /// <summary>
        /// Builds five reader commands for the selected technology: its polling template with XX
        /// replaced by FF, the three other polling templates with XX replaced by 00, and the
        /// matching technology-order command. Mifare, Desfire and Seos all use the 14443A template
        /// as their enabled one and differ only in the order command. Each command is sent over its
        /// own connection. Returns true if at least one command succeeded, and false if none did or
        /// the technology has no case here, which leaves the list empty.
        /// </summary>
        public bool DisablePollingForAllTechType(TechnologyEncodeInfo encodeInfo, MiniEncodingApplication _miniEncApp)
        {
            Logging.Instance.LogEvent(this, TraceEventType.Information, "Disabling all antenna except {0}",_miniEncApp.SelectedTechType );
            Debug.WriteLine("Disable Polling Entered");
            bool result = false;

            byte[] receivedBytes;
            uint numReceivedBytes;
            string errorMessage = string.Empty;
            
            List<byte[]> apduList = new List<byte[]>();
            try
            {
                switch (_miniEncApp.SelectedTechType)
                    {
                        case CardTechnology.iClass:
                            //Enalbe iClass
                            var enableIclass = TECHTYPE_ICLASSPOLLING.Replace("XX", "FF");
                            byte[] enableIclassAPDU = HexStringToBinary(enableIclass);
                            apduList.Add(enableIclassAPDU);

                            apduList.Add(HexStringToBinary(TECHTYPE_ICLASS14443B_POLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHTYPE_14443APOLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHTYPE_PROXPOLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHORDER_ICLASS_FIRST));
                            break;
                        case CardTechnology.Mifare:

                            //Enalbe 14443
                            var enable14443 = TECHTYPE_14443APOLLING.Replace("XX", "FF");
                            byte[] enable14443APDU = HexStringToBinary(enable14443);
                            apduList.Add(enable14443APDU);

                            apduList.Add(HexStringToBinary(TECHTYPE_ICLASS14443B_POLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHTYPE_ICLASSPOLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHTYPE_PROXPOLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHORDER_MIFARE_FIRST));
                        break;
                        case CardTechnology.Desfire:
                            //Enalbe 14443
                            var enableDesfire = TECHTYPE_14443APOLLING.Replace("XX", "FF");
                            byte[] enableDesfireAPDU = HexStringToBinary(enableDesfire);
                            apduList.Add(enableDesfireAPDU);
                            
                            apduList.Add(HexStringToBinary(TECHTYPE_ICLASS14443B_POLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHTYPE_ICLASSPOLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHTYPE_PROXPOLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHORDER_DESFIRE_EV1_FIRST));
                            break;
                        case CardTechnology.Seos:
                            //Enalbe 14443
                            var enableSeos = TECHTYPE_14443APOLLING.Replace("XX", "FF");
                            byte[] enableSeosAPDU = HexStringToBinary(enableSeos);
                            apduList.Add(enableSeosAPDU);

                            apduList.Add(HexStringToBinary(TECHTYPE_ICLASS14443B_POLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHTYPE_ICLASSPOLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHTYPE_PROXPOLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHORDER_SEOS_FIRST));
                            break;
                        case CardTechnology.Prox:
                            //Enable Prox
                            var enablePROX = TECHTYPE_PROXPOLLING.Replace("XX", "FF");
                            byte[] enablePROXAPDU = HexStringToBinary(enablePROX);
                            apduList.Add(enablePROXAPDU);

                            apduList.Add(HexStringToBinary(TECHTYPE_ICLASS14443B_POLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHTYPE_ICLASSPOLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHTYPE_14443APOLLING.Replace("XX", "00")));
                            apduList.Add(HexStringToBinary(TECHORDER_PROX_FIRST));
                            break;
                    }            

                // Commands are sent in list order: enable first, then the three disables, then the
                // order command. A failure does not stop the loop, and one success is enough to
                // make the result true.
                foreach (var apdu in apduList)
                {
                    if (ConnectAndTransmitCommand(encodeInfo, apdu, out errorMessage, out receivedBytes,
                        out numReceivedBytes) == EncodeResult.Success)
                    {
                        Logging.Instance.LogEvent(this, TraceEventType.Information, "Turning on/off antenna successful.");
                        result = true;
                    }
                    else
                    {
                        Logging.Instance.LogEvent(this, TraceEventType.Information,
                            "Turning on/off antenna unsuccessful.");
                        Logging.Instance.LogEvent(this, TraceEventType.Error, errorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception, such as a FormatException from HexStringToBinary while the list is
                // built, is logged. The method then returns whatever result it had reached.
                Logging.Instance.LogEvent(this, TraceEventType.Error, ex.StackTrace);
            }
            Debug.WriteLine("Disable Polling Finished");
            return result;
        }

        /// <summary>
        /// Reads the card serial with GETCSN through the retrying card connection. It writes the
        /// serial as an uppercase hex string without separators into the data field linked to each
        /// CSN-type parameter of the application. Returns Success only when the reply ends in 90 00
        /// and carries at least one data byte. Otherwise it returns UnkownError, or the transmit
        /// result when the exchange itself failed.
        /// </summary>
        private EncodeResult GetCSNData(TechnologyEncodeInfo encodeInfo, MiniEncodingApplication _miniEncApp, out string errorMessage)
        {
            EncodeResult result = EncodeResult.UnkownError;
            errorMessage = string.Empty;

            IntPtr hContext = new IntPtr();
            IntPtr card = new IntPtr();
            var receivedBytes = new byte[128];  // Maximum size, related to T=1?
            uint numReceivedBytes = (uint)(receivedBytes.Length);
            string descriptiveInfo = string.Empty;
            string value = string.Empty;

            try
            {
                var transmitResult = ConnectAndTransmitCommandWithCardCheck(encodeInfo, GETCSN, out errorMessage,
                    out receivedBytes,
                    out numReceivedBytes);

                if (transmitResult == EncodeResult.Success)
                {
                    //Check if the reader sent the data correctly.
                    if (receivedBytes[numReceivedBytes - 2] == 0x90 &&
                        receivedBytes[numReceivedBytes - 1] == 0x00)
                    {
                        // Requires at least one byte before the status word; a bare 90 00 leaves
                        // result as UnkownError.
                        if (numReceivedBytes > 2)
                        {
                            result = EncodeResult.Success;

                            // Drops the two status bytes and removes BitConverter's dashes. For
                            // example, a reply 04 A1 B2 90 00 gives "04A1B2".
                            string pacsData = BitConverter.ToString(receivedBytes, 0, (int)numReceivedBytes - 2).Replace("-", "");

                            for (int i = 0; i < _miniEncApp._miniEncodingParams.Count; i++)
                            {
                                var theParam = _miniEncApp._miniEncodingParams[i];
                                // Only parameters typed as CSN receive the serial. A parameter
                                // without a linked field is skipped after GetLinkedDataField logs
                                // it.
                                if (theParam.ParamType == iClassSeParamType.CSN)
                                {
                                    var theField = GetLinkedDataField(theParam, encodeInfo.DataFieldList);
                                    if (theField != null)
                                    {
                                        var test = encodeInfo.DataFieldManager;
                                        theField.InternalDataField.SetRawValue(encodeInfo.DataFieldManager, pacsData);
                                    }
                                }
                            }
                        }
                    }
                    
                }
                else
                {
                    result = transmitResult;
                    Logging.Instance.LogEvent(this, TraceEventType.Error, errorMessage);
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes UnkownError and is logged; errorMessage keeps whatever it
                // held before.
                result = EncodeResult.UnkownError;
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
            return (result);
        }

        /// <summary>
        /// Reads the PACS record with GETPACS through the retrying card connection. It turns the
        /// reply into bytes, parses them with the application's format and stores each field value
        /// in its linked data field. Unlike GetCSNData, result starts as Success, so a reply
        /// without 90 00, or with only the status, leaves result as Success and sets no fields.
        /// </summary>
        private EncodeResult GetPacsData(TechnologyEncodeInfo encodeInfo, MiniEncodingApplication _miniEncApp, out string errorMessage)
        {
            Logging.Instance.LogEvent(this, TraceEventType.Information, "Getting Pacs data information");
            EncodeResult result = EncodeResult.Success;

            Debug.WriteLine("GetPacsData method entered.");
            errorMessage = string.Empty;

            IntPtr hContext = new IntPtr();
            IntPtr card = new IntPtr();
            var receivedBytes = new byte[128];  // Maximum size, related to T=1?
            uint numReceivedBytes = (uint)(receivedBytes.Length);
            string descriptiveInfo = string.Empty;
            errorMessage = string.Empty;
            string value = string.Empty;

            try
            {
                result = ConnectAndTransmitCommandWithCardCheck(encodeInfo, GETPACS, out errorMessage,
                    out receivedBytes,
                    out numReceivedBytes);

                if (result == EncodeResult.Success)
                {
                    //Check if the reader sent the data correctly.
                    if (receivedBytes[numReceivedBytes - 2] == 0x90 &&
                        receivedBytes[numReceivedBytes - 1] == 0x00)
                    {
                        if (numReceivedBytes > 2)
                        {
                            // Skips the first reply byte and the two status bytes, so the slice is
                            // numReceivedBytes - 3 long. Example: a 7-byte reply gives the 4 bytes
                            // at indices 1 to 4.
                            var receivedByteWithoutFirstBytes = new byte[numReceivedBytes - 3];
                            for ( int i = 0; i < numReceivedBytes - 3; i++ )
                            {
                                receivedByteWithoutFirstBytes[i] = receivedBytes[i + 1];
                            }

                            // The sliced bytes are read as ASCII text, and that text, for example
                            // "01FF", is what HexConverter.GetBytes receives.
                            var receivedString = Encoding.ASCII.GetString(receivedByteWithoutFirstBytes, 0,
                                receivedByteWithoutFirstBytes.Length);
                            Debug.WriteLine("ASCII: {0}", receivedString);
                            var pacsData = HexConverter.GetBytes(receivedString);
                            Debug.WriteLine("PacsData: {0}", pacsData);
                            if (pacsData != null)
                            {
                                // The formatFieldValues will be indexed by uint index, corresponding
                                // to the index of the format structure its indexing.
                                var formatFieldValues = encodeInfo.DataManager.FormatManager.ParseFormatDataBytes(
                                    pacsData, _miniEncApp.Format.FormatName, out errorMessage);

                                // Pairs the application's FormatParams with Format.FormatParams by
                                // position i. The guard uses FormatParams[i].ID, but the value is
                                // looked up by Format.FormatParams[i].ParamID, so both collections
                                // must stay in the same order.
                                for (int i = 0; i < _miniEncApp.FormatParams.Count; i++)
                                {
                                    var formatStructureParam = _miniEncApp.FormatParams[i];
                                    if (formatStructureParam != null)
                                    {
                                        if (formatStructureParam.ID < formatFieldValues.Count)
                                        {
                                            var miniParam = GetLinkedDataField(formatStructureParam, encodeInfo.DataFieldList);
                                            if(miniParam != null)
                                            {
                                                // Parsed values are cast to long before being stored
                                                // as raw data field values.
                                                miniParam.InternalDataField.SetRawValue(encodeInfo.DataFieldManager, (long)formatFieldValues[_miniEncApp.Format.FormatParams[i].ParamID]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    
                }
                else
                {
                    Logging.Instance.LogEvent(this, TraceEventType.Error, errorMessage);
                }
            }
            catch (Exception ex)
            {
                // Exceptions become UnkownError; only the stack trace is logged, and errorMessage
                // keeps its earlier content.
                result = EncodeResult.UnkownError;
                Logging.Instance.LogEvent(this, TraceEventType.Error, ex.StackTrace);
            }

            Debug.WriteLine("GetPacsData method finished.");
            Logging.Instance.LogEvent(this, TraceEventType.Information, "Getting Pacs data information completed");
            return (result);
        }

        /// <summary>
        /// Sends one command to the reader through SCardControl, opening a fresh context and a
        /// Direct-mode connection and tearing both down in finally. Success needs a reply of at
        /// least two bytes ending 90 00. A failed connect returns TargetCardNotPresent and leaves
        /// errorMessage empty; other failures return UnkownError with a message. When the context
        /// or connection fails, numReceivedBytes stays 128 over a zero-filled buffer, so callers'
        /// 90 00 checks fail instead of indexing outside the array.
        /// </summary>
        private EncodeResult ConnectAndTransmitCommand(TechnologyEncodeInfo encodeInfo,byte[] apduCommand,
            out string errorMessage,out byte[] receivedBytes,out uint numReceivedBytes)
        {
            EncodeResult result = EncodeResult.Success;
            errorMessage = string.Empty;


            IntPtr hContext = new IntPtr();
            IntPtr card = new IntPtr();
            ProtocolType protocolType = ProtocolType.Undefined;
            var ioRequest = new IORequest(ProtocolType.PCSC_T1);
            receivedBytes = new byte[128];  // Maximum size, related to T=1?
            numReceivedBytes = (uint)(receivedBytes.Length);

            try
            {
                // Opens a user-scope context, which finally releases only when it was actually
                // created (non-zero).
                if (SCardInterop.SCardEstablishContext(SCardInterop.Scope.User, IntPtr.Zero, IntPtr.Zero,
                    ref hContext) == ErrorType.None)
                {
                    // Direct share mode with an Undefined protocol addresses the reader itself for
                    // control commands; the protocol chosen is written back into protocolType.
                    if (SCardInterop.SCardConnect(hContext, encodeInfo.Reader, ShareMode.Direct,
                        protocolType, ref card, ref protocolType) == ErrorType.None)
                    {
                        // Use IoCtl to send the APDU command
                        if (SCardInterop.SCardControl(
                            card,
                            SCardCtlCode(SCARD_CTCODE_SEND_COMMAND),
                            apduCommand, (uint) apduCommand.Length,
                            receivedBytes, numReceivedBytes,
                            out numReceivedBytes)
                            == ErrorType.None)
                        {

                            // This status word check is what turns a delivered command into
                            // Success; any other trailing pair from the reader yields UnkownError.
                            if (numReceivedBytes >= 2 &&
                                receivedBytes[numReceivedBytes - 2] == 0x90 &&
                                receivedBytes[numReceivedBytes - 1] == 0x00)
                            {
                                Debug.WriteLine("APDU command send success.");
                                result = EncodeResult.Success;
                            }
                            else
                            {
                                result = EncodeResult.UnkownError;
                                errorMessage = "Error processing command ";
                                Logging.Instance.LogEvent(this, TraceEventType.Error, errorMessage);
                                Debug.WriteLine("Error processing apdu command");
                            }
                            
                        }
                        else
                        {
                            result = EncodeResult.UnkownError;
                            errorMessage = "SCard transmit error ";
                            Logging.Instance.LogEvent(this, TraceEventType.Error, errorMessage);
                            Debug.WriteLine("SCard transmit error.");
                        }
                    }
                    else
                    {
                        result = EncodeResult.TargetCardNotPresent;
                        Logging.Instance.LogEvent(this, TraceEventType.Error, "Unable to connect to card.");
                    }
                }
                else
                {
                    result = EncodeResult.UnkownError;
                    errorMessage = "Unable to establish context ";
                    Logging.Instance.LogEvent(this, TraceEventType.Error, errorMessage);
                    Debug.WriteLine("Unable to establish context.");
                }
            }
            catch (Exception ex)
            {
                result = EncodeResult.UnkownError;
                errorMessage = ex.Message;
                Logging.Instance.LogEvent(this, TraceEventType.Error, ex.StackTrace);
            }
            finally
            {
                // We're done, unhook
                SCardInterop.SCardDisconnect(card, CardDispositionMode.LeaveCard);
                if (hContext != IntPtr.Zero)
                    SCardInterop.SCardReleaseContext(hContext);
            }
            return (result);
        }

        /// <summary>
        /// Builds the control code in the layout of the Windows SCARD_CTL_CODE macro: 0x00310000
        /// OR'd with the code shifted left by two. For SCARD_CTCODE_SEND_COMMAND, 3500 &lt;&lt; 2
        /// is 14000 (0x36B0), giving 0x003136B0.
        /// </summary>
        private static uint SCardCtlCode(uint code)
        {
            return ((0x00310000) | (code << 2));
        }

        /// <summary>
        /// Checks for a card by connecting with T=0 or T=1 and disconnecting at once, leaving the
        /// card in place. Returns Success when a card answers, TargetCardNotPresent when connecting
        /// fails, and UnkownError when no context can be established.
        /// </summary>
        private static EncodeResult ConnectToCard(TechnologyEncodeInfo encodeInfo)
        {
            IntPtr hContext = new IntPtr();
            IntPtr card = new IntPtr();
            var protocolType = ProtocolType.PCSC_T0 | ProtocolType.PCSC_T1;

            if (SCardInterop.SCardEstablishContext(SCardInterop.Scope.User, IntPtr.Zero, IntPtr.Zero,
                ref hContext) == ErrorType.None)
            {
                if (SCardInterop.SCardConnect(encodeInfo.Reader, ref protocolType, out hContext, out card) == ErrorType.None)
                {
                    SCardInterop.SCardDisconnect(card, CardDispositionMode.LeaveCard);
                    return EncodeResult.Success;
                }
                else
                {
                    Logging.Instance.LogEvent("ELBETO.AsureID.Template.Objects.TemplateMiniTechnology | ConnectToCard",
                        TraceEventType.Error, "Unable to connect to card");
                    return EncodeResult.TargetCardNotPresent;
                }
            }
            return EncodeResult.UnkownError;

        }



        /// <summary>
        /// Sends a command to the card with SCardTransmit, waiting for the card to appear. It makes
        /// up to 50 attempts, each first dropping the previous card handle and its context and then
        /// reconnecting. A failed connect sleeps 100 ms, so a missing card is waited for about 5
        /// seconds. A reply starting 6F 00 is retried at once, and on the last attempt returns
        /// UnkownError. The first successful transmit with any other reply returns Success with
        /// that buffer, leaving the status word check to the caller.
        /// </summary>
        private EncodeResult ConnectAndTransmitCommandWithCardCheck(TechnologyEncodeInfo encodeInfo, byte[] apduCommand,
            out string errorMessage, out byte[] receivedBytes, out uint numReceivedBytes)
        {
            var retries = 50;
            EncodeResult result = EncodeResult.Success;
            errorMessage = string.Empty;


            IntPtr hContext = new IntPtr();
            IntPtr card = new IntPtr();
            ProtocolType protocolType = ProtocolType.PCSC_T0 | ProtocolType.PCSC_T1;
            IntPtr cardContext = IntPtr.Zero;
            var ioRequest = new IORequest(ProtocolType.PCSC_T1);
            byte[] _receivedBytes = new byte[128];  // Maximum size, related to T=1?
            uint _numReceivedBytes = (uint)(_receivedBytes.Length);
            receivedBytes = new byte[128];  // Maximum size, related to T=1?
            numReceivedBytes = (uint)(receivedBytes.Length);
            try
            {
                ErrorType hr = SCardInterop.SCardEstablishContext(SCardInterop.Scope.User, IntPtr.Zero, IntPtr.Zero, ref hContext);
                if (hr == ErrorType.None)
                {
                    for (var i = 0; i < retries; i++)
                    {
                        Logging.Instance.LogEvent(this, TraceEventType.Information, "Attempting to connect to card...");

                        // Releases the handles left by the previous attempt before reconnecting,
                        // so only one connection is open at a time; finally releases the last one.
                        if (card != IntPtr.Zero)
                        {
                            SCardInterop.SCardDisconnect(card, CardDispositionMode.LeaveCard);
                            card = IntPtr.Zero;
                        }
                        if (cardContext != IntPtr.Zero)
                        {
                            SCardInterop.SCardReleaseContext(cardContext);
                            cardContext = IntPtr.Zero;
                        }
                        // This overload creates its own context in cardContext, separate from
                        // hContext, which is why finally releases both.
                        hr = SCardInterop.SCardConnect(encodeInfo.Reader, ref protocolType, out cardContext, out card);

                        if (hr == ErrorType.None)
                        {
                              // Reset before each transmit, because SCardTransmit writes the
                              // actual reply length back through this reference.
                              _numReceivedBytes = (uint)(_receivedBytes.Length);
                              hr = SCardInterop.SCardTransmit(card, ioRequest, apduCommand, (uint)apduCommand.Length, 0, _receivedBytes, ref _numReceivedBytes);
                            //Check if the result is not equal to 0x6F 0x00 which is a Undiagnosed error.
                            //At some points even if the front end is been configured, the reader will throw this error if it is not configured within a certain time.
                            //The command needs to be send again for a successful response.
                            if (_receivedBytes[0] == 0x6F && _receivedBytes[1] == 0x00)
                            {
                                if (i == retries - 1)
                                {
                                    errorMessage = string.Format("Undiagnosticed error 0x6F 0x00, {0} ", hr);
                                    return EncodeResult.UnkownError;
                                }
                            }
                            else
                            {
                                // A transmit error records UnkownError and moves on to the next
                                // attempt. If all attempts end this way, the code after the loop
                                // reports TargetCardNotPresent instead.
                                if (hr == ErrorType.None)
                                {
                                    receivedBytes = _receivedBytes;
                                    numReceivedBytes = _numReceivedBytes;
                                    return EncodeResult.Success;
                                }
                                else
                                {
                                    result = EncodeResult.UnkownError;
                                    errorMessage = string.Format("SCard transmit error,  {0}", hr);
                                }
                            }
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                    // Reached only when no attempt returned; hr then holds the last connect or
                    // transmit code, which is shown in the message.
                    result = EncodeResult.TargetCardNotPresent;
                    errorMessage = string.Format("Unable to connect to card,  {0}", hr);


                }
                else
                {
                    result = EncodeResult.UnkownError;
                    errorMessage = "Unable to establish context ";
                }
            }
            catch (Exception ex)
            {
                result = EncodeResult.UnkownError;
                errorMessage = ex.Message;
                Logging.Instance.LogEvent(this, TraceEventType.Error, ex.StackTrace);
            }
            finally
            {
                SCardInterop.SCardDisconnect(card, CardDispositionMode.LeaveCard);       
                if (cardContext != IntPtr.Zero)
                    SCardInterop.SCardReleaseContext(cardContext);
                if (hContext != IntPtr.Zero)
                    SCardInterop.SCardReleaseContext(hContext);
            }
            return (result);
        }

        /// <summary>
        /// Reads the reader's Prox ATR mode and sends SET_PROX_ATR_MODE when the mode byte is not
        /// 0xFD; the mode byte is the one just before the 90 00 status. Results are only logged and
        /// nothing is returned, so a failed check or change still lets Encode go on to the save
        /// step. A reply shorter than two bytes or without 90 00 skips the change silently.
        /// </summary>
        private void ProxATRModCheckAndChange(TechnologyEncodeInfo encodeInfo)
        {
            Logging.Instance.LogEvent(this, TraceEventType.Information, "Checking PROX ATR mode.");
            string errorMesage = string.Empty;
            System.Threading.Thread.Sleep(2000);   //For XA mode set wait for polling UI app not receiving the data 
            byte[] receivedBytes;
            uint numReceivedBytes;
            
            ConnectAndTransmitCommand(encodeInfo, HexStringToBinary(GET_PROX_ATR_MODE), out errorMesage,
                out receivedBytes, out numReceivedBytes);
            if (numReceivedBytes >= 2)
            {
                if (receivedBytes[numReceivedBytes - 2] == 0x90 &&
                    receivedBytes[numReceivedBytes - 1] == 0x00)
                {
                    // Example: a reply ending FD 90 00 leaves the mode as it is, and any other
                    // byte in that position triggers the set command.
                    byte atrMode = receivedBytes[numReceivedBytes - 3];
                    if (atrMode != 0xFD)
                    {
                        Logging.Instance.LogEvent(this, TraceEventType.Information,
                            "Sending change PROX ATR mode command.");
                        ConnectAndTransmitCommand(encodeInfo, HexStringToBinary(SET_PROX_ATR_MODE), out errorMesage,
                            out receivedBytes, out numReceivedBytes);
                        if (numReceivedBytes >= 2 &&
                            receivedBytes[numReceivedBytes - 2] == 0x90 &&
                            receivedBytes[numReceivedBytes - 1] == 0x00)
                        {
                            Logging.Instance.LogEvent(this, TraceEventType.Information,
                                "PROX ATR mode sucessfully changed.");
                        }
                        else
                        {
                            Logging.Instance.LogEvent(this, TraceEventType.Error,
                                "Change PROX ATR mode command was not successful");
                        }
                    }
                    else
                    {
                        Logging.Instance.LogEvent(this, TraceEventType.Information,
                            "PROX ATR mode is in required mode");
                    }
                }
            }
        }

        /// <summary>
        /// Handles iClass, Mifare, Desfire and Seos. It reads the reader's current setting block
        /// with a technology-specific verify command. When CheckIfCSNBitsIsEnableOrNot returns
        /// false, it sends back the block built by ParseAPDUForDisablingCSN, which has its flag
        /// byte cleared. Other technologies, including Prox, do nothing here. Replies to the change
        /// command are not inspected, and Encode calls SaveInfomationInReader right after this
        /// method.
        /// </summary>
        private void SetCSNBitOff(TechnologyEncodeInfo encodeInfo, MiniEncodingApplication _miniEncApp)
        {
            string errorMessage = string.Empty;
            byte[] receivedBytes = new byte[128];  // Maximum size, related to T=1?
            uint numReceivedBytes = (uint)(receivedBytes.Length);
            //APDU come in this format
            // 0xFF Ins. DAC LC DAC TT [verify by reader] TT result
            string iClassVerifyAPDU = "FF6800000B0000000D0404030200050000";
            // The four verify templates are identical except for one byte, so the switch below
            // only chooses which template to send.
            string mifareVerifyAPDU = "FF6800000B0000000D0404040200050000";
            string desfireVerifyAPDU = "FF6800000B0000000D0404070200050000";
            string seosVerifyAPDU = "FF6800000B0000000D04040A0200050000";
            byte[] verifyAPDU;
            switch (_miniEncApp.SelectedTechType)
            {

                case CardTechnology.iClass:

                    verifyAPDU = HexStringToBinary(iClassVerifyAPDU);

                    ConnectAndTransmitCommand(encodeInfo, verifyAPDU, out errorMessage,
                        out receivedBytes, out numReceivedBytes);
                    // A false result, meaning the flag byte is 1 or the reply did not match the
                    // expected header, leads to building and sending the change command.
                    if(!CheckIfCSNBitsIsEnableOrNot(receivedBytes, (int)numReceivedBytes, CardTechnology.iClass))
                    {
                        var changeCSNBitStatus = ParseAPDUForDisablingCSN(receivedBytes, (int)numReceivedBytes,CardTechnology.iClass);
                        ConnectAndTransmitCommand(encodeInfo, changeCSNBitStatus, out errorMessage, out receivedBytes,
                            out numReceivedBytes);
                    }
                    break;
                case CardTechnology.Mifare:
                    verifyAPDU = HexStringToBinary(mifareVerifyAPDU);

                    ConnectAndTransmitCommand(encodeInfo, verifyAPDU, out errorMessage,
                        out receivedBytes, out numReceivedBytes);
                    if (!CheckIfCSNBitsIsEnableOrNot(receivedBytes, (int)numReceivedBytes, CardTechnology.Mifare))
                    {
                        var changeCSNBitStatus = ParseAPDUForDisablingCSN(receivedBytes, (int)numReceivedBytes, CardTechnology.Mifare);
                        ConnectAndTransmitCommand(encodeInfo, changeCSNBitStatus, out errorMessage, out receivedBytes,
                            out numReceivedBytes);
                    }
                     break;
                case CardTechnology.Desfire:
                    verifyAPDU = HexStringToBinary(desfireVerifyAPDU);

                    ConnectAndTransmitCommand(encodeInfo, verifyAPDU, out errorMessage,
                        out receivedBytes, out numReceivedBytes);
                    if (!CheckIfCSNBitsIsEnableOrNot(receivedBytes, (int)numReceivedBytes, CardTechnology.Desfire))
                    {
                        var changeCSNBitStatus = ParseAPDUForDisablingCSN(receivedBytes, (int)numReceivedBytes, CardTechnology.Desfire);
                        ConnectAndTransmitCommand(encodeInfo, changeCSNBitStatus, out errorMessage, out receivedBytes,
                            out numReceivedBytes);
                    }
                    break;
                case CardTechnology.Seos:
                    verifyAPDU = HexStringToBinary(seosVerifyAPDU);

                    ConnectAndTransmitCommand(encodeInfo, verifyAPDU, out errorMessage,
                        out receivedBytes, out numReceivedBytes);
                    if (!CheckIfCSNBitsIsEnableOrNot(receivedBytes, (int)numReceivedBytes, CardTechnology.Seos))
                    {
                        var changeCSNBitStatus = ParseAPDUForDisablingCSN(receivedBytes, (int)numReceivedBytes, CardTechnology.Seos);
                        ConnectAndTransmitCommand(encodeInfo, changeCSNBitStatus, out errorMessage, out receivedBytes,
                            out numReceivedBytes);
                    }
                    break;
            }            
        }

        /// <summary>
        /// Returns the bytes from index 11 up to, but not including, the two status bytes, in a new
        /// array of numReceivedBytes - 12 slots. Example: a 20-byte reply gives an 8-slot array
        /// filled from indices 11 to 17. A reply shorter than 12 bytes makes the array size
        /// negative, which throws.
        /// </summary>
        private byte[] GetByteWeOnlyNeedFromReceivedBytes(byte[] receivedBytes, int numReceivedBytes)
        {
            var j = 0;
            byte[] onlyWeNeed = new byte[numReceivedBytes - 10 - 2];
            for (var i = 11; i < numReceivedBytes - 2; i++)
            {
                onlyWeNeed[j] = receivedBytes[i];
                j++;
            }

            return (onlyWeNeed);
        }

        /// <summary>
        /// Returns true only when all of these hold: the reply ends 90 00, has data and starts with
        /// 0x03; byte 10 carries the value tied to the selected technology (0x1B iClass, 0x18
        /// Mifare, 0x39 Desfire, 0x03 Seos); and byte 1 of the extracted block is not 1. Any other
        /// reply, including a failed exchange, gives false. The same byte-10 values end the
        /// templates in ParseAPDUForDisablingCSN.
        /// </summary>
        private bool CheckIfCSNBitsIsEnableOrNot(byte[] receivedBytes, int numReceivedBytes, CardTechnology selectedCardTech )
        {
            bool result = false;
            // Reading the status needs numReceivedBytes of at least 2; a smaller count throws on
            // the index.
            if (receivedBytes[numReceivedBytes - 2] == 0x90 &&
                receivedBytes[numReceivedBytes - 1] == 0x00)
            {
                if (numReceivedBytes > 2)
                {
                    if (selectedCardTech == CardTechnology.iClass && receivedBytes[0] == 0x03 && receivedBytes[10] == 0x1B)
                    {
                        var onlyWeNeed = GetByteWeOnlyNeedFromReceivedBytes(receivedBytes, numReceivedBytes);
                        //If bit is one then CSN is enable  
                        if (onlyWeNeed[1] != 1)  
                        {
                            result = true;
                        }
                    }
                    else if (selectedCardTech == CardTechnology.Mifare && receivedBytes[0] == 0x03 && receivedBytes[10] == 0x18)
                    {
                        var onlyWeNeed = GetByteWeOnlyNeedFromReceivedBytes(receivedBytes, numReceivedBytes);
                        string onlyWeNeedOutput = BitConverter.ToString(onlyWeNeed).Replace("-", "");
                        string wholeOutput = BitConverter.ToString(receivedBytes, 0, numReceivedBytes).Replace("-", "");
                        //If bit is one then CSN is enable                        
                        if (onlyWeNeed[1] != 1)
                        {
                            result = true;
                        }
                    }
                    else if (selectedCardTech == CardTechnology.Desfire && receivedBytes[0] == 0x03 && receivedBytes[10] == 0x39)
                    {
                        var onlyWeNeed = GetByteWeOnlyNeedFromReceivedBytes(receivedBytes, numReceivedBytes);
                        string onlyWeNeedOutput = BitConverter.ToString(onlyWeNeed).Replace("-", "");
                        string wholeOutput = BitConverter.ToString(receivedBytes, 0, numReceivedBytes).Replace("-", "");
                        //If bit is one then CSN is enable                        
                        if (onlyWeNeed[1] != 1)
                        {
                            result = true;
                        }
                    }
                    else if (selectedCardTech == CardTechnology.Seos && receivedBytes[0] == 0x03 && receivedBytes[10] == 0x03)
                    {
                        var onlyWeNeed = GetByteWeOnlyNeedFromReceivedBytes(receivedBytes, numReceivedBytes);
                        string onlyWeNeedOutput = BitConverter.ToString(onlyWeNeed).Replace("-", "");
                        string wholeOutput = BitConverter.ToString(receivedBytes, 0, numReceivedBytes).Replace("-", "");
                        //If bit is one then CSN is enable                        
                        if (onlyWeNeed[1] != 1)
                        {
                            result = true;
                        }
                    }
                }
            }
            return (result);
        }

        /// <summary>
        /// Builds the change command by copying the 16-byte technology template, then filling the
        /// remaining slots from the extracted block with its byte 1 set to 0. Total lengths are
        /// fixed per technology: 44 for iClass (16 + 28 block bytes), 41 for Mifare (16 + 25), 74
        /// for Desfire (16 + 58) and 20 for Seos (16 + 4). Returns null when the status, header or
        /// technology does not match. When byte 1 is not 1, the allocated array is returned still
        /// all zero.
        /// </summary>
        private byte[] ParseAPDUForDisablingCSN(byte[] receivedBytes, int numReceivedBytes, CardTechnology selectedCardTech)
        {
            string iClassSetCSN = "FF680000260200000D0404030200041B";
            string mifareSetCSN = "FF680000230200000D04040402000418";
            string desfireSetCSN = "FF680000440200000D04040702000439";
            string seosSetCSN = "FF6800000E0200000D04040A02000403";
            byte[] apduSendToSetCSNBit = null;
            if (receivedBytes[numReceivedBytes - 2] == 0x90 &&
                receivedBytes[numReceivedBytes - 1] == 0x00)
            {
                if (numReceivedBytes > 2)
                {
                    if (selectedCardTech == CardTechnology.iClass && receivedBytes[0] == 0x03 && receivedBytes[10] == 0x1B)
                    {
                        try
                        {
                            // Only the iClass branch catches exceptions while filling. An
                            // exception, such as a block shorter than 28 bytes, leaves the array
                            // partly filled, and that array is still returned.
                            apduSendToSetCSNBit = new byte[44];
                            var i = 0;
                            var onlyWeNeed = GetByteWeOnlyNeedFromReceivedBytes(receivedBytes, numReceivedBytes);
                            if (onlyWeNeed[1] == 1)  //If bit is one then CSN is enable, we have to make it disable so changing it to zero
                            {
                                onlyWeNeed[1] = 0x00;
                                var k = 0;
                                var verifyAPDU = HexStringToBinary(iClassSetCSN);
                                // Example for iClass: j from 0 to 15 takes the template bytes, and
                                // j from 16 to 43 takes block bytes 0 to 27.
                                for (var j = 0; j < 44; j++)  //Need to copy only the wanted bit APDU so we are using conditional copying
                                {
                                    if (j < verifyAPDU.Length)
                                    {
                                        apduSendToSetCSNBit[j] = verifyAPDU[j];
                                    }
                                    else
                                    {
                                        apduSendToSetCSNBit[j] = onlyWeNeed[k];
                                        k++;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                           
                    }
                    else if (selectedCardTech == CardTechnology.Mifare && receivedBytes[0] == 0x03 && receivedBytes[10] == 0x18)
                    {
                        apduSendToSetCSNBit = new byte[41];
                        var i = 0;
                        var onlyWeNeed = GetByteWeOnlyNeedFromReceivedBytes(receivedBytes, numReceivedBytes);
                        if (onlyWeNeed[1] == 1)  //If bit is one then CSN is enable, we have to make it disable so changing it to zero
                        {
                            onlyWeNeed[1] = 0x00;

                            var k = 0;
                            var verifyAPDU = HexStringToBinary(mifareSetCSN);
                            for (var j = 0; j < 41; j++)  //Need to copy only the wanted bit APDU so we are using conditional copying
                            {
                                if (j < verifyAPDU.Length)
                                {
                                    apduSendToSetCSNBit[j] = verifyAPDU[j];
                                }
                                else
                                {
                                    apduSendToSetCSNBit[j] = onlyWeNeed[k];
                                    k++;
                                }
                            }
                        }

                    }
                    else if (selectedCardTech == CardTechnology.Desfire && receivedBytes[0] == 0x03 && receivedBytes[10] == 0x39)
                    {
                        apduSendToSetCSNBit = new byte[74];
                        var i = 0;
                        var onlyWeNeed = GetByteWeOnlyNeedFromReceivedBytes(receivedBytes, numReceivedBytes);
                        if (onlyWeNeed[1] == 1)  //If bit is one then CSN is enable, we have to make it disable so changing it to zero
                        {
                            onlyWeNeed[1] = 0x00;

                            var k = 0;
                            var verifyAPDU = HexStringToBinary(desfireSetCSN);
                            for (var j = 0; j < 74; j++)  //Need to copy only the wanted bit APDU so we are using conditional copying
                            {
                                if (j < verifyAPDU.Length)
                                {
                                    apduSendToSetCSNBit[j] = verifyAPDU[j];
                                }
                                else
                                {
                                    apduSendToSetCSNBit[j] = onlyWeNeed[k];
                                    k++;
                                }
                            }
                        }

                    }
                    else if (selectedCardTech == CardTechnology.Seos && receivedBytes[0] == 0x03 && receivedBytes[10] == 0x03)
                    {
                        apduSendToSetCSNBit = new byte[20];
                        var i = 0;
                        var onlyWeNeed = GetByteWeOnlyNeedFromReceivedBytes(receivedBytes, numReceivedBytes);
                        if (onlyWeNeed[1] == 1)  //If bit is one then CSN is enable, we have to make it disable so changing it to zero
                        {
                            onlyWeNeed[1] = 0x00;
                            var k = 0;
                            var verifyAPDU = HexStringToBinary(seosSetCSN);
                            
                            for (var j = 0; j < 20; j++)  //Need to copy only the wanted bit APDU so we are using conditional copying
                            {
                                if (j < verifyAPDU.Length)
                                {
                                    apduSendToSetCSNBit[j] = verifyAPDU[j];
                                }
                                else
                                {
                                    apduSendToSetCSNBit[j] = onlyWeNeed[k];
                                    k++;
                                }
                            }
                        }

                    }
                }

            }
            return (apduSendToSetCSNBit);
        }

        /// <summary>
        /// Checks the encoder firmware, then sends APPLYCHANGES and REBOOT in that order, stopping
        /// at the first failure. It then waits 7 seconds for the reader to come back. When the
        /// firmware is too old, no command is sent, UnkownError is returned and errorMessage
        /// carries the firmware text. The wait and the final 'successful' log line run on every
        /// path, so that log entry alone does not show success.
        /// </summary>
        private EncodeResult SaveInfomationInReader(TechnologyEncodeInfo encodeInfo, out string errorMessage)
        {
            Debug.WriteLine("SaveInformationInReader Entered.");
            Logging.Instance.LogEvent(this, TraceEventType.Information,"Saving the change to reader.");
            byte[] receivedBytes = new byte[128];  // Maximum size, related to T=1?
            uint numReceivedBytes = (uint)(receivedBytes.Length);
            EncodeResult result = EncodeResult.Success;
            List<byte[]> apduList = new List<byte[]>();
            // The apply command is queued first but is sent only if the firmware check passes.
            apduList.Add(HexStringToBinary(APDU_APPLYCHANGES));

            if (!CheckFirmwareVersion(encodeInfo, out errorMessage))
            {
                Logging.Instance.LogEvent(this, TraceEventType.Error, "Encoder firmware upgrade required.");
                result = EncodeResult.UnkownError;
            }
            else
            {
                // REBOOT is added only after the firmware check passes, so the reboot always
                // follows the apply command.
                apduList.Add(HexStringToBinary(APDU_REBOOT));

                for (int i = 0; i < apduList.Count; i++)
                {
                    // Each command opens its own connection through ConnectAndTransmitCommand.
                    // Because the loop breaks there, result keeps the first failure.
                    result = ConnectAndTransmitCommand(encodeInfo, apduList[i], out errorMessage, out receivedBytes,
                        out numReceivedBytes);
                    if (result != EncodeResult.Success)
                    {
                        Debug.WriteLine("SaveInformationInReader apdu {0} unsucessful",apduList[i]);
                        Logging.Instance.LogEvent(this, TraceEventType.Error, errorMessage);
                        break;
                    }
                    else
                    {
                        Debug.WriteLine("SaveInformationInReader apdu {0} successful",apduList[i]);
                    }
                }
            }
            Debug.WriteLine("SaveInformationInReader finished.");
            //Wait till reader reboot and write the data
            System.Threading.Thread.Sleep(7000);
                Logging.Instance.LogEvent(this, TraceEventType.Information, "Saving the change to reader successful.");
            return (result);
        }

        /// <summary>
        /// Reads four version bytes starting at reply index 10. Returns false only when the command
        /// succeeds with 90 00, the first two bytes are 01 00 and the last two, read big-endian,
        /// are below 105. Every other outcome, including a failed command, returns true. Example:
        /// 01 00 00 68 gives version 104 and returns false, while 01 00 00 69 gives 105 and returns
        /// true.
        /// </summary>
        private bool CheckFirmwareVersion(TechnologyEncodeInfo encodeInfo, out string errorMessage)
        {
            byte[] receivedBytes = new byte[128];  // Maximum size, related to T=1?
            uint numReceivedBytes = (uint)(receivedBytes.Length);
            EncodeResult result = EncodeResult.Success;
            byte[] apduCommand = HexStringToBinary(APDU_GETFIRMWAREVERSION);
            byte[] verArray = new byte[4];
            result = ConnectAndTransmitCommand(encodeInfo, apduCommand, out errorMessage, out receivedBytes,
                        out numReceivedBytes);
            if(result == EncodeResult.Success && receivedBytes != null && receivedBytes[numReceivedBytes - 2] == 0x90 &&
                                receivedBytes[numReceivedBytes - 1] == 0x00)
            {
                const int versionStart = 10;
                for (var i = 0; i < 4; i++)
                {
                    verArray[i] = receivedBytes[versionStart + i];
                }

                ushort version = (ushort)((verArray[2] << 8) | verArray[3]);
                if (verArray != null && verArray[0] == 0x01 && verArray[1] == 0x00 && version < 105)
                {
                    errorMessage = Resources.MiniEncoderFirmwareUpdateRequired;
                    return false;
                }                
            }
            return true;
        }

        /// <summary>
        /// Lists PC/SC readers and keeps the names containing "5127 CK CL". It then asks each
        /// remaining reader for its board type and keeps only those reporting
        /// CKMiniBoardTypeNumber. The cheap name filter runs first, so only readers with matching
        /// names are probed over the hardware.
        /// </summary>
        private static List<string> GetAvailableReaders()
        {
            // The reader list is copied into a new List so that RemoveAll and the filter can
            // change it.
            var miniReaders = new List<string>(SCardInterop.ListAvailableReaders());
            miniReaders.RemoveAll(readername => !readername.Contains("5127 CK CL"));
            FilterCKCLReaders(miniReaders);
            return miniReaders;
        }

        /// <summary>
        /// Removes entries in place using a manual index. The index advances only when an entry is
        /// kept, because RemoveAt shifts the next entry into the current slot. Example: for [A, B,
        /// C] with B rejected, it checks A, removes B, then checks C at index 1.
        /// </summary>
        private static void FilterCKCLReaders(IList<string> readers)
        {
            var index = 0;
            while (index < readers.Count)
            {
                if (IsCKMini(readers[index]))
                    ++index;
                else
                    readers.RemoveAt(index);
            }
        }

        /// <summary>
        /// Matched with Contains on the board type text, so any reply containing "0x09" is
        /// accepted.
        /// </summary>
        private static readonly string CKMiniBoardTypeNumber = "0x09";

        /// <summary>
        /// Opens a detection reader on the named PC/SC reader and reports whether its board type
        /// text contains CKMiniBoardTypeNumber; the error message from the query is discarded.
        /// </summary>
        private static bool IsCKMini(string pcsc)
        {
            string errorMessage;
            var readerDetection = new Ok5x27CkMiniBaseReader(pcsc);
            var readerType = readerDetection.GetReaderBoardType(out errorMessage);
            return readerType.Contains(CKMiniBoardTypeNumber) ? true : false;
        }

        /// <summary>
        /// Resolves a parameter's linked field name, set through SetDataFieldName, in the supplied
        /// list. A missing name is logged as an error and returns null. Otherwise the FindByName
        /// result is returned as it is, and callers null-check it as well.
        /// </summary>
        private ITemplateDataContainer GetLinkedDataField(MiniEncodingParameter param, DataFieldList dataFields)
        {
            if (string.IsNullOrEmpty(param.LinkedDataFieldName))
            {
                Logging.Instance.LogEvent(this, TraceEventType.Error, "No data field linked to {0}.", param.Name);
                return null;
            }
            return dataFields.FindByName(param.LinkedDataFieldName);
        }

        /// <summary>
        /// Only sets the flag. Encode sees it at its next check, so a card wait, reboot wait or
        /// retry loop already running completes first.
        /// </summary>
        public void CancelEncoding()
        {
            _cancelEncoding = true;
        }

        public string GetEngineID(string encoderName)
        {
            return string.Empty;
        }

        public void Dispose(ICard card, bool disposeDataField)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reports a single application; AddActiveApplication does not consult this value.
        /// </summary>
        public uint MaxApplications {
            get { return 1; }
        }

        [XmlIgnore]
        public LowCreditWarningDelegate LowCreditWarningHandler { get; set; }

        /// <summary>
        /// Serializes this whole object, including ActiveApplications, with an XmlSerializer built
        /// for this type; the XmlIgnore delegates are left out. An XmlException is replaced by its
        /// inner exception, and any other exception propagates unchanged. Returns true whenever no
        /// exception is thrown.
        /// </summary>
        public bool Save(XmlWriter xmlWriter)
        {
            try
            {
                var miniAppSerializer = new XmlSerializer(typeof(TemplateMiniTechnology));
                miniAppSerializer.Serialize(xmlWriter, this);
            }
            catch (XmlException ex)
            {
                throw ex.InnerException;
            }
            return true;
        }

        public object Clone() {
            throw new NotSupportedException();
        }

        [XmlIgnore]
        public EventHandler<UserPromptBeforeContinueEventArgs> UserPromptBeforeContinueHandler { get; set; }
        #endregion

	    #region Constants

        /// <summary>
        /// Instance byte arrays that GetPacsData and GetCSNData send as they are; unlike the string
        /// constants below, they need no hex conversion.
        /// </summary>
        private byte[] GETPACS = new byte[] { 0xFF, 0x68, 0x0D, 0x00, 0x00 };
        private byte[] GETCSN = new byte[] { 0xFF, 0xCA, 0x00, 0x00, 0x00 };
        private const string GET_PROX_ATR_MODE = "FF6800000E0000000D07020203010A0200050000";  //Only gets the ATR not the ATS message
        private const string SET_PROX_ATR_MODE = "FF6800000F0200000D07020203010A02000201FD00"; //Set to G4 which kill both ATR and ATS

        /// <summary>
        /// Polling templates. The XX placeholder must be replaced with two hex digits before
        /// HexStringToBinary, since X is not a hex digit and Convert.ToByte would throw
        /// FormatException. DisablePollingForAllTechType uses FF for the selected technology and 00
        /// for the others.
        /// </summary>
        private const string TECHTYPE_PROXPOLLING = "FF6800000F0200000D07020203010A01000101XX00";
        private const string TECHTYPE_ICLASSPOLLING = "FF6800000F0200000D07020203010704000101XX00";
        private const string TECHTYPE_14443APOLLING = "FF6800000F0200000D07020203010301000101XX00";
        private const string TECHTYPE_ICLASS14443B_POLLING = "FF6800000F0200000D07020203010701000101XX00";

        /// <summary>
        /// The technology-order commands are identical except for the second-to-last byte.
        /// DisablePollingForAllTechType sends the one matching the selected technology after the
        /// polling commands.
        /// </summary>
        private const string TECHORDER_SEOS_FIRST = "FF6800001D0200000D0404010B00041200000000000000000000000000000000000900";
        private const string TECHORDER_MIFARE_FIRST = "FF6800001D0200000D0404010B00041200000000000000000000000000000000000300";
        private const string TECHORDER_DESFIRE_FIRST = "FF6800001D0200000D0404010B00041200000000000000000000000000000000000500";
        private const string TECHORDER_DESFIRE_EV1_FIRST = "FF6800001D0200000D0404010B00041200000000000000000000000000000000000600";
        private const string TECHORDER_DESFIRE_EV2_FIRST = "FF6800001D0200000D0404010B00041200000000000000000000000000000000001200";
        private const string TECHORDER_PROX_FIRST = "FF6800001D0200000D0404010B00041200000000000000000000000000000000000100";
        private const string TECHORDER_ICLASS_FIRST = "FF6800001D0200000D0404010B00041200000000000000000000000000000000000200";
        
        /// <summary>
        /// Reader management commands sent through ConnectAndTransmitCommand.
        /// SaveInfomationInReader sends APPLYCHANGES before REBOOT, and CheckFirmwareVersion sends
        /// GETFIRMWAREVERSION.
        /// </summary>
        private const string APDU_APPLYCHANGES = "FF6800010101";
        private const string APDU_STORECHANGES = "FF6800010103";
        private const string APDU_REBOOT = "FF6800010108";
        private const string APDU_GETFIRMWAREVERSION = "FF6800000A0000000D03010100050000";

        /// <summary>
        /// Passed through SCardCtlCode, which turns 3500 into the control code 0x003136B0.
        /// </summary>
        private const uint SCARD_CTCODE_SEND_COMMAND = 3500;

        #endregion

        #region Private Members

        /// <summary>
        /// Written by CancelEncoding and cleared at the start of Encode. Encode checks it between
        /// application steps and returns UserCancel when it is set.
        /// </summary>
        private bool _cancelEncoding = false;

        #endregion
        
        #region Helper methods

        /// <summary>
        /// Converts each pair of hex digits into a byte, padding an odd-length string with a
        /// leading zero: "ABC" becomes "0ABC" and then {0x0A, 0xBC}. Upper and lower case digits
        /// are both accepted. A non-hex character, such as an unreplaced XX, throws
        /// FormatException, and a null string throws NullReferenceException.
        /// </summary>
        private byte[] HexStringToBinary(string hexstr)
        {
            if (hexstr.Length % 2 == 1)
            {
                //Hexstring must be even digits (pad with leading zero);
                hexstr = hexstr.Insert(0, "0");
            }
            byte[] binarray = new byte[hexstr.Length / 2];
            for (int i = 0; i < hexstr.Length; i += 2)
            {
                binarray[i / 2] = Convert.ToByte(new string(new char[2] { hexstr[i], hexstr[i + 1] }), 16);
            }
            return (binarray);
        }

        #endregion
	}
}
