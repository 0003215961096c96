using System;
using System.Windows.Forms;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// The layout the design control's small dialogs share: captioned rows in a two-column
    /// table and an OK / Cancel button row below.
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// Adds a caption and its editor as the next row of the table.
        /// </summary>
        internal static void AddRow(TableLayoutPanel table, string caption, System.Windows.Forms.Control editor)
        {
            // At the top of its row, beside the top of its editor, as the last row takes the rest
            // of the table's height.
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Top, Margin = new Padding(3, 6, 3, 3) });
            table.Controls.Add(editor);
        }

        /// <summary>
        /// Adds the body and an OK / Cancel button row to the form. OK runs okClick, or without
        /// one closes the form with DialogResult.OK.
        /// </summary>
        internal static void AddOkCancel(Form form, System.Windows.Forms.Control body, EventHandler okClick)
        {
            Button ok = new Button { Text = "OK" };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            if (okClick != null)
                ok.Click += okClick;
            else
                ok.DialogResult = DialogResult.OK;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            form.Controls.Add(body);
            form.Controls.Add(buttons);
        }
    }
}
