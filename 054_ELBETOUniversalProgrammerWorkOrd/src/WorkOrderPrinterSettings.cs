using System.Collections.Generic;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    /// <summary>
    /// The print choices of every work order, by work order ID; stored as XML in the
    /// "WorkOrderPrinterSettings" config value.
    /// </summary>
    public class WorkOrderPrinterSettings
    {
        public List<WorkOrderPrinterSetting> Settings { get; set; }

        public WorkOrderPrinterSettings()
        {
            Settings = new List<WorkOrderPrinterSetting>();
        }

        /// <summary>
        /// The setting of that work order, or null when it has none.
        /// </summary>
        public WorkOrderPrinterSetting GetPrinterSettingByWorkOrderID(int workOrderID)
        {
            return Settings.Find(s => s.WorkOrderID == workOrderID);
        }

        /// <summary>
        /// Replaces (or adds) the setting of that work order.
        /// </summary>
        public void SetPrinterSettingByWorkOrderID(int workOrderID, WorkOrderPrinterSetting setting)
        {
            Settings.RemoveAll(s => s.WorkOrderID == workOrderID);
            setting.WorkOrderID = workOrderID;
            Settings.Add(setting);
        }
    }
}
