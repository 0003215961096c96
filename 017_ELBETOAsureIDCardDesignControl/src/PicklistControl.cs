/*
 * Edits a list of picklist strings inside a host dialog. The constructor fills a list box from the
 * given items, three hyperlinks add, remove or clear entries, and PicklistItems reads the current
 * entries back out as strings. Each added entry comes from a text entry dialog and, when
 * enforcement is on, must pass a length check against the character limit. Through its interface
 * members the control gives the host its caption, itself as the content, and its OK and Cancel
 * buttons, which carry the matching dialog results.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ELBETO.AsureID.Common.Controls;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class PicklistControl : DevExpress.XtraEditors.XtraUserControl, ELBETO.AsureID.CardDesign.Control.IPropertiesControl
    {

        /// <summary>
        /// When false, the add handler ignores the length limit entirely.
        /// </summary>
        private bool _maxCharsEnforced;
        /// <summary>
        /// Defaults to int.MaxValue so that an unset limit admits any length; the constructor
        /// overwrites it.
        /// </summary>
        private int _maxChars = int.MaxValue;

        public int MaxChars
        {
            get
            {
                return _maxChars;
            }
            set
            {
                _maxChars = value;
            }
        }

        public bool MaxCharsEnforced
        {
            get
            {
                return _maxCharsEnforced;
            }

            set
            {
                _maxCharsEnforced = value;
            }
        }

        public PicklistControl(List<string> items, int maxChars, bool enforceMaxChars)
        {
            InitializeComponent();

            _maxChars = maxChars;

            _maxCharsEnforced = enforceMaxChars;

            // A null list leaves the box empty instead of failing.
            if (items != null)
            {
                this.picklistItemsListBox.Items.AddRange(items.ToArray());
            }

        }
        
        internal List<string> PicklistItems
        {
            get
            {
                // Builds a fresh list on each read, so changes to the returned list never reach
                // the list box.
                List<string> items = new List<string>(this.picklistItemsListBox.Items.Count);

                foreach (object item in this.picklistItemsListBox.Items)
                {
                    items.Add(item.ToString());
                }

                return items;
            }
        }

        #region IPropertiesControl Members

        public string PropertyCaption
        {
            get { return global::ELBETO.AsureID.CardDesign.Control.Properties.Resources.PropertyCaptionPicklist; }
        }

        public System.Windows.Forms.Control PropertyControl
        {
            get { return this; }
        }

        public IButtonControl AcceptButton
        {
            get { return okButton; }
        }

        public IButtonControl CancelButton
        {
            get { return cancelButton; }
        }

        #endregion

        private void addItemHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            using (TextEntryDialog dlg = new TextEntryDialog())
            {
                dlg.Text = global::ELBETO.AsureID.CardDesign.Control.Properties.Resources.AddPicklistItem;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // The limit is checked only here, when an entry is added. With a limit of 10,
                    // an 11-character entry is refused with an error, while entries passed to the
                    // constructor are never checked.
                    if (!_maxCharsEnforced || dlg.TextEntry.Length <= _maxChars)
                    {
                        this.picklistItemsListBox.Items.Add(dlg.TextEntry);
                    }
                    else
                    {
                        XtraMessageBox.Show(Properties.Resources.PicklistItemExceedMaxChars, global::ELBETO.AsureID.CardDesign.Control.Properties.Resources.Error, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void removeItemHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so the click does nothing then.
            if (this.picklistItemsListBox.SelectedIndex >= 0)
            {
                this.picklistItemsListBox.Items.RemoveAt(this.picklistItemsListBox.SelectedIndex);
                // Leaves nothing selected, so another click removes nothing until the user picks
                // an item.
                this.picklistItemsListBox.SelectedIndex = -1;
            }
        }

        private void removeAllItemsHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // Items are cleared only after the user confirms with Yes.
            if (XtraMessageBox.Show(global::ELBETO.AsureID.CardDesign.Control.Properties.Resources.ClearAllItemsFromPicklist, global::ELBETO.AsureID.CardDesign.Control.Properties.Resources.WarningDialogCaption, MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                this.picklistItemsListBox.Items.Clear();
                this.picklistItemsListBox.SelectedIndex = -1;
            }
        }

    }
}
