/*
 * Lets the user pick a Picopass card configuration, say whether cards arrive already configured,
 * and tick which of three fixed application-area block ranges receive custom data. The constructor
 * fills the widgets from the PicopassConfiguration enum and the candidate table, then pushes a
 * default config through the MemMapConfig setter. The getter builds a fresh iClassMemoryMapConfig
 * from the widgets on every read, and the setter copies a config back into them, so the widgets
 * are the only state. Both the getter and the setter map list box rows to locations by their
 * position in _candidateLocations.
 */
using System;
using System.Windows.Forms;
using ELBETO.UniversalProgrammer.Base;
using QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer;

namespace ELBETO.UniversalProgrammer.iClassUniversalPlugin
{
    /// <summary>
    /// The memory map page of the iCLASS work instruction wizard: the card configuration, whether
    /// cards come configured, and the application areas that hold the custom data.
    /// </summary>
    public class iClassMemoryMapControl : UserControl, IMemoryMapControl
    {
        /// <summary>
        /// The application areas custom data can be put in.
        /// </summary>
        private static readonly iClassMemoryMapLocation[] _candidateLocations = new iClassMemoryMapLocation[]
        {
            new iClassMemoryMapLocation(PicopassBookIndex.Book0, PicopassPageIndex.Page0, PicopassAppAreaIndex.AppArea_2, 19, 31),
            new iClassMemoryMapLocation(PicopassBookIndex.Book1, PicopassPageIndex.Page0, PicopassAppAreaIndex.AppArea_1, 6, 18),
            new iClassMemoryMapLocation(PicopassBookIndex.Book1, PicopassPageIndex.Page0, PicopassAppAreaIndex.AppArea_2, 19, 31)
        };

        private readonly ComboBox _configurationComboBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox _expectsConfiguredCheckBox = new CheckBox { Dock = DockStyle.Top, Text = "Cards are already configured" };
        private readonly CheckedListBox _locationsListBox = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public iClassMemoryMapControl()
        {
            // Enum.GetValues returns one entry per named member, so aliased names give repeated
            // values; the Contains check keeps each value only once in the drop-down.
            foreach (PicopassConfiguration configuration in Enum.GetValues(typeof(PicopassConfiguration)))
            {
                if (!_configurationComboBox.Items.Contains(configuration))
                    _configurationComboBox.Items.Add(configuration);
            }
            foreach (iClassMemoryMapLocation location in _candidateLocations)
            {
                // Rows are added in array order, so row i describes _candidateLocations[i]; the
                // MemMapConfig getter and setter depend on this.
                _locationsListBox.Items.Add(string.Format("Book {0}, page {1}, {2}: blocks {3}-{4}", (int)location.BookIndex, (int)location.PageIndex, location.AppAreaIndex, location.StartBlockNumber, location.EndBlockNumber));
            }
            // Docking is laid out starting from the last-added control, so the combo box takes the
            // top edge, the check box sits below it, and the list fills the rest.
            Controls.Add(_locationsListBox);
            Controls.Add(_expectsConfiguredCheckBox);
            Controls.Add(_configurationComboBox);
            // Going through the setter makes the combo box, check box and list start from a
            // default config's values.
            MemMapConfig = new iClassMemoryMapConfig();
        }

        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// The access application has its fixed area: only SIO credentials need a configuration.
        /// </summary>
        public bool SkipMemMapForElbetoAccessApp
        {
            get { return DataType != DataType.Custom && CredentialType == CredentialType.Legacy; }
        }

        public WorkInstructionType InstructionType { get; set; }

        public CredentialType CredentialType { get; set; }

        public DataType DataType { get; set; }

        public IMemoryMapConfig MemMapConfig
        {
            get
            {
                iClassMemoryMapConfig config = new iClassMemoryMapConfig();
                if (_configurationComboBox.SelectedItem != null)
                    config.CardConfiguration = (PicopassConfiguration)_configurationComboBox.SelectedItem;
                config.ExpectsConfiguredCard = _expectsConfiguredCheckBox.Checked;
                // CheckedIndices lists rows in ascending order, so the result keeps
                // candidate-table order; with nothing ticked the array is empty, not null.
                iClassMemoryMapLocation[] selected = new iClassMemoryMapLocation[_locationsListBox.CheckedIndices.Count];
                for (int i = 0; i < selected.Length; i++)
                    selected[i] = _candidateLocations[_locationsListBox.CheckedIndices[i]];
                config.SelectedMemoryLocations = selected;
                return config;
            }
            set
            {
                iClassMemoryMapConfig config = value as iClassMemoryMapConfig ?? new iClassMemoryMapConfig();
                _configurationComboBox.SelectedItem = config.CardConfiguration;
                _expectsConfiguredCheckBox.Checked = config.ExpectsConfiguredCard;
                for (int i = 0; i < _candidateLocations.Length; i++)
                {
                    // Matching uses CompareTo rather than reference equality, since incoming
                    // locations are separate instances. Every row is set, so rows absent from the
                    // config end up unticked.
                    bool isChecked = Array.Exists(config.SelectedMemoryLocations, l => l.CompareTo(_candidateLocations[i]) == 0);
                    _locationsListBox.SetItemChecked(i, isChecked);
                }
            }
        }
    }
}
