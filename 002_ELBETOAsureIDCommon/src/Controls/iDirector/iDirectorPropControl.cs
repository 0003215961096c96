/*
 * Shows the properties of a directory driver object in a single-record vertical grid and writes
 * edited values back to it. Assigning DirDriver clears the grid and, for a non-null driver, builds
 * a one-row DataTable with one column per property. It then configures each grid row with an
 * optional combo box editor, a read-only flag and a description. SaveProperties reads that same
 * row back and sets only writable properties whose values need writing, turning specific driver
 * exceptions into result codes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using ELBETO.iDirector;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid;

namespace ELBETO.AsureID.Common.Controls.iDirector
{
    public partial class iDirectorPropControl : XtraUserControl
    {
        /// <summary>
        /// Must be set before propNames or SaveProperties are used, since both call it directly.
        /// </summary>
        private DirDriverObject _dirDriver;

        public iDirectorPropControl()
        {
            InitializeComponent();
        }


        public string[] propNames
        {
            get
            {
                return _dirDriver.GetPropertyNames();
            }
        }

        public DirDriverObject DirDriver
        {
            get
            {
                return _dirDriver;
            }
            set
            {
                // Clearing first stops rows from a previous driver lingering; a null driver leaves
                // the grid empty.
                vGridControl1.Rows.Clear();
                vGridControl1.DataSource = null;
                _dirDriver = value;
                if (_dirDriver != null)
                {
                    LoadProperties();
                }
            }
        }

        private void LoadProperties()
        {
            uint[] propIDs = DirDriver.GetPropertyIDs();
            // With no property IDs the grid is hidden, revealing the designer's "No properties
            // defined" label that sits behind it.
            if (propIDs.Length > 0)
            {
                DataTable tbl = new DataTable("Properties");
                List<object> row = new List<object>();
                List<DirProperty> ipropList = new List<DirProperty>();

                foreach (uint propID in propIDs)
                {
                    DirProperty prop = DirDriver.GetProperty(propID);
                    // Only bool properties keep their type in the table; every other type is
                    // edited as text through StringValue.
                    bool isBool = prop.ValueType == typeof(bool);
                    tbl.Columns.Add(prop.Name, isBool ? typeof(bool) : typeof(string));
                    if (prop.Readable)
                    {
                        row.Add(isBool ? prop.Value : prop.StringValue);
                    }
                    else
                    {
                        // Unreadable properties get a placeholder so the row still has one value
                        // per column; SaveProperties treats an empty string here as nothing
                        // entered.
                        row.Add(isBool ? (object)false : (object)string.Empty);
                    }
                    ipropList.Add(prop);
                }
                // The table always has exactly one row, which SaveProperties reads back as
                // Rows[0].
                tbl.Rows.Add(row.ToArray());
                vGridControl1.DataSource = tbl;
                this.vGridControl1.Visible = true;
                // Editors are attached only after DataSource is set, because the grid rows they
                // are looked up by are created from the table's columns.
                foreach (DirProperty prop in ipropList)
                {
                    AddRepositoryItemForProperty(prop);
                }
            }
            else
            {
                this.vGridControl1.Visible = false;
            }
        }

        private void AddRepositoryItemForProperty(DirProperty prop)
        {
            // The field name matches the column name, which is prop.Name.
            BaseRow row = vGridControl1.GetRowByFieldName(prop.Name);
            if (prop.ValueRangeMode == DataRangeMode.Array_Editable || prop.ValueRangeMode == DataRangeMode.Array_Fixed)
            {
                object[] values = (object[])prop.ValueList;
                if (values != null)
                {
                    RepositoryItemComboBox edit = new RepositoryItemComboBox();
                    // Array_Fixed hides the text box so only listed values can be picked, while
                    // Array_Editable also accepts typed text.
                    if (prop.ValueRangeMode == DataRangeMode.Array_Fixed) edit.TextEditStyle = TextEditStyles.HideTextEditor;
                    foreach (object val in values)
                    {
                        edit.Items.Add(val.ToString());
                    }
                    row.Properties.RowEdit = edit;
                }
            }
            if (!prop.Writable)
            {
                row.Properties.ReadOnly = true;
            }
            // The description is kept on the row for the tooltip handler to show.
            row.Tag = prop.Description;
        }

        public SavePropertiesResult SaveProperties()
        {
            try
            {
                DataTable tbl = (DataTable)vGridControl1.DataSource;
                foreach (uint id in DirDriver.GetPropertyIDs())
                {
                    DirProperty prop = DirDriver.GetProperty(id);
                    if (prop != null && prop.Writable)
                    {
                        object valueFromGrid = tbl.Rows[0][prop.Name];
                        if (prop.ValueType != typeof(bool))
                        {
                            if (valueFromGrid != null && valueFromGrid is string)
                            {
                                string val = valueFromGrid as string;
                                // An unreadable property is written only when non-empty, so the
                                // empty placeholder is never pushed. A readable one is written
                                // only when it differs, so an unchanged "COM1" causes no write.
                                if (!prop.Readable)
                                {
                                    if (!string.IsNullOrEmpty(val))
                                    {
                                        prop.StringValue = val;
                                    }
                                }
                                else if (prop.StringValue != val)
                                {
                                    prop.StringValue = val;
                                }
                            }
                        }
                        else if (!prop.Readable || (((bool)prop.Value) != ((bool)valueFromGrid)))
                        {
                            prop.Value = valueFromGrid;
                        }
                    }
                }
                // An exception from any setter ends the loop, so properties set before it keep
                // their new values.
                return SavePropertiesResult.OK;
            }
            catch (DirLateConfiguration)
            {
                return SavePropertiesResult.ConfigChange;
            }
            catch (DirExceptionInvalidPropertyValue)
            {
                return SavePropertiesResult.FailedInvalidValue;
            }
            catch
            {
                return SavePropertiesResult.FailedUnkownError;
            }
        }

        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            VGridHitInfo hit = vGridControl1.CalcHitInfo(e.ControlMousePosition);
            // Only value cells whose row has a description get a tooltip; otherwise e.Info stays
            // unset.
            if (hit.HitInfoType == HitInfoTypeEnum.ValueCell && hit.Row != null)
            {
                if (hit.Row.Tag != null)
                    e.Info = new DevExpress.Utils.ToolTipControlInfo(hit.Row, hit.Row.Tag.ToString());
            }
        }
    }
}
