/*
 * Pushes the SNMP items of an XML configuration file to the SAM of a matching encoder, and stores
 * them in a database when no connected encoder matches. UploadConfigFile walks each
 * /Artemis/Configuration node and takes the DeviceID of its first TargetDevice. It tries the
 * current encoder first, then the other available readers, through UploadConfigItemsToEncoder,
 * which opens a dispatcher, compares the device ID with the SAM's engine ID and sends each item.
 * IsKeyFile separately reports whether the file's first item is typed as a key.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using QuaroFen.Smartcard.CardEdge.Artemis;
using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Asn1.Messaging.Artemis.Support;

namespace ELBETO.UniversalProgrammer.Base
{
    public class ConfigFileManager
    {
        /// <summary>
        /// Returns the result of the last configuration handled, and EncoderIdMismatch when there
        /// are no Configuration nodes. An exception outside the per-item catch is logged and gives
        /// Error, for example a missing file, bad XML or a TargetDevice without DeviceID.
        /// </summary>
        public static UploadResult UploadConfigFile(IEncoderConfigDataManager encoderConfigDataMan, string currentEncoder, string configFilePath)
        {
            try
            {
                UploadResult ur = UploadResult.EncoderIdMismatch;

                // Filled at most once per call, the first time a configuration needs a search
                // beyond the current encoder, then reused for later configurations.
                List<string> readers = null;

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(configFilePath);

                XmlNodeList configurations = xmlDoc.SelectNodes("/Artemis/Configuration");
                foreach (XmlNode config in configurations)
                {
                    XmlNodeList targetNodeList = config.SelectNodes("TargetDevice");
                    // A configuration without a TargetDevice ends the whole call at once, even if
                    // earlier configurations were already uploaded.
                    if (targetNodeList.Count == 0)
                    {
                        return UploadResult.MissingEncoderID;
                    }
                    string strTargetDeviceID = targetNodeList[0].Attributes["DeviceID"].Value;

                    XmlNodeList items = config.SelectNodes("Item");

                    if (!string.IsNullOrEmpty(currentEncoder))
                    {
                        ur = UploadConfigItemsToEncoder(currentEncoder, strTargetDeviceID, items);
                    }
                    else
                    {
                        ur = UploadResult.EncoderIdMismatch;
                    }

                    if (ur == UploadResult.EncoderIdMismatch)
                    {
                        if (readers == null)
                        {
                            readers = UEReaderManager.GetAvailableReaders();
                        }
                        foreach (string reader in readers)
                        {
                            // The current encoder was already tried, so it is skipped. The loop
                            // stops at the first reader whose result is not EncoderIdMismatch,
                            // whether that is Success, Error or CounterAlreadyUploaded.
                            if (reader != currentEncoder)
                            {
                                ur = UploadConfigItemsToEncoder(reader, strTargetDeviceID, items);
                                if (ur == UploadResult.EncoderIdMismatch)
                                {
                                    continue;
                                }
                                break;
                            }
                        }

                        // The database fallback runs whenever no reader succeeded, including when
                        // a reader returned Error or CounterAlreadyUploaded.
                        if (ur != UploadResult.Success)
                        {
                            if (encoderConfigDataMan != null)
                            {
                                foreach (XmlNode item in items)
                                {
                                    try
                                    {
                                        string snmpCreate = item.Attributes["SNMP"].Value;

                                        // An item whose device ID and SNMP string are already
                                        // recorded is not saved again, but it still counts as
                                        // stored.
                                        if (!encoderConfigDataMan.DuplicateEntryExists(strTargetDeviceID, snmpCreate))
                                        {
                                            IEncoderConfig encoderConfig = encoderConfigDataMan.CreateEncoderConfigDataRecord();
                                            encoderConfig.EngineID = strTargetDeviceID;
                                            encoderConfig.SnmpCreate = snmpCreate;
                                            encoderConfig.Description = item.Attributes["DisplayName"].Value;
                                            encoderConfig.Save();
                                        }

                                        ur = UploadResult.CounterStoredInDB;
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failing item is logged and skipped, and ur keeps its
                                        // earlier value, so if every item fails the earlier result
                                        // stands.
                                        Logging.Instance.LogException(typeof(ConfigFileManager), System.Diagnostics.TraceEventType.Error, ex);
                                    }
                                }
                            }
                        }
                    }

                    // After a mismatch, Success or CounterAlreadyUploaded the next configuration
                    // is tried, while Error and CounterStoredInDB stop the loop. With two
                    // configurations where the first falls back to the database, the second is
                    // never processed and CounterStoredInDB is returned.
                    if (ur == UploadResult.EncoderIdMismatch)
                    {
                        Logging.Instance.LogEvent(typeof(ConfigFileManager), System.Diagnostics.TraceEventType.Information, string.Format("Encoder with Engine ID {0} not found. Unable to load configuration to encoder.", strTargetDeviceID));
                    }
                    else if (ur == UploadResult.CounterAlreadyUploaded)
                    {
                        continue;
                    }
                    else if (ur != UploadResult.Success)
                    {
                        break;
                    }
                }
                return ur;
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(typeof(ConfigFileManager), System.Diagnostics.TraceEventType.Error, ex);
            }
            return UploadResult.Error;
        }

        /// <summary>
        /// Builds the default dispatcher for the named reader and uploads only if the target ID
        /// equals the SAM's chip-specific engine ID. Items go out in document order, so a failure
        /// part-way leaves the earlier items already sent. The using blocks dispose the SAM and the
        /// dispatcher on every path.
        /// </summary>
        private static UploadResult UploadConfigItemsToEncoder(string encoderName, string strTargetDeviceID, XmlNodeList items)
        {
            try
            {
                using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(encoderName))
                {
                    using (ArtemisSam sam = dispatcher.GetArtemisSam())
                    {
                        if (strTargetDeviceID == sam.ChipSpecificEngineId)
                        {
                            foreach (XmlNode item in items)
                            {
                                string snmpCreate = item.Attributes["SNMP"].Value;
                                sam.ExchangeSnmpMessage(snmpCreate);
                            }
                            return UploadResult.Success;
                        }
                        return UploadResult.EncoderIdMismatch;
                    }
                }
            }
            catch (ArtemisMessageException ex)
            {
                Logging.Instance.LogException(typeof(ConfigFileManager), System.Diagnostics.TraceEventType.Error, ex);
                // Only these two Artemis error codes are mapped; any other code falls through to
                // Error.
                if (ex.ErrorCode == ErrorCode.Any.CounterAlreadyInCreatedState)
                {
                    return UploadResult.CounterAlreadyUploaded;
                }
                else if (ex.ErrorCode == ErrorCode.Any.IdentifierNotMatching)
                {
                    return UploadResult.EncoderIdMismatch;
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(typeof(ConfigFileManager), System.Diagnostics.TraceEventType.Error, ex);
            }
            return UploadResult.Error;
        }

        /// <summary>
        /// Checks only the first Item under any Configuration, against the case-sensitive Type
        /// value "Key". No items, a missing Type attribute, or any load or parse failure gives
        /// false.
        /// </summary>
        public static bool IsKeyFile(string configFilePath)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(configFilePath);

                XmlNodeList itemNodes = xmlDoc.SelectNodes("/Artemis/Configuration/Item");
                if (itemNodes.Count == 0)
                    return false;
                else if (itemNodes[0].Attributes["Type"] != null && itemNodes[0].Attributes["Type"].Value == "Key")
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
