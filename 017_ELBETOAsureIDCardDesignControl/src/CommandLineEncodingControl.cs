using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;

using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Core.Properties;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control {
  /// <summary>
  /// This is a properties tab that hosts a CommandLineApplicationControl. Its edits are applied
  /// only when the dialog closes with OK.
  /// </summary>
  public class CommandLineEncodingControl : XtraUserControl, ICancelablePropertiesControl {
    private DataSourceManager _dataSourceManager = null;
    private AsDesignObjectCmdLineTechnology _designObjCmdLine = null;
    private List<CommandLineParameter> _newCommandsParams = new List<Template.CommandLineParameter>();

    private IContainer components;

    private TreeListColumn Fields;
    private SimpleButton okButton;
    private SimpleButton cancelButton;
    private CommandLineApplicationControl commandLineApplicationControl1;

    public CommandLineEncodingControl() {
      InitializeComponent();
    }

    /// <summary>
    /// This chains to this() so the child control exists before it is configured. When
    /// selectedAppID is null, CmdLineApp is not assigned.
    /// </summary>
    public CommandLineEncodingControl(DataSourceManager dataSourceManager, AsDesignObjectCmdLineTechnology designObjCmdLineTech, uint? selectedAppID) : this() {
      this._designObjCmdLine = designObjCmdLineTech;
      this._dataSourceManager = dataSourceManager;
      commandLineApplicationControl1.DesignObjectCmdLineTech = designObjCmdLineTech;
      commandLineApplicationControl1.DataSourceManager = dataSourceManager;

      if (selectedAppID.HasValue) {
        commandLineApplicationControl1.CmdLineApp = designObjCmdLineTech.TemplateCmdLineObject.GetApplication(selectedAppID.Value);
      }
    }

    private void commandLineAppControl_ParameterAdded(CommandLineParameter addedParam) {
      _newCommandsParams.Add(addedParam);
    }

    #region ICancelablePropertiesControl implementation

    /// <summary>
    /// The short name for the tab this control should appear in the properties dialog 
    /// </summary>
    public string PropertyCaption {
      get { return ELBETO.AsureID.Core.Properties.Resources.CommandLineApplicationName; }
    }

    /// <summary>
    /// The control to appear in the properties dialog (this)
    /// </summary>
    public System.Windows.Forms.Control PropertyControl {
      get { return this; }
    }

    /// <summary>
    /// The button that should be activated when the user preses "Enter" 
    /// </summary>
    public IButtonControl AcceptButton {
      // This button's DialogResult is OK, which is what PropertiesDialogClosing checks on the
      // parent form.
      get { return okButton; }
    }

    /// <summary>
    /// The button that should be activated when the user preses "Esc" 
    /// </summary>
    public IButtonControl CancelButton {
      get { return cancelButton; }
    }

    /// <summary>
    /// Called when the properties dialog is closing to allow the tab to perform any clean up.
    /// The control is responsible for determining if the user clicked the OK button or Cancel
    /// button by examining the properties of the form argument if necessary.  
    /// </summary>
    /// <param name="sender">The sending object.  This should ALWAYS be the parent form.</param>
    /// <param name="e">The event arguments.  NOTE: This parameter can be null if the dialog is closed programmatically.</param>
    public void PropertiesDialogClosing(object sender, FormClosingEventArgs e) {
      // Changes are written back only when the sender is a Form closed with DialogResult.OK.
      // Cancel, or a sender that is not a Form, leaves the template untouched. The event args are
      // never read, so a null e is harmless.
      if (sender is Form && (sender as Form).DialogResult == DialogResult.OK) {
        this.commandLineApplicationControl1.ApplyChanges();
      }
    }

    #endregion  ICancelablePropertiesControl implementation

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// ApplyResources supplies the layout and text from the resource file. The null
    /// DataSourceManager and DesignObjectCmdLineTech set here are replaced by the parameterized
    /// constructor.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ELBETO.AsureID.CardDesign.Control.CommandLineEncodingControl));
      this.Fields = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.okButton = new DevExpress.XtraEditors.SimpleButton();
      this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
      this.commandLineApplicationControl1 = new ELBETO.AsureID.CardDesign.Control.CommandLineApplicationControl();
      this.SuspendLayout();
      // 
      // Fields
      // 
      resources.ApplyResources(this.Fields, "Fields");
      this.Fields.FieldName = "Fields";
      this.Fields.Name = "Fields";
      // 
      // okButton
      // 
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.okButton, "okButton");
      this.okButton.Name = "okButton";
      // 
      // cancelButton
      // 
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.cancelButton, "cancelButton");
      this.cancelButton.Name = "cancelButton";
      // 
      // commandLineApplicationControl1
      // 
      this.commandLineApplicationControl1.DataSourceManager = null;
      this.commandLineApplicationControl1.DesignObjectCmdLineTech = null;
      resources.ApplyResources(this.commandLineApplicationControl1, "commandLineApplicationControl1");
      this.commandLineApplicationControl1.Name = "commandLineApplicationControl1";
      // 
      // CommandLineEncodingControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.commandLineApplicationControl1);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.okButton);
      this.Name = "CommandLineEncodingControl";
      this.ResumeLayout(false);
    }
  }
}
