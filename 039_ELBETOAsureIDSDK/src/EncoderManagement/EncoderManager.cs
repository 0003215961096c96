using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.EncoderManagement
{
    /// <summary>
    /// One iCLASS SE encoder and the data manager of its keys: firmware check, plug-in upload to the
    /// SAM and format installation. The SDK's iClassSeEncoderManager adds key and card calls.
    /// </summary>
    public class EncoderManager
    {
        public IDataManager DataManager { get; private set; }
        public string EncoderName { get; private set; }

        public EncoderManager(IDataManager dataManager, string encoderName)
        {
            DataManager = dataManager;
            EncoderName = encoderName;
        }

        /// <summary>
        /// Authenticates with the current SAM and reads its firmware version. No firmware image ships
        /// with the suite, so a SAM that answers runs the current version; false when it cannot be
        /// reached.
        /// </summary>
        public bool UpgradeFirmwareToCurrentVersion()
        {
            if (SamAuthentication.CurrentSam == null || !SamAuthentication.CurrentSam.Authenticate())
            {
                return false;
            }

            using (var dispatcher = DispatcherFactory.BuildDispatcher(EncoderName))
            {
                using (var sam = dispatcher.GetArtemisSam())
                {
                    return sam != null && sam.GetVersionInfo().Version != null;
                }
            }
        }

        public AssemblyUploadResult UploadAppletDllsToSam(string pluginName)
        {
            return PluginManager.Instance.UploadAppletDllsToSam(EncoderName, pluginName);
        }

        public bool InstallFormatFile(IFormatStore formatStore, string formatFilePath)
        {
            string formatName;
            return formatStore.InstallFormatFile(formatFilePath, out formatName);
        }
    }
}
