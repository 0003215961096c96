/*
 * Holds shared constants and state enums: an XML namespace and element names for bootstrapper
 * application data, and the three state machines that StateMonitor stores and reports through its
 * change events.
 */
namespace IxtaTia
{
    public class Defs
    {
        #region FIXED

        public const string BOOTSTRAPPER_XML_NAMESPACE = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";
        public const string BOOTSTRAPPER_XML_BUNDLE = "WixBundleProperties";
        public const string BOOTSTRAPPER_XML_PREREQUISITE = "WixMbaPrereqInformation";
        public const string BOOTSTRAPPER_XML_PACKAGE = "WixPackageProperties";
        public const string BOOTSTRAPPER_XML_FEATURE = "WixPackageFeatureInfo";


        #region State Machines

        /// <summary>
        /// Initialized is given the same value as Initializing, so the two cannot be told apart at
        /// run time and cannot both appear as switch labels; NoUserInterface takes the next value
        /// after them.
        /// </summary>
        public enum BootstrapperState
        {
            Cancelling,
            Cancelled,
            Initializing,
            Initialized = Initializing,
            NoUserInterface,
            UserInterface,
            Finished
        }
        public enum InstallState
        {
            Initializing,
            Detecting,
            Detected,
            Planning,
            Planned,
            Applying,
            Applied,
            Failed
        }

        public enum ProductState
        {
            Absent,
            Installed,
            Installed_Newer,
            Installed_Older,
            Unknown
        }
        #endregion

        #endregion //FIXED
    }
}
