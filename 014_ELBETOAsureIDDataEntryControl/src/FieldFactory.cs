/*
 * Lays out a simple data-entry form at run time on a scrollable DevExpress container. Each row is
 * a label at x=10 and an input placed at a shared horizontal position, and the caller moves to the
 * next row with IncrementVerticalPosition. Labels push the horizontal position out to fit the
 * widest label so far, which lines up inputs created after them. Inputs are kept by
 * caller-supplied name so their text can later be read or written through the Get/Set methods.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using ELBETO.AsureID.Template;
using DataField = ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.DataEntry.Control
{
    public class FieldFactory
    {
        /// <summary>
        /// The row step is 35 pixels, and the gap between a label and its input is 25 pixels. Both
        /// fields are public and can be changed between calls.
        /// </summary>
        public int kVerticalSpacing = 35;
        public int kHorizontalSpacing = 25;
        /// <summary>
        /// Starts at 10 and only grows through IncrementVerticalPosition. It is also appended to
        /// control names and used as the editors' TabIndex, so each row's controls get distinct
        /// names and tab order follows the rows.
        /// </summary>
        private int _verticalPosition = 10;
        public int VerticalPosition
        {
            get { return _verticalPosition; }
        }

        private int _horizontalPosition = 0;
        public int HorizontalPosition
        {
            get { return _horizontalPosition; }
            set { _horizontalPosition = value; }
        }

        private Hashtable _names = new Hashtable();
        /// <summary>
        /// Maps each field name to its input control. Creating a second input with the same name
        /// replaces the entry, but the earlier control stays on the container.
        /// </summary>
        private Hashtable _values = new Hashtable();

        private XtraScrollableControl _dynamicControl;

        /// <summary>
        /// Initial constructor receives the control instantiating the 
        /// control
        /// </summary>
        /// <param name="dlgControl">Instantiating control</param>
        public FieldFactory(XtraScrollableControl dlgControl)
        {
            this._dynamicControl = dlgControl;
        }

        /// <summary>
        /// Creates the specified label and places on instantiating control
        /// </summary>
        /// <param name="labelName">Text to be displayed in label</param>
        public void CreateLabel(string labelName)
        {
            Label createdLabel = new Label();

            // The label is placed at the current row, always at x=10.
            createdLabel.Location = new Point(10, this._verticalPosition);
            createdLabel.Name = "label" + this._verticalPosition;
            createdLabel.TabIndex = 0;
            createdLabel.Text = labelName;
            createdLabel.Visible = true;
            createdLabel.AutoSize = true;

            this._dynamicControl.Controls.Add(createdLabel);

            // The input column becomes max(current, 25 + label width). For example, starting at 0,
            // an 80 px label gives 105; a later 60 px label gives 85, so the value stays 105.
            // Inputs created before a wider label keep their old x.
            this._horizontalPosition = this._horizontalPosition > (this.kHorizontalSpacing + createdLabel.PreferredWidth)?
                                       this._horizontalPosition :
                                       this.kHorizontalSpacing + createdLabel.PreferredWidth;
        }

        public void CreateTextBox(string name, string defaultValue)
        {
            // Creates a plain WinForms TextBox, not a DevExpress TextEdit, with a fixed 128x20
            // size and TabIndex 1.
            TextBox testBox = new TextBox();

            testBox.Location = new Point(this._horizontalPosition, this._verticalPosition);
            testBox.Name = "textBox" + this._verticalPosition;
            testBox.Size = new System.Drawing.Size(128, 20);
            testBox.TabIndex = 1;
            testBox.Text = defaultValue;
            testBox.Visible = true;

            this._values[name] = testBox;

            this._dynamicControl.Controls.Add(testBox);
        }

        /// <summary>
        /// A type other than the four handled cases creates no control and adds no entry to
        /// _values.
        /// </summary>
        public void CreateInput(string name, DataField.DataFieldType type, string defaultValue)
        {
            switch (type)
            {
                case DataField.DataFieldType.AlphaNumeric:
                case DataField.DataFieldType.Alpha:
                    {
                        TextEdit textEdit = new TextEdit();
                        textEdit.Location = new Point(this._horizontalPosition, this._verticalPosition);
                        textEdit.Name = "textBox" + this._verticalPosition;
                        textEdit.Size = new System.Drawing.Size(128, 20);
                        // With vertical positions 10, 45 and 80, the tab order runs row by row.
                        textEdit.TabIndex = this._verticalPosition;
                        textEdit.Text = defaultValue;
                        textEdit.Visible = true;

                        this._values[name] = textEdit;

                        this._dynamicControl.Controls.Add(textEdit);
                        break;
                    }
                case DataField.DataFieldType.Numeric:
                    {
                        TextEdit numEdit = new TextEdit();
                        // The regex mask accepts only 0 to 20 digits, so an empty value is
                        // allowed, and signs or decimal points are rejected.
                        numEdit.Properties.Mask.EditMask = "[0-9]{0,20}";
                        numEdit.Properties.Mask.MaskType = MaskType.RegEx;
                        numEdit.Location = new Point(this._horizontalPosition, this._verticalPosition);
                        numEdit.Name = "numBox" + this._verticalPosition;
                        numEdit.Size = new System.Drawing.Size(128, 20);
                        numEdit.TabIndex = this._verticalPosition;
                        numEdit.Text = defaultValue;
                        numEdit.Visible = true;

                        this._values[name] = numEdit;

                        this._dynamicControl.Controls.Add(numEdit);
                        break;
                    }
                case DataField.DataFieldType.Date:
                    {
                        DateEdit dateEdit = new DateEdit();
                        dateEdit.Location = new Point(this._horizontalPosition, this._verticalPosition);
                        dateEdit.Name = "dateBox" + this._verticalPosition;
                        dateEdit.Size = new System.Drawing.Size(128, 20);
                        dateEdit.TabIndex = this._verticalPosition;
                        // The default value is passed in as text for the DateEdit to interpret.
                        dateEdit.Text = defaultValue;
                        dateEdit.Visible = true;

                        this._values[name] = dateEdit;

                        this._dynamicControl.Controls.Add(dateEdit);
                        break;
                    }
            }
        }

        /// <summary>
        /// Increments the internal vertical position by the class-wide predefined spacing
        /// </summary>
        public void IncrementVerticalPosition()
        {
            this._verticalPosition += this.kVerticalSpacing;
        }

        /// <summary>
        /// The name must belong to a Date field. An empty editor gives an empty string. Otherwise
        /// the DateTime is formatted with the current culture, so the result includes a time part
        /// and may differ from the typed text.
        /// </summary>
        public string GetDateField(string name)
        {
            string dateValue = string.Empty;
            if ((this._values[name] as DateEdit).Text != string.Empty)
                dateValue = (this._values[name] as DateEdit).DateTime.ToString();

            return dateValue;
        }

        public string GetEditField(string name)
        {
            // Needs a DevExpress editor under the name. A name created by CreateTextBox holds a
            // WinForms TextBox, and the `as` cast turns it into null.
            return (this._values[name] as TextEdit).Text;
        }

        public void SetEditField(string name, string val)
        {
            (this._values[name] as System.Windows.Forms.Control).Text = val;
        }
    }
}
