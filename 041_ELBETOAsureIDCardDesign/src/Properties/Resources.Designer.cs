namespace ELBETO.AsureID.CardDesign.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // The card design applet's own resources (Properties/Resources.resx).
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ELBETO.AsureID.CardDesign.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap BackgroundAdd {
            get {
                object obj = ResourceManager.GetObject("BackgroundAdd", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add a background.
        /// </summary>
        internal static string BackgroundAddGroupCaption {
            get {
                return ResourceManager.GetString("BackgroundAddGroupCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add to back.
        /// </summary>
        internal static string BackgroundAddToBack {
            get {
                return ResourceManager.GetString("BackgroundAddToBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add to front.
        /// </summary>
        internal static string BackgroundAddToFront {
            get {
                return ResourceManager.GetString("BackgroundAddToFront", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Card back.
        /// </summary>
        internal static string CardBackSelectBackground {
            get {
                return ResourceManager.GetString("CardBackSelectBackground", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Card front.
        /// </summary>
        internal static string CardFrontSelectBackground {
            get {
                return ResourceManager.GetString("CardFrontSelectBackground", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap Database__2_ {
            get {
                object obj = ResourceManager.GetObject("Database__2_", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap Database_Options {
            get {
                object obj = ResourceManager.GetObject("Database_Options", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static global::System.Drawing.Bitmap DatabaseRemove {
            get {
                object obj = ResourceManager.GetObject("DatabaseRemove", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data sources are not available at this license level..
        /// </summary>
        internal static string DataSourceDropdownDisabledTooltip {
            get {
                return ResourceManager.GetString("DataSourceDropdownDisabledTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data sources cannot be changed while the template is linked to a data view..
        /// </summary>
        internal static string DataSourceDropdownDisabledWhenLinkedToDataView {
            get {
                return ResourceManager.GetString("DataSourceDropdownDisabledWhenLinkedToDataView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add, edit or remove the data sources of this template..
        /// </summary>
        internal static string DataSourceDropdownTooltip {
            get {
                return ResourceManager.GetString("DataSourceDropdownTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The template is already linked to a data source..
        /// </summary>
        internal static string DataViewDisabledAlreadyLinkedTooltip {
            get {
                return ResourceManager.GetString("DataViewDisabledAlreadyLinkedTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data views are not available for templates that use the native database..
        /// </summary>
        internal static string DataViewDisabledNativeDatabaseTooltip {
            get {
                return ResourceManager.GetString("DataViewDisabledNativeDatabaseTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objects on the back of the card will be removed. Continue?.
        /// </summary>
        internal static string DualToSingleSidedWarningText {
            get {
                return ResourceManager.GetString("DualToSingleSidedWarningText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This feature is not available at your license level..
        /// </summary>
        internal static string FeatureUnavailable {
            get {
                return ResourceManager.GetString("FeatureUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        internal static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save the changes to the current template?.
        /// </summary>
        internal static string SaveCurrentTemplatePrompt {
            get {
                return ResourceManager.GetString("SaveCurrentTemplatePrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The template is not bound to a database..
        /// </summary>
        internal static string TemplateNotBound {
            get {
                return ResourceManager.GetString("TemplateNotBound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The template has not been saved yet. Save it first..
        /// </summary>
        internal static string TemplateNotSaved {
            get {
                return ResourceManager.GetString("TemplateNotSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The template could not be saved after unbinding..
        /// </summary>
        internal static string TemplateUnbindSaveError {
            get {
                return ResourceManager.GetString("TemplateUnbindSaveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unbinding template....
        /// </summary>
        internal static string Unbind {
            get {
                return ResourceManager.GetString("Unbind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Document.
        /// </summary>
        internal static string UnitDocument {
            get {
                return ResourceManager.GetString("UnitDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Document units (1/300 inch).
        /// </summary>
        internal static string UnitDocumentHint {
            get {
                return ResourceManager.GetString("UnitDocumentHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inches.
        /// </summary>
        internal static string UnitInches {
            get {
                return ResourceManager.GetString("UnitInches", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Millimeters.
        /// </summary>
        internal static string UnitMillimeters {
            get {
                return ResourceManager.GetString("UnitMillimeters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pixels.
        /// </summary>
        internal static string UnitPixel {
            get {
                return ResourceManager.GetString("UnitPixel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Screen pixels.
        /// </summary>
        internal static string UnitPixelHint {
            get {
                return ResourceManager.GetString("UnitPixelHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Points.
        /// </summary>
        internal static string UnitPoint {
            get {
                return ResourceManager.GetString("UnitPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Points (1/72 inch).
        /// </summary>
        internal static string UnitPointHint {
            get {
                return ResourceManager.GetString("UnitPointHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are not allowed to print cards..
        /// </summary>
        internal static string UserPrintAccessRestriction {
            get {
                return ResourceManager.GetString("UserPrintAccessRestriction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        internal static string WarningText {
            get {
                return ResourceManager.GetString("WarningText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fit card in view.
        /// </summary>
        internal static string ZoomToFitCardInView {
            get {
                return ResourceManager.GetString("ZoomToFitCardInView", resourceCulture);
            }
        }
    }
}
