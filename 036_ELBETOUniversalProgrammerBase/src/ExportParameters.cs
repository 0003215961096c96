/*
 * Carries what an export writes as one object: the constructor sets only the control, data manager
 * and encoder name, and the key, key set, admin key, work order and format properties stay null
 * until the caller sets the ones it exports.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// What an export store writes: keys, key sets, admin keys, work orders and formats.
    /// </summary>
    public class ExportParameters
    {
        public Control InvokableControl { get; set; }
        public IDataManager DataManager { get; set; }
        public string EncoderName { get; set; }
        public IList<Key> CustomKeys { get; set; }
        public IList<KeySet> KeySets { get; set; }
        public SnmpEncoderAdminKeys EncoderAdminKeys { get; set; }
        public IList<WorkOrderRecord> WorkOrderRecords { get; set; }
        public IList<string> Formats { get; set; }

        public ExportParameters(Control invokableControl, IDataManager dataManager, string encoderName)
        {
            InvokableControl = invokableControl;
            DataManager = dataManager;
            EncoderName = encoderName;
        }
    }
}
