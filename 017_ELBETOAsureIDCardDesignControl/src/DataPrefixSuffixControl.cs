/*
 * Binds a DevExpress user control to a DataPrefixSuffixProperties record. PopulateControl pushes a
 * record's flags, texts, fill characters and forced case into the editors, and
 * GetPrefixSuffixProperties reads them back through the same properties. Each property is a thin
 * view over one editor, so the editors hold all state except the isThisNew flag. CheckedChanged
 * handlers enable each text box or combo to match its check box. A tick on either fill box while
 * the other fill box is ticked is routed to ShowMessage, which unticks it and reports an error.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class DataPrefixSuffixControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Positions of the two items the designer adds to forcedCaseComboBox; ForceCase maps
        /// ForcedCharacterCase to and from these indices.
        /// </summary>
        private const int FORCE_UPPER_CASE_INDEX = 0;
        private const int FORCE_LOWER_CASE_INDEX = 1;

        /// <summary>
        /// Re-entrancy flag for ShowMessage: true means the next call is a fresh conflict, and
        /// false means the call comes from ShowMessage's own unticking.
        /// </summary>
        private bool isThisNew = true;

        public DataPrefixSuffixControl()
        {
            InitializeComponent();
        }


        internal bool UsePrefix
        {
            set
            {
                usePrefixCheckEdit.Checked = value;
            }

            get
            {
                return usePrefixCheckEdit.Checked;
            }
        }

        internal bool UseSuffix
        {
            set
            {
                useSuffixCheckEdit.Checked = value;
            }

            get
            {
                return useSuffixCheckEdit.Checked;
            }
        }

        internal bool UseFillUnusedLeadingSpaceChar
        {
            set
            {
                fillUnusedSpaceCheckEdit.Checked = value;
            }

            get
            {
                return fillUnusedSpaceCheckEdit.Checked;
            }
        }

        internal bool UseFillUnusedTrailingSpaceChar
        {
            set
            {
                fillUnusedTrailingCheckEdit.Checked = value;
            }

            get
            {
                return fillUnusedTrailingCheckEdit.Checked;
            }
        }


        internal string Prefix
        {
            get
            {
                return prefixTextEdit.Text;
            }
            set
            {
                prefixTextEdit.Text = value;
            }
        }

        internal string Suffix
        {
            get
            {
                return suffixTextEdit.Text;
            }
            set
            {
                suffixTextEdit.Text = value;
            }
        }

        internal ForcedCharacterCase ForceCase
        {
            get
            {
                if (forceCaseCheckEdit.Checked)
                {
                    // Any index other than FORCE_UPPER_CASE_INDEX reads as Lower, including -1
                    // when nothing is selected.
                    if (forcedCaseComboBox.SelectedIndex == FORCE_UPPER_CASE_INDEX)
                        return ForcedCharacterCase.Upper;
                    else
                        return ForcedCharacterCase.Lower;
                }
                else
                    return ForcedCharacterCase.None;
            }
            set
            {
                // None, or any other value, only unticks the check box and leaves the combo
                // selection as it was.
                if (value == ForcedCharacterCase.Lower || value == ForcedCharacterCase.Upper)
                {
                    forceCaseCheckEdit.Checked = true;
                    forcedCaseComboBox.SelectedIndex =
                        value == ForcedCharacterCase.Upper ? FORCE_UPPER_CASE_INDEX : FORCE_LOWER_CASE_INDEX;
                }
                else
                    forceCaseCheckEdit.Checked = false;
            }
        }

        internal char FillUnusedLeadingSpaceChar
        {
            get
            {
                // The designer caps this box at one character, so Text[0] is the whole entry; a
                // null or empty text falls back to a space.
                return (fillUnusedSpaceTextEdit.Text != null && fillUnusedSpaceTextEdit.Text.Length > 0) ? fillUnusedSpaceTextEdit.Text[0] : ' ';
            }
            set
            {
                fillUnusedSpaceTextEdit.Text = value.ToString();
            }
        }

        internal char fillUnusedTrailingSpaceChar
        {
            get
            {
                // Same rule as the leading character: the first and only character, or a space
                // when the box is empty.
                return (fillTrailingSpaceTextEdit.Text != null && fillTrailingSpaceTextEdit.Text.Length > 0) ? fillTrailingSpaceTextEdit.Text[0] : ' ';
            }
            set
            {
                fillTrailingSpaceTextEdit.Text = value.ToString();
            }
        }

        public bool ShowFillUnusedLeadingSpaceControls
        {
            set
            {
                fillUnusedSpaceCheckEdit.Visible = fillUnusedSpaceTextEdit.Visible = value;
            }
            // Reads only the check edit, which the setter keeps in step with its text box.
            get
            {
                return fillUnusedSpaceCheckEdit.Visible;
            }
        }

        public bool ShowFillUnusedTrailingSpaceControls
        {
            set
            {
                fillUnusedTrailingCheckEdit.Visible = fillTrailingSpaceTextEdit.Visible = value;
            }
            get
            {
                return fillUnusedTrailingCheckEdit.Visible;
            }
        }

        internal void PopulateControl(DataPrefixSuffixProperties prefixSuffixProps)
        {
            UsePrefix = prefixSuffixProps.UsePrefix;
            UseSuffix = prefixSuffixProps.UseSuffix;
            // Clearing the trailing box before setting the leading one means the leading handler
            // sees no conflict left over from a previous record. A record with both flags true
            // then reaches the conflict branch in the trailing handler instead.
            UseFillUnusedTrailingSpaceChar = false;
            UseFillUnusedLeadingSpaceChar = prefixSuffixProps.UseLeadingChar;
            UseFillUnusedTrailingSpaceChar = prefixSuffixProps.UseTrailingChar;
            Prefix = prefixSuffixProps.Prefix;
            Suffix = prefixSuffixProps.Suffix;
            FillUnusedLeadingSpaceChar = prefixSuffixProps.LeadingChar;
            fillUnusedTrailingSpaceChar = prefixSuffixProps.TrailingChar;
            ForceCase = prefixSuffixProps.ForcedCase;
        }

        internal DataPrefixSuffixProperties GetPrefixSuffixProperties()
        {
            // Argument order follows the DataPrefixSuffixProperties constructor: the trailing flag
            // and character come after ForceCase, not beside the leading pair.
            return new DataPrefixSuffixProperties(UsePrefix, Prefix, UseSuffix, Suffix,
                UseFillUnusedLeadingSpaceChar, FillUnusedLeadingSpaceChar, ForceCase,
                UseFillUnusedTrailingSpaceChar, fillUnusedTrailingSpaceChar);
        }


        /// <summary>
        /// Enables the leading fill character box to match its check box unless the trailing box is
        /// ticked, in which case ShowMessage undoes this tick.
        /// </summary>
        private void fillUnusedSpaceCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (!fillUnusedTrailingCheckEdit.Checked)
                fillUnusedSpaceTextEdit.Enabled = fillUnusedSpaceCheckEdit.Checked;
            else
            {
                ShowMessage("Fill Unused Trailing space is checked", fillUnusedSpaceCheckEdit);
            }
        }

        private void fillTrailingSpaceTextEdit_Click(object sender, EventArgs e)
        {
            // Selecting everything lets a typed character replace the single one allowed by
            // MaxLength 1 instead of being refused.
            fillTrailingSpaceTextEdit.SelectAll();
        }

        private void useSuffixCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            suffixTextEdit.Enabled = useSuffixCheckEdit.Checked;
        }

        private void usePrefixCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            prefixTextEdit.Enabled = usePrefixCheckEdit.Checked;
        }

        private void fillUnusedSpaceTextEdit_Click(object sender, EventArgs e)
        {
            fillUnusedSpaceTextEdit.SelectAll();
        }

        private void forceCaseCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            forcedCaseComboBox.Enabled = forceCaseCheckEdit.Checked;
        }

        private void fillUnusedTrailingCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of the leading handler: enabling follows the tick only while the leading box
            // is unticked.
            if (!fillUnusedSpaceCheckEdit.Checked)
                fillTrailingSpaceTextEdit.Enabled = fillUnusedTrailingCheckEdit.Checked;
            else
                ShowMessage("Fill Unused Leading space is checked", fillUnusedTrailingCheckEdit);
        }

        /// <summary>
        /// Trace: trailing is ticked and the user ticks leading. The handler calls here with
        /// isThisNew true, so the flag goes false. Unticking chk raises CheckedChanged again, and
        /// that nested call lands in the else branch, which flips the flag back to true. The
        /// message box then shows.
        /// </summary>
        private void ShowMessage(string error, CheckEdit chk)
        {
            if (isThisNew)
            {
                isThisNew = !isThisNew;
                chk.Checked = false;
                XtraMessageBox.Show(error, "Error");
            }
            else
            {
                isThisNew = !isThisNew;
            }
        }

    }
}
