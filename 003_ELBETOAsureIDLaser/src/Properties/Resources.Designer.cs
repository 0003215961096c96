namespace ELBETO.AsureID.Laser.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // The part's Designer file is missing: written again from the members LaserManager reads.
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ELBETO.AsureID.Laser.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Positioning the card back....
        /// </summary>
        internal static string AutoPositionCardBack {
            get {
                return ResourceManager.GetString("AutoPositionCardBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Positioning the card front....
        /// </summary>
        internal static string AutoPositionCardFront {
            get {
                return ResourceManager.GetString("AutoPositionCardFront", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Camera calibration correlation.
        /// </summary>
        internal static string CameraCalibrationCorrelation {
            get {
                return ResourceManager.GetString("CameraCalibrationCorrelation", resourceCulture);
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
        ///   Looks up a localized string similar to Error sending the get log command to the laser..
        /// </summary>
        internal static string ErrorSendingGetLogCommandToLaser {
            get {
                return ResourceManager.GetString("ErrorSendingGetLogCommandToLaser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid response from the laser telnet server..
        /// </summary>
        internal static string InvalidResponseFromTelnetServer {
            get {
                return ResourceManager.GetString("InvalidResponseFromTelnetServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Laser marking the card back....
        /// </summary>
        internal static string LaserMarkingCardBack {
            get {
                return ResourceManager.GetString("LaserMarkingCardBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Laser marking the card front....
        /// </summary>
        internal static string LaserMarkingFrontCardSide {
            get {
                return ResourceManager.GetString("LaserMarkingFrontCardSide", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Laser warming up....
        /// </summary>
        internal static string LaserWarming {
            get {
                return ResourceManager.GetString("LaserWarming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No response from the laser telnet server..
        /// </summary>
        internal static string NoResponseFromTelnetServer {
            get {
                return ResourceManager.GetString("NoResponseFromTelnetServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotating to the card back....
        /// </summary>
        internal static string RotatingToCardBack {
            get {
                return ResourceManager.GetString("RotatingToCardBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotating to the card front....
        /// </summary>
        internal static string RotatingToCardFront {
            get {
                return ResourceManager.GetString("RotatingToCardFront", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to connect to the laser..
        /// </summary>
        internal static string UnableToConnectToLaser {
            get {
                return ResourceManager.GetString("UnableToConnectToLaser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting for the card to dock in the laser....
        /// </summary>
        internal static string WaitingForCardToDockInLaser {
            get {
                return ResourceManager.GetString("WaitingForCardToDockInLaser", resourceCulture);
            }
        }
    }
}
