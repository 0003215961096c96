using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.Core.KeyManagement
{
    /// <summary>
    /// Stores key sets made while editing a work instruction.
    /// </summary>
    public static class KeySetForm
    {
        /// <summary>
        /// Saves each new key set (by name) with the key chosen for each of its key types.
        /// </summary>
        public static void UploadNewKeySet(IKeyManager keyManager, string engineID, SortedList<string, List<KeyGridItem>> newKeySets)
        {
            foreach (KeyValuePair<string, List<KeyGridItem>> newKeySet in newKeySets)
            {
                keyManager.DeleteKeySet(engineID, newKeySet.Key);
                foreach (KeyGridItem item in newKeySet.Value)
                {
                    IKeySetItem keySetItem = keyManager.CreateKeySetItem(engineID, newKeySet.Key, item.KeyTypeValue);
                    keySetItem.KeyTypeValue = item.KeyTypeValue;
                    keySetItem.KeyOID = item.KeyOID;
                    foreach (KeyValuePair<string, KeySetTypeItem[]> type in KeySet.KeySetItemTypeTable)
                    {
                        if (Array.Exists(type.Value, t => t.KeyTypeValue == item.KeyTypeValue))
                            keySetItem.KeySetTypeName = type.Key;
                    }
                    keySetItem.Save();
                }
            }
            keyManager.ClearCachedKeys();
        }
    }

    /// <summary>
    /// Warns that the encoder still has its factory admin keys; OK goes on to change them.
    /// </summary>
    public class UnsecuredKeyWarningDialog : Form
    {
        private readonly CheckBox _doNotShowCheckBox = new CheckBox { Text = "Do not show this warning again", Dock = DockStyle.Bottom };

        /// <summary>
        /// The user asked not to be warned again.
        /// </summary>
        public bool DoNotShowWarningAgain
        {
            get { return _doNotShowCheckBox.Checked; }
        }

        public UnsecuredKeyWarningDialog()
        {
            Text = "Unsecured encoder";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(380, 134);
            Button okButton = new Button { Text = "Change keys", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Width = 100 };
            Button cancelButton = new Button { Text = "Later", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            Controls.Add(buttons);
            Controls.Add(_doNotShowCheckBox);
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = "This encoder still uses its default administrator keys. Anyone with the default keys can change its configuration. Change the keys now?" });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }
    }
}
