using System;
using System.Diagnostics;
using System.IO;
using static ELBETO.AsureID.AppData.DA;
using static ELBETO.AsureID.CardData.DataSource;
using ELBETO.AsureID.License;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.QuantrakServerUtility;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Common.Controls.Options
{
    /// <summary>
    /// Static helpers that read and write application settings through Config.
    /// </summary>
    public class SettingsUtils
    {
        /// <summary>
        /// Static event to monitor Image formats change
        /// </summary>
        public static event EventHandler<ImageFormatChangedEventArgs> ImageFormatChanged;

        /// <summary>
        /// A missing, empty or unparsable value makes Enum.Parse throw, so Jpeg is returned.
        /// Matching is by member name and is case-sensitive.
        /// </summary>
        public static ImageFormat LoadDefaultImageFormatFromSettings()
        {
            ImageFormat imageFormat = ImageFormat.Jpeg;
            try
            {
                imageFormat = (ImageFormat)Enum.Parse(typeof(ImageFormat), Config.GetStringValue("DefaultImageFormat"));
            }
            catch 
            {                
            }
            return imageFormat;
        }

        public static void SaveDefaultImageFormatSetting(ImageFormat imageFormat)
        {
            Config.Update("DefaultImageFormat", imageFormat);

            // Handlers receive typeof(SettingsUtils) as sender because there is no instance.
            if (ImageFormatChanged != null)
            {
                ImageFormatChanged(typeof(SettingsUtils), new ImageFormatChangedEventArgs(imageFormat));
            }
        }

        /// <summary>
        /// Loads default field settings for a keyed field.
        /// </summary>
        /// <param name="origin">Object loading the method</param>
        /// <param name="configKey">Key to load settings from</param>
        public static TemplateObjectText LoadDefaultFieldFormattingFromSettings(object origin, string configKey)
        {
            // The stored text is KeyEncoder-encoded XML written by
            // SaveDefaultFieldFormattingToSettings. Both sides must use the same encoder and type.
            string decodedValue = Config.GetStringValue(configKey);
            // A missing key returns null silently. A decode or XML failure is logged and also
            // returns null, so callers must handle null.
            if (!string.IsNullOrEmpty(decodedValue))
            {
                try
                {
                    //Decode the stored value and deserialize it
                    using (StringReader stringReader = new StringReader(KeyEncoder.Decode(decodedValue)))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(TemplateObjectText));
                        return (TemplateObjectText)serializer.Deserialize(stringReader);
                    }
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(origin, TraceEventType.Error, ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Save default field settings for a keyed field to the application settings.
        /// </summary>
        /// <param name="origin">Object loading the method</param>
        /// <param name="configKey">Key to save settings to</param>
        public static void SaveDefaultFieldFormattingToSettings(object origin, string configKey, TemplateObjectText defaultTemplateObjectText)
        {
            // Errors are logged and not rethrown. Config.Update runs only after serialization
            // succeeds, so a failed save leaves the previous value in place.
            try
            {
                using (StringWriter stringWriter = new StringWriter())
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(TemplateObjectText));
                    serializer.Serialize(stringWriter, defaultTemplateObjectText);
                    //Encode the serialized object for storing
                    Config.Update(configKey, KeyEncoder.Encode(stringWriter.ToString()));
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(origin, TraceEventType.Error, ex);
            }
        }


    }
}
