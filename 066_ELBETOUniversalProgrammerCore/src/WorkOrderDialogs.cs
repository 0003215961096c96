/*
 * Small modal dialogs for work order handling, all built on one base that fixes the size and
 * places OK and Cancel at the bottom right. The base's buttons carry DialogResult OK and Cancel,
 * so a click closes the modal form with that result. A subclass can clear that result, as the save
 * dialog does to check the name first. Subclasses add their controls after the base constructor
 * has added the button panel; properties set before showing fill the lists, and properties read
 * afterwards return the choice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.PACSFormat;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.Core
{
    /// <summary>
    /// A fixed dialog with OK and Cancel at the bottom; the dialogs below put their fields above.
    /// </summary>
    public class WorkOrderDialogBase : Form
    {
        /// <summary>
        /// Protected so subclasses can change or clear the result and hook Click.
        /// </summary>
        protected readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        protected readonly Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public WorkOrderDialogBase(string caption, int height)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(340, height);
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            // Cancel docks first at the right edge and OK to its left.
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }
    }

    /// <summary>
    /// Asks for the name a work order is saved under; a name that is not valid or that another
    /// work order has already keeps the dialog open.
    /// </summary>
    public class SaveWorkOrderDialog : WorkOrderDialogBase
    {
        private readonly TextBox _nameTextBox = new TextBox { Dock = DockStyle.Top };
        private readonly IWorkOrderManager _workOrderManager;

        public SaveWorkOrderDialog(IWorkOrderManager workOrderManager) : base("Save Work Order", 80)
        {
            _workOrderManager = workOrderManager;
            // Docking takes the last added control first, so the label goes on top and the box
            // below it, above the base's button panel.
            Controls.Add(_nameTextBox);
            Controls.Add(new Label { Text = "Work order name:", Dock = DockStyle.Top });
            // OK gives no result of its own: on Mono a result closes the dialog before the name is checked.
            okButton.DialogResult = DialogResult.None;
            // The name that gets checked is the trimmed text.
            okButton.Click += okButton_Click;
        }

        public string WorkOrderSaveName
        {
            // Trimmed on read only; the setter stores the text as given.
            get { return _nameTextBox.Text.Trim(); }
            set { _nameTextBox.Text = value; }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string message = null;
            // A name must pass the manager's check and differ from every listed name, ignoring
            // case: with "Lobby" listed, "  lobby " trims to "lobby" and is refused.
            if (!_workOrderManager.WorkOrderNameIsValid(WorkOrderSaveName))
                message = "The name is not valid for a work order.";
            else if (_workOrderManager.GetList(false).Exists(w => string.Equals(w.Name, WorkOrderSaveName, StringComparison.OrdinalIgnoreCase)))
                message = "A work order with this name exists already.";
            if (message != null)
                MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
                DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Picks one of the loaded technology plug-ins.
    /// </summary>
    public class PluginSelectForm : WorkOrderDialogBase
    {
        private readonly ListBox _pluginListBox = new ListBox { Dock = DockStyle.Fill, DisplayMember = "PluginName" };

        public PluginSelectForm() : base("Select Technology", 160)
        {
            Controls.Add(_pluginListBox);
            // Docking runs from the last added control, and a Fill control must be laid out after
            // the button panel and top controls. BringToFront moves the list to be laid out last,
            // so it fills only the space left.
            _pluginListBox.BringToFront();
            // The items are the plug-in objects themselves, in the order PluginList.Values gives,
            // shown by their PluginName property.
            foreach (ITechnologyPlugin plugin in PluginManager.Instance.PluginList.Values)
                _pluginListBox.Items.Add(plugin);
            // A double-click closes with OK only when an item is selected. OK itself closes even
            // with nothing selected, and SelectedPlugin is then null.
            _pluginListBox.DoubleClick += (s, e) => { if (_pluginListBox.SelectedItem != null) DialogResult = DialogResult.OK; };
        }

        public ITechnologyPlugin SelectedPlugin
        {
            get { return _pluginListBox.SelectedItem as ITechnologyPlugin; }
            set { _pluginListBox.SelectedItem = value; }
        }
    }

    /// <summary>
    /// Picks one work instruction of the work order (to edit or remove it).
    /// </summary>
    public class WorkInstructionSelectForm : WorkOrderDialogBase
    {
        private readonly ListBox _instructionListBox = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Description" };

        public WorkInstructionSelectForm() : base("Select Work Instruction", 160)
        {
            Controls.Add(_instructionListBox);
            _instructionListBox.BringToFront();
        }

        public List<IWorkOrderInstruction> WorkOrderInstructions
        {
            set
            {
                _instructionListBox.Items.Clear();
                foreach (IWorkOrderInstruction instruction in value)
                    _instructionListBox.Items.Add(instruction);
                // The first instruction is preselected, so OK without a click returns it; an empty
                // list leaves no selection and SelectedWorkInstruction null.
                if (_instructionListBox.Items.Count > 0)
                    _instructionListBox.SelectedIndex = 0;
            }
        }

        public IWorkOrderInstruction SelectedWorkInstruction
        {
            get { return _instructionListBox.SelectedItem as IWorkOrderInstruction; }
        }
    }

    /// <summary>
    /// How many records to add at once, and where each ranged number starts.
    /// </summary>
    public class BatchAddRecordsDialog : WorkOrderDialogBase
    {
        private readonly NumericUpDown _countUpDown = new NumericUpDown { Dock = DockStyle.Top, Minimum = 1, Maximum = 100000, Value = 1 };
        /// <summary>
        /// Two columns, filled row by row with a parameter name label and its start value box.
        /// </summary>
        private readonly TableLayoutPanel _rangePanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
        private readonly List<KeyValuePair<FormatParameter, NumericUpDown>> _startValues = new List<KeyValuePair<FormatParameter, NumericUpDown>>();

        public BatchAddRecordsDialog(IDynamicWorkOrderDataManager dataManager) : base("Add Batch Records", 200)
        {
            Controls.Add(_rangePanel);
            Controls.Add(_countUpDown);
            Controls.Add(new Label { Text = "Number of records to add:", Dock = DockStyle.Top });
            _rangePanel.BringToFront();
        }

        public int NumRecordsToAdd
        {
            get { return (int)_countUpDown.Value; }
            // Only 1 to 100000 is allowed; a value outside that range makes NumericUpDown throw
            // ArgumentOutOfRangeException.
            set { _countUpDown.Value = value; }
        }

        /// <summary>
        /// The ranged parameters, each with the value its first new record gets (CurrentValue).
        /// </summary>
        public List<FormatParameter> RangeFormatParameters
        {
            set
            {
                // Replaces all rows and their pairings, so the property may be set again with a
                // new list.
                _rangePanel.Controls.Clear();
                _startValues.Clear();
                foreach (FormatParameter param in value)
                {
                    // Maximum is never below Minimum, even when a parameter's MaxValue is smaller
                    // than its MinValue. The limits are set before Value, since a value outside
                    // them would throw.
                    NumericUpDown start = new NumericUpDown { Minimum = param.MinValue, Maximum = Math.Max(param.MaxValue, param.MinValue), Width = 150 };
                    // The start is clamped into range: with limits 1 to 500, a CurrentValue of 0
                    // starts at 1 and one of 900 at 500.
                    start.Value = Math.Min(Math.Max(param.CurrentValue, param.MinValue), start.Maximum);
                    _rangePanel.Controls.Add(new Label { Text = param.ParamName, AutoSize = true });
                    _rangePanel.Controls.Add(start);
                    _startValues.Add(new KeyValuePair<FormatParameter, NumericUpDown>(param, start));
                }
            }
        }

        /// <summary>
        /// The start value chosen for each ranged parameter, by parameter name.
        /// </summary>
        public SortedList<string, UInt64> DesiredRangeStartValues
        {
            get
            {
                SortedList<string, UInt64> values = new SortedList<string, UInt64>();
                foreach (KeyValuePair<FormatParameter, NumericUpDown> startValue in _startValues)
                    values[startValue.Key.ParamName] = (UInt64)startValue.Value.Value;
                return values;
            }
        }
    }
}
