using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ELBETO.PACSFormat;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.Core
{
    /// <summary>
    /// Shows the fields of the selected card format in a grid, where their start values and
    /// numbering can be edited; the technology wizards use it on their format page.
    /// </summary>
    public class FormatGridControl : UserControl
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        private Format _selectedFormat;

        public FormatGridControl()
        {
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ParamName", HeaderText = "Field", ReadOnly = true });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DefaultValue", HeaderText = "Value" });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "MinValue", HeaderText = "Minimum", ReadOnly = true });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "MaxValue", HeaderText = "Maximum", ReadOnly = true });
            _grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "IsCardNumber", HeaderText = "Card number" });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "IncrementStep", HeaderText = "Increment" });
            _grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "EnforceUniqueness", HeaderText = "Unique" });
            Controls.Add(_grid);
        }

        public IFormatStore FormatStore { get; set; }

        public WorkInstructionType InstructionType { get; set; }

        public IList<IWorkOrderInstruction> PreviousWorkInstructions { get; set; }

        public Format SelectedFormat
        {
            get
            {
                _grid.EndEdit();
                return _selectedFormat;
            }
        }

        /// <summary>
        /// The name of the selected format; setting a name loads its fields from the FormatStore.
        /// </summary>
        public string SelectedFormatName
        {
            get { return _selectedFormat != null ? _selectedFormat.FormatName : string.Empty; }
            set
            {
                string errorMsg;
                SetSelectedFormat(string.IsNullOrEmpty(value) || FormatStore == null ? null : new Format(value, FormatStore.GetFormatFieldInfo(value, out errorMsg)));
            }
        }

        public void SetSelectedFormat(Format format)
        {
            _selectedFormat = format;
            _grid.DataSource = format != null ? new BindingSource { DataSource = format.FormatParams } : null;
        }

        /// <summary>
        /// False, with the reason, when no format is chosen, the format has no fields (the store could
        /// not read them) or a value lies outside its field's range.
        /// </summary>
        public bool ValidateSelectedFormatParameters(out string errorText)
        {
            errorText = string.Empty;
            Format format = SelectedFormat;
            if (format == null)
            {
                errorText = "Select a format.";
                return false;
            }
            if (format.FormatParams == null)
            {
                errorText = string.Format("The format {0} has no fields.", format.FormatName);
                return false;
            }
            foreach (FormatParameter parameter in format.FormatParams)
            {
                if (parameter.DefaultValue < parameter.MinValue || parameter.DefaultValue > parameter.MaxValue)
                {
                    errorText = string.Format("The value of {0} must lie between {1} and {2}.", parameter.ParamName, parameter.MinValue, parameter.MaxValue);
                    return false;
                }
            }
            return true;
        }
    }
}
