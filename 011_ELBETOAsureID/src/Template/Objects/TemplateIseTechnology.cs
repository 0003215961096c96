/*
 * Encodes and reads back contactless cards by running the work instructions of a stored work order
 * through reader plugins and the reader's SAM. Active encoding applications live in one array, and
 * each is bound to a work instruction of the work order named by WorkOrderId; GetCardInfo and
 * Encode make that binding by position. Encode loads keys and credits into the encoder, signs the
 * logged-in user in to the SAM, copies linked data field values into each instruction, then hands
 * it to ExecuteWorkOrderEncoding, which waits for a card and runs it. Values read from the card go
 * back into the linked fields, or into the message text on read-back. A shared cancel flag and the
 * last card serial tie Encode, CancelEncoding and the card polling loops together across the items
 * of a batch.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using ELBETO.AsureID.Core.Properties;
using ELBETO.AsureID.Template.DataField;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.PACSFormat;
using System.Reflection;
using System.Globalization;
using System.Security.Principal;
using ELBETO.UniversalProgrammer.Core;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;

namespace ELBETO.AsureID.Template.Objects
{
    public partial class TemplateIseTechnology : SerializableObject, ICloneable, ITemplateTechnology
    {
        /// <summary>
        /// The work order most recently opened or assigned. GetCardInfo and Encode overwrite it
        /// with a freshly opened copy on every call, bypassing the WorkOrder setter.
        /// </summary>
        private WorkOrder _workOrder = null;
        /// <summary>
        /// Starts as an empty array so the loops over ActiveApplications run before any application
        /// exists. AddActiveApplication and RemoveActiveApplication replace the whole array rather
        /// than changing it in place.
        /// </summary>
        private iClassSeEncodingApplication[] _activeApplications = new iClassSeEncodingApplication[0];
        /// <summary>
        /// Empty serial that stands for "no card recorded yet" and is the reset value of
        /// _lastEncodedUniqueCardId.
        /// </summary>
        private static Byte[] NO_CARD_ON_READER = new Byte[0];
        /// <summary>
        /// Serial of the card the current batch last encoded. It is cleared when BatchIndex is 0
        /// and compared in ExecuteWorkOrderEncoding so that later batch items wait for a card with
        /// a different serial.
        /// </summary>
        private volatile Byte[] _lastEncodedUniqueCardId = NO_CARD_ON_READER;
        /// <summary>
        /// Set by CancelEncoding and cleared at the start of Encode. It is polled before card
        /// detection and inside both polling loops in ExecuteWorkOrderEncoding.
        /// </summary>
        private bool _cancelEncoding = false;
        /// <summary>
        /// Status callback taken from the encode info at the start of Encode. UpdateEncodingStatus
        /// drops messages while this is null.
        /// </summary>
        private TechnologyStatusUpdate _statusUpdateCallback = null;

        #region ITemplateTechnology Members

        /// <summary>
        /// Builds the device description from resource strings and logos. The flag only switches
        /// between the short and the long description text; GetDeviceInfo uses the long form and
        /// adds the selected reader.
        /// </summary>
        public static TechnologyDeviceInfo GetTemplateIseDeviceInfo(bool useShortDescription)
        {

            return new TechnologyDeviceInfo(false, false, false, Resources.iClassSeEncoding, (useShortDescription ? Resources.iClassSeEncodingShortDescription : Resources.iClassSeEncodingDescription),
                Resources.GenuineElbetoLogo48x48, Resources.GenuineELBETO16x16);
        }

        /// <summary>
        /// Identifier handed to OpenWorkOrder by GetCardInfo and Encode, so it must name a stored
        /// work order before either is called.
        /// </summary>
        public int WorkOrderId { get; set; }

        #region Event Handlers

        /// <summary>
        /// Delegates cannot be written by XmlSerializer, so both handlers are left out of the saved
        /// template. This one is raised during batch card tracking when a new card is found or the
        /// same card is still on the reader.
        /// </summary>
        [XmlIgnore]
        public EventHandler<UserPromptBeforeContinueEventArgs> UserPromptBeforeContinueHandler { get; set; }
        /// <summary>
        /// Attached to the CreditManager in Encode. The post-encoding low-credit check only runs
        /// when this is set.
        /// </summary>
        [XmlIgnore]
        public LowCreditWarningDelegate LowCreditWarningHandler { get; set; }

        #endregion

        /// <summary>
        /// Left out of XML. Assigning a work order binds each active application to the instruction
        /// whose InstructionID equals its WorkInstructionID. An application with no match keeps its
        /// earlier instruction. A null value throws as soon as there is at least one active
        /// application.
        /// </summary>
        [XmlIgnore()]
        public WorkOrder WorkOrder
        {
            get { return _workOrder; }
            set
            {
                _workOrder = value;

                // Nested scan: every application is checked against every instruction. If two
                // instructions share an ID, the later one wins.
                foreach (iClassSeEncodingApplication app in ActiveApplications)
                {
                    foreach (IWorkOrderInstruction instruction in _workOrder.WorkInstructions)
                    {
                        if (app.WorkInstructionID == instruction.InstructionID)
                            app.ApplicationWorkInstruction = instruction;
                    }
                }
            }
        }

        /// <summary>
        /// Public read/write property, so the applications are written by Save. Callers may replace
        /// the whole array; the instance methods then read the new array.
        /// </summary>
        public iClassSeEncodingApplication[] ActiveApplications
        {
            get { return _activeApplications; }
            set { _activeApplications = value; }
        }

        /// <summary>
        /// The name of this technology
        /// </summary>
        public string Name
        {
            get
            {
                return Resources.iClassSeEncoding;
            }
        }

        /// <summary>
        /// The name of the Plugin DLL
        /// </summary>
        public string DriverName
        {
            get
            {
                return Resources.iClassSeEncoding;
            }
        }
        
        /// <summary>
        /// The type of technology
        /// </summary>
        public TechnologyType TechType
        {
            get
            {
                return TechnologyType.iClassSeEncoding;
            }
        }

        /// <summary>
        /// A boolean value indicating whether read back operations are supported for this technology
        /// </summary>
        public bool SupportsReadBack
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A boolean value indicating whether card info is supported for this technology
        /// </summary>
        public bool SupportsCardInfo
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A boolean value indicating whether card tracking is supported for this technology
        /// </summary>
        public bool SupportsCardTracking
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reports one application as the limit for this technology to callers of the interface.
        /// </summary>
        public uint MaxApplications
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The printer dock command to use for a given encodable application else Contactless command if not specified.
        /// </summary>
        /// <param name="appID"></param>
        /// <returns></returns>
        public PrinterDockCommandType GetApplicationPrinterDockCommand(UInt32 appID)
        {
            
            // Chooses the printer dock command from the plugin ID of the application's bound
            // plugin. PluginID 4 gives Prox and 2 gives MiFare. Any other ID, or an appID with no
            // active application, gives Contactless.
            iClassSeEncodingApplication application = GetApplication(appID);
            if (application != null)
            {
                if (application.PluginID == 4)
                    return PrinterDockCommandType.Prox;
                if (application.PluginID == 2)
                    return PrinterDockCommandType.MiFare;
            }

            return PrinterDockCommandType.Contactless;
        }


        /// <summary>
        /// Asks the reader manager on each read, so the list reflects the readers present at that
        /// moment.
        /// </summary>
        public static List<string> AvailableReaders
        {
            get
            {
                return UEReaderManager.GetAvailableReaders();
            }
        }


        /// <summary>
        /// Reader name used by GetCardInfo and GetDeviceInfo. Encode uses the reader carried in the
        /// encode info instead.
        /// </summary>
        public string SelectedEncoderName { get; set; }

        /// <summary>
        /// Gets the Device information for this Technology.
        /// </summary>
        /// <returns></returns>
        public TechnologyDeviceInfo GetDeviceInfo()
        {
            TechnologyDeviceInfo tdi = GetTemplateIseDeviceInfo(false);
            tdi.ActiveReader = SelectedEncoderName;
            return tdi;
        }

        /// <summary>
        /// Gets the available applications for this Technology.
        /// </summary>
        /// <returns></returns>
        public List<TechnologyApplicationInfo> GetAvailableApplications()
        {
            // Offers a single new application whose ID is one past the largest active ID. For
            // example, active IDs 1 and 3 give 4. Nothing is added to ActiveApplications here.
            return new List<TechnologyApplicationInfo>(new TechnologyApplicationInfo[] { new TechnologyApplicationInfo(GetNextAvailableAppID(), Resources.iClassSeApplicationName, string.Empty, false, true) });
        }

        /// <summary>
        /// Retrieves the ids of the active applications.
        /// </summary>
        public IList<uint> ActiveApplicationIDs
        {
            get
            {
                // Capacity matches the array, and the IDs come out in array order.
                List<uint> ids = new List<uint>(ActiveApplications.Length);
                foreach (iClassSeEncodingApplication application in ActiveApplications)
                {
                    ids.Add(application.AppID);
                }

                return ids;
            }
        }

        /// <summary>
        /// Gets the Technology application object for a given application ID.
        /// </summary>
        /// <param name="appID"></param>
        /// <returns></returns>
        public TechnologyApplicationInfo GetActiveApplicationInfo(uint appID)
        {
            iClassSeEncodingApplication application = GetApplication(appID);
            // Returns null rather than throwing when no active application has that ID.
            return (null != application ? new TechnologyApplicationInfo(application) : null);
        }

        /// <summary>
        /// Retrieves a list of active application info objects.
        /// </summary>
        /// <returns></returns>
        public List<TechnologyApplicationInfo> GetActiveApplicationInfoObjects()
        {
            List<TechnologyApplicationInfo> appInfoList = new List<TechnologyApplicationInfo>(ActiveApplications.Length);
            foreach (iClassSeEncodingApplication application in ActiveApplications)
            {
                appInfoList.Add(new TechnologyApplicationInfo(application));
            }

            return appInfoList;
        }

        public iClassSeEncodingParameter GetApplicationParameter(uint appID, uint paramID)
        {
            // Null for an unknown application; otherwise the result of the application's own
            // parameter lookup, including a null from it.
            iClassSeEncodingApplication application = GetApplication(appID);
            if (application != null)
                return application.GetParameter(paramID);

            return null;
        }

        public TechnologyFieldInfo GetApplicationFieldInfo(uint appID, uint paramID)
        {
            // The field info takes the paramID as passed, not the parameter's own ID.
            iClassSeEncodingApplication application = GetApplication(appID);
            if (application != null)
            {
                iClassSeEncodingParameter parameter = application.GetParameter(paramID);
                if (parameter != null)
                {
                    return new TechnologyFieldInfo(parameter, paramID);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a collection of parameters for a given application ID.
        /// </summary>
        /// <param name="appID"></param>
        /// <returns></returns>
        public List<TechnologyFieldInfo> GetApplicationFieldInfoObjects(uint appID)
        {
            List<TechnologyFieldInfo> infos = new List<TechnologyFieldInfo>();

            iClassSeEncodingApplication application = GetApplication(appID);
            if (null != application)
            {
                // Walks the parameters by position, but each field info is keyed by the
                // parameter's ID. An unknown application yields an empty list.
                for (uint i = 0; i < application.FormatParams.Count; ++i)
                {
                    iClassSeEncodingParameter param = application.FormatParams[(int)i];
                    infos.Add(new TechnologyFieldInfo(param, param.ID));
                }
            }

            return infos;
        }

        /// <summary>
        /// Retrieves the DataFieldTypes supported by an application field.
        /// </summary>
        /// <returns>A list of supported data field types.</returns>
        public List<DataFieldType> GetApplicationFieldSupportedDataTypes(uint appID, uint fieldID)
        {
            // The choice depends on the application's bound work instruction, so a work order must
            // be bound first; an unbound instruction makes the property access throw.
            iClassSeEncodingApplication app = GetApplication(appID);
            if (null != app)
            {
                // Only generated- or stored-data instructions accept linked fields. A Simple data
                // type allows text and 64-bit numbers; other data types add list, date and
                // biometrics. Any other instruction type, or an unknown application, gives an
                // empty list.
                if (app.ApplicationWorkInstruction.InstructionType == WorkInstructionType.GeneratedData ||
                    app.ApplicationWorkInstruction.InstructionType == WorkInstructionType.StoredData)
                {
                    if (app.ApplicationWorkInstruction.DataType == DataType.Simple)
                        return new List<DataFieldType>(new DataFieldType[] { DataFieldType.Text, DataFieldType.Number64 });
                    else
                        return new List<DataFieldType>(new DataFieldType[] { DataFieldType.Text, DataFieldType.List, DataFieldType.Number64, DataFieldType.Date, DataFieldType.Biometrics });
                }
            }

            return new List<DataFieldType>(0);
        }

        /// <summary>
        /// Updates a linked data field.
        /// </summary>
        /// <param name="appID">The app ID for which the data field is being updated.</param>
        /// <param name="paramIndex">The parameter index being updated</param>
        /// <param name="dataFieldName">Updated data field name.</param>
        /// <param name="accessType">Updated access type for the linkage.</param>
        public bool UpdateLinkedDataField(uint appID, uint paramIndex, string dataFieldName, FieldAccess accessType)
        {
            // Returns true only when both the application and the parameter are found. paramIndex
            // goes to the same lookup that other methods feed with a parameter ID.
            iClassSeEncodingApplication app = GetApplication(appID);
            if (null != app)
            {
                iClassSeEncodingParameter param = app.GetParameter(paramIndex);
                if (null != param)
                {
                    param.LinkedDataFieldName = dataFieldName;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds an iCLASSSE encoding application as a template technology active application.
        /// </summary>
        /// <param name="iseApp"></param>
        /// <returns></returns>
        public uint AddActiveApplication(iClassSeEncodingApplication iseApp)
        {
            // Overwrites any ID the caller set with one past the current maximum. For example,
            // active IDs 1 and 2 make the new application 3. The array is copied, extended and
            // replaced, and the new ID is returned.
            iseApp.AppID = GetNextAvailableAppID();
            List<iClassSeEncodingApplication> activeAppList = new List<iClassSeEncodingApplication>(ActiveApplications);
            activeAppList.Add(iseApp);
            ActiveApplications = activeAppList.ToArray();
            return iseApp.AppID;
        }

        /// <summary>
        /// Removes an iCLASSSE active application.
        /// </summary>
        /// <param name="appID">The ID of the active application to remove.</param>
        public void RemoveActiveApplication(uint appID)
        {
            // Removes only the first application with the ID. An unknown ID leaves the contents
            // unchanged, though the array is still replaced by a copy.
            List<iClassSeEncodingApplication> activeAppList = new List<iClassSeEncodingApplication>(ActiveApplications);
            for (int i = 0; i < activeAppList.Count; ++i)
            {
                if (activeAppList[i].AppID == appID)
                {
                    activeAppList.RemoveAt(i);
                    break;
                }
            }

            ActiveApplications = activeAppList.ToArray();
        }

        /// <summary>
        /// Returns an empty string when the application or parameter is missing. A found parameter
        /// may still hand back a null or empty linked name.
        /// </summary>
        public string GetDataFieldName(uint appID, uint paramID)
        {
            iClassSeEncodingApplication application = GetApplication(appID);
            if (null != application)
            {
                iClassSeEncodingParameter parameter = application.GetParameter(paramID);
                if (parameter != null)
                    return parameter.LinkedDataFieldName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same lookup as UpdateLinkedDataField but silent: a missing application or parameter
        /// leaves nothing changed and reports nothing.
        /// </summary>
        public void SetDataFieldName(uint appID, uint fieldID, string dataFieldName)
        {

            iClassSeEncodingApplication application = GetApplication(appID);
            if (null != application)
            {
                iClassSeEncodingParameter parameter = application.GetParameter(fieldID);
                if (parameter != null)
                    parameter.LinkedDataFieldName = dataFieldName;
            }
        }

        /// <summary>
        /// Returns true with a text of technology name, card serial and card configuration once a
        /// card answers. Every path through the loop body returns, so only the first instruction of
        /// the work order is used. An empty work order returns false with descriptiveInfo as
        /// OpenWorkOrder left it.
        /// </summary>
        public bool GetCardInfo(TechnologyEncodeInfo encodeInfo, out string descriptiveInfo)
        {
            descriptiveInfo = string.Empty;


            // Ensure work order assigned to all active apps:
            try
            {
                // A failure opening the work order is logged and ends the call.
                _workOrder = OpenWorkOrder(encodeInfo.DataManager.WorkOrderManager, WorkOrderId, out descriptiveInfo);
                // Binds instruction i to active application i by position. A null work order, or
                // more instructions than applications, throws here and the catch below returns
                // false.
                for (int i = 0; i < WorkOrder.WorkInstructions.Count; ++i)
                {
                    ActiveApplications[i].ApplicationWorkInstruction = WorkOrder.WorkInstructions[i];
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogEvent(this, TraceEventType.Error, "Error: unable to opn Work Order \"{0}\".", WorkOrderId);
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }

            foreach (IWorkOrderInstruction instruction in _workOrder.WorkInstructions)
            {
                ITechnologyPlugin plugin = PluginManager.Instance.PluginList[instruction.PluginID];

                // Loads the plugin's applets onto the SAM when they are missing. Any upload error
                // text lands in descriptiveInfo and is what the caller sees if no later step
                // replaces it.
                if (!PluginManager.Instance.AppletDllsExistOnSam(SelectedEncoderName, plugin.PluginName))
                    UploadPluginAppletDllsToSam(SelectedEncoderName, new List<string>(new string[] { plugin.PluginName }), out descriptiveInfo);

                try
                {
                    // An empty secure channel key skips the card read, and the call returns false.
                    string authKey = SamAuthentication.CurrentSam.GetSecureChannelKey();

                    if (!String.IsNullOrEmpty(authKey))
                    {
                        // The serial comes back as bytes and is shown as hex. Only when both the
                        // serial and the configuration description are empty is the card reported
                        // as unreachable.
                        String csn = Helper.ByteArrayToHexString(plugin.ReadCSN(SelectedEncoderName, authKey));
                        String desc = plugin.GetCardConfigurationDescription(SelectedEncoderName, authKey);

                        if (String.IsNullOrEmpty(csn) && String.IsNullOrEmpty(desc))
                            descriptiveInfo = string.Format("Unable to connect to \"{0}\" card.", plugin.PluginName);
                        else
                        {
                            descriptiveInfo = String.Format("{0}: {1}{2}", Resources.Technology, plugin.PluginName, Environment.NewLine);
                            // The resource format takes the serial, a line break and the
                            // description as arguments 0, 1 and 2.
                            descriptiveInfo += String.Format(Resources.CardInfoMessage, csn, Environment.NewLine, desc);
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Plugin or SAM failures are only logged; the call then falls through to
                    // return false.
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Outcome of one instruction run. Encode maps Success to Success, UserCancelled to
        /// UserCancel and CardDetectionTimeout to TargetCardNotPresent; any other value ends Encode
        /// with UnkownError.
        /// </summary>
        private enum ExecuteEncodingResult { Success, Failure, UserCancelled, CardDetectionTimeout };

        /// <summary>
        /// Runs in phases: load the key lists and open the work order, push missing keys and
        /// credits to the encoder, bind instructions to applications, authenticate the user and
        /// SAM, then encode or read back each selected application in turn. The first hard error
        /// returns at once. A card timeout is recorded and the loop goes on. The result is the
        /// outcome of the last application that ran.
        /// </summary>
        public EncodeResult Encode(TechnologyEncodeInfo encodeInfo, out string errorMessage)
        {
            // Clears any earlier cancel so a cancel from a previous call does not stop this one.
            // The callback is stored for the helper methods used during this call.
            _cancelEncoding = false;
            _statusUpdateCallback = encodeInfo.StatusUpdateCallback;
            // Batch index 0 starts a new batch. Forgetting the last serial lets the first card be
            // accepted whatever its serial.
            if (encodeInfo.BatchIndex == 0)
            {
                _lastEncodedUniqueCardId = NO_CARD_ON_READER;
            }
            IList<Key> dbKeys = null;
            IList<KeySetItem> keySetItems = null;
            IList<Key> dbCustomServicesKeys = null;
            // The three key lists are fetched fresh on each call. Keys uploaded below are appended
            // to these same lists, which then go into every WorkOrderExecuteInfo built later.
            try
            {
                if (dbKeys == null)
                    dbKeys = encodeInfo.DataManager.KeyManager.RetrieveAllKnownKeys(encodeInfo.EngineID, true);
                if (keySetItems == null)
                    keySetItems = encodeInfo.DataManager.KeyManager.RetrieveAllKeySetItems(encodeInfo.EngineID, true);
                if (dbCustomServicesKeys == null)
                    dbCustomServicesKeys = encodeInfo.DataManager.KeyManager.RetrieveAllCustomerKeys(encodeInfo.EngineID, true);

                EncoderKeyManager encoderKeyMan = new EncoderKeyManager(encodeInfo.DataManager, encodeInfo.EngineID, encodeInfo.Reader);
                // Forwards key-loading progress text to the status callback; the key counts are
                // not passed on.
                encoderKeyMan.StatusUpdate += delegate(string statusMessage, int keysComplete, int totalKeys)
                {
                    UpdateEncodingStatus(statusMessage);
                };

                // A work order that fails to deserialize stops encoding here. An exception
                // anywhere in this block also stops encoding.
                _workOrder = OpenWorkOrder(encodeInfo.DataManager.WorkOrderManager, WorkOrderId, out errorMessage);
                // A null work order ends the call with the deserialization error already in
                // errorMessage.
                if (_workOrder == null)
                    return EncodeResult.UnkownError;

                // ensure db keys loaded to encoder
                IList<String> encodingApps = new List<string>(0);
                IList<String> referencedKeys = new List<string>();
                // Built without previous instructions; it only serves to ask each instruction
                // which keys and applications it references.
                WorkOrderExecuteInfo workOrderExecuteInfo = new WorkOrderExecuteInfo(encodeInfo.Reader, dbKeys, keySetItems, dbCustomServicesKeys, encodeInfo.BatchIndex, null, encodeInfo.DataManager.FormatManager, new LoggingNotifier());
                foreach (IWorkOrderInstruction instruction in _workOrder.WorkInstructions)
                {
                    // encodingApps collects the apps of every instruction, as referencedKeys
                    // collects keys from all of them.
                    IList<String> instructionApps;
                    // Keys are collected from every instruction in order and may repeat, while
                    // application names are kept unique.
                    foreach (string key in instruction.GetReferencedKeyInfo(workOrderExecuteInfo, out instructionApps))
                    {
                        referencedKeys.Add(key);
                    }
                    if (instructionApps != null)
                    {
                        foreach (string app in instructionApps)
                        {
                            if (!encodingApps.Contains(app))
                                encodingApps.Add(app);
                        }
                    }
                }

                IList<IKeySetItem> retKeySetItems;
                IList<Key> retCustKeys, retKeys;
                // Keys the encoder manager reports as uploaded are appended to the local lists, so
                // the instruction runs below can find them. When the upload reports false, nothing
                // is appended and encoding still goes on.
                if (encoderKeyMan.UploadUnloadedDbKeysToEncoder(encodeInfo.InvokableControl, referencedKeys, encodingApps, out retKeySetItems, out retCustKeys, out retKeys))
                {
                    foreach (Key key in retCustKeys)
                    {
                        dbCustomServicesKeys.Add(key);
                    }

                    foreach (Key key in retKeys)
                    {
                        dbKeys.Add(key);
                    }

                    foreach (IKeySetItem keySetItem in retKeySetItems)
                    {
                        keySetItems.Add(new KeySetItem(keySetItem));
                    }
                }
                // Credential credits are pushed whether or not the key upload succeeded.
                encoderKeyMan.UploadUnloadedCredentialCreditsToEncoder();

                // Begin encoding process:
                UpdateEncodingStatus(Resources.OpeningWorkOrder);

                // Ensure work order assigned to all active apps:
                for (int i = 0; i < WorkOrder.WorkInstructions.Count; ++i)
                {
                    // Binds by position, like GetCardInfo. More instructions than active
                    // applications throws and ends Encode through the catch below. With fewer
                    // instructions, the extra applications keep whatever instruction they had
                    // before.
                    ActiveApplications[i].ApplicationWorkInstruction = WorkOrder.WorkInstructions[i];
                }
            }
            catch (Exception ex)
            {
                // Any exception during setup, such as key retrieval, upload or binding, is logged
                // and returned as UnkownError with the exception text.
                Logging.Instance.LogEvent(this, TraceEventType.Error, "Error: unable to opn Work Order \"{0}\".", WorkOrderId);
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                errorMessage = ex.Message;
                return EncodeResult.UnkownError;
            }

            // A logged-in user is required: the user is signed in (the last argument is true when
            // the user's auth level is 1), the SAM of the reader is selected and authenticated,
            // and the passive secure channel key is stored in the encode info for every
            // instruction.
            if (encodeInfo.LoggedInUser != null)
            {
                UserAuthentication.AuthenticateAsureIdUser(encodeInfo.LoggedInUser.UserID, encodeInfo.LoggedInUser.Password, encodeInfo.LoggedInUser.iClassSeAuthLevel == 1);
                SamAuthentication.SetCurrentReader(encodeInfo.DataManager.SamAuthManager, encodeInfo.Reader);
                if (!SamAuthentication.CurrentSam.Authenticate())
                {
                    errorMessage = Resources.SamAuthenticationExceptionMessage;
                    return EncodeResult.AuthError;
                }

                encodeInfo.SecureChannelKey = SamAuthentication.CurrentSam.GetSecureChannelKeyPassive();
            }
            else
            {
                errorMessage = Resources.NoUserForiClassSeSamLogin;
                Logging.Instance.LogEvent(this, TraceEventType.Error, errorMessage);
                return EncodeResult.AuthError;
            }

            // A cancel requested during setup or authentication is caught here, before any card is
            // touched.
            if (_cancelEncoding)
            {
                errorMessage = Resources.UserCancelledTheOperation;
                Logging.Instance.LogEvent(this, TraceEventType.Error, errorMessage);
                return EncodeResult.UserCancel;
            }

            errorMessage = string.Empty;
            // Starts as UnkownError, so a call where no active application is among the requested
            // AppIDs returns UnkownError with an empty message.
            EncodeResult retVal = EncodeResult.UnkownError;

            Int64 printCount = 0;
            // Reads the "Print Count" field and keeps only an Int64 value. A missing field or any
            // other error is logged and leaves 0.
            try
            {
                // get the print count of the card
                Object printCountVal = encodeInfo.DataFieldManager["Print Count"].GetDisplayValue(encodeInfo.DataFieldManager);

                if (printCountVal != null && printCountVal is Int64)
                    printCount = (Int64)printCountVal;
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }

            // Credits
            CreditManager creditManager = new CreditManager(this.WorkOrder, encodeInfo.Reader, encodeInfo.SecureChannelKey);
            creditManager.LowCreditWarningHandler += LowCreditWarningHandler;
            List<iClassSeEncodingApplication> encodeApps = new List<iClassSeEncodingApplication>();
            // Read-back runs only the single application chosen by GetBestReadBackInstruction and
            // fails if there is none. A normal encode runs every active application and first
            // reads the credit counters, logging any error and going on.
            if (encodeInfo.ReadBack)
            {
                iClassSeEncodingApplication reatBackApp = GetBestReadBackInstruction();
                if (null != reatBackApp)
                {
                    encodeApps.Add(reatBackApp);
                }
                else
                {
                    errorMessage = Resources.NoSuitableReadBackInstructionsFound;
                    return EncodeResult.UnkownError;
                }
            }
            else
            {
                encodeApps.AddRange(ActiveApplications);

                try
                {
                    creditManager.RetrieveCountersPreEncoding();
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }
            }

            // appIndex also decides which earlier instructions go into the execute info and
            // whether this run counts as the first instruction.
            for (int appIndex = 0; appIndex < encodeApps.Count; ++appIndex)
            {
                // For a read-back, encodeApps holds only the application chosen as best.
                iClassSeEncodingApplication iseApp = encodeApps[appIndex];
                IWorkOrderInstruction instruction = iseApp.ApplicationWorkInstruction;
                // The CSN and PIN fields are looked up before the AppIDs filter, so their "not
                // linked" log entries also appear for applications that are skipped.
                ITemplateDataContainer csnContainer = GetCsnDataField(iseApp, encodeInfo.DataFieldList);
                // A PIN field is only looked up when the instruction supports PIN entry and has a
                // default PIN.
                ITemplateDataContainer pinContainer = (instruction.SupportsPINEntry && !String.IsNullOrEmpty(instruction.DefaultPIN)) ? GetPinDataField(iseApp, encodeInfo.DataFieldList) : null;

                // Only applications the caller asked for in encodeInfo.AppIDs are encoded.
                if (!encodeInfo.AppIDs.Contains(iseApp.AppID))
                    continue;

                // Read-back temporarily treats the instruction as generated data. That skips the
                // stored-data copy below and routes the data read from the card into the message;
                // the finally block restores the original type.
                WorkInstructionType originalInstructionType = instruction.InstructionType;
                if (encodeInfo.ReadBack)
                    instruction.InstructionType = WorkInstructionType.GeneratedData;

                try
                {
                    instruction.SecureChannelKey = encodeInfo.SecureChannelKey;
                    // An instruction whose plugin ID is not registered ends the call with an error
                    // naming the ID.
                    if (PluginManager.Instance.PluginList.ContainsKey(instruction.PluginID))
                    {
                        ITechnologyPlugin plugin = PluginManager.Instance.PluginList[instruction.PluginID];
                        // Applet upload errors land in errorMessage, but ExecuteWorkOrderEncoding
                        // overwrites it on the next step.
                        if (!PluginManager.Instance.AppletDllsExistOnSam(encodeInfo.Reader, plugin.PluginName))
                            UploadPluginAppletDllsToSam(encodeInfo.Reader, new List<string>(new string[] { plugin.PluginName }), out errorMessage);

                        // Transfer the linked data field values to the work instruction
                        if (instruction.InstructionType == WorkInstructionType.StoredData)
                        {
                            // For Simple data or the access-format option, template parameter i
                            // feeds format parameter i, converted to an unsigned 64-bit number. A
                            // raw value of 12345 becomes 12345, while "abc", null or DBNull logs
                            // the field name and returns UnkownError. A parameter with no linked
                            // field keeps its current value.
                            if (instruction.DataType == DataType.Simple || instruction.CustomInfo.UseElbetoAccessFormat)
                            {
                                for (int i = 0; i < instruction.FormatInfo.FormatParams.Count; ++i)
                                {
                                    Format format = instruction.FormatInfo;
                                    if (i < iseApp.FormatParams.Count)
                                    {
                                        iClassSeEncodingParameter param = iseApp.FormatParams[i];
                                        ITemplateDataContainer container = GetLinkedDataField(param, encodeInfo.DataFieldList);
                                        if (container != null && container.InternalDataField != null)
                                        {
                                            object rawValue = container.InternalDataField.GetRawValue(encodeInfo.DataFieldManager);
                                            if (rawValue != null && rawValue != DBNull.Value)
                                            {
                                                try
                                                {
                                                    format.FormatParams[i].CurrentValue = Convert.ToUInt64(rawValue);
                                                }
                                                catch
                                                {
                                                    Logging.Instance.LogEvent(this, TraceEventType.Error, string.Format("Invalid data in format field: \"{0}\"", format.FormatParams[i].ParamName));
                                                    return EncodeResult.UnkownError;
                                                }
                                            }
                                            else
                                            {
                                                Logging.Instance.LogEvent(this, TraceEventType.Error, string.Format("Invalid data in format field: \"{0}\"", format.FormatParams[i].ParamName));
                                                return EncodeResult.UnkownError;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A format parameter with no template parameter at the
                                        // same position is only logged, and encoding carries on
                                        // with its existing value.
                                        Logging.Instance.LogEvent(this, TraceEventType.Error, "Missing format parameter: " + instruction.FormatInfo.FormatParams[i].ParamName);
                                    }
                                    // Writes the format back through the instruction's property
                                    // after each parameter.
                                    instruction.FormatInfo = format;
                                }
                            }
                            else
                            {
                                // For composite data, only the template parameter whose name
                                // equals the custom field name is used; the loop stops at that
                                // first match even when its field cannot be found.
                                foreach (iClassSeEncodingParameter param in iseApp.FormatParams)
                                {
                                    if (param.Name == instruction.CustomInfo.FieldName)
                                    {
                                        ITemplateDataContainer container = GetLinkedDataField(param, encodeInfo.DataFieldList);
                                        if (container != null)
                                        {
                                            try
                                            {
                                                // Compound fields give their printed text; other
                                                // fields give their raw stored value.
                                                object value = container is TemplateObjectCompoundField ? container.GetDrawString(CardMode.Print) : container.InternalDataField.GetRawValue(encodeInfo.DataFieldManager);
                                                if (value != null)
                                                {
                                                    CustomDataInfo customInfo = instruction.CustomInfo;
                                                    switch (container.FieldType)
                                                    {
                                                        case DataFieldType.Number32:
                                                        case DataFieldType.Number64:
                                                            try
                                                            {
                                                                // The value must be a boxed long, since unboxing a
                                                                // boxed int as long throws and ends in eight zero
                                                                // bytes. The bytes are reversed into big-endian
                                                                // order: on a little-endian machine, 258 becomes 00
                                                                // 00 00 00 00 00 01 02.
                                                                List<byte> bytes = new List<byte>(BitConverter.GetBytes((long)value));
                                                                bytes.Reverse();
                                                                customInfo.CurrentValue = bytes.ToArray();
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                                                                customInfo.CurrentValue = new byte[8];
                                                            }
                                                            break;

                                                        case DataFieldType.Biometrics:
                                                            customInfo.CurrentValue = (byte[])value;
                                                            break;

                                                        default:
                                                            // Hex text of odd length gets a leading zero, so
                                                            // "ABC" becomes "0ABC", giving the bytes 0A BC. If
                                                            // conversion fails, the text is encoded byte for
                                                            // byte as ASCII instead.
                                                            if (customInfo.CustomDataType == CustomDataType.Hex)
                                                            {
                                                                try
                                                                {
                                                                    string hexString = value.ToString();
                                                                    if (hexString.Length % 2 != 0)
                                                                        hexString = hexString.Insert(0, "0");
                                                                    customInfo.CurrentValue = HexConverter.GetBytes(hexString);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                                                                    customInfo.CurrentValue = UnitConverter.ConvertAsciiStringToBytes(value.ToString());
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Unicode uses UTF-16 little-endian, two bytes per
                                                                // character; every other type is converted as ASCII.
                                                                customInfo.CurrentValue = customInfo.CustomDataType == CustomDataType.Unicode ? Encoding.Unicode.GetBytes(value.ToString()) : UnitConverter.ConvertAsciiStringToBytes(value.ToString());
                                                            }
                                                            break;
                                                    }
                                                    // Writes the custom info back through the
                                                    // instruction's property so the run below sees the
                                                    // new value.
                                                    instruction.CustomInfo = customInfo;
                                                }
                                                else
                                                {
                                                    errorMessage = string.Format("Error: no data in custom field \"{0}\"", instruction.CustomInfo.FieldName);
                                                    return EncodeResult.UnkownError;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Errors reading or converting the value are logged,
                                                // and encoding goes on with the custom value left as
                                                // it was.
                                                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                                            }
                                        }
                                        break;
                                    }
                                }
                            }

                            if (pinContainer != null)
                            {
                                // Takes the PIN from the field's formatted display value. An empty
                                // PIN stops the encode before the card is touched.
                                string pin = pinContainer.InternalDataField.GetFormattedDisplayValue(encodeInfo.DataFieldManager);
                                if (String.IsNullOrEmpty(pin))
                                {
                                    Logging.Instance.LogEvent(this, TraceEventType.Error, "Invalid PIN Value");
                                    return EncodeResult.UnkownError;
                                }
                                instruction.PIN = pin;
                            }
                        }

                        try
                        {
                            Logging.Instance.LogEvent(this, TraceEventType.Information, string.Format(Resources.ExecutingWorkInstruction_0, instruction.Description));
                            // Earlier instructions are passed as the first appIndex entries of the
                            // work order. For example, appIndex 2 passes instructions 0 and 1, and
                            // appIndex 0 passes none.
                            WorkOrderExecuteInfo executeInfo = new WorkOrderExecuteInfo(encodeInfo.Reader, dbKeys, keySetItems, dbCustomServicesKeys, encodeInfo.BatchIndex, appIndex > 0 ? WorkOrder.WorkInstructions.GetRange(0, appIndex) : null, encodeInfo.DataManager.FormatManager, new LoggingNotifier());
                            switch (ExecuteWorkOrderEncoding(instruction, executeInfo, appIndex == 0, encodeInfo.ReadBack, out errorMessage))
                            {
                                case ExecuteEncodingResult.Success:
                                    retVal = EncodeResult.Success;
                                    break;

                                case ExecuteEncodingResult.UserCancelled:
                                    return EncodeResult.UserCancel;

                                case ExecuteEncodingResult.CardDetectionTimeout:
                                    // A timeout does not stop the loop. Later applications still
                                    // run, and a later success replaces this result.
                                    retVal = EncodeResult.TargetCardNotPresent;
                                    break;

                                default:
                                    return EncodeResult.UnkownError;
                            }

                            // In read-back the serial is appended to the message text, which
                            // carries the results; otherwise it is written as hex into the linked
                            // CSN field, if there is one.
                            if (encodeInfo.ReadBack)
                                errorMessage += string.Format("{0}: {1}", Resources.CSN, Helper.ByteArrayToHexString(instruction.CardSerialNumber));
                            else if (csnContainer != null)
                                csnContainer.InternalDataField.SetRawValue(encodeInfo.DataFieldManager, Helper.ByteArrayToHexString(instruction.CardSerialNumber));

                            // Transfer the data read from the card to the linked data fields
                            if (instruction.InstructionType == WorkInstructionType.GeneratedData)
                            {
                                // Composite data without the access format is copied into the one
                                // field whose parameter name matches the custom field name.
                                if (instruction.DataType == DataType.Composite && !instruction.CustomInfo.UseElbetoAccessFormat)
                                {
                                    if (instruction.Data != null)
                                    {
                                        foreach (iClassSeEncodingParameter param in iseApp.FormatParams)
                                        {
                                            if (param.Name == instruction.CustomInfo.FieldName)
                                            {
                                                ITemplateDataContainer container = GetLinkedDataField(param, encodeInfo.DataFieldList);
                                                if (container != null)
                                                {
                                                    switch (container.FieldType)
                                                    {
                                                        case DataFieldType.Number32:
                                                        case DataFieldType.Number64:
                                                            try
                                                            {
                                                                // Keeps at most the first 8 bytes, builds a hex
                                                                // string from them and parses it as a 64-bit number.
                                                                // If parsing fails, read-back shows the raw hex
                                                                // prefixed with 0x.
                                                                List<byte> dataBytes = new List<byte>(instruction.Data);
                                                                if (dataBytes.Count > 8)
                                                                    dataBytes.RemoveRange(8, dataBytes.Count - 8);
                                                                string hexValue = Helper.ByteArrayToHexStringLSB(dataBytes.ToArray());
                                                                try
                                                                {
                                                                    long numericValue = long.Parse(hexValue, NumberStyles.AllowHexSpecifier);
                                                                    if (!encodeInfo.ReadBack)
                                                                        container.InternalDataField.SetRawValue(encodeInfo.DataFieldManager, numericValue);
                                                                    else
                                                                        errorMessage += Environment.NewLine + container.FieldName + ": " + numericValue;
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                                                                    if (encodeInfo.ReadBack)
                                                                        errorMessage += Environment.NewLine + container.FieldName + ": 0x" + hexValue;
                                                                }
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                                                            }
                                                            break;

                                                        case DataFieldType.Biometrics:
                                                            container.InternalDataField.SetRawValue(encodeInfo.DataFieldManager, instruction.Data);
                                                            break;

                                                        default:
                                                            // Bytes are turned into text by the same custom data
                                                            // type used when writing: hex, UTF-16 or ASCII.
                                                            string textValue = instruction.CustomInfo.CustomDataType == CustomDataType.Hex ? HexConverter.ToString(instruction.Data) :
                                                                (instruction.CustomInfo.CustomDataType == CustomDataType.Unicode ? Encoding.Unicode.GetString(instruction.Data) : UnitConverter.ConvertBytesToAsciiString(instruction.Data));
                                                            // When the field has no internal data field, the
                                                            // text goes to the message even outside read-back.
                                                            if (!encodeInfo.ReadBack && container.InternalDataField != null)
                                                            {
                                                                // Text longer than the field allows is cut to
                                                                // MaxChars; for example, 14 characters into a
                                                                // 10-character field keep the first 10.
                                                                if (textValue.Length > container.InternalDataField.MaxChars)
                                                                    textValue = textValue.Remove(container.InternalDataField.MaxChars);
                                                                container.InternalDataField.SetRawValue(encodeInfo.DataFieldManager, textValue);
                                                            }
                                                            else
                                                            {
                                                                errorMessage += Environment.NewLine + container.FieldName + (instruction.CustomInfo.CustomDataType == CustomDataType.Hex ? ": 0x" : ": ") + textValue;
                                                            }
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (instruction.Data != null)
                                    {
                                        string parseError;
                                        // Splits the card data into values keyed by format
                                        // parameter ID, using the format named on the instruction.
                                        IDictionary<string, ulong> formatValues = encodeInfo.DataManager.FormatManager.ParseFormatDataBytes(instruction.Data, instruction.FormatInfo.FormatName, out parseError);
                                        for (int i = 0; i < iseApp.FormatParams.Count; ++i)
                                        {
                                            iClassSeEncodingParameter param = iseApp.FormatParams[i];
                                            // CSN and PIN parameters are skipped here because they
                                            // are handled separately.
                                            if (param.ParamType != iClassSeParamType.CSN && param.ParamType != iClassSeParamType.PIN)
                                            {
                                                // Only template parameters whose ID is below the
                                                // count of parsed values are filled. The value is
                                                // looked up by the ParamID of the format parameter
                                                // at the same position i. For example, with 3 parsed
                                                // values, a parameter with ID 3 is skipped.
                                                if (param.ID < formatValues.Count)
                                                {
                                                    if (!encodeInfo.ReadBack)
                                                    {
                                                        ITemplateDataContainer container = GetLinkedDataField(param, encodeInfo.DataFieldList);
                                                        // The unsigned value is cast to long before being
                                                        // stored.
                                                        if (container != null)
                                                            container.InternalDataField.SetRawValue(encodeInfo.DataFieldManager, (long)formatValues[instruction.FormatInfo.FormatParams[i].ParamID]);
                                                    }
                                                    else
                                                    {
                                                        errorMessage += Environment.NewLine + string.Format("{0}: {1}", param.Name, formatValues[instruction.FormatInfo.FormatParams[i].ParamID]);
                                                    }
                                                }
                                            }
                                        }

                                        // After the run, the instruction's PIN goes to the linked
                                        // PIN field, or to the message in read-back.
                                        if (instruction.SupportsPINEntry && !String.IsNullOrEmpty(instruction.DefaultPIN))
                                        {
                                            if (!encodeInfo.ReadBack)
                                            {
                                                if (pinContainer != null)
                                                    pinContainer.InternalDataField.SetRawValue(encodeInfo.DataFieldManager, instruction.PIN);
                                            }
                                            else
                                            {
                                                errorMessage += string.Format("{0}: {1}", Resources.PIN, instruction.PIN);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception while running or copying back replaces the message
                            // with one naming the instruction.
                            errorMessage = "An error occurred executing work instruction \"" + instruction.Description + "\".";
                            Logging.Instance.LogException(this, TraceEventType.Error, ex);
                            return EncodeResult.UnkownError;
                        }
                    }
                    else
                    {
                        errorMessage = string.Format("Plugin with ID=\"{0}\" does not exist.", instruction.PluginID);
                        return EncodeResult.UnkownError;
                    }
                }
                finally
                {
                    // Runs on every exit from the iteration, including early returns, so the
                    // instruction type is restored and the status line cleared.
                    if (encodeInfo.ReadBack)
                        instruction.InstructionType = originalInstructionType;
                    UpdateEncodingStatus(string.Empty);
                }
            }

            // Card records are saved once, after all applications have run.
            if (encodeInfo.UpdateRecords)
                encodeInfo.DataFieldManager.CardDatabase.UpdateRecords(false, true, null);

            // The low-credit check runs only after a real encode and only when someone listens for
            // the warning; its errors are logged and do not change the result.
            if (!encodeInfo.ReadBack)
            {
                try
                {
                    if (LowCreditWarningHandler != null)
                        creditManager.CheckForLowCountersPostEncoding(encodeInfo.DataManager.EncoderConfigDataMan.LowCredentialCreditWarningThreshold);
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }
            }

            // Holds the outcome of the last application that ran; an earlier timeout is hidden if
            // a later run succeeds.
            return retVal;
        }

        /// <summary>
        /// Returns the linked data field based upon the encoding application's parameter.
        /// </summary>
        /// <param name="param"></param>
        /// <param name="dataFields"></param>
        /// <returns></returns>
        private ITemplateDataContainer GetLinkedDataField(iClassSeEncodingParameter param, DataFieldList dataFields)
        {
            // Returns null, and logs it, when the parameter has no linked name. A linked name that
            // matches no field gives whatever FindByName returns.
            if (String.IsNullOrEmpty(param.LinkedDataFieldName))
            {
                Logging.Instance.LogEvent(this, TraceEventType.Error, "No data field linked to {0}.", param.Name);
                return null;
            }

            return dataFields.FindByName(param.LinkedDataFieldName);
        }

        /// <summary>
        /// Returns the linked data field for the PIN.
        /// </summary>
        /// <param name="encodeApp"></param>
        /// <param name="dataFields"></param>
        /// <returns></returns>
        private ITemplateDataContainer GetPinDataField(iClassSeEncodingApplication encodeApp, DataFieldList dataFields)
        {
            // Uses the first PIN parameter only. An application without one returns null without
            // logging.
            foreach (iClassSeEncodingParameter param in encodeApp.FormatParams)
            {
                if (param.ParamType == iClassSeParamType.PIN)
                {
                    if (String.IsNullOrEmpty(param.LinkedDataFieldName))
                    {
                        Logging.Instance.LogEvent(this, TraceEventType.Error, "No data field linked to PIN.");
                        return null;
                    }

                    return dataFields.FindByName(param.LinkedDataFieldName);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the linked data field for the Card Serial Number.
        /// </summary>
        /// <param name="encodeApp"></param>
        /// <param name="dataFields"></param>
        /// <returns></returns>
        private ITemplateDataContainer GetCsnDataField(iClassSeEncodingApplication encodeApp, DataFieldList dataFields)
        {
            // Same search as for the PIN but for the CSN parameter. A missing link is logged only
            // as information, since the serial field is optional.
            foreach (iClassSeEncodingParameter param in encodeApp.FormatParams)
            {
                if (param.ParamType == iClassSeParamType.CSN)
                {
                    if (String.IsNullOrEmpty(param.LinkedDataFieldName))
                    {
                        Logging.Instance.LogEvent(this, TraceEventType.Information, "No data field linked to CSN.");
                        return null;
                    }

                    return dataFields.FindByName(param.LinkedDataFieldName);
                }
            }

            return null;
        }

        /// <summary>
        /// Waits up to a minute for a card and, for the first instruction, applies the batch
        /// card-tracking rules. It then waits for the connection to be confirmed and runs the
        /// instruction. A cancel at any point turns the result into UserCancelled, even after a
        /// successful run.
        /// </summary>
        private ExecuteEncodingResult ExecuteWorkOrderEncoding(IWorkOrderInstruction workInstruction, WorkOrderExecuteInfo executeInfo, bool isFirstWorkInstruction, bool readBack, out string errorMsg)
        {
            errorMsg = string.Empty;
            ExecuteEncodingResult execResult = ExecuteEncodingResult.Failure;
            // The acquire and release pair brackets all SAM and card traffic; the release runs in
            // the finally block.
            if (GetSamCommunicationMutex())
            {
                try
                {
                    // An unregistered plugin leaves the result as Failure.
                    if (PluginManager.Instance.PluginList.ContainsKey(workInstruction.PluginID))
                    {
                        DateTime detectionAttemptStartTime = DateTime.Now;
                        // The one-minute limit applies separately to detection and to connection
                        // verification.
                        TimeSpan detectionTimeoutSpan = new TimeSpan(0, 1, 0);// one minute
                        string secureChannelKey = SamAuthentication.CurrentSam.GetSecureChannelKey();
                        Byte[] csn = NO_CARD_ON_READER;

                        // wait for card to be detected
                        while (!_cancelEncoding)
                        {
                            if (DateTime.Now - detectionAttemptStartTime > detectionTimeoutSpan)
                            {
                                Logging.Instance.LogEvent(this, TraceEventType.Information, "Card detection timeout exceeded.");
                                return ExecuteEncodingResult.CardDetectionTimeout;
                            }
                            UpdateEncodingStatus(Resources.ConnectingToCard);
                            if (!PluginManager.Instance.PluginList[workInstruction.PluginID].ConnectToCard(executeInfo.EncoderName, secureChannelKey, out csn))
                            {
                                if (_cancelEncoding)
                                    break;
                                Logging.Instance.LogEvent(this, TraceEventType.Information, "Detecting {0} Card...", PluginManager.Instance.PluginList[workInstruction.PluginID].PluginName);
                            }
                            else // if card detected!
                            {
                                // Only the first instruction applies batch tracking; later
                                // instructions accept whatever card answers.
                                if (!executeInfo.IsFirstWorkInstruction)
                                    break;

                                // On the first batch item, any card is accepted and its serial
                                // recorded.
                                if (0 == executeInfo.BatchIndex)
                                {
                                    _lastEncodedUniqueCardId = csn;
                                    break;
                                }
                                else if (!Helper.CompareBytes(csn, _lastEncodedUniqueCardId)) // found a new card:
                                {
                                    _lastEncodedUniqueCardId = csn;
                                    if (null != UserPromptBeforeContinueHandler)
                                    {
                                        UserPromptBeforeContinueHandler(this, new UserPromptBeforeContinueEventArgs() { TrackingNextCardFound = true });
                                    }
                                    break;
                                }
                                else
                                {
                                    if (null != UserPromptBeforeContinueHandler)
                                    {
                                        UserPromptBeforeContinueHandler(this, new UserPromptBeforeContinueEventArgs() { TrackingPlaceNextCardOnReader = true, Message = Resources.PlaceNextCardOnReader });
                                    }
                                }
                            }

                            Thread.Sleep(250);
                        }

                        if (!_cancelEncoding)
                        {
                            // observe the delay before allowing the encoding to proceed (so that the card connection is verified)
                            if (executeInfo.IsFirstWorkInstruction)
                            {
                                // Restarts the clock so the verification phase gets its own
                                // minute.
                                detectionAttemptStartTime = DateTime.Now;

                                int delayInMs = 1500;
                                try
                                {
                                    // The delay can be set in the registry. A missing value yields
                                    // the default of 1500 ms. A missing key makes GetValue return
                                    // null, the cast then throws and the catch keeps 1500, as it
                                    // does for a value that is not an integer.
                                    delayInMs = (int)Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\ELBETO Global\\Asure ID", "ConnectionVerificationDelayInMs", 1500);
                                }
                                catch { }

                                // Sleeps first, then connects again; a successful connect ends the
                                // wait. The timeout is checked after each sleep.
                                while (!_cancelEncoding)
                                {
                                    UpdateEncodingStatus(Resources.ConnectingToCard);
                                    Thread.Sleep(delayInMs);

                                    if (DateTime.Now - detectionAttemptStartTime > detectionTimeoutSpan)
                                    {
                                        Logging.Instance.LogEvent(this, TraceEventType.Information, "Connection verification timeout exceeded.");
                                        return ExecuteEncodingResult.CardDetectionTimeout;
                                    }

                                    // until card is detected!!!
                                    if (!PluginManager.Instance.PluginList[workInstruction.PluginID].ConnectToCard(executeInfo.EncoderName, secureChannelKey, out csn))
                                    {
                                        if (_cancelEncoding)
                                            break;
                                        Logging.Instance.LogEvent(this, TraceEventType.Information, "Verifying {0} card connection...", PluginManager.Instance.PluginList[workInstruction.PluginID].PluginName);
                                    }
                                    else // if card detected!
                                    {
                                        break;
                                    }
                                }
                            }

                            if (!_cancelEncoding)
                            {
                                UpdateEncodingStatus(String.Format(Resources.ExecutingWorkInstruction_0, workInstruction.Description));
                                // The instruction's own error text is passed back through
                                // errorMsg.
                                execResult = workInstruction.Execute(executeInfo, out errorMsg) ? ExecuteEncodingResult.Success : ExecuteEncodingResult.Failure;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and leave the result as Failure.
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }
                finally
                {
                    ReleaseSamCommunicationMutex();
                }
            }

            // A cancel overrides any result, including one that already succeeded.
            if (_cancelEncoding)
            {
                Logging.Instance.LogEvent(this, TraceEventType.Information, "Encoding operation cancelled.");
                execResult = ExecuteEncodingResult.UserCancelled;
            }

            return execResult;
        }

        private bool GetSamCommunicationMutex()
        {
            return true;
        }

        private void ReleaseSamCommunicationMutex()
        {
        }

        /// <summary>
        /// Uploads the relevant plugin dlls to the SAM.
        /// </summary>
        /// <param name="pluginNames">The names of the plugins whose dlls are to be uploaded.</param>
        /// <returns></returns>
        public void UploadPluginAppletDllsToSam(string encoderName, List<string> pluginNames, out string errorMsg)
        {
            errorMsg = string.Empty;

            if (null != pluginNames && pluginNames.Count > 0)
            {
                foreach (string pluginName in pluginNames)
                {
                    if (!PluginManager.Instance.AppletDllsExistOnSam(encoderName, pluginName))
                    {
                        try
                        {
                            // The progress handler is attached only for the upload. Removing it
                            // with a new delegate works because delegates of the same method and
                            // target compare equal.
                            PluginManager.Instance.PluginUploadProgressNotification += new EventHandler<ProgressDialogEventArgs>(PluginUploadProgressNotification);
                            UploadPluginDllsToSam(encoderName, pluginNames, true, out errorMsg);
                        }
                        catch (Exception ex)
                        {
                            Logging.Instance.LogException(this, TraceEventType.Critical, ex);
                        }
                        finally
                        {
                            PluginManager.Instance.PluginUploadProgressNotification -= new EventHandler<ProgressDialogEventArgs>(PluginUploadProgressNotification);
                        }
                        break;
                    }
                }
            }
        }

        void PluginUploadProgressNotification(object sender, ProgressDialogEventArgs progressEventArgs)
        {
            Logging.Instance.LogEvent(this, TraceEventType.Information, progressEventArgs.Message);
        }

        /// <summary>
        /// Uploads each plugin in turn. On out-of-memory it clears the non-essential assemblies and
        /// retries the whole list once with retry turned off, so a second out-of-memory returns
        /// with a message. An error result stops at that plugin. The return value is the last
        /// result.
        /// </summary>
        private AssemblyUploadResult UploadPluginDllsToSam(string encoderName, List<string> pluginNameList, bool clearOutAndRetryOnOutOfMemory, out string errorMsg)
        {
            errorMsg = string.Empty;
            AssemblyUploadResult result = AssemblyUploadResult.Success;
            foreach (string pluginName in pluginNameList)
            {
                Logging.Instance.LogEvent(this, TraceEventType.Information, "Uploading applet dlls for \"{0}\" plugin to SAM.", pluginName);
                result = PluginManager.Instance.UploadAppletDllsToSam(encoderName, pluginName);
                if (AssemblyUploadResult.OutOfMemory == result)
                {
                    if (clearOutAndRetryOnOutOfMemory)
                    {
                        Logging.Instance.LogEvent(this, TraceEventType.Information, "Clearing applet dlls from SAM to make room for \"{0}\" plugin dlls", pluginName);
                        PluginManager.Instance.ClearAllNonEssentialAssembliesFromSam(encoderName);
                        return UploadPluginDllsToSam(encoderName, pluginNameList, false, out errorMsg);
                    }
                    else
                    {
                        errorMsg = string.Format("Insufficient memory on SAM to load \"{0}\" plugin dlls", pluginName);
                        return result;
                    }
                }
                else if (AssemblyUploadResult.Error == result)
                {
                    errorMsg = string.Format("An unkown error occurrent uploading \"{0}\" plugin dlls to SAM", pluginName);
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Only sets the flag; the encode in progress stops at its next check, and the next Encode
        /// clears it again.
        /// </summary>
        public void CancelEncoding()
        {
            _cancelEncoding = true;
        }

        public string GetEngineID(string encoderName)
        {
            return SamManager.GetSamEngineID(encoderName);
        }

        /// <summary>
        /// Scans all applications, and the last match wins. Generated or stored data selects the
        /// application, a None instruction resets the choice to null, and other types leave it as
        /// it was. For example, [Stored, None] gives null and [None, Generated] gives the second.
        /// Every application needs a bound instruction.
        /// </summary>
        public iClassSeEncodingApplication GetBestReadBackInstruction()
        {
            iClassSeEncodingApplication retApp = null; 
            foreach (iClassSeEncodingApplication app in ActiveApplications)
            {
                switch (app.ApplicationWorkInstruction.InstructionType)
                {
                    case WorkInstructionType.GeneratedData:
                    case WorkInstructionType.StoredData:
                        retApp = app;
                        break;
                    case WorkInstructionType.None:
                        retApp = null;
                        break;
                    default:
                        break;
                }
            }

            return retApp;
        }

        /// <summary>
        /// Saves an iClass SE version of the template technology to an Xml writer.
        /// </summary>
        /// <param name="xmlWriter"></param>
        /// <returns></returns>
        public bool Save(XmlWriter xmlWriter)
        {
            // XmlSerializer writes the public read/write properties, so the active applications,
            // WorkOrderId and the encoder name are saved while the XmlIgnore members and get-only
            // properties are not.
            XmlSerializer xs = new XmlSerializer(typeof(TemplateIseTechnology));
            xs.Serialize(xmlWriter, this);

            return true;
        }

        /// <summary>
        /// Loads an iDirector version of the template technology from a stream.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static ITemplateIDirectorTechnology Load(Stream s)
        {
            XmlSerializer xs = new XmlSerializer(typeof(TemplateIDirectorTechnology));
            return (TemplateIDirectorTechnology)xs.Deserialize(s);
        }

        /// <summary>
        /// Returns the encoding application associated with an appID.
        /// </summary>
        /// <param name="appID"></param>
        /// <returns></returns>
        public iClassSeEncodingApplication GetApplication(uint appID)
        {
            // Linear search returning the first application with a matching ID.
            foreach (iClassSeEncodingApplication app in ActiveApplications)
            {
                if (app.AppID == appID)
                    return app;
            }

            return null;
        }

        /// <summary>
        /// Gets the next available app id for the technology.
        /// </summary>
        /// <returns></returns>
        private uint GetNextAvailableAppID()
        {
            // An empty array gives 1, since the maximum starts at 0.
            uint maxAppID = 0;
            foreach (iClassSeEncodingApplication app in ActiveApplications)
            {
                if (app.AppID > maxAppID)
                    maxAppID = app.AppID;
            }

            return maxAppID + 1;
        }

        public static WorkOrder OpenWorkOrder(IWorkOrderManager workOrderManager, int workOrderID, out string errorMsg)
        {
            // Fetches the stored XML by ID and deserializes it; Encode treats a null result as
            // failure and passes the error text on.
            string workOrderXml = workOrderManager.GetWorkOrderXml(workOrderID);
            return WorkOrder.DeserializeWorkOrderData(workOrderXml, out errorMsg);
        }

        private void UpdateEncodingStatus(string statusMessage)
        {
            // Without a callback, status messages are dropped.
            if (null != _statusUpdateCallback)
            {
                _statusUpdateCallback(statusMessage);
            }
        }

        /// <summary>
        /// Builds one "name=value" line per format parameter, leaving the value blank when it is
        /// missing from the dictionary. A PIN line without a trailing break follows when the
        /// instruction supports PIN entry. For example, Facility 12 and Card 345 give "Facility=12"
        /// and "Card=345" on separate lines.
        /// </summary>
        private string BuildFormatValueDescriptionString(IWorkOrderInstruction workInstruction, IDictionary<string, ulong> formatDic)
        {
            StringBuilder message = new System.Text.StringBuilder();

            foreach (FormatParameter param in workInstruction.FormatInfo.FormatParams)
            {
                message.Append(string.Format("{0}={1}{2}", param.ParamName, formatDic.ContainsKey(param.ParamID) ? formatDic[param.ParamID].ToString() : string.Empty, Environment.NewLine));
            }

            if (workInstruction.SupportsPINEntry)
            {
                message.Append(string.Format("PIN={0}", workInstruction.PIN != null ? workInstruction.PIN : string.Empty));
            }

            return message.ToString();
        }
        #endregion

        #region IProgressNotifier Members

        /// <summary>
        /// Progress below 100 shows the message; 100 or more clears the status line. For example,
        /// 50 shows the text and 100 shows nothing.
        /// </summary>
        public void Notify(string message, uint percentComplete)
        {
            UpdateEncodingStatus(percentComplete < 100 ? message : string.Empty);
        }
        #endregion
    }

}
