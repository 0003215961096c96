/*
 * Builds a two-column form of labelled rows for choosing the key sets a card job reads and writes
 * with, changes and rolls keys to and uses for secure objects, plus optional custom read and write
 * keys and a legacy encryption choice. The KeySet property turns the controls into a new key set
 * object and back, so the controls themselves hold the chosen values. Assigning KeyRef refills the
 * key set lists from the encoder's key sets and the custom key lists from its customer keys, then
 * puts the earlier choices back. ValidateKeys checks the choices and warns the user when one is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.iClassUniversalPlugin
{
    /// <summary>
    /// The key page of the iCLASS work instruction wizard: the key set the card is read and
    /// written with, the ones its keys are changed and rolled to, and the custom keys of custom
    /// data areas, chosen from the encoder's key sets and customer keys (KeyRef).
    /// </summary>
    public class iClassKeySetControl : UserControl, IKeySetControl
    {
        /// <summary>
        /// Two columns with controls added in label and control pairs, so each AddRow call fills
        /// exactly one row.
        /// </summary>
        private readonly TableLayoutPanel _layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
        private readonly ComboBox _configurationComboBox = NewComboBox();
        private readonly ComboBox _changeKeyConfigurationComboBox = NewComboBox();
        private readonly ComboBox _rollKeyConfigurationComboBox = NewComboBox();
        private readonly ComboBox _soKeyConfigurationComboBox = NewComboBox();
        private readonly CheckBox _useCustomAuthKeyCheckBox = new CheckBox { Text = "Custom key", AutoSize = true };
        private readonly ComboBox _customAuthKeyComboBox = NewComboBox();
        private readonly CheckBox _useCustomChangeKeyCheckBox = new CheckBox { Text = "Custom key", AutoSize = true };
        private readonly ComboBox _customChangeKeyComboBox = NewComboBox();
        private readonly ComboBox _encryptionComboBox = NewComboBox();
        /// <summary>
        /// Null until set; once set it supplies the key set names and customer keys offered.
        /// </summary>
        private EncoderKeyReference _keyRef;

        public iClassKeySetControl()
        {
            AddRow(Properties.Resources.LabelKeySet, _configurationComboBox);
            AddRow("Change keys to:", _changeKeyConfigurationComboBox);
            AddRow("Roll keys to:", _rollKeyConfigurationComboBox);
            AddRow("Secure object keys:", _soKeyConfigurationComboBox);
            AddRow("Read key:", _useCustomAuthKeyCheckBox);
            // An empty label keeps the pairing, so the key list sits under its check box in the
            // control column.
            AddRow(string.Empty, _customAuthKeyComboBox);
            AddRow("Write key:", _useCustomChangeKeyCheckBox);
            AddRow(string.Empty, _customChangeKeyComboBox);
            AddRow(Properties.Resources.LabelEncryption, _encryptionComboBox);
            _encryptionComboBox.Items.AddRange(new object[] { Properties.Resources.EncryptionNone, Properties.Resources.Encryption3Des });
            // Index 0 is no encryption and index 1 is 3DES; this index is what is stored as
            // LegacyEncryptionType.
            _encryptionComboBox.SelectedIndex = 0;
            Controls.Add(_layout);
            // The lists are still empty here; the combo boxes are editable, so the default names
            // still show as text.
            KeySet = new iClassKeySet();
        }

        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Nothing to choose for a legacy access application when the encoder has no key set but
        /// the standard one.
        /// </summary>
        public bool SkipKeySetForLegacyElbetoAccessApp
        {
            // The list always starts with the standard name, so a count of 1 means the encoder
            // offers no other key set.
            get { return KeySetNames().Count <= 1; }
        }

        public EncoderKeyReference KeyRef
        {
            get { return _keyRef; }
            set
            {
                _keyRef = value;
                // Current choices are captured before the lists are rebuilt and applied again at
                // the end, so a new KeyRef keeps them.
                IKeySet keySet = KeySet;
                List<string> names = KeySetNames();
                foreach (ComboBox comboBox in new ComboBox[] { _configurationComboBox, _changeKeyConfigurationComboBox, _rollKeyConfigurationComboBox, _soKeyConfigurationComboBox })
                {
                    comboBox.Items.Clear();
                    comboBox.Items.AddRange(names.ToArray());
                }
                foreach (ComboBox comboBox in new ComboBox[] { _customAuthKeyComboBox, _customChangeKeyComboBox })
                {
                    comboBox.Items.Clear();
                    // No KeyRef or no customer keys leaves both custom key lists empty.
                    if (_keyRef != null && _keyRef.CustomerKeys != null)
                    {
                        foreach (Key key in _keyRef.CustomerKeys)
                            comboBox.Items.Add(key);
                    }
                }
                // Custom keys are matched again by OID against the new Key objects; a key no
                // longer offered ends up unselected.
                KeySet = keySet;
            }
        }

        public IKeySet KeySet
        {
            get
            {
                // Always a new object built from the current controls; changing it changes nothing
                // on screen.
                iClassKeySet keySet = new iClassKeySet();
                keySet.Configuration = _configurationComboBox.Text;
                keySet.ChangeKeyConfiguration = _changeKeyConfigurationComboBox.Text;
                keySet.RollKeyConfiguration = _rollKeyConfigurationComboBox.Text;
                keySet.SoKeyConfiguration = _soKeyConfigurationComboBox.Text;
                keySet.UseCustomAuthKeySet = _useCustomAuthKeyCheckBox.Checked;
                keySet.UseCustomChangeKeySet = _useCustomChangeKeyCheckBox.Checked;
                // No key picked gives a new empty Key rather than null.
                keySet.CustomAuthKey = _customAuthKeyComboBox.SelectedItem as Key ?? new Key();
                keySet.CustomChangeKey = _customChangeKeyComboBox.SelectedItem as Key ?? new Key();
                // Gives -1 when nothing is selected; the setter clamps that back to 0.
                keySet.LegacyEncryptionType = _encryptionComboBox.SelectedIndex;
                return keySet;
            }
            set
            {
                // Null or another kind of key set is replaced by a fresh default one, which resets
                // the controls.
                iClassKeySet keySet = value as iClassKeySet ?? new iClassKeySet();
                _configurationComboBox.Text = keySet.Configuration;
                _changeKeyConfigurationComboBox.Text = keySet.ChangeKeyConfiguration;
                _rollKeyConfigurationComboBox.Text = keySet.RollKeyConfiguration;
                _soKeyConfigurationComboBox.Text = keySet.SoKeyConfiguration;
                _useCustomAuthKeyCheckBox.Checked = keySet.UseCustomAuthKeySet;
                _useCustomChangeKeyCheckBox.Checked = keySet.UseCustomChangeKeySet;
                SelectKey(_customAuthKeyComboBox, keySet.CustomAuthKey);
                SelectKey(_customChangeKeyComboBox, keySet.CustomChangeKey);
                // The stored index is clamped to the list: -1 becomes 0 (none) and 5 becomes 1.
                _encryptionComboBox.SelectedIndex = Math.Min(Math.Max(keySet.LegacyEncryptionType, 0), _encryptionComboBox.Items.Count - 1);
            }
        }

        public DataType DataType { get; set; }

        public WorkInstructionType InstructionType { get; set; }

        public CredentialType ElbetoAccessCredentialType { get; set; }

        public string ReaderName { get; set; }

        /// <summary>
        /// A key set must be chosen, and a key wherever a custom key is asked for.
        /// </summary>
        public bool ValidateKeys()
        {
            string message = null;
            // The key set name is checked first, and a missing custom key is reported only once a
            // key set is named, so at most one message shows.
            if (string.IsNullOrEmpty(_configurationComboBox.Text))
                message = Properties.Resources.ErrorMissingiClassLegacyKeys;
            else if ((_useCustomAuthKeyCheckBox.Checked && _customAuthKeyComboBox.SelectedItem == null) || (_useCustomChangeKeyCheckBox.Checked && _customChangeKeyComboBox.SelectedItem == null))
                message = Properties.Resources.ErrorMissingIClassCustomAuthKey;
            if (message != null)
                MessageBox.Show(this, message, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // True when nothing is missing.
            return message == null;
        }

        /// <summary>
        /// The standard key set and every key set the encoder holds.
        /// </summary>
        private List<string> KeySetNames()
        {
            // The standard name is always first; blank names and duplicates from the encoder are
            // skipped, and the rest keep the encoder's order.
            List<string> names = new List<string> { iClassWorkOrderInstruction.ICLASS_STANDARD_KEYSET_NAME };
            if (_keyRef != null && _keyRef.KeySetItems != null)
            {
                foreach (KeySetItem item in _keyRef.KeySetItems)
                {
                    if (!string.IsNullOrEmpty(item.KeySetName) && !names.Contains(item.KeySetName))
                        names.Add(item.KeySetName);
                }
            }
            return names;
        }

        private static void SelectKey(ComboBox comboBox, Key key)
        {
            // Cleared first so a null key or one not in the list leaves nothing selected; with
            // duplicate OIDs the last match wins.
            comboBox.SelectedItem = null;
            foreach (Key item in comboBox.Items)
            {
                if (key != null && item.OID == key.OID)
                    comboBox.SelectedItem = item;
            }
        }

        private void AddRow(string label, Control control)
        {
            _layout.Controls.Add(new Label { Text = label, AutoSize = true });
            _layout.Controls.Add(control);
        }

        private static ComboBox NewComboBox()
        {
            // The default editable style lets Text hold a name that is not in the list.
            return new ComboBox { Width = 200 };
        }
    }
}
