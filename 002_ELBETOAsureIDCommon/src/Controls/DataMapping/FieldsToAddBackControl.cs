using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.DataMapping
{
    /// <summary>
    /// A small panel over a table box listing the columns hidden from it; OK shows the checked
    /// ones again (IsDisplayed). The panel disposes itself when closed, and the table box then
    /// rebuilds its list.
    /// </summary>
    public class FieldsToAddBackControl : XtraUserControl
    {
        private readonly CheckedListBox fieldsListBox = new CheckedListBox { Name = "fieldsListBox", CheckOnClick = true };

        public FieldsToAddBackControl(List<TableControl.ColumnFieldInfo> hiddenColumns)
        {
            Size = new Size(160, 180);
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(new LabelControl { Name = "titleLabel", Text = "Show fields:", Location = new Point(4, 4) });
            fieldsListBox.SetBounds(4, 22, 150, 120);
            foreach (TableControl.ColumnFieldInfo column in hiddenColumns)
            {
                fieldsListBox.Items.Add(column);
            }
            var okButton = new SimpleButton { Name = "okButton", Text = "OK" };
            okButton.SetBounds(4, 148, 72, 24);
            okButton.Click += (sender, e) =>
            {
                foreach (TableControl.ColumnFieldInfo column in fieldsListBox.CheckedItems)
                {
                    column.IsDisplayed = true;
                }
                Dispose();
            };
            var cancelButton = new SimpleButton { Name = "cancelButton", Text = "Cancel" };
            cancelButton.SetBounds(82, 148, 72, 24);
            cancelButton.Click += (sender, e) => Dispose();
            Controls.AddRange(new Control[] { fieldsListBox, okButton, cancelButton });
        }
    }
}
