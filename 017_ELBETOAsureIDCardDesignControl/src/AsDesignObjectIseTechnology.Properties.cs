using System.Windows.Forms;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// The properties part of the iClassSe encoding technology: its chip, applications and
    /// fields shown in the iClassSe encoding panel.
    /// </summary>
    public partial class AsDesignObjectIseTechnology
    {
        public bool ShowProperties(DataSourceManager dataSourceManager, bool addingObject)
        {
            using (PropertiesDialog dialog = new PropertiesDialog(new iClassSeEncodingControl(this, dataSourceManager)))
            {
                return dialog.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// The access of an iClassSe field is fixed by its work order; nothing changes here.
        /// </summary>
        public void ChangeApplicationFieldAccess(DataSourceManager DataSourceManager, FieldTagInfo fieldInfo, FieldAccess fieldAccess)
        {
        }
    }
}
