namespace ELBETO.AsureID.DataEntry.Control.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ELBETO.AsureID.DataEntry.Control.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encoding card {0} of {1}.
        /// </summary>
        internal static string EncodingCard_0_of_1 {
            get {
                return ResourceManager.GetString("EncodingCard_0_of_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file name is incorrect.
        /// </summary>
        internal static string fileNameError {
            get {
                return ResourceManager.GetString("fileNameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Fingerprint {
            get {
                object obj = ResourceManager.GetObject("Fingerprint", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert a card in the Card Reader / Printer to preview a template with live link fields..
        /// </summary>
        internal static string InsertCardReader {
            get {
                return ResourceManager.GetString("InsertCardReader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The activation is complete..
        /// </summary>
        internal static string strActivationComplete {
            get {
                return ResourceManager.GetString("strActivationComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adding records..
        /// </summary>
        internal static string strAddingRecords {
            get {
                return ResourceManager.GetString("strAddingRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Records....
        /// </summary>
        internal static string strAddRecords {
            get {
                return ResourceManager.GetString("strAddRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        internal static string strAll {
            get {
                return ResourceManager.GetString("strAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string strCancel {
            get {
                return ResourceManager.GetString("strCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancelling laser operation...
        /// </summary>
        internal static string strCancellingLaserOperation {
            get {
                return ResourceManager.GetString("strCancellingLaserOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capture Image.
        /// </summary>
        internal static string strCaptureImage {
            get {
                return ResourceManager.GetString("strCaptureImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capture Image on &amp;Template....
        /// </summary>
        internal static string strCapturePhoto {
            get {
                return ResourceManager.GetString("strCapturePhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capture Signature on &amp;Template....
        /// </summary>
        internal static string strCaptureSignature {
            get {
                return ResourceManager.GetString("strCaptureSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capturing Image..
        /// </summary>
        internal static string strCapturingImage {
            get {
                return ResourceManager.GetString("strCapturingImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Card Information.
        /// </summary>
        internal static string strCardInfo {
            get {
                return ResourceManager.GetString("strCardInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to column.
        /// </summary>
        internal static string strColumn {
            get {
                return ResourceManager.GetString("strColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to columns.
        /// </summary>
        internal static string strColumns {
            get {
                return ResourceManager.GetString("strColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting to card....
        /// </summary>
        internal static string strConnectingToCard {
            get {
                return ResourceManager.GetString("strConnectingToCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting to card on encoder{0}.
        /// </summary>
        internal static string strConnectingToCardOnEncoder {
            get {
                return ResourceManager.GetString("strConnectingToCardOnEncoder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contains Live Link.
        /// </summary>
        internal static string strContainsLiveLink {
            get {
                return ResourceManager.GetString("strContainsLiveLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contains Mandatory.
        /// </summary>
        internal static string strContainsMandatory {
            get {
                return ResourceManager.GetString("strContainsMandatory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Image.
        /// </summary>
        internal static string strDeleteImage {
            get {
                return ResourceManager.GetString("strDeleteImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The image will be deleted and the database will be updated immediately. \nAre you sure you want to delete this image??.
        /// </summary>
        internal static string strDeleteImageQuestion {
            get {
                return ResourceManager.GetString("strDeleteImageQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Record.
        /// </summary>
        internal static string strDeleteQuestion {
            get {
                return ResourceManager.GetString("strDeleteQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Records....
        /// </summary>
        internal static string strDeleteRecords {
            get {
                return ResourceManager.GetString("strDeleteRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting records..
        /// </summary>
        internal static string strDeletingRecords {
            get {
                return ResourceManager.GetString("strDeletingRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DevExpress ^libDevExpress is missing..
        /// </summary>
        internal static string strDevExpressMissing {
            get {
                return ResourceManager.GetString("strDevExpressMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device is not connected..
        /// </summary>
        internal static string strDeviceNotConnected {
            get {
                return ResourceManager.GetString("strDeviceNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device Status.
        /// </summary>
        internal static string strDeviceStatus {
            get {
                return ResourceManager.GetString("strDeviceStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Image.
        /// </summary>
        internal static string strEditImage {
            get {
                return ResourceManager.GetString("strEditImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No records to display..
        /// </summary>
        internal static string strEmptyGrid {
            get {
                return ResourceManager.GetString("strEmptyGrid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encoder.
        /// </summary>
        internal static string strEncoder {
            get {
                return ResourceManager.GetString("strEncoder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encoding card..
        /// </summary>
        internal static string strEncodingCard {
            get {
                return ResourceManager.GetString("strEncodingCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string strError {
            get {
                return ResourceManager.GetString("strError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error feeding card into Laser printer..
        /// </summary>
        internal static string strErrorFeedingCardToLaser {
            get {
                return ResourceManager.GetString("strErrorFeedingCardToLaser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to initialize laser. Biometric and PACS credentials cannot be loaded..
        /// </summary>
        internal static string strErrorLoadingLibrary {
            get {
                return ResourceManager.GetString("strErrorLoadingLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feeding card in printer..
        /// </summary>
        internal static string strFeedingCardInPrinter {
            get {
                return ResourceManager.GetString("strFeedingCardInPrinter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filtered Records.
        /// </summary>
        internal static string strFilteredRecords {
            get {
                return ResourceManager.GetString("strFilteredRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Find.
        /// </summary>
        internal static string strFind {
            get {
                return ResourceManager.GetString("strFind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Find &amp;Next.
        /// </summary>
        internal static string strFindNext {
            get {
                return ResourceManager.GetString("strFindNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrap Search.
        /// </summary>
        internal static string strFindWrap {
            get {
                return ResourceManager.GetString("strFindWrap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customize Grid.
        /// </summary>
        internal static string strGridCustomizationHeader {
            get {
                return ResourceManager.GetString("strGridCustomizationHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to in record.
        /// </summary>
        internal static string strInRecord {
            get {
                return ResourceManager.GetString("strInRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interface Status.
        /// </summary>
        internal static string strInterfaceStatus {
            get {
                return ResourceManager.GetString("strInterfaceStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interlock Status.
        /// </summary>
        internal static string strInterlockStatus {
            get {
                return ResourceManager.GetString("strInterlockStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Operation.
        /// </summary>
        internal static string strInvalidOperation {
            get {
                return ResourceManager.GetString("strInvalidOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The entered file or path is not valid. The file specified does not exist..
        /// </summary>
        internal static string strInvalidPath {
            get {
                return ResourceManager.GetString("strInvalidPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value entered is not valid..
        /// </summary>
        internal static string strInvalidValue {
            get {
                return ResourceManager.GetString("strInvalidValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Laser Engraving Card {0} of {1}.
        /// </summary>
        internal static string strLaserEngravingCard_0_of_1 {
            get {
                return ResourceManager.GetString("strLaserEngravingCard_0_of_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Laser Error.
        /// </summary>
        internal static string strLaserError {
            get {
                return ResourceManager.GetString("strLaserError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Laser not ready. Aborting encoding process and recovering card..
        /// </summary>
        internal static string strLaserNotReady {
            get {
                return ResourceManager.GetString("strLaserNotReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The current license does not provide for additional records..
        /// </summary>
        internal static string strLicensedLimit {
            get {
                return ResourceManager.GetString("strLicensedLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load From File.
        /// </summary>
        internal static string strLoadFromFile {
            get {
                return ResourceManager.GetString("strLoadFromFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Files (*.*)|*.*.
        /// </summary>
        internal static string strLoadFromFileFilter {
            get {
                return ResourceManager.GetString("strLoadFromFileFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The record cannot be saved because a mandatory field is empty:.
        /// </summary>
        internal static string strMandatoryMissing {
            get {
                return ResourceManager.GetString("strMandatoryMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When text is selected from a dropdown list, the minimum characters required to save the record has not been met. Please select a text item from the dropdown..
        /// </summary>
        internal static string strMinCharError {
            get {
                return ResourceManager.GetString("strMinCharError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No biometric data has been entered for this record..
        /// </summary>
        internal static string strNoBiometricData {
            get {
                return ResourceManager.GetString("strNoBiometricData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No image capture device found..
        /// </summary>
        internal static string strNoCaptureDeviceFound {
            get {
                return ResourceManager.GetString("strNoCaptureDeviceFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The template does not contain any data fields for preview..
        /// </summary>
        internal static string strNoDataFieldsToPreviewOnTemplate {
            get {
                return ResourceManager.GetString("strNoDataFieldsToPreviewOnTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No photo has been captured for this record..
        /// </summary>
        internal static string strNoPhoto {
            get {
                return ResourceManager.GetString("strNoPhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No signature has been captured for this record..
        /// </summary>
        internal static string strNoSignature {
            get {
                return ResourceManager.GetString("strNoSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to was not found in.
        /// </summary>
        internal static string strNotFoundIn {
            get {
                return ResourceManager.GetString("strNotFoundIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The template file does not exist. Open the file from a different location or create a new template..
        /// </summary>
        internal static string strOpenTemplateMessage {
            get {
                return ResourceManager.GetString("strOpenTemplateMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An item of the picklist has exceeded the max characters allowed..
        /// </summary>
        internal static string strPicklistItemExceedMaxChars {
            get {
                return ResourceManager.GetString("strPicklistItemExceedMaxChars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The record cannot be saved because the selected template is an auto-complete template without a valid value in a selected item..
        /// </summary>
        internal static string strPicklistNullValue {
            get {
                return ResourceManager.GetString("strPicklistNullValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please connect the device to the computer and try again..
        /// </summary>
        internal static string strPleaseConnectDeviceAndTryAgain {
            get {
                return ResourceManager.GetString("strPleaseConnectDeviceAndTryAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preview.
        /// </summary>
        internal static string strPreview {
            get {
                return ResourceManager.GetString("strPreview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print Error.
        /// </summary>
        internal static string strPrintError {
            get {
                return ResourceManager.GetString("strPrintError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The card cannot be printed because the following mandatory fields are empty: {0}..
        /// </summary>
        internal static string strPrintMandatoryMissing {
            get {
                return ResourceManager.GetString("strPrintMandatoryMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick Filter.
        /// </summary>
        internal static string strQuickFilter {
            get {
                return ResourceManager.GetString("strQuickFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The expression is not valid..
        /// </summary>
        internal static string strQuickFilterError {
            get {
                return ResourceManager.GetString("strQuickFilterError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read Back Verification.
        /// </summary>
        internal static string strReadBackCaption {
            get {
                return ResourceManager.GetString("strReadBackCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading back card..
        /// </summary>
        internal static string strReadingBackCard {
            get {
                return ResourceManager.GetString("strReadingBackCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This template is read-only..
        /// </summary>
        internal static string strReadOnly {
            get {
                return ResourceManager.GetString("strReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh Error.
        /// </summary>
        internal static string strRefreshError {
            get {
                return ResourceManager.GetString("strRefreshError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The registration is complete..
        /// </summary>
        internal static string strRegistrationComplete {
            get {
                return ResourceManager.GetString("strRegistrationComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The removal is complete..
        /// </summary>
        internal static string strRemovalComplete {
            get {
                return ResourceManager.GetString("strRemovalComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace.
        /// </summary>
        internal static string strReplace {
            get {
                return ResourceManager.GetString("strReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace &amp;All.
        /// </summary>
        internal static string strReplaceAll {
            get {
                return ResourceManager.GetString("strReplaceAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace All complete..
        /// </summary>
        internal static string strReplaceAllComplete {
            get {
                return ResourceManager.GetString("strReplaceAllComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace All complete. {0} records skipped..
        /// </summary>
        internal static string strReplaceAllCompleteWithSkipped {
            get {
                return ResourceManager.GetString("strReplaceAllCompleteWithSkipped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace with:.
        /// </summary>
        internal static string strReplaceWith {
            get {
                return ResourceManager.GetString("strReplaceWith", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string strSave {
            get {
                return ResourceManager.GetString("strSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Error.
        /// </summary>
        internal static string strSaveError {
            get {
                return ResourceManager.GetString("strSaveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Image.
        /// </summary>
        internal static string strSaveImage {
            get {
                return ResourceManager.GetString("strSaveImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error saving image - No image was captured..
        /// </summary>
        internal static string strSaveImageError {
            get {
                return ResourceManager.GetString("strSaveImageError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitmap Files (*.bmp)|*.bmp|All Files (*.*)|*.*.
        /// </summary>
        internal static string strSaveImageFilter {
            get {
                return ResourceManager.GetString("strSaveImageFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search Column.
        /// </summary>
        internal static string strSearchColumn {
            get {
                return ResourceManager.GetString("strSearchColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select.
        /// </summary>
        internal static string strSelect {
            get {
                return ResourceManager.GetString("strSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Encoder.
        /// </summary>
        internal static string strSelect_0_Encoder {
            get {
                return ResourceManager.GetString("strSelect_0_Encoder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} Selected Records.
        /// </summary>
        internal static string strSelected_0_Records {
            get {
                return ResourceManager.GetString("strSelected_0_Records", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The suspension is complete..
        /// </summary>
        internal static string strSuspensionComplete {
            get {
                return ResourceManager.GetString("strSuspensionComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The template file {0} cannot be opened..
        /// </summary>
        internal static string strTemplateCannotBeOpened {
            get {
                return ResourceManager.GetString("strTemplateCannotBeOpened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The template does not exist or cannot be accessed. Cannot preview card..
        /// </summary>
        internal static string strTemplateMissing {
            get {
                return ResourceManager.GetString("strTemplateMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template View.
        /// </summary>
        internal static string strTemplateView {
            get {
                return ResourceManager.GetString("strTemplateView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The sequence may take several seconds to complete. 
        /// 
        ///Do not remove the power while printing..
        /// </summary>
        internal static string strThisMayTakeSeveralSeconds {
            get {
                return ResourceManager.GetString("strThisMayTakeSeveralSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total Records.
        /// </summary>
        internal static string strTotalRecords {
            get {
                return ResourceManager.GetString("strTotalRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transport Status.
        /// </summary>
        internal static string strTransportStatus {
            get {
                return ResourceManager.GetString("strTransportStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to initialize laser. Please verify that the laser is connected and powered on..
        /// </summary>
        internal static string strUnableToInitializeLaser {
            get {
                return ResourceManager.GetString("strUnableToInitializeLaser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The operation could not be completed because at least one of the selected records was not editable..
        /// </summary>
        internal static string strUnableToReplaceReadOnly {
            get {
                return ResourceManager.GetString("strUnableToReplaceReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown card information error: {0}.
        /// </summary>
        internal static string strUnknownCardInfoError {
            get {
                return ResourceManager.GetString("strUnknownCardInfoError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown user.
        /// </summary>
        internal static string strUnknownUser {
            get {
                return ResourceManager.GetString("strUnknownUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voiding Records..
        /// </summary>
        internal static string strVoidingRecords {
            get {
                return ResourceManager.GetString("strVoidingRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The record could not be voided because the current template is not set..
        /// </summary>
        internal static string strVoidInvalidOperation {
            get {
                return ResourceManager.GetString("strVoidInvalidOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Void Record.
        /// </summary>
        internal static string strVoidQuestion {
            get {
                return ResourceManager.GetString("strVoidQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Void Records....
        /// </summary>
        internal static string strVoidRecord {
            get {
                return ResourceManager.GetString("strVoidRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        internal static string strWarning {
            get {
                return ResourceManager.GetString("strWarning", resourceCulture);
            }
        }
    }
}
