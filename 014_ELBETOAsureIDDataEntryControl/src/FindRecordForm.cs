/*
 * Modal find and replace dialog for records. The caller passes the searchable column names and the
 * previous search settings, which are copied into the editors. Each editor's change handler writes
 * back into the matching property, so the properties always hold the current choices. Pressing
 * Find, Replace or Enter sets an OK result. FormClosing then raises FindRecordsEvent so the
 * subscriber can read the properties, and it keeps the dialog open for the next search.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace ELBETO.AsureID.DataEntry.Control
{
    public partial class FindRecordForm : XtraForm
    {
        public FindRecordForm()
        {
            InitializeForm();
        }

        public FindRecordForm(List<string> searchableColumns,
                        string searchColumn,
                        string searchText,
                        bool replaceMode,
                        string replaceText,
                        bool matchWholeWords,
                        bool useWildCards )
        {
            // These values must be set before InitializeForm, because it reads them to fill the
            // combo, text boxes and check boxes.
            this.SearchableColumns = searchableColumns;
            this.SearchColumn = searchColumn;
            this.SearchString = searchText;
            this.ReplaceMode = replaceMode;
            this.ReplaceString = replaceText;
            this.MatchWholeWordsOnly = matchWholeWords;
            this.UseWildcards = useWildCards;

            InitializeForm();

            this.Text = replaceMode ? ELBETO.AsureID.DataEntry.Control.Properties.Resources.strReplace : ELBETO.AsureID.DataEntry.Control.Properties.Resources.strFind;
            if (!replaceMode)
            {
                // Hiding both replace rows shrinks the root group's minimum height, and the height
                // calculation below relies on that.
                layoutControlItemReplaceWith.Visibility = layoutControlItemReplaceAll.Visibility = LayoutVisibility.Never;
            }
            btnReplace.Visible = replaceMode;
            // Form height is the layout's minimum height, plus the button panel, plus the window
            // border and caption. For example, a 191 root minimum, a 40 panel and a 30 border give
            // 261.
            this.Height = FindRecordFormConvertedLayout.Root.MinSize.Height + panelControl1.Height + (this.Height - this.ClientSize.Height);
        }


        // Result Events
        public event EventHandler<EventArgs> FindRecordsEvent;

        // Passed Parameters
        private List<string> m_searchableColumns;

        // Return Parameters
        public List<string> SearchableColumns
        {
            get { return m_searchableColumns; }
            set { m_searchableColumns = value; }
        }

        private string m_searchColumn = string.Empty;
        public string SearchColumn
        {
            get { return m_searchColumn; }
            set { m_searchColumn = value; }
        }

        private string m_searchString = string.Empty;
        public string SearchString
        {
            get { return m_searchString; }
            set { m_searchString = value; }
        }

        private bool m_replaceMode = false;
        public bool ReplaceMode
        {
            get { return m_replaceMode; }
            set { m_replaceMode = value; }
        }

        private string m_replaceString = string.Empty;
        public string ReplaceString
        {
            get { return m_replaceString; }
            set { m_replaceString = value; }
        }

        private bool m_doReplace = false;
        public bool DoReplace
        {
            get { return m_doReplace; }
            set { m_doReplace = value; }
        }

        private bool m_replaceAll = false;
        public bool ReplaceAll
        {
            get { return m_replaceAll; }
            set { m_replaceAll = value; }
        }

        private bool m_matchWholeWordsOnly = false;
        public bool MatchWholeWordsOnly
        {
            get { return m_matchWholeWordsOnly; }
            set { m_matchWholeWordsOnly = value; }
        }

        private bool m_useWildcards = false;
        public bool UseWildcards
        {
            get { return m_useWildcards; }
            set { m_useWildcards = value; }
        }

        // Functional Methods
        private void InitializeForm()
        {
            this.InitializeComponent();
            // Find gives no result of its own: on Mono a result closes (and so searches) before
            // btnOK_Click sets it, which ran a second search on every press.
            this.btnOK.DialogResult = DialogResult.None;

            // Init search column combo from list passed
            this.comboBoxEdit1.Properties.Items.Add( ELBETO.AsureID.DataEntry.Control.Properties.Resources.strAll);
            // With the parameterless constructor this list is null, so the combo holds only the
            // All entry.
            if (m_searchableColumns != null)
            {
                foreach (string col in m_searchableColumns)
                {
                    this.comboBoxEdit1.Properties.Items.Add(col);
                }
            }

            // The SelectedItem or SelectedIndex assignment fires
            // comboBoxEdit1_SelectedIndexChanged. When the stored column is absent, SearchColumn
            // is therefore overwritten with the All text.
            if (this.comboBoxEdit1.Properties.Items.Contains(SearchColumn))
            {
                this.comboBoxEdit1.SelectedItem = SearchColumn;
            }
            else
            {
                this.comboBoxEdit1.SelectedIndex = 0;
            }

            // Init Fields
            this.txtFind.Text = txtFind.SelectedText = SearchString;
            this.txtReplace.Text = ReplaceString;
            this.ckWholeWord.Checked = MatchWholeWordsOnly;
            this.ckWildcards.Checked = UseWildcards;

        }

        private void comboBoxEdit1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast assumes every combo item is a string, which holds because only strings are
            // added in InitializeForm.
            this.SearchColumn = (string)(sender as ComboBoxEdit).SelectedItem;
        }

        private void textEdit1_EditValueChanged(object sender, EventArgs e)
        {
            this.SearchString = this.txtFind.Text;
        }

        private void txtReplace_EditValueChanged(object sender, EventArgs e)
        {
            this.ReplaceString = this.txtReplace.Text;
        }

        private void FindRecordForm_Load(object sender, EventArgs e)
        {
            this.txtFind.SelectAll();
            this.layoutControlItemFind.Control.Focus();
            this.layoutControlItemFind.Control.Select();
        }

        private void ckReplaceAll_CheckedChanged(object sender, EventArgs e)
        {
            this.ReplaceAll = this.ckReplaceAll.Checked;
        }

        private void ckWholeWord_CheckedChanged(object sender, EventArgs e)
        {
            this.MatchWholeWordsOnly = this.ckWholeWord.Checked;
        }

        private void ckWildcards_CheckedChanged(object sender, EventArgs e)
        {
            this.UseWildcards = this.ckWildcards.Checked;
            // Whole-word is only disabled, not cleared. MatchWholeWordsOnly keeps its last value
            // while wildcards are on, so the subscriber must decide which flag wins.
            this.ckWholeWord.Enabled = !this.ckWildcards.Checked;
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            DoReplace = true;
            // DoReplace tells the FindRecordsEvent subscriber to replace rather than find.
            // ReplaceAll widens that replacement.
            this.DialogResult = DialogResult.OK;
        }


        private void btnOK_Click(object sender, EventArgs e)
        {
            // DoReplace is reset here so that a Find after an earlier Replace does not replace.
            DoReplace = false;
            this.DialogResult = DialogResult.OK;
        }

        private void FindRecordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK result triggers the search. Cancel, Escape and ForceClose fall through,
            // and the dialog closes.
            if (this.DialogResult.Equals(DialogResult.OK))
            {
                // Raise the event to perform the search
                if (FindRecordsEvent != null)
                    this.FindRecordsEvent(this, new EventArgs());
                // After the subscriber runs, the close is cancelled while the result is still OK,
                // so the dialog stays open for repeated searches. A subscriber that sets
                // DialogResult to anything else lets it close.
                e.Cancel = (this.DialogResult.Equals(DialogResult.OK));
            }
        }

        public void ForceClose()
        {
            // The Cancel result makes FormClosing skip the search and allow the close.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void FindRecordFormConvertedLayout_GroupExpandChanged(object sender, LayoutGroupEventArgs e)
        {
            // This is the same height formula the constructor uses, reapplied when a layout group
            // expands or collapses.
            this.Height = ( (sender as LayoutControl ).Root.MinSize.Height + panelControl1.Height + (this.Height - this.ClientSize.Height));
        }

        private void txtFind_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                // PerformClick goes through btnOK_Click, so Enter in the find box searches exactly
                // as the Find button does.
                this.btnOK.PerformClick();
            }
        }
    }
}
