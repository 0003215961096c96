using System.Windows.Forms;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.WorkOrderControl;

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
            // Adding takes a work order: each of its instructions becomes an application, with a
            // data field for each of its fields.
            if (addingObject)
            {
                using (OpenWorkOrderDialog openDialog = new OpenWorkOrderDialog(_workOrderManager))
                {
                    if (openDialog.ShowDialog() != DialogResult.OK || openDialog.SelectedWorkOrder == null)
                        return false;
                    string errMsg;
                    WorkOrderId = openDialog.SelectedWorkOrder.ID;
                    WorkOrder = TemplateIseTechnology.OpenWorkOrder(_workOrderManager, WorkOrderId, out errMsg);
                    foreach (IWorkOrderInstruction instruction in WorkOrder.WorkInstructions)
                    {
                        iClassSeEncodingApplication iseApp = new iClassSeEncodingApplication(instruction);
                        _iClassSeTechObject.AddActiveApplication(iseApp);
                        foreach (iClassSeEncodingParameter iseField in iseApp.FormatParams)
                            CreateDataFieldForAppField(dataSourceManager, iseApp, iseField);
                    }
                    dataSourceManager.DesignControl.ActionHandler.NotifyCardModified();
                    return true;
                }
            }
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
