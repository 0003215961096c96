/*
 * Gathers everything a set of work orders needs and hands it to one key store loaded from a
 * plug-in DLL, or has that store import a package. KeyStores loads every listed store on first use
 * and keeps the result for the rest of the process, even a partial or empty one. ActiveStore then
 * picks the store whose ID equals ActiveKeyStoreID. Both public operations catch every exception,
 * log it and return false, so callers learn of a failure only through that result and the log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.Core
{
    /// <summary>
    /// Exports work orders with the keys, key sets and formats they use, and imports such packages,
    /// through the active key store plug-in (IExportStore). The key stores are listed in
    /// CustomKeyStorePluginConfig.xml (&lt;Plugins&gt;&lt;Plugin Name Dll Class ID/&gt;&lt;/Plugins&gt;)
    /// in the "Custom Key Store Plugins" folder of the program data.
    /// </summary>
    public static class ExportManager
    {
        /// <summary>
        /// Null until KeyStores first runs; nothing shown here resets it, so the config file is
        /// read at most once.
        /// </summary>
        private static SortedList<uint, IExportStore> _keyStores = null;

        /// <summary>
        /// The ID of the key store used; 1, the default store, unless set.
        /// </summary>
        public static uint ActiveKeyStoreID { get; set; } = 1;

        public static string KeyStorePluginDirectory
        {
            // The result ends with a backslash, so callers append file names to it directly.
            get { return PluginManager.RootProgramDataDir + @"Custom Key Store Plugins\"; }
        }

        public static SortedList<uint, IExportStore> KeyStores
        {
            get
            {
                if (_keyStores == null)
                {
                    // The list is assigned before loading, so a load that fails still leaves a
                    // non-null list and is not tried again.
                    _keyStores = new SortedList<uint, IExportStore>();
                    try
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.Load(KeyStorePluginDirectory + "CustomKeyStorePluginConfig.xml");
                        foreach (XmlNode node in xmlDoc.DocumentElement.SelectNodes("Plugin"))
                        {
                            string dll = node.Attributes["Dll"].Value;
                            // A Dll value holding a slash or backslash is used as a path as given,
                            // while a bare file name is looked up in the plug-in folder; the class
                            // name is matched ignoring case.
                            IExportStore store = (IExportStore)Assembly.LoadFrom(dll.Contains(@"\") || dll.Contains("/") ? dll : KeyStorePluginDirectory + dll).CreateInstance(node.Attributes["Class"].Value, true);
                            store.StoreID = uint.Parse(node.Attributes["ID"].Value);
                            // A failing entry ends the loop: a missing attribute, DLL or class, an
                            // ID that does not parse, or an ID used twice (Add throws). Stores
                            // added before it stay, later ones are skipped, and the error is only
                            // logged.
                            _keyStores.Add(store.StoreID, store);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Instance.LogException(typeof(ExportManager), TraceEventType.Error, ex);
                    }
                }
                return _keyStores;
            }
        }

        private static IExportStore ActiveStore
        {
            get
            {
                IExportStore store;
                // An ID not among the loaded stores throws, which is every ID when loading failed;
                // both callers below turn that into a logged false.
                if (!KeyStores.TryGetValue(ActiveKeyStoreID, out store))
                    throw new InvalidOperationException(string.Format("Key store {0} is not installed.", ActiveKeyStoreID));
                return store;
            }
        }

        /// <summary>
        /// Hands the work orders (with their XML), the key sets they use, the custom keys and the
        /// formats (when asked) and the encoder's admin keys to the active store.
        /// </summary>
        public static bool ExportWorkOrdersAndRelatedKeyInfo(Control invokableControl, IDataManager dataManager, string encoderName, IList<WorkOrderRecord> workOrders, bool exportCustomKeys, bool exportFormats)
        {
            try
            {
                string engineID = SamManager.GetSamEngineID(encoderName);
                ExportParameters exportParams = new ExportParameters(invokableControl, dataManager, encoderName);
                exportParams.WorkOrderRecords = workOrders;
                List<KeySet> keySets = new List<KeySet>();
                // The list is attached before it is filled, so the entries the loop adds reach the
                // store through the same reference.
                exportParams.KeySets = keySets;
                exportParams.Formats = exportFormats ? new List<string>() : null;

                foreach (WorkOrderRecord record in workOrders)
                {
                    string errorMsg;
                    WorkOrder workOrder = WorkOrder.DeserializeWorkOrderData(record.WorkOrderData, out errorMsg);
                    // A work order whose data does not deserialize is skipped; its error text goes
                    // neither to the store nor to the log.
                    if (workOrder == null)
                        continue;
                    // Built anew for each work order from all known keys, key set items and
                    // customer keys of the encoder's engine, so each instruction can resolve the
                    // key sets it refers to.
                    WorkOrderExecuteInfo executeInfo = new WorkOrderExecuteInfo(encoderName, dataManager.KeyManager.RetrieveAllKnownKeys(engineID, true),
                        dataManager.KeyManager.RetrieveAllKeySetItems(engineID, true), dataManager.KeyManager.RetrieveAllCustomerKeys(engineID, true), dataManager.FormatManager, null);
                    foreach (IWorkOrderInstruction instruction in workOrder.WorkInstructions)
                    {
                        IList<string> keySetNames;
                        instruction.GetReferencedKeyInfo(executeInfo, out keySetNames);
                        foreach (string keySetName in keySetNames)
                        {
                            // Key sets are unique by name across all work orders: if two orders
                            // both name set A and one names B, the list ends as A, B.
                            if (!keySets.Exists(k => k.KeySetName == keySetName))
                                keySets.Add(new KeySet(dataManager.KeyManager, keySetName, engineID));
                        }
                        string format = instruction.GetReferencedFormat();
                        // Formats are collected only when asked; empty names and repeats are
                        // dropped, so the store gets each format once, in first-seen order.
                        if (exportFormats && !string.IsNullOrEmpty(format) && !exportParams.Formats.Contains(format))
                            exportParams.Formats.Add(format);
                    }
                }

                if (exportCustomKeys)
                {
                    exportParams.CustomKeys = Key.RetrieveAllCustomerKeys(engineID, dataManager.KeyManager, encoderName, true);
                }
                // Admin keys are added only while a SAM is authenticated; otherwise that property
                // keeps whatever ExportParameters holds by default.
                if (SamAuthentication.CurrentSam != null)
                {
                    exportParams.EncoderAdminKeys = SamAuthentication.CurrentSam.GetEncoderAdminKeysPassive();
                }

                ActiveStore.StoreExportData(exportParams);
                // True means only that StoreExportData returned without throwing.
                return true;
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(typeof(ExportManager), TraceEventType.Error, ex);
                return false;
            }
        }

        /// <summary>
        /// Lets the active store import a package into the data manager.
        /// </summary>
        public static bool Import(Control invokableControl, IDataManager dataManager, string encoderName, out IList<int> importedWorkOrderIDs)
        {
            // Assigned first so the catch path can return. On an exception the caller sees this
            // empty list, unless the store had already set its own.
            importedWorkOrderIDs = new List<int>(0);
            try
            {
                return ActiveStore.ImportDataFromStore(invokableControl, dataManager, encoderName, out importedWorkOrderIDs);
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(typeof(ExportManager), TraceEventType.Error, ex);
                return false;
            }
        }
    }
}
