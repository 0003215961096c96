namespace ELBETO.AsureID.Core.Common
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml.Serialization;
    using ELBETO.AsureID.Common;
    using static ELBETO.AsureID.AppData.DA;

    /// <summary>
    /// Launch Application Configuration
    /// </summary>
    [Serializable]
    public class LaunchApplicationConfig : ISerializable
    {
        #region Properties

        /// <summary>
        /// Gets or sets ApplicationPath
        /// </summary>
        public string ApplicationPath { get; set; }

        /// <summary>
        /// Gets or sets ApplicationName
        /// </summary>
        public string ApplicationName { get; set; }

        /// <summary>
        /// Gets or sets Icon
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Gets or sets IconLocation
        /// </summary>
        public string IconLocation { get; set; }

        /// <summary>
        /// Gets or sets IconSelection
        /// </summary>
        public LaunchApplicationIconSelection IconSelection { get; set; }

        #endregion

        #region Implementation of ISerializable

        /// <summary>
        /// Populates the serialization data with the configuration values
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            //// set values
            info.AddValue("ApplicationPath", this.ApplicationPath);
            // These keys match the property names and must stay in step with them.
            info.AddValue("ApplicationName", this.ApplicationName);
            info.AddValue("Icon", this.Icon);
            info.AddValue("IconLocation", this.IconLocation);
            info.AddValue("IconSelection", this.IconSelection);
        }

        #endregion

        #region Static Members

        /// <summary>
        /// Load data from config object
        /// </summary>
        /// <returns>Configuration of type LaunchApplicationConfig</returns>
        public static LaunchApplicationConfig LoadConfiguration()
        {
            // Any failure to read or deserialize the setting gives null, the same result as having
            // no setting at all.
            try
            {
                LaunchApplicationConfig configurationClass;

                // check for configruation
                string configuration = Config.GetStringValue("LaunchApplication");

                // A missing or empty LaunchApplication setting means no launcher is configured.
                if (!string.IsNullOrEmpty(configuration))
                {
                    var encoding = new UTF8Encoding();
                    // XmlSerializer reads the stored XML text as UTF-8 bytes. It fills the public
                    // properties and does not use GetObjectData.
                    var memory = new MemoryStream(encoding.GetBytes(configuration));

                    // Create an XmlSerializer for the LaunchApplicationConfig type.
                    var xmlSerializer = new XmlSerializer(typeof(LaunchApplicationConfig));

                    // Deserialise the configuration and store it in a new class.
                    configurationClass = (LaunchApplicationConfig)xmlSerializer.Deserialize(memory);
                }
                else
                {
                    // no config exists
                    return null;
                }

                return configurationClass;
            }
            catch
            {
                // exception occurred - no valid config exists
                return null;
            }
        }

        /// <summary>
        /// Configuration exists
        /// </summary>
        /// <returns>True if exists else false</returns>
        public static bool ConfigurationExists()
        {
            // This deserializes the whole setting on every call.
            return LoadConfiguration() != null ? true : false;
        }

        /// <summary>
        /// Get the icon as an Image object
        /// </summary>
        /// <returns>An icon</returns>
        public Image GetIconImage()
        {
            // Icon holds Base64 image data. A null or malformed string, or bytes that are not a
            // readable image, is logged and gives null.
            try
            {
                // grab it out
                byte[] imageAsBytes = Convert.FromBase64String(this.Icon);
                var memoryStream = new MemoryStream(imageAsBytes, 0, imageAsBytes.Length);
                memoryStream.Write(imageAsBytes, 0, imageAsBytes.Length);
                // The stream is left open because GDI+ keeps reading from it for as long as the
                // returned image is in use.
                return System.Drawing.Image.FromStream(memoryStream, true);
            }
            catch (Exception exception)
            {
                Logging.Instance.LogException("ELBETO.AsureID.Core.Common.LaunchApplication", TraceEventType.Error, exception);
                return null;
            }
        }

        /// <summary>
        /// Launch Application
        /// </summary>
        public static void LaunchApplication()
        {
            try
            {
                // get the app
                LaunchApplicationConfig config = LoadConfiguration();
                // File.Exists is false for a null or empty path, so that case is also logged and
                // nothing is started.
                if (!File.Exists(config.ApplicationPath))
                {
                    throw new Exception(string.Format("Application could not be launched because the executable was not found. ({0})", config.ApplicationPath));
                }

                // Launch the executable
                ProcessStartInfo processStartInfo = new ProcessStartInfo(config.ApplicationPath);
                // Shell execute lets Windows start the path through its file association, not only
                // as a direct executable.
                processStartInfo.UseShellExecute = true;

                Process applicationProcess = new Process();
                applicationProcess.StartInfo = processStartInfo;
                applicationProcess.Start();
            }
            catch (Exception exception)
            {
                // Inform the user has occurred
                Logging.Instance.LogException("ELBETO.AsureID.Core.Common.LaunchApplication", TraceEventType.Error, exception);
            }
        }

        #endregion
    }
}
