/*
 * Drives a multi-page DevExpress wizard that edits one work-order instruction for an iCLASS
 * technology plugin. The second constructor copies the incoming instruction into the page controls
 * and builds the memory-map and key-set child controls. Check-box and radio handlers keep those
 * child controls and the dependent options in step as the user changes choices.
 * SelectedPageChanging skips pages that do not apply and checks each page's input before the user
 * may leave it. FinishClick then writes the final control state back into WorkInstruction. The
 * format store, grid control and child controls are shared by all of these handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraWizard;

using ELBETO.PACSFormat;

using ELBETO.UniversalProgrammer.Base;

using ELBETO.UniversalProgrammer.Core;

namespace ELBETO.UniversalProgrammer.iClassUniversalPlugin
{
    /// <summary>
    /// A configuration wizard for iCLASS work orders.
    /// </summary>
    public partial class iClassWorkOrderWizard : XtraForm
    {
        #region Instance Variables

        /// <summary>
        /// Encoder name taken from the execute info and handed to the key-set control so it can
        /// talk to the chosen reader.
        /// </summary>
        string _readerName = null;

        /// <summary>
        /// Set only by the second constructor; the page-activity checks and most handlers
        /// dereference it, so they assume that constructor was used.
        /// </summary>
        ITechnologyPlugin TechPlugin = null;
        IKeySetControl _keySetControl = null;
        /// <summary>
        /// Created once in the constructor and placed on the memory-map page; the credential and
        /// data-type handlers push their changes into it.
        /// </summary>
        IMemoryMapControl _memMapControl = null;

        /// <summary>
        /// Row count of this table is compared against the format parameter count before the
        /// parameter-rewrite loop in the instruction-type handler runs.
        /// </summary>
        DataTable _dtFormatParams = new DataTable();

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public iClassWorkOrderWizard()
        {
            InitializeComponent();

            // UserLookAndFeel.Default is process-wide, so this skin change affects every
            // DevExpress form that uses the default look and feel, not only this wizard.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = "Blue";
        }

        /// <summary>
        /// Second, valid constructor for iClassWorkOrderWizard.
        /// </summary>
        /// <param name="previousWorkInstructions">Pre-scanned work instructions.</param>
        /// <param name="workOrderInstruction">Work instruction to be filled out by the user.</param>
        public iClassWorkOrderWizard(ITechnologyPlugin techPlugin, IList<IWorkOrderInstruction> previousWorkInstructions, IWorkOrderInstruction workOrderInstruction, WorkOrderExecuteInfo executeInfo)
            : this()
        {
            // Any exception here is logged and swallowed, so the form is still returned, with only
            // the setup done before the failing step in place.
            try
            {
                _readerName = executeInfo.EncoderName;

                // The format store lives on the grid control, so assigning it here also gives the
                // format-parameter page its data source.
                FormatStore = executeInfo.FormatStore;

                // setup the UI

                Text = techPlugin.PluginName + " " + Properties.Resources.GenericWorkOrderWizardTitleSuffix;
                welcomeWizardPage1.IntroductionText = Properties.Resources.GenericWorkOrderWizardIntroPrefix + " " + techPlugin.PluginName;
                technologyPictureEdit.Image = techPlugin.LargePluginImage;

                // Must be set before SetBasicWorkInstructionControls, because the check-box
                // handlers it triggers read TechPlugin.
                TechPlugin = techPlugin;

                WorkInstruction = workOrderInstruction;

                // Every registered custom-data plugin is listed; the one whose ID matches the
                // instruction's saved plugin becomes the selection.
                foreach (ICustomDataPlugin cdPlugin in CustomDataPluginManager.CustomDataPluginTable.Values)
                {
                    customDataPluginsComboBox.Properties.Items.Add(cdPlugin);

                    if (cdPlugin.PluginID == WorkInstruction.CustomInfo.PluginID)
                        customDataPluginsComboBox.SelectedItem = cdPlugin;
                }

                // Fallback when no plugin matched: choose the first entry, so a non-empty list
                // always has a selection.
                if (customDataPluginsComboBox.SelectedItem == null &&
                    customDataPluginsComboBox.Properties.Items.Count > 0)
                    customDataPluginsComboBox.SelectedIndex = 0;

                formatGridControl1.PreviousWorkInstructions = previousWorkInstructions;

                // PIN controls appear only when the plugin supports PIN entry;
                // UpdatePinSupportControls then decides whether they are enabled.
                defaultPinTextEdit.Visible = defaultPinLabel.Visible = pinEntryCheckEdit.Visible = techPlugin.SupportsElbetoAppPinEntry;

                legacyCredentialCheckEdit.Visible = sioCredentialCheckEdit.Visible = sioAndLegacyCheckEdit.Visible = true;

                // Both child controls are created before SetBasicWorkInstructionControls, because
                // setting the check boxes there raises handlers that write into them.
                _memMapControl = new iClassMemoryMapControl();
                _memMapControl.Control.Dock = DockStyle.Fill;

                _memMapControl.CredentialType = WorkInstruction.CredentialType;
                _memMapControl.DataType = WorkInstruction.DataType;

                memMapWizardPage.Controls.Add(_memMapControl.Control);

                // Formats are loaded before SetBasicWorkInstructionControls fills the format list
                // from AvailableFormats.
                FormatStore.LoadFormats();

                _keySetControl = new iClassKeySetControl();
                _keySetControl.ReaderName = _readerName;
                _keySetControl.DataType = WorkInstruction.DataType;
                _keySetControl.ElbetoAccessCredentialType = WorkInstruction.CredentialType;

                _keySetControl.Control.Dock = DockStyle.Fill;
                _keySetControl.KeyRef = executeInfo.KeyRef;
                selectKeyWizardPage.Controls.Add(_keySetControl.Control);

                // Loads the instruction into the page controls; the check-box and radio changes it
                // makes raise their handlers, which run the rest of the UI setup.
                SetBasicWorkInstructionControls();

                // The saved memory-map configuration and key set are applied only when the plugin
                // supports those features; otherwise the child controls keep their defaults.
                if (techPlugin.SupportsMemoryMapping)
                    _memMapControl.MemMapConfig = WorkInstruction.MemoryMapConfig;

                if (techPlugin.SupportsKeyCreation)
                    _keySetControl.KeySet = WorkInstruction.KeySet;
            }
            catch (Exception ex)
            {
                // Logging is the only handling; the caller still receives the form.
                ELBETO.UniversalProgrammer.Base.Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
        }

        #endregion

        #region Public Interface Implementation

        /// <summary>
        /// Returns the filled out work instruction.
        /// </summary>
        public IWorkOrderInstruction WorkInstruction { get; private set; }

        #endregion

        #region Properties

        /// <summary>
        /// Delegates to the grid control, so the wizard and the parameter grid always read the same
        /// store.
        /// </summary>
        private IFormatStore FormatStore
        {
            get { return formatGridControl1.FormatStore; }

            set { formatGridControl1.FormatStore = value; }
        }

        /// <summary>
        /// Null when nothing is selected, since the as-cast yields null for a missing item.
        /// </summary>
        private string SelectedFormatName
        {
            get
            {
                return formatSelectListBox.SelectedItem as string;
            }
        }

        /// <summary>
        /// The radio items are read by position, so the Nth item must match the Nth
        /// WorkInstructionType value; with no selection the index is -1.
        /// </summary>
        private WorkInstructionType InstructionType
        {
            get { return (WorkInstructionType)instructionTypeRadioGroup.SelectedIndex; }

            // The grid is updated first, then the index; a changed index raises
            // SelectedIndexChanged, which runs instructionTypeRadioGroup_SelectedIndexChanged.
            set
            {
                formatGridControl1.InstructionType = value;
                instructionTypeRadioGroup.SelectedIndex = (int)value;
            }
        }

        /// <summary>
        /// Any state other than the ELBETO app radio being checked reports Custom, including when
        /// the CSN-only radio of the same group is checked.
        /// </summary>
        private ELBETO.UniversalProgrammer.Base.DataType DataType
        {
            get { return elbetoAccessAppRadioButton.Checked ? DataType.ElbetoAccessApp : DataType.Custom; }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Preconditions: WorkInstruction, FormatStore, TechPlugin and both child controls are set,
        /// and formats are loaded. The list is filled before a format is selected, so the saved
        /// format name can be found in it.
        /// </summary>
        private void SetBasicWorkInstructionControls()
        {
            formatSelectListBox.Items.Clear();
            formatSelectListBox.Items.AddRange(FormatStore.AvailableFormats.ToArray());

            // Checking one of these radio-style boxes unchecks the others in group 2 and raises
            // the matching credential handler. Unknown credential types leave all three unchanged.
            switch (WorkInstruction.CredentialType)
            {
                case CredentialType.SIO: sioCredentialCheckEdit.Checked = true; break;
                case CredentialType.Legacy: legacyCredentialCheckEdit.Checked = true; break;
                case CredentialType.SIOAndLegacy: sioAndLegacyCheckEdit.Checked = true; break;
            }

            // All three data-type boxes share radio group 1. Checking CSN-only afterwards, when
            // ReadCSNOnly is true, takes the group's selection from the data-type choice set here.
            elbetoAccessAppRadioButton.Checked = WorkInstruction.DataType == ELBETO.UniversalProgrammer.Base.DataType.ElbetoAccessApp;
            customDataRadioButton.Checked = WorkInstruction.DataType == ELBETO.UniversalProgrammer.Base.DataType.Custom;

            allowOverwriteCheckEdit.Checked = WorkInstruction.AllowOverwriteExistingData;

            // Chained assignment: the stored PIN flag sets the PIN check box and enables the PIN
            // label and text box to match.
            defaultPinLabel.Enabled = defaultPinTextEdit.Enabled = pinEntryCheckEdit.Checked = WorkInstruction.SupportsPINEntry;
            chkReadCSN.Checked = WorkInstruction.ReadCSNOnly;

            // The default PIN is restored only when PIN entry was on, so the text box stays empty
            // otherwise.
            if (pinEntryCheckEdit.Checked)
                defaultPinTextEdit.Text = WorkInstruction.DefaultPIN;

            // Goes through the property setter, so the grid and the instruction-type handler both
            // see the stored type.
            InstructionType = WorkInstruction.InstructionType;

            // The saved format is reselected when the store still offers it; otherwise the first
            // available format is chosen, and an empty list leaves no selection.
            if (formatSelectListBox.Items.Contains(WorkInstruction.FormatInfo.FormatName))
                formatSelectListBox.SelectedItem = WorkInstruction.FormatInfo.FormatName;
            else if (formatSelectListBox.Items.Count > 0)
                formatSelectListBox.SelectedIndex = 0;

            // Only a custom-data instruction carries a meaningful field name to restore.
            if (WorkInstruction.DataType == ELBETO.UniversalProgrammer.Base.DataType.Custom)
                customNameTextEdit.Text = WorkInstruction.CustomInfo.FieldName;
        }

        /// <summary>
        /// Example: CredentialWrite with the ELBETO app selected, a PIN-capable plugin and Legacy
        /// checked enables PIN entry; switching to SIO only disables it.
        /// </summary>
        private void UpdatePinSupportControls()
        {
            pinEntryCheckEdit.Enabled =
                (InstructionType == WorkInstructionType.CredentialReadAndValidate ||
                InstructionType == WorkInstructionType.CredentialWrite) &&
                (elbetoAccessAppRadioButton.Checked && TechPlugin.SupportsElbetoAppPinEntry) &&
                (sioAndLegacyCheckEdit.Checked || legacyCredentialCheckEdit.Checked);

            // Computed before the unchecking below; unchecking then raises
            // pinEntryCheckEdit_CheckedChanged, which disables the PIN text box again.
            defaultPinTextEdit.Enabled = defaultPinLabel.Enabled = pinEntryCheckEdit.Checked && pinEntryCheckEdit.Enabled;

            // A disabled PIN option is also cleared, so FinishClick never stores PIN support for a
            // combination that does not allow it.
            if (!pinEntryCheckEdit.Enabled)
                pinEntryCheckEdit.Checked = false;
        }

        #endregion
        #region Event Handlers

        /// <summary>
        /// The first block redirects the target page when it does not apply. The second block
        /// checks the page being left and cancels the move on bad input. The last steps handle the
        /// CSN-only shortcut and the completion text.
        /// </summary>
        private void wizardControl1_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            if (e.Page == formatParamDefWizardPage)
            {
                // An inactive target page is replaced by the next applicable one in the direction
                // of travel.
                if (!PageIsActive(e.Page))
                    e.Page = GetNextValidPage(e.Page, e.Direction);
                else if (e.Direction == Direction.Forward)
                {
                    // A read-and-validate that only reads the CSN needs no format, memory map or
                    // keys, so moving forward jumps straight to the completion page.
                    if (InstructionType == WorkInstructionType.CredentialReadAndValidate && chkReadCSN.Checked)
                    {
                        e.Page = completionWizardPage1;
                        completionWizardPage1.FinishText = string.Format(Properties.Resources.YouHaveSuccessfullyCompleted_0_WorkInstruction, TechPlugin.PluginName);
                    }
                    else
                    {
                        formatParamDefWizardPage.DescriptionText = InstructionType == WorkInstructionType.CredentialReadAndValidate ?
                            Properties.Resources.ReadOnlyFormatWizardDescription : Properties.Resources.DefineFormatParameterSpecifics;

                        // When the selected format is the instruction's saved format, the saved
                        // FormatInfo is reused so the user's parameter values are kept. Otherwise
                        // a fresh Format is built from the store's field definitions.
                        if (WorkInstruction.FormatInfo != null && WorkInstruction.FormatInfo.FormatName == (formatSelectListBox.SelectedItem as string))
                            formatGridControl1.SetSelectedFormat(WorkInstruction.FormatInfo);
                        else
                        {
                            // Cancelling keeps the user on the selection page until a format is
                            // chosen.
                            if (string.IsNullOrEmpty(formatSelectListBox.SelectedItem as string))
                            {
                                XtraMessageBox.Show(Properties.Resources.NoFormatSelectedWarning, Properties.Resources.NoFormatSelectedCaption);

                                e.Cancel = true;

                                return;
                            }

                            // Required by the out parameter; the description text is not used.
                            string description = string.Empty;

                            string strName = formatSelectListBox.SelectedItem as string;
                            formatGridControl1.SetSelectedFormat(new Format(strName, FormatStore.GetFormatFieldInfo(strName, out description)));
                        }
                    }
                }
            }
            else if (e.Page == memMapWizardPage)
            {
                // The memory-map and key pages only need redirecting when they do not apply; their
                // input is checked when the user leaves them.
                if (!PageIsActive(e.Page))
                {
                    e.Page = GetNextValidPage(e.Page, e.Direction);
                }
            }
            else if (e.Page == selectKeyWizardPage)
            {
                if (!PageIsActive(e.Page))
                {
                    e.Page = GetNextValidPage(e.Page, e.Direction);
                }
            }

            if (e.PrevPage == formatSelectWizardPage)
            {
                // A custom field name must be unique among the previous instructions' custom
                // fields; the exact match is case-sensitive. Example: a previous custom field
                // "Data1" blocks a second "Data1".
                if (customDataRadioButton.Checked)
                {
                    foreach (var previousInstruction in formatGridControl1.PreviousWorkInstructions)
                    {
                        if (previousInstruction.DataType == DataType.Custom &&
                            previousInstruction.CustomInfo != null &&
                            previousInstruction.CustomInfo.FieldName == customNameTextEdit.Text)
                        {
                            XtraMessageBox.Show($"Custom Data Name field \"{customNameTextEdit.Text}\" has already been used in a previous work instruction." +
                            Environment.NewLine + Environment.NewLine + "Please provide a unique name for this field.",
                            Properties.Resources.EnforceUniqueError);

                            e.Cancel = true;

                            return;
                        }
                    }
                }
            }

            else if (e.Direction == Direction.Forward && e.PrevPage == formatParamDefWizardPage)
            {
                string strErrorText;

                // Leaving the parameter page forward requires valid parameters in the grid;
                // otherwise the error is shown and the move is cancelled.
                if (!formatGridControl1.ValidateSelectedFormatParameters(out strErrorText))
                {
                    XtraMessageBox.Show(strErrorText, Properties.Resources.InvalidAction, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    e.Cancel = true;
                }

                // The default PIN is copied here whenever PIN entry is checked, because
                // FinishClick does not read the PIN text box.
                if (pinEntryCheckEdit.Checked)
                    WorkInstruction.DefaultPIN = defaultPinTextEdit.Text;
            }
            else if (e.PrevPage == selectKeyWizardPage && e.Direction == Direction.Forward)
            {
                // The key set is stored at this point, not in FinishClick, and only after
                // ValidateKeys accepts it.
                if (_keySetControl != null)
                {
                    if (_keySetControl.ValidateKeys())
                        WorkInstruction.KeySet = _keySetControl.KeySet;
                    else
                        e.Cancel = true;
                }
            }

            string strPrevPageName = e.PrevPage.Name;
            string strPageName = e.Page.Name;

            // On the CSN-only path the forward jump skipped the middle pages, so going back from
            // completion lands directly on the format selection page.
            if (e.PrevPage == completionWizardPage1 && chkReadCSN.Checked)
            {
                e.Page = formatSelectWizardPage;
            }

            // The finish text is refreshed every time the completion page is entered, so it always
            // names the current plugin.
            if (e.Page == completionWizardPage1)
            {
                completionWizardPage1.FinishText = string.Format(Properties.Resources.YouHaveSuccessfullyCompleted_0_WorkInstruction, TechPlugin.PluginName);
            }
        }

        /// <summary>
        /// Walks the fixed order welcome, format selection, format parameters, memory map, key
        /// selection and completion, recursing past each page PageIsActive rejects. Recursion ends
        /// at the completion page forward and at the welcome page backward.
        /// </summary>
        private BaseWizardPage GetNextValidPage(BaseWizardPage page, Direction direction)
        {
            if (direction == Direction.Forward)
            {
                if (page == welcomeWizardPage1)
                    return formatSelectWizardPage;
                else if (page == formatSelectWizardPage)
                    return PageIsActive(formatParamDefWizardPage) ? formatSelectWizardPage : GetNextValidPage(formatParamDefWizardPage, direction);
                else if (page == formatParamDefWizardPage)
                    return PageIsActive(memMapWizardPage) ? memMapWizardPage : GetNextValidPage(memMapWizardPage, direction);
                else if (page == memMapWizardPage)
                    return PageIsActive(selectKeyWizardPage) ? selectKeyWizardPage : GetNextValidPage(selectKeyWizardPage, direction);
                else
                    return completionWizardPage1;
            }
            else
            {
                if (page == completionWizardPage1)
                    return PageIsActive(selectKeyWizardPage) ? selectKeyWizardPage : GetNextValidPage(selectKeyWizardPage, direction);
                else if (page == selectKeyWizardPage)
                    return PageIsActive(memMapWizardPage) ? memMapWizardPage : GetNextValidPage(memMapWizardPage, direction);
                else if (page == memMapWizardPage)
                    return PageIsActive(formatParamDefWizardPage) ? formatParamDefWizardPage : GetNextValidPage(formatParamDefWizardPage, direction);
                else if (page == formatParamDefWizardPage)
                    return PageIsActive(formatSelectWizardPage) ? formatSelectWizardPage : GetNextValidPage(formatSelectWizardPage, direction);
                else
                    return welcomeWizardPage1;
            }
        }

        /// <summary>
        /// Decides whether a page applies to the current choices; pages without a rule here are
        /// always active.
        /// </summary>
        private bool PageIsActive(BaseWizardPage page)
        {
            // The parameter page applies only when a format is written or read, so it is skipped
            // for Erase, CredentialValidateOnly and custom data.
            if (page == formatParamDefWizardPage)
                return InstructionType != WorkInstructionType.Erase && InstructionType != WorkInstructionType.CredentialValidateOnly && !customDataRadioButton.Checked;
            else if (page == memMapWizardPage)
                return
                    (TechPlugin.SupportsMemoryMapping) &&
                    ((InstructionType == WorkInstructionType.CredentialReadAndValidate || InstructionType == WorkInstructionType.CredentialWrite) &&
                    (DataType == DataType.Custom || _memMapControl != null && !_memMapControl.SkipMemMapForElbetoAccessApp));
            else if (page == selectKeyWizardPage)
                return
                    (TechPlugin.SupportsKeyCreation && _keySetControl != null) &&
                    (!(DataType == DataType.ElbetoAccessApp && (legacyCredentialCheckEdit.Checked) && _keySetControl.SkipKeySetForLegacyElbetoAccessApp));
            else
                return true;
        }

        /// <summary>
        /// Copies the final control state into WorkInstruction. The key set and default PIN were
        /// stored earlier during page changes.
        /// </summary>
        private void wizardControl1_FinishClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            WorkInstruction.FormatInfo = formatGridControl1.SelectedFormat;
            WorkInstruction.InstructionType = InstructionType;
            // SIO wins, then Legacy; SIOAndLegacy is also the fallback when no credential box is
            // checked.
            WorkInstruction.CredentialType = sioCredentialCheckEdit.Checked ? CredentialType.SIO : (legacyCredentialCheckEdit.Checked ? CredentialType.Legacy : CredentialType.SIOAndLegacy);
            WorkInstruction.DataType = customDataRadioButton.Checked ? ELBETO.UniversalProgrammer.Base.DataType.Custom : ELBETO.UniversalProgrammer.Base.DataType.ElbetoAccessApp;
            // The field name is always copied from the text box. The plugin ID is 0 unless custom
            // data is chosen and a plugin is selected.
            WorkInstruction.CustomInfo = new CustomDataInfo(customNameTextEdit.Text, customDataRadioButton.Checked && customDataPluginsComboBox.SelectedItem != null ? (customDataPluginsComboBox.SelectedItem as ICustomDataPlugin).PluginID : 0, DBNull.Value);
            // Without memory-mapping support the config is cleared to null rather than taken from
            // the control.
            WorkInstruction.MemoryMapConfig = TechPlugin.SupportsMemoryMapping ? _memMapControl.MemMapConfig : null;

            WorkInstruction.AllowOverwriteExistingData = allowOverwriteCheckEdit.Checked;
            WorkInstruction.SupportsPINEntry = pinEntryCheckEdit.Checked;
            WorkInstruction.ReadCSNOnly = chkReadCSN.Checked ? true : false;
        }

        /// <summary>
        /// Raised on both checking and unchecking, so selecting another data type in the group also
        /// runs this and hides the ELBETO app options.
        /// </summary>
        private void formatDataRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePinSupportControls();

            formatControlsPanel.Enabled = elbetoAccessAppRadioButton.Checked;
            ElbetoAccessAppGroup.Visible = elbetoAccessAppRadioButton.Checked;

            // Overwriting existing data is offered only for ELBETO app writes; the same rule is
            // applied in the instruction-type handler.
            allowOverwriteCheckEdit.Enabled = elbetoAccessAppRadioButton.Checked && InstructionType == WorkInstructionType.CredentialWrite;
        }

        /// <summary>
        /// Passes the current data type to both child controls, so their own skip rules match the
        /// selection.
        /// </summary>
        private void customDataRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (TechPlugin.SupportsMemoryMapping)
                _memMapControl.DataType = customDataRadioButton.Checked ? Base.DataType.Custom : Base.DataType.ElbetoAccessApp;

            if (_keySetControl != null)
            {
                _keySetControl.DataType = customDataRadioButton.Checked ? Base.DataType.Custom : Base.DataType.ElbetoAccessApp;
            }

            customDataGroup.Visible = customDataRadioButton.Checked;

            // An empty name gets the default, so a custom field never starts without a name.
            if (customDataRadioButton.Checked)
            {
                if (customNameTextEdit.Text.Length == 0)
                    customNameTextEdit.Text = Properties.Resources.CustomDataDefaultName;
            }
        }

        private void credentialTypeRadioGroup_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Pushes Legacy into the child controls that the plugin supports, then re-evaluates PIN
        /// availability, which depends on the credential type.
        /// </summary>
        private void legacyCredentialCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (TechPlugin.SupportsMemoryMapping)
                _memMapControl.CredentialType = CredentialType.Legacy;

            if (TechPlugin.SupportsKeyCreation)
                _keySetControl.ElbetoAccessCredentialType = CredentialType.Legacy;

            UpdatePinSupportControls();
        }

        /// <summary>
        /// Same pattern with SIO; PIN entry is not available for SIO alone, so this normally
        /// disables it.
        /// </summary>
        private void sioCredentialCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (TechPlugin.SupportsMemoryMapping)
                _memMapControl.CredentialType = CredentialType.SIO;

            if (TechPlugin.SupportsKeyCreation)
                _keySetControl.ElbetoAccessCredentialType = CredentialType.SIO;

            UpdatePinSupportControls();
        }

        /// <summary>
        /// Same pattern with SIOAndLegacy, which still allows PIN entry.
        /// </summary>
        private void sioAndLegacyCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (TechPlugin.SupportsMemoryMapping)
                _memMapControl.CredentialType = CredentialType.SIOAndLegacy;

            if (TechPlugin.SupportsKeyCreation)
                _keySetControl.ElbetoAccessCredentialType = CredentialType.SIOAndLegacy;

            UpdatePinSupportControls();
        }

        /// <summary>
        /// Also runs during setup when SetBasicWorkInstructionControls assigns InstructionType.
        /// </summary>
        private void instructionTypeRadioGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Erase works only with ELBETO app data, so that type is forced before the PIN and
            // overwrite rules below are evaluated.
            if (InstructionType == WorkInstructionType.Erase)
            {
                // Custom Data Type not allowed with WorkInstructionType.Erase, thus auto select ELBETO Access Application type
                elbetoAccessAppRadioButton.Checked = true;
            }
            UpdatePinSupportControls();

            formatGridControl1.InstructionType = InstructionType;

            allowOverwriteCheckEdit.Enabled = elbetoAccessAppRadioButton.Checked && InstructionType == WorkInstructionType.CredentialWrite;

            // Data type and credential choices apply only to read-and-validate and write; other
            // instruction types disable both groups.
            ElbetoAccessAppGroup.Enabled = dataTypeGroupControl.Enabled =
                InstructionType == WorkInstructionType.CredentialReadAndValidate || InstructionType == WorkInstructionType.CredentialWrite;

            // CSN-only reading makes no sense for a write, so the selection falls back to ELBETO
            // app data.
            if (chkReadCSN.Checked && WorkInstructionType.CredentialWrite == InstructionType)
            {
                elbetoAccessAppRadioButton.Checked = true;
            }

            chkReadCSN.Enabled = InstructionType == WorkInstructionType.CredentialReadAndValidate;

            // The parameter rewrite below runs only when the table holds at least as many rows as
            // there are format parameters.
            List<FormatParameter> formatParameterList = WorkInstruction.FormatInfo.FormatParams;

            if (formatParameterList != null && formatParameterList.Count > 0 && _dtFormatParams.Rows.Count >= formatParameterList.Count)
            {
                for (int paramIndex = 0; paramIndex < formatParameterList.Count; paramIndex++)
                {
                    DataRow dr = _dtFormatParams.Rows[paramIndex];

                    // Modify ParamName (update ParamName, if some modification of ParamName needed)
                    if (DataType == DataType.ElbetoAccessApp && InstructionType == WorkInstructionType.CredentialReadAndValidate)
                    {
                        foreach (var previousWorkInstruction in formatGridControl1.PreviousWorkInstructions)
                        {
                            if (previousWorkInstruction.DataType == DataType.ElbetoAccessApp &&
                                previousWorkInstruction.FormatInfo.FormatName == SelectedFormatName &&
                                previousWorkInstruction.InstructionType == WorkInstructionType.CredentialWrite)
                            {
                                WorkInstruction.FormatInfo.FormatParams[paramIndex].ParamName = formatParameterList[paramIndex].ParamID + "_Read";
                                break;
                            }
                        }
                    }

                    FormatParameter WIfmtParam = WorkInstruction.FormatInfo.FormatParams[paramIndex];

                    // Read-and-validate parameters become plain fields with default 0 and no
                    // uniqueness check. Other instruction types take name, type, default and
                    // uniqueness from the store's definition of the selected format.
                    if (InstructionType == WorkInstructionType.CredentialReadAndValidate)
                    {
                        WIfmtParam.ParamType = FormatParamType.FieldOnly;
                        WIfmtParam.DefaultValue = 0;
                        WIfmtParam.EnforceUniqueness = false;
                    }
                    else
                    {
                        string description;
                        List<FormatParameter> formatParam = FormatStore.GetFormatFieldInfo(SelectedFormatName, out description);

                        if (formatParam.Count >= paramIndex)
                        {
                            WIfmtParam.ParamName = formatParam[paramIndex].ParamName;
                            WIfmtParam.ParamType = formatParam[paramIndex].ParamType;
                            WIfmtParam.DefaultValue = formatParam[paramIndex].DefaultValue;
                            WIfmtParam.EnforceUniqueness = formatParam[paramIndex].EnforceUniqueness;
                        }
                    }
                }

                WorkInstruction.FormatInfo.FormatName = SelectedFormatName;

                WorkInstruction.FormatInfo.FormatParams = formatParameterList;
            }

            // The instruction type is passed on last, after the local controls have been adjusted.
            if (_keySetControl != null)
                _keySetControl.InstructionType = InstructionType;

            if (_memMapControl != null)
                _memMapControl.InstructionType = InstructionType;
        }

        /// <summary>
        /// The user picks and installs a format file, and the list is rebuilt from the store.
        /// Clearing the list also drops the current selection.
        /// </summary>
        private void addFormatHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            FormatStore.SelectAndInstallFormatFile(this);

            formatSelectListBox.Items.Clear();
            formatSelectListBox.Items.AddRange(FormatStore.AvailableFormats.ToArray());
        }

        private void GenericWorkOrderWizard_Shown(object sender, System.EventArgs e)
        {
            // Restores the normal cursor once the form is visible.
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The PIN text box and label follow the PIN check box directly; UpdatePinSupportControls
        /// applies the wider rules.
        /// </summary>
        private void pinEntryCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            defaultPinTextEdit.Enabled = defaultPinLabel.Enabled = pinEntryCheckEdit.Checked;
        }

        /// <summary>
        /// CSN-only shares radio group 1 with both data types, so when it is checked both are
        /// unchecked and both option groups are hidden.
        /// </summary>
        private void chkReadCSN_CheckedChanged(object sender, EventArgs e)
        {
            ElbetoAccessAppGroup.Visible = elbetoAccessAppRadioButton.Checked;
            customDataGroup.Visible = customDataRadioButton.Checked;
        }

        #endregion
    }
}
