using System;
using System.Collections.Generic;
using System.Diagnostics;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.Core
{
    /// <summary>
    /// Watches the encoder's credential counters around an encoding: reads them before, and after
    /// the encoding warns (LowCreditWarningHandler) for each counter that fell to the threshold.
    /// </summary>
    public class CreditManager
    {
        private readonly WorkOrder _workOrder;
        private readonly string _readerName;
        private readonly string _secureChannelKey;
        private Dictionary<string, int> _countersBefore = new Dictionary<string, int>();

        public LowCreditWarningDelegate LowCreditWarningHandler { get; set; }

        public CreditManager(WorkOrder workOrder, string readerName, string secureChannelKey)
        {
            _workOrder = workOrder;
            _readerName = readerName;
            _secureChannelKey = secureChannelKey;
        }

        /// <summary>
        /// Reads the counters of every technology the work order uses.
        /// </summary>
        public void RetrieveCountersPreEncoding()
        {
            _countersBefore = ReadCounters();
        }

        /// <summary>
        /// Takes the counters the caller already read (by counter name) for the plug-in.
        /// </summary>
        public void LoadExistingCountersPreEncoding(string pluginName, IDictionary<string, int> counters)
        {
            foreach (KeyValuePair<string, int> counter in counters)
                _countersBefore[pluginName + ":" + counter.Key] = counter.Value;
        }

        public void CheckForLowCountersPostEncoding(int threshold)
        {
            CheckCounters(ReadCounters(), threshold);
        }

        public void CheckForLowCountersPostEncoding(string pluginName, IDictionary<string, int> counters, int threshold)
        {
            Dictionary<string, int> after = new Dictionary<string, int>();
            if (counters != null)
            {
                foreach (KeyValuePair<string, int> counter in counters)
                    after[pluginName + ":" + counter.Key] = counter.Value;
            }
            CheckCounters(after, threshold);
        }

        /// <summary>
        /// Warns once for each counter that is at or below the threshold and was used by the
        /// encoding (lower than before, or not read before).
        /// </summary>
        private void CheckCounters(Dictionary<string, int> after, int threshold)
        {
            foreach (KeyValuePair<string, int> counter in after)
            {
                int before;
                bool used = !_countersBefore.TryGetValue(counter.Key, out before) || counter.Value < before;
                if (used && counter.Value <= threshold && LowCreditWarningHandler != null)
                {
                    LowCreditWarningHandler(string.Format("Only {0} credits are left for {1}.", counter.Value, counter.Key));
                }
            }
        }

        private Dictionary<string, int> ReadCounters()
        {
            Dictionary<string, int> counters = new Dictionary<string, int>();
            if (_workOrder == null)
                return counters;
            List<uint> pluginIDs = new List<uint>();
            foreach (IWorkOrderInstruction instruction in _workOrder.WorkInstructions)
            {
                if (pluginIDs.Contains(instruction.PluginID) || !PluginManager.Instance.PluginList.ContainsKey(instruction.PluginID))
                    continue;
                pluginIDs.Add(instruction.PluginID);
                ITechnologyPlugin plugin = PluginManager.Instance.PluginList[instruction.PluginID];
                Dictionary<string, int> pluginCounters;
                if (plugin.GetCredentialCounters(_readerName, _secureChannelKey, out pluginCounters) && pluginCounters != null)
                {
                    foreach (KeyValuePair<string, int> counter in pluginCounters)
                        counters[plugin.PluginName + ":" + counter.Key] = counter.Value;
                }
                else
                {
                    Logging.Instance.LogEvent(this, TraceEventType.Warning, "Credential counters of {0} could not be read from {1}.", plugin.PluginName, _readerName);
                }
            }
            return counters;
        }
    }
}
