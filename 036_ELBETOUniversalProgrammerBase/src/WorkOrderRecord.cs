using System;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// One stored work order: its ID, name, when it was last opened and (when asked for) its XML.
    /// </summary>
    [Serializable]
    public class WorkOrderRecord
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public DateTime LastOpenedDate { get; set; }
        public string WorkOrderData { get; set; }

        /// <summary>
        /// The saved layout of the work order's record grid.
        /// </summary>
        public byte[] GridLayout { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
