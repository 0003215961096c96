/*
 * Lets the user choose which template objects to copy. Three radio-style options pick a mode, and
 * a checked list filled from the given data containers holds the individual choices. The list is
 * enabled only while the selected-objects option is checked. Callers read SelectionMode and
 * SelectedTemplateObjects after the dialog closes; both are worked out from the controls' current
 * state on each read.
 */
namespace ELBETO.AsureID.CardDesign.Control
{
    using System;
    using System.Collections.Generic;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using ELBETO.AsureID.Template;

    public partial class TemplateObjectSelectionDialog : XtraForm
    {
        public TemplateObjectSelectionDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Each container is stored as the item value, with its FieldName as the shown text, so the
        /// getter below can return the objects themselves.
        /// </summary>
        public TemplateObjectSelectionDialog(IList<ITemplateDataContainer> selectableTemplateDataObjects)
            : this()
        {
            foreach (var dataObject in selectableTemplateDataObjects)
            {
                this.checkedListBoxControl1.Items.Add(dataObject, dataObject.FieldName);
            }
        }

        /// <summary>
        /// If no option is checked, the mode falls back to OnlySelectedDataObjects.
        /// </summary>
        public TemplateObjectSelectionMode SelectionMode => this.copyAllObjectsCheckEdit.Checked 
            ? TemplateObjectSelectionMode.AllObjects 
            : this.copyAllDataObjectsCheckEdit.Checked ? TemplateObjectSelectionMode.AllDataObjects : TemplateObjectSelectionMode.OnlySelectedDataObjects;

        public IList<ITemplateObjectVisual> SelectedTemplateObjects
        {
            get
            {
                var list = new List<ITemplateObjectVisual>();
                // AllObjects has no case here, so that mode yields an empty list; an item value
                // that is not an ITemplateObjectVisual is added as null.
                switch (this.SelectionMode)
                {
                    case TemplateObjectSelectionMode.AllDataObjects:
                        foreach (CheckedListBoxItem item in this.checkedListBoxControl1.Items)
                        {
                            list.Add(item.Value as ITemplateObjectVisual);
                        }

                        break;

                    case TemplateObjectSelectionMode.OnlySelectedDataObjects:
                        foreach (CheckedListBoxItem item in this.checkedListBoxControl1.CheckedItems)
                        {
                            list.Add(item.Value as ITemplateObjectVisual);
                        }

                        break;
                }

                return list;
            }
        }

        private void copySelectedObjectsCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.checkedListBoxControl1.Enabled = this.copySelectedObjectsCheckEdit.Checked;
        }
    }
} 
