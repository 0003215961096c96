/*
 * A DevExpress user control that edits one CommandLineEncodingApplication. Setting CmdLineApp
 * copies the model's settings into the editors and rebuilds both the parameter tree and the
 * command preview. ApplyChanges copies the editors back into the model. Parameters are added,
 * edited, removed and linked through a wizard and the design object, and each of these actions
 * rebuilds the tree from the model. CmdLineApp must be assigned before the tree, the preview or
 * any editor event is used, because they all read _cmdLineApp. The design object and
 * DataSourceManager must be set before any add, remove or link action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.CardDesign.Control.Properties;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Repository;
using ELBETO.AsureID.Template;
using DevExpress.XtraTreeList;
using DevExpress.XtraBars;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Signature of ParameterAdded. AddField raises it for every parameter it puts in the tree, so
    /// one fires for each parameter on every rebuild, not only when a parameter is new.
    /// </summary>
    public delegate void CommandLineParamAdded(CommandLineParameter addedParam);

    public class CommandLineApplicationControl : XtraUserControl
    {
        /// <summary>
        /// The constructor assigns this to the tree's only column, replacing the designer's value.
        /// OpenDataFieldChooserForSelected searches nodes by this name.
        /// </summary>
        private const string FIELDS_COLUMN_NAME = "FIELDS";

        /// <summary>
        /// Supplies the wizard template and carries out the creating, linking and removing of
        /// application fields on the data side.
        /// </summary>
        private AsDesignObjectCmdLineTechnology _designObjectCmdLineTech = null;
        /// <summary>
        /// The model being edited. The tree, the preview and ApplyChanges all read it, so it must
        /// be non-null before any of them runs.
        /// </summary>
        private CommandLineEncodingApplication _cmdLineApp = null;
        /// <summary>
        /// Passed to the design object whenever a data field is created for a parameter or linked
        /// to one.
        /// </summary>
        private DataSourceManager _dataSourceManager = null;

        public event CommandLineParamAdded ParameterAdded;

        [Browsable(false)]
        public AsDesignObjectCmdLineTechnology DesignObjectCmdLineTech
        {
            get { return _designObjectCmdLineTech; }
            set { _designObjectCmdLineTech = value; }
        }

        [Browsable(false)]
        public DataSourceManager DataSourceManager
        {
            get { return _dataSourceManager; }
            set { _dataSourceManager = value; }
        }

        /// <summary>
        /// The setter fills the editors from the model, so it is hidden from the designer's
        /// property grid.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public CommandLineEncodingApplication CmdLineApp
        {
            get { return _cmdLineApp; }
            set
            {
                // This must come before the text assignments below. Setting
                // executablePathTextEdit.Text raises EditValueChanged, and that handler's
                // UpdatePreview already reads _cmdLineApp. Assigning null throws on the next line.
                _cmdLineApp = value;
                
                this.executablePathTextEdit.Text = _cmdLineApp.ExecutablePath;
                this.returnFilePathTextEdit.Text = _cmdLineApp.ReturnFilePath;
                this.fileReadBackPathtextEdit.Text = _cmdLineApp.ReadFilePath;
                this.useExecReturnCodeCheckEdit.Checked = _cmdLineApp.UseExecutableReturnCode;
                this.okReturnCodeSpinEdit.Value = (decimal)_cmdLineApp.ExecutableOkReturnCode;
                this.quoteParamsCheckBox.Checked = _cmdLineApp.AddQuotesAroundParameters;
                this.spaceBeforeParameterValueCheckBox.Checked = _cmdLineApp.SpaceBeforeParameterValue;
                this.suppressErrorMsgsCheckBox.Checked = _cmdLineApp.SuppressErrorMessages;
                this.continueOnUserPromptCheckEdit.Checked = _cmdLineApp.UserPromptToContinue;
                this.numRetriesSpinEdit.Value = (decimal)_cmdLineApp.NumRetryAttempts;
                // These go through the translating properties, which turn the enum into a combo
                // index or a checked radio button.
                this.PrintDockCommand = _cmdLineApp.PrintDockCommand;                
                this.ErrorHandleMode = _cmdLineApp.ErrorHandleMode;
                this.postFeedDelaySpinEdit.Value = (decimal)_cmdLineApp.PostFeedDelayInMS;

                // The editor events above may already have refreshed the preview; this call also
                // rebuilds the tree from EncodeParams.
                this.UpdateParameterTreeList();
            }
        }

        public CommandLineApplicationControl()
        {
            // Creates the editors and wires their handlers before the column and image setup
            // below.
            InitializeComponent();

            // Replaces the designer's "Parameters" field name.
            this.Fields.FieldName = FIELDS_COLUMN_NAME;

            // The order of these three adds sets the image indexes 0, 1 and 2.
            // treeList1_GetStateImage picks an image by node level (0 or 1) and uses index 2 for
            // static text parameters.
            this.TreeStateImageList.Images.Add(Resources.ApplicationField);
            this.TreeStateImageList.Images.Add(Resources.Database__2_);
            this.TreeStateImageList.Images.Add(Resources.TextSmall);
        }

        public CommandLineApplicationControl(AsDesignObjectCmdLineTechnology designObjectCmdLineTech, 
            DataSourceManager dataSourceManager, CommandLineEncodingApplication cmdLineApp)
            : this()
        {
            this.DesignObjectCmdLineTech = designObjectCmdLineTech;
            this.DataSourceManager = dataSourceManager;
            this.CmdLineApp = cmdLineApp;
        }

        #region Protected Properties And Methods

        /// <summary>
        /// Translates between the combo's five items, in designer order, and
        /// PrinterDockCommandType.
        /// </summary>
        internal PrinterDockCommandType PrintDockCommand
        {
            get
            {
                // Index -1 (no selection) and index 4 both fall to the default branch and give
                // None.
                switch (printerFeedCmdComboBox.SelectedIndex)
                {
                    case 0:
                        return PrinterDockCommandType.Print;
                    case 1:
                        return PrinterDockCommandType.FeedWithoutPrint;
                    case 2:
                        return PrinterDockCommandType.Eject;
                    case 3:
                        return PrinterDockCommandType.Retract;
                    case 4:                    
                    default:
                        return PrinterDockCommandType.None;
                }
            }
            set
            {
                // Any value not listed selects index 4, the same item as None.
                switch (value)
                {
                    case PrinterDockCommandType.Print:
                        printerFeedCmdComboBox.SelectedIndex = 0;
                        break;
                    case PrinterDockCommandType.FeedWithoutPrint:
                        printerFeedCmdComboBox.SelectedIndex = 1;
                        break;
                    case PrinterDockCommandType.Eject:
                        printerFeedCmdComboBox.SelectedIndex = 2;
                        break;
                    case PrinterDockCommandType.Retract:
                        printerFeedCmdComboBox.SelectedIndex = 3;
                        break;
                    case PrinterDockCommandType.None:
                    default:
                        printerFeedCmdComboBox.SelectedIndex = 4;
                        break;
                }
            }
        }

        /// <summary>
        /// The three check edits share RadioGroupIndex 1, so at most one is checked.
        /// </summary>
        internal CommandLineErrorHandling ErrorHandleMode
        {
            get
            {
                if (this.errorAbortPrintRadioBtn.Checked)
                {
                    return CommandLineErrorHandling.AbortPrint;
                }
                else if (this.errorRetryCardRadioBtn.Checked)
                {
                    return CommandLineErrorHandling.RetryCard;
                }
                else
                {
                    // SkipCard is also returned when no radio button is checked.
                    return CommandLineErrorHandling.SkipCard;
                }
            }
            set
            {
                switch (value)
                {
                    case CommandLineErrorHandling.AbortPrint:
                        this.errorAbortPrintRadioBtn.Checked = true;
                        break;
                    case CommandLineErrorHandling.RetryCard:
                        this.errorRetryCardRadioBtn.Checked = true;
                        break;
                    case CommandLineErrorHandling.SkipCard:
                        this.errorSkipCardRadioBtn.Checked = true;
                        break;
                    // An unlisted value leaves the radio buttons as they were.
                    default:
                        break;
                }
            }            
        }       
     
        /// <summary>
        /// Rebuilds the whole tree from _cmdLineApp.EncodeParams, so edits made through the wizard
        /// or the design object appear.
        /// </summary>
        private void UpdateParameterTreeList()
        {
            this.treeList1.Nodes.Clear();

            foreach (CommandLineParameter param in _cmdLineApp.EncodeParams)
            {
                this.AddField(param);
            }

            // Appends an untagged last node showing the localized "add parameter" text.
            // Double-click recognises it by that text, and right-click ignores it because it has
            // no tag.
            this.treeList1.AppendNode(new object[] { Resources.CommandLineAddParameter }, null);

            this.UpdatePreview();
        }

        /// <summary>
        /// Builds the preview: the executable path, then a space and each parameter's string in
        /// list order. For example, path "a.exe" with two static text parameters gives "a.exe
        /// &lt;p1&gt; &lt;p2&gt;", where each string comes from GetParamString with the quote and
        /// space check boxes passed in.
        /// </summary>
        private void UpdatePreview()
        {
            previewMemoEdit.ResetText();
            previewMemoEdit.Text = executablePathTextEdit.Text;

            for (int i = 0; i < _cmdLineApp.EncodeParams.Count; i++)
            {
                previewMemoEdit.Text += " ";

                CommandLineParameter param = _cmdLineApp.EncodeParams[i];

                if (param is CommandLineParameterDataFieldLinked)
                {                    
                    // Writes placeholder text into the model's CommandText for data-linked,
                    // print-counter and user-prompt parameters, so the preview shows sample
                    // values. These assignments change the parameter objects themselves.
                    param.CommandText = Resources.CommandLineParamDataFieldLinkedDefaultValue;
                }
                else if (param is CommandLineParameterPrintCounter)
                {
                    param.CommandText = (param as CommandLineParameterPrintCounter).StartNumber.ToString();
                }
                else if (param is CommandLineParameterUserPrompt)
                {
                    param.CommandText = Resources.CommandLineParamUserPromptDefaultText;
                }

                // The check boxes are read live, so toggling either one and re-running this method
                // changes the quoting and spacing.
                previewMemoEdit.Text += param.GetParamString(quoteParamsCheckBox.Checked, spaceBeforeParameterValueCheckBox.Checked);
            }
        }

        /// <summary>
        /// Changes only the tree. Each parameter gets a top-level node showing its name and a child
        /// node showing its command prefix, and both carry the same parameter in Tag. The click
        /// handlers rely on that Tag, and on ParentNode, to tell the two apart.
        /// </summary>
        private void AddField(CommandLineParameter parameter)
        {
            TreeListNode node = this.treeList1.AppendNode(new object[] { parameter.Name }, null, parameter);
            TreeListNode node2 = this.treeList1.AppendNode(new object[] { parameter.CommandPrefix }, node, parameter);

            // Keeps every child prefix row visible. Expanding on double-click is turned off in the
            // designer, because double-click opens the wizard instead.
            this.treeList1.ExpandAll();

            if (ParameterAdded != null)
            {
                ParameterAdded(parameter);
            }
        }

        /// <summary>
        /// Asks the design object to link the parameter, identified by application ID and parameter
        /// ID and starting from its current LinkedDataFieldName, then rebuilds the tree to show the
        /// result.
        /// </summary>
        private void OpenDataFieldChooserForSelected(CommandLineParameterDataFieldLinked dataFieldParam)
        {
            this.DesignObjectCmdLineTech.LinkApplicationField(this.DataSourceManager, this.CmdLineApp.ID,
                dataFieldParam.ID, dataFieldParam.LinkedDataFieldName);

            TreeListNode techNode = this.treeList1.FindNodeByFieldValue(FIELDS_COLUMN_NAME, this.DesignObjectCmdLineTech.LocalizedName);
            this.UpdateParameterTreeList();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Copies the editor values into the model. Parameters are not written here because the
        /// wizard and the design object change them directly.
        /// </summary>
        public void ApplyChanges()
        {
            _cmdLineApp.ExecutablePath = this.executablePathTextEdit.Text;
            _cmdLineApp.ReturnFilePath = this.returnFilePathTextEdit.Text;
            _cmdLineApp.ReadFilePath = this.fileReadBackPathtextEdit.Text;
            _cmdLineApp.UseExecutableReturnCode = this.useExecReturnCodeCheckEdit.Checked;
            _cmdLineApp.ExecutableOkReturnCode = (int)this.okReturnCodeSpinEdit.Value;
            _cmdLineApp.AddQuotesAroundParameters = this.quoteParamsCheckBox.Checked;
            _cmdLineApp.SpaceBeforeParameterValue = this.spaceBeforeParameterValueCheckBox.Checked;
            _cmdLineApp.SuppressErrorMessages = this.suppressErrorMsgsCheckBox.Checked;
            _cmdLineApp.UserPromptToContinue = this.continueOnUserPromptCheckEdit.Checked;
            _cmdLineApp.PrintDockCommand = this.PrintDockCommand;
            // Both spin editors have IsFloatValue set to false, so these casts drop no fraction.
            // numRetriesSpinEdit has MaxValue 5.
            _cmdLineApp.NumRetryAttempts = (uint)this.numRetriesSpinEdit.Value;
            _cmdLineApp.ErrorHandleMode = this.ErrorHandleMode;
            _cmdLineApp.PostFeedDelayInMS = (int)this.postFeedDelaySpinEdit.Value;
        }

        #endregion

        #region Events

        private void addFieldHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            this.AddField(new CommandLineParameterStaticText());
        }

        private void addDatabaseFieldHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            this.AddField(new CommandLineParameterDataFieldLinked());
        }

        private void treeList1_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            // The node level is used as the image index: 0 for parameter names and for the add
            // node, 1 for prefix rows.
            e.NodeImageIndex = e.Node.Level;

            // Only the prefix row of a static text parameter gets image 2; its name row keeps
            // image 0.
            if (e.Node.Level == 1 && e.Node.Tag != null && e.Node.Tag is CommandLineParameterStaticText)
            {
                // Custom image for static text parameter
                e.NodeImageIndex = 2;
            }
        }

        private void errorRetryCardRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            // The retry count is editable only while Retry Card is the selected handling mode.
            this.numRetriesSpinEdit.Enabled = this.errorRetryCardRadioBtn.Checked;
        }

        private void useExecReturnCodeCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The OK return code is editable only while the executable's return code is in use.
            this.okReturnCodeSpinEdit.Enabled = this.useExecReturnCodeCheckEdit.Checked;
        }

        private void treeList1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeListHitInfo hi = this.treeList1.CalcHitInfo(e.Location);

            // The add node is matched on its display text in column 0. A parameter whose name
            // equals that resource string would also open the add wizard.
            if (hi.Node != null && hi.Node.GetDisplayText(0) == Resources.CommandLineAddParameter)
            {
                // Add parameter option
                using (CommandLineApplicationWizard wizard = new CommandLineApplicationWizard(this.DesignObjectCmdLineTech.TemplateCmdLineObject,
                    _cmdLineApp, null, CmdLineAppWizardMode.AddParameter))
                {
                    // Cancelling the wizard leaves the tree untouched. The using block disposes
                    // the wizard whether or not it returns OK.
                    if (wizard.ShowDialog(this.ParentForm) == DialogResult.OK)
                    {
                        if (wizard.AddedParameter != null && wizard.AddedParameter is CommandLineParameterDataFieldLinked)
                        {
                            // A new data-linked parameter gets its data field created through the
                            // design object before the tree is rebuilt.
                            this._designObjectCmdLineTech.CreateDataFieldForAppField(this._dataSourceManager, wizard.AddedParameter as CommandLineParameterDataFieldLinked);                           
                        }

                        this.UpdateParameterTreeList();
                    }
                }
            }
            else if (hi.Node != null && hi.Node.Tag != null && hi.Node.Tag is CommandLineParameter)
            {
                using (CommandLineApplicationWizard wizard = new CommandLineApplicationWizard(this.DesignObjectCmdLineTech.TemplateCmdLineObject,
                        _cmdLineApp, hi.Node.Tag as CommandLineParameter, CmdLineAppWizardMode.EditParameter))
                {
                    if (wizard.ShowDialog(this.ParentForm) == DialogResult.OK)
                    {
                        this.UpdateParameterTreeList();
                    }
                }             
            }
        }

        private void treeList1_MouseClick(object sender, MouseEventArgs e)
        {
            // Only right-clicks open the menu, and only on tagged nodes, so the add node never
            // shows it.
            if (e.Button == MouseButtons.Right)
            {
                TreeListHitInfo hi = this.treeList1.CalcHitInfo(e.Location);

                if (hi.Node != null)
                {
                    if (hi.Node.Tag != null)
                    {
                        this.linkParamButtonItem.Visibility = BarItemVisibility.Never;
                        // Remove is offered only on the top-level name node, never on the prefix
                        // child.
                        this.removeParamButtonItem.Visibility = hi.Node.ParentNode == null ? BarItemVisibility.Always : BarItemVisibility.Never;

                        // Link is offered only on the prefix child of a data-linked parameter.
                        if (hi.Node.ParentNode != null && hi.Node.Tag is CommandLineParameterDataFieldLinked)
                        {
                            this.linkParamButtonItem.Visibility = BarItemVisibility.Always;
                        }

                        this.popupMenu1.ShowPopup(this.treeList1.PointToScreen(e.Location));
                    }
                }
            }
        }

        /// <summary>
        /// Acts on the tree's selection, not on the node that was right-clicked, and does nothing
        /// unless exactly one node is selected.
        /// </summary>
        private void removeParamButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            TreeListMultiSelection selection = this.treeList1.Selection;

            if (selection.Count == 1)
            {
                object selectedItemTag = selection[0].Tag;

                if (selectedItemTag is CommandLineParameter)
                {
                    CommandLineParameter codeBoxParam = selectedItemTag as CommandLineParameter;
                    // Removal goes through the design object by application ID and parameter ID.
                    // The rebuild then reflects whatever it left in EncodeParams.
                    this.DesignObjectCmdLineTech.RemoveApplicationField(this.CmdLineApp.ID, codeBoxParam.ID);
                    UpdateParameterTreeList();
                }
            }
        }

        private void linkParamButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            TreeListMultiSelection selection = this.treeList1.Selection;

            if (selection.Count == 1)
            {
                // The same one-node selection rule as remove. Here the selected node must carry a
                // data-linked parameter.
                if(selection[0].Tag is CommandLineParameterDataFieldLinked)
                {
                    this.OpenDataFieldChooserForSelected(selection[0].Tag as CommandLineParameterDataFieldLinked);
                    // OpenDataFieldChooserForSelected already rebuilds the tree, so this is a
                    // second rebuild that raises ParameterAdded again for every parameter.
                    this.UpdateParameterTreeList();
                }
            }
        }        

        /// <summary>
        /// Keeps the preview in step with the typed path; this also fires when the CmdLineApp
        /// setter or the browse link sets the text.
        /// </summary>
        private void executablePathTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            this.UpdatePreview();
        }

        private void quoteParamsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdatePreview();
        }

        private void spaceBeforeParameterValueCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdatePreview();
        }

        private void executablePathBrowseHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // The dialog starts at the desktop on every open, whatever folder was chosen before.
            this.openExecutableFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            if (this.openExecutableFileDialog.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                // Setting the text raises EditValueChanged, which refreshes the preview.
                this.executablePathTextEdit.Text = this.openExecutableFileDialog.FileName;
            }
        }

        private void returnFilePathBrowseHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // The return-file and read-back links share openReturnFileDialog, so each starts with
            // the other's last file name.
            this.openReturnFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            if (this.openReturnFileDialog.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                this.returnFilePathTextEdit.Text = this.openReturnFileDialog.FileName;
            }
        }

        private void readFileBackPathHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            this.openReturnFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            if (this.openReturnFileDialog.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                this.fileReadBackPathtextEdit.Text = this.openReturnFileDialog.FileName;
            }
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated. The combo items' order must match the indexes used by
        /// PrintDockCommand. The post-feed delay steps by 100 up to 100000, and both the retry
        /// count and the OK return code are capped at 5.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandLineApplicationControl));
            this.executablePathBrowseHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.Fields = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.TreeStateImageList = new System.Windows.Forms.ImageList();
            this.configGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.readFileBackPathHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.fileReadBackPathtextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.postFeedDelaySpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.printerFeedCmdComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.previewMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.returnFilePathBrowseHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.returnFilePathTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.numRetriesSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.errorRetryCardRadioBtn = new DevExpress.XtraEditors.CheckEdit();
            this.errorSkipCardRadioBtn = new DevExpress.XtraEditors.CheckEdit();
            this.errorAbortPrintRadioBtn = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.spaceBeforeParameterValueCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.okReturnCodeSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.useExecReturnCodeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.continueOnUserPromptCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.suppressErrorMsgsCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.quoteParamsCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.executablePathTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu();
            this.removeParamButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.linkParamButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.openExecutableFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.openReturnFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.executablePathBrowseHyperLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.configGroupControl)).BeginInit();
            this.configGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.readFileBackPathHyperLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileReadBackPathtextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.postFeedDelaySpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printerFeedCmdComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.returnFilePathBrowseHyperLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.returnFilePathTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRetriesSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorRetryCardRadioBtn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorSkipCardRadioBtn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorAbortPrintRadioBtn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spaceBeforeParameterValueCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okReturnCodeSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useExecReturnCodeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.continueOnUserPromptCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.suppressErrorMsgsCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.quoteParamsCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.executablePathTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // executablePathBrowseHyperLink
            // 
            resources.ApplyResources(this.executablePathBrowseHyperLink, "executablePathBrowseHyperLink");
            this.executablePathBrowseHyperLink.Name = "executablePathBrowseHyperLink";
            this.executablePathBrowseHyperLink.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("executablePathBrowseHyperLink.Properties.Appearance.BackColor")));
            this.executablePathBrowseHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.executablePathBrowseHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.executablePathBrowseHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.executablePathBrowseHyperLink_OpenLink);
            // 
            // treeList1
            // 
            resources.ApplyResources(this.treeList1, "treeList1");
            this.treeList1.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("treeList1.Appearance.Empty.BackColor")));
            this.treeList1.Appearance.FocusedCell.BackColor = ((System.Drawing.Color)(resources.GetObject("treeList1.Appearance.FocusedCell.BackColor")));
            this.treeList1.Appearance.Row.BackColor = ((System.Drawing.Color)(resources.GetObject("treeList1.Appearance.Row.BackColor")));
            this.treeList1.Appearance.Row.Options.UseBackColor = true;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.Fields});
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.AllowExpandOnDblClick = false;
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            this.treeList1.StateImageList = this.TreeStateImageList;
            this.treeList1.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeList1_GetStateImage);
            this.treeList1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseClick);
            this.treeList1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseDoubleClick);
            // 
            // Fields
            // 
            resources.ApplyResources(this.Fields, "Fields");
            this.Fields.FieldName = "Parameters";
            this.Fields.Name = "Fields";
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // TreeStateImageList
            // 
            this.TreeStateImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.TreeStateImageList, "TreeStateImageList");
            this.TreeStateImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // configGroupControl
            // 
            this.configGroupControl.Controls.Add(this.readFileBackPathHyperLink);
            this.configGroupControl.Controls.Add(this.labelControl8);
            this.configGroupControl.Controls.Add(this.fileReadBackPathtextEdit);
            this.configGroupControl.Controls.Add(this.labelControl7);
            this.configGroupControl.Controls.Add(this.labelControl6);
            this.configGroupControl.Controls.Add(this.postFeedDelaySpinEdit);
            this.configGroupControl.Controls.Add(this.printerFeedCmdComboBox);
            this.configGroupControl.Controls.Add(this.labelControl4);
            this.configGroupControl.Controls.Add(this.treeList1);
            this.configGroupControl.Controls.Add(this.groupControl5);
            this.configGroupControl.Controls.Add(this.returnFilePathBrowseHyperLink);
            this.configGroupControl.Controls.Add(this.labelControl3);
            this.configGroupControl.Controls.Add(this.returnFilePathTextEdit);
            this.configGroupControl.Controls.Add(this.groupControl4);
            this.configGroupControl.Controls.Add(this.groupControl1);
            this.configGroupControl.Controls.Add(this.executablePathBrowseHyperLink);
            this.configGroupControl.Controls.Add(this.labelControl1);
            this.configGroupControl.Controls.Add(this.executablePathTextEdit);
            resources.ApplyResources(this.configGroupControl, "configGroupControl");
            this.configGroupControl.Name = "configGroupControl";
            this.configGroupControl.ShowCaption = false;
            // 
            // readFileBackPathHyperLink
            // 
            resources.ApplyResources(this.readFileBackPathHyperLink, "readFileBackPathHyperLink");
            this.readFileBackPathHyperLink.Name = "readFileBackPathHyperLink";
            this.readFileBackPathHyperLink.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("readFileBackPathHyperLink.Properties.Appearance.BackColor")));
            this.readFileBackPathHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.readFileBackPathHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.readFileBackPathHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.readFileBackPathHyperLink_OpenLink);
            // 
            // labelControl8
            // 
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelControl8.AutoEllipsis = true;
            this.labelControl8.Name = "labelControl8";
            // 
            // fileReadBackPathtextEdit
            // 
            resources.ApplyResources(this.fileReadBackPathtextEdit, "fileReadBackPathtextEdit");
            this.fileReadBackPathtextEdit.Name = "fileReadBackPathtextEdit";
            this.fileReadBackPathtextEdit.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("fileReadBackPathtextEdit.Properties.Appearance.BackColor")));
            this.fileReadBackPathtextEdit.Properties.Appearance.Options.UseBackColor = true;
            // 
            // labelControl7
            // 
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelControl7.AutoEllipsis = true;
            this.labelControl7.Name = "labelControl7";
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelControl6.AutoEllipsis = true;
            this.labelControl6.Name = "labelControl6";
            // 
            // postFeedDelaySpinEdit
            // 
            resources.ApplyResources(this.postFeedDelaySpinEdit, "postFeedDelaySpinEdit");
            this.postFeedDelaySpinEdit.Name = "postFeedDelaySpinEdit";
            this.postFeedDelaySpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.postFeedDelaySpinEdit.Properties.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.postFeedDelaySpinEdit.Properties.IsFloatValue = false;
            this.postFeedDelaySpinEdit.Properties.Mask.EditMask = resources.GetString("postFeedDelaySpinEdit.Properties.Mask.EditMask");
            this.postFeedDelaySpinEdit.Properties.MaxValue = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            // 
            // printerFeedCmdComboBox
            // 
            resources.ApplyResources(this.printerFeedCmdComboBox, "printerFeedCmdComboBox");
            this.printerFeedCmdComboBox.Name = "printerFeedCmdComboBox";
            this.printerFeedCmdComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("printerFeedCmdComboBox.Properties.Buttons"))))});
            this.printerFeedCmdComboBox.Properties.Items.AddRange(new object[] {
            resources.GetString("printerFeedCmdComboBox.Properties.Items"),
            resources.GetString("printerFeedCmdComboBox.Properties.Items1"),
            resources.GetString("printerFeedCmdComboBox.Properties.Items2"),
            resources.GetString("printerFeedCmdComboBox.Properties.Items3"),
            resources.GetString("printerFeedCmdComboBox.Properties.Items4")});
            this.printerFeedCmdComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelControl4.AutoEllipsis = true;
            this.labelControl4.Name = "labelControl4";
            // 
            // groupControl5
            // 
            resources.ApplyResources(this.groupControl5, "groupControl5");
            this.groupControl5.Controls.Add(this.previewMemoEdit);
            this.groupControl5.Name = "groupControl5";
            // 
            // previewMemoEdit
            // 
            resources.ApplyResources(this.previewMemoEdit, "previewMemoEdit");
            this.previewMemoEdit.Name = "previewMemoEdit";
            this.previewMemoEdit.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("previewMemoEdit.Properties.Appearance.BackColor")));
            this.previewMemoEdit.Properties.Appearance.Options.UseBackColor = true;
            // 
            // returnFilePathBrowseHyperLink
            // 
            resources.ApplyResources(this.returnFilePathBrowseHyperLink, "returnFilePathBrowseHyperLink");
            this.returnFilePathBrowseHyperLink.Name = "returnFilePathBrowseHyperLink";
            this.returnFilePathBrowseHyperLink.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("returnFilePathBrowseHyperLink.Properties.Appearance.BackColor")));
            this.returnFilePathBrowseHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.returnFilePathBrowseHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.returnFilePathBrowseHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.returnFilePathBrowseHyperLink_OpenLink);
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelControl3.AutoEllipsis = true;
            this.labelControl3.Name = "labelControl3";
            // 
            // returnFilePathTextEdit
            // 
            resources.ApplyResources(this.returnFilePathTextEdit, "returnFilePathTextEdit");
            this.returnFilePathTextEdit.Name = "returnFilePathTextEdit";
            this.returnFilePathTextEdit.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("returnFilePathTextEdit.Properties.Appearance.BackColor")));
            this.returnFilePathTextEdit.Properties.Appearance.Options.UseBackColor = true;
            // 
            // groupControl4
            // 
            resources.ApplyResources(this.groupControl4, "groupControl4");
            this.groupControl4.Controls.Add(this.labelControl2);
            this.groupControl4.Controls.Add(this.numRetriesSpinEdit);
            this.groupControl4.Controls.Add(this.errorRetryCardRadioBtn);
            this.groupControl4.Controls.Add(this.errorSkipCardRadioBtn);
            this.groupControl4.Controls.Add(this.errorAbortPrintRadioBtn);
            this.groupControl4.Name = "groupControl4";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.AutoEllipsis = true;
            this.labelControl2.Name = "labelControl2";
            // 
            // numRetriesSpinEdit
            // 
            resources.ApplyResources(this.numRetriesSpinEdit, "numRetriesSpinEdit");
            this.numRetriesSpinEdit.Name = "numRetriesSpinEdit";
            this.numRetriesSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numRetriesSpinEdit.Properties.IsFloatValue = false;
            this.numRetriesSpinEdit.Properties.Mask.EditMask = resources.GetString("numRetriesSpinEdit.Properties.Mask.EditMask");
            this.numRetriesSpinEdit.Properties.MaxValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // errorRetryCardRadioBtn
            // 
            resources.ApplyResources(this.errorRetryCardRadioBtn, "errorRetryCardRadioBtn");
            this.errorRetryCardRadioBtn.Name = "errorRetryCardRadioBtn";
            this.errorRetryCardRadioBtn.Properties.Caption = resources.GetString("errorRetryCardRadioBtn.Properties.Caption");
            this.errorRetryCardRadioBtn.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.errorRetryCardRadioBtn.Properties.RadioGroupIndex = 1;
            this.errorRetryCardRadioBtn.TabStop = false;
            this.errorRetryCardRadioBtn.CheckedChanged += new System.EventHandler(this.errorRetryCardRadioBtn_CheckedChanged);
            // 
            // errorSkipCardRadioBtn
            // 
            resources.ApplyResources(this.errorSkipCardRadioBtn, "errorSkipCardRadioBtn");
            this.errorSkipCardRadioBtn.Name = "errorSkipCardRadioBtn";
            this.errorSkipCardRadioBtn.Properties.Caption = resources.GetString("errorSkipCardRadioBtn.Properties.Caption");
            this.errorSkipCardRadioBtn.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.errorSkipCardRadioBtn.Properties.RadioGroupIndex = 1;
            this.errorSkipCardRadioBtn.TabStop = false;
            // 
            // errorAbortPrintRadioBtn
            // 
            resources.ApplyResources(this.errorAbortPrintRadioBtn, "errorAbortPrintRadioBtn");
            this.errorAbortPrintRadioBtn.Name = "errorAbortPrintRadioBtn";
            this.errorAbortPrintRadioBtn.Properties.Caption = resources.GetString("errorAbortPrintRadioBtn.Properties.Caption");
            this.errorAbortPrintRadioBtn.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.errorAbortPrintRadioBtn.Properties.RadioGroupIndex = 1;
            // 
            // groupControl1
            // 
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Controls.Add(this.spaceBeforeParameterValueCheckBox);
            this.groupControl1.Controls.Add(this.labelControl5);
            this.groupControl1.Controls.Add(this.okReturnCodeSpinEdit);
            this.groupControl1.Controls.Add(this.useExecReturnCodeCheckEdit);
            this.groupControl1.Controls.Add(this.continueOnUserPromptCheckEdit);
            this.groupControl1.Controls.Add(this.suppressErrorMsgsCheckBox);
            this.groupControl1.Controls.Add(this.quoteParamsCheckBox);
            this.groupControl1.Name = "groupControl1";
            // 
            // spaceBeforeParameterValueCheckBox
            // 
            resources.ApplyResources(this.spaceBeforeParameterValueCheckBox, "spaceBeforeParameterValueCheckBox");
            this.spaceBeforeParameterValueCheckBox.Name = "spaceBeforeParameterValueCheckBox";
            this.spaceBeforeParameterValueCheckBox.Properties.Caption = resources.GetString("spaceBeforeParameterValueCheckBox.Properties.Caption");
            this.spaceBeforeParameterValueCheckBox.CheckedChanged += new System.EventHandler(this.spaceBeforeParameterValueCheckBox_CheckedChanged);
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.AutoEllipsis = true;
            this.labelControl5.Name = "labelControl5";
            // 
            // okReturnCodeSpinEdit
            // 
            resources.ApplyResources(this.okReturnCodeSpinEdit, "okReturnCodeSpinEdit");
            this.okReturnCodeSpinEdit.Name = "okReturnCodeSpinEdit";
            this.okReturnCodeSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.okReturnCodeSpinEdit.Properties.IsFloatValue = false;
            this.okReturnCodeSpinEdit.Properties.Mask.EditMask = resources.GetString("okReturnCodeSpinEdit.Properties.Mask.EditMask");
            this.okReturnCodeSpinEdit.Properties.MaxValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // useExecReturnCodeCheckEdit
            // 
            resources.ApplyResources(this.useExecReturnCodeCheckEdit, "useExecReturnCodeCheckEdit");
            this.useExecReturnCodeCheckEdit.Name = "useExecReturnCodeCheckEdit";
            this.useExecReturnCodeCheckEdit.Properties.Caption = resources.GetString("useExecReturnCodeCheckEdit.Properties.Caption");
            this.useExecReturnCodeCheckEdit.CheckedChanged += new System.EventHandler(this.useExecReturnCodeCheckEdit_CheckedChanged);
            // 
            // continueOnUserPromptCheckEdit
            // 
            resources.ApplyResources(this.continueOnUserPromptCheckEdit, "continueOnUserPromptCheckEdit");
            this.continueOnUserPromptCheckEdit.Name = "continueOnUserPromptCheckEdit";
            this.continueOnUserPromptCheckEdit.Properties.Caption = resources.GetString("continueOnUserPromptCheckEdit.Properties.Caption");
            // 
            // suppressErrorMsgsCheckBox
            // 
            resources.ApplyResources(this.suppressErrorMsgsCheckBox, "suppressErrorMsgsCheckBox");
            this.suppressErrorMsgsCheckBox.Name = "suppressErrorMsgsCheckBox";
            this.suppressErrorMsgsCheckBox.Properties.Caption = resources.GetString("suppressErrorMsgsCheckBox.Properties.Caption");
            // 
            // quoteParamsCheckBox
            // 
            resources.ApplyResources(this.quoteParamsCheckBox, "quoteParamsCheckBox");
            this.quoteParamsCheckBox.Name = "quoteParamsCheckBox";
            this.quoteParamsCheckBox.Properties.Caption = resources.GetString("quoteParamsCheckBox.Properties.Caption");
            this.quoteParamsCheckBox.CheckedChanged += new System.EventHandler(this.quoteParamsCheckBox_CheckedChanged);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelControl1.AutoEllipsis = true;
            this.labelControl1.Name = "labelControl1";
            // 
            // executablePathTextEdit
            // 
            resources.ApplyResources(this.executablePathTextEdit, "executablePathTextEdit");
            this.executablePathTextEdit.Name = "executablePathTextEdit";
            this.executablePathTextEdit.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("executablePathTextEdit.Properties.Appearance.BackColor")));
            this.executablePathTextEdit.Properties.Appearance.Options.UseBackColor = true;
            this.executablePathTextEdit.EditValueChanged += new System.EventHandler(this.executablePathTextEdit_EditValueChanged);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.removeParamButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.linkParamButtonItem)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // removeParamButtonItem
            // 
            resources.ApplyResources(this.removeParamButtonItem, "removeParamButtonItem");
            this.removeParamButtonItem.Id = 1;
            this.removeParamButtonItem.Name = "removeParamButtonItem";
            this.removeParamButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeParamButtonItem_ItemClick);
            // 
            // linkParamButtonItem
            // 
            resources.ApplyResources(this.linkParamButtonItem, "linkParamButtonItem");
            this.linkParamButtonItem.Id = 0;
            this.linkParamButtonItem.Name = "linkParamButtonItem";
            this.linkParamButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.linkParamButtonItem_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.linkParamButtonItem,
            this.removeParamButtonItem});
            this.barManager1.MaxItemId = 2;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // openExecutableFileDialog
            // 
            resources.ApplyResources(this.openExecutableFileDialog, "openExecutableFileDialog");
            // 
            // openReturnFileDialog
            // 
            this.openReturnFileDialog.FileName = "openFileDialog1";
            resources.ApplyResources(this.openReturnFileDialog, "openReturnFileDialog");
            // 
            // CommandLineApplicationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.configGroupControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "CommandLineApplicationControl";
            ((System.ComponentModel.ISupportInitialize)(this.executablePathBrowseHyperLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.configGroupControl)).EndInit();
            this.configGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.readFileBackPathHyperLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileReadBackPathtextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.postFeedDelaySpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printerFeedCmdComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            this.groupControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.previewMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.returnFilePathBrowseHyperLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.returnFilePathTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numRetriesSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorRetryCardRadioBtn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorSkipCardRadioBtn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorAbortPrintRadioBtn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spaceBeforeParameterValueCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okReturnCodeSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useExecReturnCodeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.continueOnUserPromptCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.suppressErrorMsgsCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.quoteParamsCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.executablePathTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private HyperLinkEdit executablePathBrowseHyperLink;
        private GroupControl configGroupControl;
        private LabelControl labelControl1;
        private TextEdit executablePathTextEdit;
        private TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Fields;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        /// <summary>
        /// Left empty by the designer; the constructor fills it in the index order that
        /// treeList1_GetStateImage expects.
        /// </summary>
        private System.Windows.Forms.ImageList TreeStateImageList;
        private GroupControl groupControl1;
        private CheckEdit suppressErrorMsgsCheckBox;
        private CheckEdit quoteParamsCheckBox;
        private GroupControl groupControl4;
        private CheckEdit errorRetryCardRadioBtn;
        private CheckEdit errorSkipCardRadioBtn;
        private CheckEdit errorAbortPrintRadioBtn;
        private LabelControl labelControl2;
        private SpinEdit numRetriesSpinEdit;
        private GroupControl groupControl5;
        private HyperLinkEdit returnFilePathBrowseHyperLink;
        private LabelControl labelControl3;
        private TextEdit returnFilePathTextEdit;
        private CheckEdit continueOnUserPromptCheckEdit;
        private MemoEdit previewMemoEdit;
        private PopupMenu popupMenu1;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem removeParamButtonItem;
        private BarButtonItem linkParamButtonItem;
        private LabelControl labelControl5;
        private SpinEdit okReturnCodeSpinEdit;
        private CheckEdit useExecReturnCodeCheckEdit;
        private System.Windows.Forms.OpenFileDialog openExecutableFileDialog;
        private System.Windows.Forms.OpenFileDialog openReturnFileDialog;
        private LabelControl labelControl7;
        private LabelControl labelControl6;
        private SpinEdit postFeedDelaySpinEdit;
        /// <summary>
        /// Its five resource items are addressed only by index through PrintDockCommand.
        /// </summary>
        private ComboBoxEdit printerFeedCmdComboBox;
        private LabelControl labelControl4;
        private CheckEdit spaceBeforeParameterValueCheckBox;
        private HyperLinkEdit readFileBackPathHyperLink;
        private LabelControl labelControl8;
        private TextEdit fileReadBackPathtextEdit;
#endregion Component Designer generated code
    }
}
