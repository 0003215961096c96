namespace ELBETO.AsureID.WorkOrderManager.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ELBETO.AsureID.WorkOrderManager.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Bitmap Add_record {
            get {
                object obj = ResourceManager.GetObject("Add_record", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string AddBatchRecords {
            get {
                return ResourceManager.GetString("AddBatchRecords", resourceCulture);
            }
        }
        
        internal static string AddBatchRecordsTooltipText {
            get {
                return ResourceManager.GetString("AddBatchRecordsTooltipText", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap AddNewFile {
            get {
                object obj = ResourceManager.GetObject("AddNewFile", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string AddRecord {
            get {
                return ResourceManager.GetString("AddRecord", resourceCulture);
            }
        }
        
        internal static string AddRecordTooltipText {
            get {
                return ResourceManager.GetString("AddRecordTooltipText", resourceCulture);
            }
        }
        
        internal static string ApplicationName {
            get {
                return ResourceManager.GetString("ApplicationName", resourceCulture);
            }
        }
        
        internal static string ApplicationRestartRequired {
            get {
                return ResourceManager.GetString("ApplicationRestartRequired", resourceCulture);
            }
        }
        
        internal static string AutoNumberSequenceError {
            get {
                return ResourceManager.GetString("AutoNumberSequenceError", resourceCulture);
            }
        }
        
        internal static string Bytes {
            get {
                return ResourceManager.GetString("Bytes", resourceCulture);
            }
        }
        
        internal static string CardInfoCaption {
            get {
                return ResourceManager.GetString("CardInfoCaption", resourceCulture);
            }
        }
        
        internal static string CardInfoMessage {
            get {
                return ResourceManager.GetString("CardInfoMessage", resourceCulture);
            }
        }
        
        internal static string CardInfoTooltip {
            get {
                return ResourceManager.GetString("CardInfoTooltip", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Certificate {
            get {
                object obj = ResourceManager.GetObject("Certificate", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ChangingSamAdminKeysFailedExceptionText {
            get {
                return ResourceManager.GetString("ChangingSamAdminKeysFailedExceptionText", resourceCulture);
            }
        }
        
        internal static string ClearAllAppletDllsFromSamPrompt {
            get {
                return ResourceManager.GetString("ClearAllAppletDllsFromSamPrompt", resourceCulture);
            }
        }
        
        internal static string ConfigFileMissing {
            get {
                return ResourceManager.GetString("ConfigFileMissing", resourceCulture);
            }
        }
        
        internal static string Connected {
            get {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }
        
        internal static string ConnectEncoder {
            get {
                return ResourceManager.GetString("ConnectEncoder", resourceCulture);
            }
        }
        
        internal static string CoreFirmwareLoadingFailure {
            get {
                return ResourceManager.GetString("CoreFirmwareLoadingFailure", resourceCulture);
            }
        }
        
        internal static string CoreFirmwareLoadPrompt {
            get {
                return ResourceManager.GetString("CoreFirmwareLoadPrompt", resourceCulture);
            }
        }
        
        internal static string CoreFirmwareUploadSuccessful {
            get {
                return ResourceManager.GetString("CoreFirmwareUploadSuccessful", resourceCulture);
            }
        }
        
        internal static string CounterAlreadyLoaded {
            get {
                return ResourceManager.GetString("CounterAlreadyLoaded", resourceCulture);
            }
        }
        
        internal static string CP1000 {
            get {
                return ResourceManager.GetString("CP1000", resourceCulture);
            }
        }
        
        internal static string CP1000_DesktopAppNotInstalled {
            get {
                return ResourceManager.GetString("CP1000_DesktopAppNotInstalled", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap CreateNewFile {
            get {
                object obj = ResourceManager.GetObject("CreateNewFile", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CredentialDataRecordOverrideWarning {
            get {
                return ResourceManager.GetString("CredentialDataRecordOverrideWarning", resourceCulture);
            }
        }
        
        internal static string CredentialIssuedOverrideWarning {
            get {
                return ResourceManager.GetString("CredentialIssuedOverrideWarning", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Database {
            get {
                object obj = ResourceManager.GetObject("Database", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Database_16x16 {
            get {
                object obj = ResourceManager.GetObject("Database_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DatabaseOperationDisabledTooltipText {
            get {
                return ResourceManager.GetString("DatabaseOperationDisabledTooltipText", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Delete__remove {
            get {
                object obj = ResourceManager.GetObject("Delete__remove", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Delete_record {
            get {
                object obj = ResourceManager.GetObject("Delete_record", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DeleteCustomKeyDbWarning {
            get {
                return ResourceManager.GetString("DeleteCustomKeyDbWarning", resourceCulture);
            }
        }
        
        internal static string DeleteKeySetWarning {
            get {
                return ResourceManager.GetString("DeleteKeySetWarning", resourceCulture);
            }
        }
        
        internal static string DeleteKnownKeyDbWarning {
            get {
                return ResourceManager.GetString("DeleteKnownKeyDbWarning", resourceCulture);
            }
        }
        
        internal static string DeleteSamDbWarning {
            get {
                return ResourceManager.GetString("DeleteSamDbWarning", resourceCulture);
            }
        }
        
        internal static string DetectingCard {
            get {
                return ResourceManager.GetString("DetectingCard", resourceCulture);
            }
        }
        
        internal static string Disable {
            get {
                return ResourceManager.GetString("Disable", resourceCulture);
            }
        }
        
        internal static string Disconnected {
            get {
                return ResourceManager.GetString("Disconnected", resourceCulture);
            }
        }
        
        internal static string Enable {
            get {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }
        
        internal static string EncoderFirmwareCurrent {
            get {
                return ResourceManager.GetString("EncoderFirmwareCurrent", resourceCulture);
            }
        }
        
        internal static string EncoderIdMismatch {
            get {
                return ResourceManager.GetString("EncoderIdMismatch", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string ErrorCheckingFirmwareVersion {
            get {
                return ResourceManager.GetString("ErrorCheckingFirmwareVersion", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidPinValue {
            get {
                return ResourceManager.GetString("ErrorInvalidPinValue", resourceCulture);
            }
        }
        
        internal static string ErrorNoDataInCustomField {
            get {
                return ResourceManager.GetString("ErrorNoDataInCustomField", resourceCulture);
            }
        }
        
        internal static string ErrorUninstallingPlugin {
            get {
                return ResourceManager.GetString("ErrorUninstallingPlugin", resourceCulture);
            }
        }
        
        internal static string ErrorUpgradingSamFirmware {
            get {
                return ResourceManager.GetString("ErrorUpgradingSamFirmware", resourceCulture);
            }
        }
        
        internal static string ExecuteAll {
            get {
                return ResourceManager.GetString("ExecuteAll", resourceCulture);
            }
        }
        
        internal static string ExecuteAllWorkOrderTooltipText {
            get {
                return ResourceManager.GetString("ExecuteAllWorkOrderTooltipText", resourceCulture);
            }
        }
        
        internal static string ExecuteSelected {
            get {
                return ResourceManager.GetString("ExecuteSelected", resourceCulture);
            }
        }
        
        internal static string ExecuteSelectedWorkOrderTooltipText {
            get {
                return ResourceManager.GetString("ExecuteSelectedWorkOrderTooltipText", resourceCulture);
            }
        }
        
        internal static string ExecutionCompletePlaceNextCardOnReader {
            get {
                return ResourceManager.GetString("ExecutionCompletePlaceNextCardOnReader", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Export_report {
            get {
                object obj = ResourceManager.GetObject("Export_report", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FailedToUploadAppletToSAM {
            get {
                return ResourceManager.GetString("FailedToUploadAppletToSAM", resourceCulture);
            }
        }
        
        internal static string FailedToUploadConfigFile {
            get {
                return ResourceManager.GetString("FailedToUploadConfigFile", resourceCulture);
            }
        }
        
        internal static string FeatureNotAvailableUntilPluginInstalled {
            get {
                return ResourceManager.GetString("FeatureNotAvailableUntilPluginInstalled", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap FileEdit_Small {
            get {
                object obj = ResourceManager.GetObject("FileEdit_Small", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap FileRemove {
            get {
                object obj = ResourceManager.GetObject("FileRemove", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FirmwareUpgradeRequiredButNotSupported {
            get {
                return ResourceManager.GetString("FirmwareUpgradeRequiredButNotSupported", resourceCulture);
            }
        }
        
        internal static string FirmwareUpgradeSuccessful {
            get {
                return ResourceManager.GetString("FirmwareUpgradeSuccessful", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap FolderClose {
            get {
                object obj = ResourceManager.GetObject("FolderClose", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FormatInstallFailed {
            get {
                return ResourceManager.GetString("FormatInstallFailed", resourceCulture);
            }
        }
        
        internal static string FormatInstallSucceeded {
            get {
                return ResourceManager.GetString("FormatInstallSucceeded", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap GenuineElbetoLogo32x32 {
            get {
                object obj = ResourceManager.GetObject("GenuineElbetoLogo32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Import_report {
            get {
                object obj = ResourceManager.GetObject("Import_report", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ImportGenuineElbetoApplet {
            get {
                object obj = ResourceManager.GetObject("ImportGenuineElbetoApplet", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ImportGenuineElbetoApplet_16x16 {
            get {
                object obj = ResourceManager.GetObject("ImportGenuineElbetoApplet_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ImportingWorkOrder_0 {
            get {
                return ResourceManager.GetString("ImportingWorkOrder_0", resourceCulture);
            }
        }
        
        internal static string ImportingWorkOrdersFromCP1000 {
            get {
                return ResourceManager.GetString("ImportingWorkOrdersFromCP1000", resourceCulture);
            }
        }
        
        internal static string ImportReaderConfigProfilesFromCP1000 {
            get {
                return ResourceManager.GetString("ImportReaderConfigProfilesFromCP1000", resourceCulture);
            }
        }
        
        internal static string ImportWorkOrdersFromCP1000Caption {
            get {
                return ResourceManager.GetString("ImportWorkOrdersFromCP1000Caption", resourceCulture);
            }
        }
        
        internal static string ImportWorkOrdersFromCP1000Prompt {
            get {
                return ResourceManager.GetString("ImportWorkOrdersFromCP1000Prompt", resourceCulture);
            }
        }
        
        internal static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Info_Small {
            get {
                object obj = ResourceManager.GetObject("Info_Small", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Initializing {
            get {
                return ResourceManager.GetString("Initializing", resourceCulture);
            }
        }
        
        internal static string InstallingPluginPackage {
            get {
                return ResourceManager.GetString("InstallingPluginPackage", resourceCulture);
            }
        }
        
        internal static string InsufficientMemoryOnSAM {
            get {
                return ResourceManager.GetString("InsufficientMemoryOnSAM", resourceCulture);
            }
        }
        
        internal static string InvalidDataInFormatField {
            get {
                return ResourceManager.GetString("InvalidDataInFormatField", resourceCulture);
            }
        }
        
        internal static string KeyCodeCaption {
            get {
                return ResourceManager.GetString("KeyCodeCaption", resourceCulture);
            }
        }
        
        internal static string KeyCodeError {
            get {
                return ResourceManager.GetString("KeyCodeError", resourceCulture);
            }
        }
        
        internal static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        internal static string Loading_0_Technology {
            get {
                return ResourceManager.GetString("Loading_0_Technology", resourceCulture);
            }
        }
        
        internal static string LoadingError {
            get {
                return ResourceManager.GetString("LoadingError", resourceCulture);
            }
        }
        
        internal static string MaxValue_0_ExceededForParam_1_RevertingToDefault {
            get {
                return ResourceManager.GetString("MaxValue_0_ExceededForParam_1_RevertingToDefault", resourceCulture);
            }
        }
        
        internal static string MissingEncoder {
            get {
                return ResourceManager.GetString("MissingEncoder", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Move_file {
            get {
                object obj = ResourceManager.GetObject("Move_file", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string NewWorkOrderName {
            get {
                return ResourceManager.GetString("NewWorkOrderName", resourceCulture);
            }
        }
        
        internal static string NextCard {
            get {
                return ResourceManager.GetString("NextCard", resourceCulture);
            }
        }
        
        internal static string NoEncoderSelected {
            get {
                return ResourceManager.GetString("NoEncoderSelected", resourceCulture);
            }
        }
        
        internal static string NoPluginsAvailable {
            get {
                return ResourceManager.GetString("NoPluginsAvailable", resourceCulture);
            }
        }
        
        internal static string NoPluginsInstalledPrompt {
            get {
                return ResourceManager.GetString("NoPluginsInstalledPrompt", resourceCulture);
            }
        }
        
        internal static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        internal static string Of {
            get {
                return ResourceManager.GetString("Of", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Open_Folder {
            get {
                object obj = ResourceManager.GetObject("Open_Folder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string OperationCancelled {
            get {
                return ResourceManager.GetString("OperationCancelled", resourceCulture);
            }
        }
        
        internal static string PackageInstallSuccessful {
            get {
                return ResourceManager.GetString("PackageInstallSuccessful", resourceCulture);
            }
        }
        
        internal static string PlaceNextCardOnReader {
            get {
                return ResourceManager.GetString("PlaceNextCardOnReader", resourceCulture);
            }
        }
        
        internal static string PluginAlreadyInstalledError {
            get {
                return ResourceManager.GetString("PluginAlreadyInstalledError", resourceCulture);
            }
        }
        
        internal static string PluginDisabled {
            get {
                return ResourceManager.GetString("PluginDisabled", resourceCulture);
            }
        }
        
        internal static string PluginEnabled {
            get {
                return ResourceManager.GetString("PluginEnabled", resourceCulture);
            }
        }
        
        internal static string PluginEnableDisableError {
            get {
                return ResourceManager.GetString("PluginEnableDisableError", resourceCulture);
            }
        }
        
        internal static string PluginInstallNoSamHiveFileDefined {
            get {
                return ResourceManager.GetString("PluginInstallNoSamHiveFileDefined", resourceCulture);
            }
        }
        
        internal static string PluginNotInstalledError {
            get {
                return ResourceManager.GetString("PluginNotInstalledError", resourceCulture);
            }
        }
        
        internal static string PluginSuccessfullyUninstalled {
            get {
                return ResourceManager.GetString("PluginSuccessfullyUninstalled", resourceCulture);
            }
        }
        
        internal static string PopulatingRecentItems {
            get {
                return ResourceManager.GetString("PopulatingRecentItems", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Print {
            get {
                object obj = ResourceManager.GetObject("Print", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Question {
            get {
                return ResourceManager.GetString("Question", resourceCulture);
            }
        }
        
        internal static string ReadBackFailed {
            get {
                return ResourceManager.GetString("ReadBackFailed", resourceCulture);
            }
        }
        
        internal static string ReadBackPartialSuccess {
            get {
                return ResourceManager.GetString("ReadBackPartialSuccess", resourceCulture);
            }
        }
        
        internal static string ReadBackSuccess {
            get {
                return ResourceManager.GetString("ReadBackSuccess", resourceCulture);
            }
        }
        
        internal static string ReadBackSuccessWithMatchingCSN {
            get {
                return ResourceManager.GetString("ReadBackSuccessWithMatchingCSN", resourceCulture);
            }
        }
        
        internal static string ReadBackWorkOrder {
            get {
                return ResourceManager.GetString("ReadBackWorkOrder", resourceCulture);
            }
        }
        
        internal static string ReadBackWorkOrderTooltip {
            get {
                return ResourceManager.GetString("ReadBackWorkOrderTooltip", resourceCulture);
            }
        }
        
        internal static string ReadingBackCard {
            get {
                return ResourceManager.GetString("ReadingBackCard", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Refresh {
            get {
                object obj = ResourceManager.GetObject("Refresh", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string RefreshingKeys {
            get {
                return ResourceManager.GetString("RefreshingKeys", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Reload {
            get {
                object obj = ResourceManager.GetObject("Reload", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string RemoveRecords {
            get {
                return ResourceManager.GetString("RemoveRecords", resourceCulture);
            }
        }
        
        internal static string RemoveRecordsPrompt {
            get {
                return ResourceManager.GetString("RemoveRecordsPrompt", resourceCulture);
            }
        }
        
        internal static string RemoveRecordsTooltipText {
            get {
                return ResourceManager.GetString("RemoveRecordsTooltipText", resourceCulture);
            }
        }
        
        internal static string RemovingAppletDllsFromSAM {
            get {
                return ResourceManager.GetString("RemovingAppletDllsFromSAM", resourceCulture);
            }
        }
        
        internal static string ReservedTableNameInUse {
            get {
                return ResourceManager.GetString("ReservedTableNameInUse", resourceCulture);
            }
        }
        
        internal static string RestartApplication {
            get {
                return ResourceManager.GetString("RestartApplication", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Restore {
            get {
                object obj = ResourceManager.GetObject("Restore", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string RetrievingKeysFromEncoder {
            get {
                return ResourceManager.GetString("RetrievingKeysFromEncoder", resourceCulture);
            }
        }
        
        internal static string RevokedKeyLoadingError {
            get {
                return ResourceManager.GetString("RevokedKeyLoadingError", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Save {
            get {
                object obj = ResourceManager.GetObject("Save", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SaveCaption {
            get {
                return ResourceManager.GetString("SaveCaption", resourceCulture);
            }
        }
        
        internal static string SeeLogFileForDetails {
            get {
                return ResourceManager.GetString("SeeLogFileForDetails", resourceCulture);
            }
        }
        
        internal static string Success {
            get {
                return ResourceManager.GetString("Success", resourceCulture);
            }
        }
        
        internal static string SuccessfullyUploadedFile {
            get {
                return ResourceManager.GetString("SuccessfullyUploadedFile", resourceCulture);
            }
        }
        
        internal static string UnableSaveWorkOrder {
            get {
                return ResourceManager.GetString("UnableSaveWorkOrder", resourceCulture);
            }
        }
        
        internal static string UnableToGetSecureChannelKeyForUser {
            get {
                return ResourceManager.GetString("UnableToGetSecureChannelKeyForUser", resourceCulture);
            }
        }
        
        internal static string Unavailable {
            get {
                return ResourceManager.GetString("Unavailable", resourceCulture);
            }
        }
        
        internal static string Uninstall {
            get {
                return ResourceManager.GetString("Uninstall", resourceCulture);
            }
        }
        
        internal static string UnknownEncoderConfigInstallError {
            get {
                return ResourceManager.GetString("UnknownEncoderConfigInstallError", resourceCulture);
            }
        }
        
        internal static string UnknownErrorUploadingAppletDllsToSAM {
            get {
                return ResourceManager.GetString("UnknownErrorUploadingAppletDllsToSAM", resourceCulture);
            }
        }
        
        internal static string UnknownPackageInstallError {
            get {
                return ResourceManager.GetString("UnknownPackageInstallError", resourceCulture);
            }
        }
        
        internal static string UnsecureEncoder {
            get {
                return ResourceManager.GetString("UnsecureEncoder", resourceCulture);
            }
        }
        
        internal static string UnsecureEncoderMsg {
            get {
                return ResourceManager.GetString("UnsecureEncoderMsg", resourceCulture);
            }
        }
        
        internal static string UpgradeFirmware {
            get {
                return ResourceManager.GetString("UpgradeFirmware", resourceCulture);
            }
        }
        
        internal static string UploadAppletDlls {
            get {
                return ResourceManager.GetString("UploadAppletDlls", resourceCulture);
            }
        }
        
        internal static string UploadFilesToSam {
            get {
                return ResourceManager.GetString("UploadFilesToSam", resourceCulture);
            }
        }
        
        internal static string UploadingAppletDllsToSAM {
            get {
                return ResourceManager.GetString("UploadingAppletDllsToSAM", resourceCulture);
            }
        }
        
        internal static string UploadingAppletToSAM {
            get {
                return ResourceManager.GetString("UploadingAppletToSAM", resourceCulture);
            }
        }
        
        internal static string UploadingFile {
            get {
                return ResourceManager.GetString("UploadingFile", resourceCulture);
            }
        }
        
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        internal static string Working {
            get {
                return ResourceManager.GetString("Working", resourceCulture);
            }
        }
        
        internal static string WorkInstruction {
            get {
                return ResourceManager.GetString("WorkInstruction", resourceCulture);
            }
        }
        
        internal static string WorkInstructionExecutionSuccessful {
            get {
                return ResourceManager.GetString("WorkInstructionExecutionSuccessful", resourceCulture);
            }
        }
        
        internal static string WorkOrderDeleteTableError {
            get {
                return ResourceManager.GetString("WorkOrderDeleteTableError", resourceCulture);
            }
        }
        
        internal static string WorkOrderExecuteDisabledTooltipText {
            get {
                return ResourceManager.GetString("WorkOrderExecuteDisabledTooltipText", resourceCulture);
            }
        }
        
        internal static string WorkOrderFileDialogFilter {
            get {
                return ResourceManager.GetString("WorkOrderFileDialogFilter", resourceCulture);
            }
        }
        
        internal static string WorkOrderInstructionExecuting {
            get {
                return ResourceManager.GetString("WorkOrderInstructionExecuting", resourceCulture);
            }
        }
        
        internal static string WorkOrderInstructionFailure {
            get {
                return ResourceManager.GetString("WorkOrderInstructionFailure", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap WorkOrderManager {
            get {
                object obj = ResourceManager.GetObject("WorkOrderManager", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string WorkOrderManagerTitle {
            get {
                return ResourceManager.GetString("WorkOrderManagerTitle", resourceCulture);
            }
        }
        
        internal static string WorkOrderModifiedSavePrompt {
            get {
                return ResourceManager.GetString("WorkOrderModifiedSavePrompt", resourceCulture);
            }
        }
        
        internal static string WorkOrderSaveAsOverwritePrompt {
            get {
                return ResourceManager.GetString("WorkOrderSaveAsOverwritePrompt", resourceCulture);
            }
        }
    }
}
