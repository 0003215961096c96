/*
 * Serves encoder configuration records and two encoder settings for iCLASS SE. Each record method
 * calls iClassSeEncoderConfig.Open before using the store, so callers need no setup of their own.
 * Both settings are read from the DA Config store on every access.
 */
using System.Collections.Generic;
using ELBETO.AsureID.AppData;
using static ELBETO.AsureID.AppData.DA;
using Config = ELBETO.AsureID.AppData.DA.Config;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.AsureID.Common
{
    public class iClassSeEncoderConfigDataManager : IEncoderConfigDataManager
    {
        public const int DEFAULT_LOW_CREDENTIALCREDIT_THRESHOLD = 25;

        #region IEncoderConfigDataManager Members

        public List<IEncoderConfig> GetEncoderConfigEntriesForEngineID(string engineID)
        {
            iClassSeEncoderConfig.Open();
            return iClassSeEncoderConfig.GetListForEngineID(engineID);
        }

        public IEncoderConfig CreateEncoderConfigDataRecord()
        {
            iClassSeEncoderConfig.Open();
            return new iClassSeEncoderConfigData();
        }

        /// <summary>
        /// True when the lookup for this engine ID and SNMP create message returns a record, that
        /// is, when it does not return null.
        /// </summary>
        public bool DuplicateEntryExists(string engineID, string snmpCreate)
        {
            iClassSeEncoderConfig.Open();
            return iClassSeEncoderConfig.GetEngineIdAndSnmpCreateMessage(engineID, snmpCreate) != null;
        }

        #endregion
        #region Security Tier-Based Dynamic Key Credit Loading

        /// <summary>
        /// Set to true means the encoder config
        /// won't record dynamic keys or credit
        /// information
        /// </summary>
        public bool DynamicKeyAndCreditLoadingDisabled
        {
            get { return Config.GetBoolValue("DisableDynamicKeyAndCounterStorageAndLoading"); }
        }
        #endregion
        #region Credential Credit SNMP threshold information
        /// <summary>
        /// Falls back to 25 only when the key is absent. A present key is returned as stored,
        /// whatever its value.
        /// </summary>
        public int LowCredentialCreditWarningThreshold
        {
            get
            {
                if (Config.Find("LowCredentialCreditWarningThreshold"))
                {
                    return Config.GetIntValue("LowCredentialCreditWarningThreshold");
                }
                return DEFAULT_LOW_CREDENTIALCREDIT_THRESHOLD;
            }
        }
        #endregion
    }
}
