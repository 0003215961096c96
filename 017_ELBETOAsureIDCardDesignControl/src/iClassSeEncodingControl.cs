using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraTreeList.Columns;
using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.CardDesign.Control
{
  /// <summary>
  /// This page shows a single ISE technology object in a TechnologyNavBar. It implements
  /// IPropertiesControl, not ICancelablePropertiesControl, so it has no closing hook and applies
  /// nothing itself when OK is pressed.
  /// </summary>
  [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
  public class iClassSeEncodingControl : XtraUserControl, IPropertiesControl
  {
    #region Private Field Declarations

    private const string FIELDS_COLUMN_NAME = "FIELDS";

    private IContainer components = null;

    private SimpleButton okButton;
    private SimpleButton cancelButton;
    private TechnologyNavBar technologyNavBar1;

    #endregion Private Field Declarations

    public iClassSeEncodingControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The nav bar receives a list holding only this ISE object. Its data source and list are
    /// assigned before AddChip, so the bar has both when the chip is added.
    /// </summary>
    public iClassSeEncodingControl(AsDesignObjectIseTechnology iseDesignObj, DataSourceManager dataSourceManager) : this() 
    {
      TechnologyList techList = new TechnologyList();
      techList.Add(iseDesignObj);
      technologyNavBar1.DataSourceManager = dataSourceManager;
      technologyNavBar1.TechList = techList;
      technologyNavBar1.AddChip(iseDesignObj);
    }

    #region IPropertiesControl Members

    /// <summary>
    /// The short name for the tab this control should appear in the properties dialog 
    /// </summary>
    public string PropertyCaption
    {
      get 
      {
        return Resources.iClassSeWorkOrder;
      }
    }

    /// <summary>
    /// The control to appear in the properties dialog (this)
    /// </summary>
    public System.Windows.Forms.Control PropertyControl
    {
      get 
      { 
        return this; 
      }
    }

    /// <summary>
    /// The button that should be activated when the user preses "Enter" 
    /// </summary>
    public IButtonControl AcceptButton
    {
      get 
      { 
        // The button's DialogResult is OK, so pressing it closes the hosting dialog with that
        // result.
        return okButton; 
      }
    }

    /// <summary>
    /// The button that should be activated when the user preses "Esc" 
    /// </summary>
    public IButtonControl CancelButton
    {
      get 
      { 
        // The button's DialogResult is Cancel, so Esc closes the dialog as cancelled.
        return cancelButton;
      }
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.okButton = new DevExpress.XtraEditors.SimpleButton();
      this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
      this.technologyNavBar1 = new ELBETO.AsureID.CardDesign.Control.TechnologyNavBar();
      this.SuspendLayout();
      // 
      // okButton
      // 
      this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.okButton.Location = new System.Drawing.Point(121, 339);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(75, 23);
      this.okButton.TabIndex = 1;
      this.okButton.Text = "OK";
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(202, 339);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(75, 23);
      this.cancelButton.TabIndex = 2;
      this.cancelButton.Text = "Cancel";
      // 
      // technologyNavBar1
      // 
      this.technologyNavBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.technologyNavBar1.DataSourceManager = null;
      this.technologyNavBar1.Location = new System.Drawing.Point(3, 3);
      this.technologyNavBar1.Name = "technologyNavBar1";
      this.technologyNavBar1.Size = new System.Drawing.Size(393, 330);
      this.technologyNavBar1.TabIndex = 0;
      this.technologyNavBar1.TechList = null;
      // 
      // iClassSeEncodingControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.technologyNavBar1);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.okButton);
      this.Name = "iClassSeEncodingControl";
      this.Size = new System.Drawing.Size(399, 371);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
