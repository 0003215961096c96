/*
 * Provides the options panel for a data-bound card field. It covers print visibility (always,
 * non-printable, or conditional with an edited boolean expression), one exclusive print panel
 * (front or keyed), and an optional laser-engrave pen. The host reads and writes these through
 * properties, and the panel checkboxes raise PrintPanelChanged. The pen choices come from
 * LaserImagePens when the control is constructed and become popup-menu items whose Tag holds the
 * pen ID; the chosen ID is kept in _selectedPenID. Under the PersonalizationStation license the
 * condition controls are disabled, and hovering over them shows a tooltip instead.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template;
using static ELBETO.AsureID.AppData.DA;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// User control hosted by the card designer; its state lives in the check boxes plus the fields
    /// below, and properties translate between them.
    /// </summary>
    public class DBFieldOptionsControl : XtraUserControl
    {
        /// <summary>
        /// Only held here; it is replaced solely when the condition dialog closes with OK.
        /// </summary>
        private ELBETO.AsureID.Template.TemplateBooleanExpression m_conditionExpression;
        private DataSourceManager m_dataSourceManager;
        /// <summary>
        /// Designer positions of the two panel checkboxes, restored or reused by
        /// OnPrintPanelVisibilityChanged when one of them is hidden.
        /// </summary>
        private Point m_panelCheckLocation_1;
        private Point m_panelCheckLocation_2;

        /// <summary>
        /// Starts at 0, becomes -1 when laser engraving is unchecked, and otherwise holds the Tag
        /// of the chosen pen menu item.
        /// </summary>
        private long _selectedPenID = 0;

        // Tool-tip for the disabled controls
        private ToolTip _disabledToolTip;

        private IContainer components;
        private GroupControl groupControl2;
        private SimpleButton editConditionButton;
        private CheckEdit nonPrintableCheckEdit;
        private CheckEdit conditionalDisplayCheckEdit;
        private DevExpress.XtraEditors.CheckEdit fPanelCheckEdit;
        private DevExpress.XtraEditors.CheckEdit kPanelCheckEdit;
        private DevExpress.XtraEditors.DropDownButton dropDown_PenList;
        private DevExpress.XtraEditors.CheckEdit checkEdit_LaserEngrave;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu popupMenu1;

        /// <summary>
        /// Raised with Front, Keyed or None after either panel checkbox changes.
        /// </summary>
        public event System.EventHandler<PrintPanelEventArgs> PrintPanelChanged;
        /// <summary>
        /// Not raised here; the delegate is handed on to each DBConditionControl the edit button
        /// creates.
        /// </summary>
        internal event GetFieldListInfo GetCurrentFieldListInfo;

        public DBFieldOptionsControl()
        {
            this.InitializeComponent();

            // remember this for hiding them or showing them later
            m_panelCheckLocation_1 = this.fPanelCheckEdit.Location;
            m_panelCheckLocation_2 = this.kPanelCheckEdit.Location;

            // The pen list is read once, so pens added later are not offered until a new control
            // is built.
            LaserImagePens da = new LaserImagePens();

            da.Open(false);

            var pens = da.GetList();

            foreach (var n in pens)
            {
                DevExpress.XtraBars.BarButtonItem _barButtonItem = new DevExpress.XtraBars.BarButtonItem();
                _barButtonItem.Manager = barManager1;
                _barButtonItem.Caption = n.Name;
                // The handlers unbox this Tag as long, so the pen ID must be stored as that type.
                _barButtonItem.Tag = n.ID;
                _barButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Item_ItemClick);
                popupMenu1.AddItem(_barButtonItem);
            }

            //set pen_dropdown to default pen
            if (!pens.Exists(p => p.ID == this._selectedPenID))
            {
                // _selectedPenID is still 0 at this point, so this asks whether any pen has ID 0.
                this.checkEdit_LaserEngrave.Checked = false;
            }

            // Disable functionality based on license
            if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.PersonalizationStation)
            {
                this.editConditionButton.Enabled = false;
                this.conditionalDisplayCheckEdit.Enabled = false;

                // Hover is tracked on the group control that contains the disabled controls, and
                // only under this license.
                this.groupControl2.MouseMove += groupControl2_MouseMove;
            }

        }

        [Browsable(false)]
        internal DataSourceManager DataSourceManager
        {
            get { return m_dataSourceManager; }
            set { m_dataSourceManager = value; }
        }

        [Browsable(false)]
        internal ELBETO.AsureID.Template.TemplateBooleanExpression ConditionExpression
        {
            get { return this.m_conditionExpression; }
            set { this.m_conditionExpression = value; }
        }

        [Browsable(false)]
        internal ELBETO.AsureID.Template.FieldVisibility FieldVisibility
        {
            get
            {
                // Non-printable takes precedence: with both boxes checked the result is
                // NonPrintable, not Conditional.
                if (this.nonPrintableCheckEdit.Checked)
                    return FieldVisibility.NonPrintable;
                else if (this.conditionalDisplayCheckEdit.Checked)
                    return FieldVisibility.Conditional;
                else
                    return FieldVisibility.AlwaysPrint;
            }
            set
            {
                // AlwaysPrint clears both boxes; each change runs the boxes' CheckedChanged
                // handlers, which update the enabled state of the conditional box and edit button.
                nonPrintableCheckEdit.Checked = value == FieldVisibility.NonPrintable;
                conditionalDisplayCheckEdit.Checked = value == FieldVisibility.Conditional;
            }
        }

        [Browsable(false)]
        internal bool PrintObjectOnFPanel
        {
            get { return this.fPanelCheckEdit.Checked; }
            set 
            { 
                // Checking one panel clears the other; passing false leaves the other box as it
                // is.
                this.fPanelCheckEdit.Checked = value;
                if (value)
                    this.kPanelCheckEdit.Checked = false;
            }
        }

        [Browsable(false)]
        internal bool PrintObjectOnKPanel
        {
            get { return this.kPanelCheckEdit.Checked; }
            set 
            { 
                this.kPanelCheckEdit.Checked = value;

                if ( value )
                    this.fPanelCheckEdit.Checked = false;
            }
        }

        [Category("OptionsLayout")]
        public SimpleButton EditConditionButton
        {
            get
            {
                return editConditionButton;
            }
        }

        [Category("OptionsLayout")]
        public bool NonPrintableEntryCheckboxEnabled
        {
            get { return this.nonPrintableCheckEdit.Enabled; }
            set { this.nonPrintableCheckEdit.Enabled = value; }
        }

        [Category("OptionsLayout")]
        public bool ShowPrintOnFPanelCheckbox
        {
            get { return this.fPanelCheckEdit.Visible; }
            set
            { 
                this.fPanelCheckEdit.Visible = value;
                // Moves the remaining panel checkbox into the first slot when this one is hidden.
                this.OnPrintPanelVisibilityChanged();
            }
        }

        [Category("OptionsLayout")]
        public bool ShowPrintOnKPanelCheckbox
        {
            get { return this.kPanelCheckEdit.Visible; }
            set
            { 
                this.kPanelCheckEdit.Visible = value;
                this.OnPrintPanelVisibilityChanged();
            }
        }

        public bool ShowLaserEngraveFields
        {
            set
            {
                // The checkbox and pen list are shown or hidden together; there is no getter.
                this.checkEdit_LaserEngrave.Visible = this.dropDown_PenList.Visible = value;
            }
        }

        public long PenId
        {
            get
            {
                return _selectedPenID;
            }
            set
            {
                // Zero checks the laser box without naming a pen. The CheckStateChanged handler
                // then picks the first pen, but the assignment below resets the ID to 0. A
                // non-zero ID that matches no menu item leaves the UI alone yet is still stored.
                if (value == 0)
                {
                    this.checkEdit_LaserEngrave.Checked = true;
                }
                else
                {
                    foreach (DevExpress.XtraBars.BarItemLink link in popupMenu1.ItemLinks)
                    {
                        // Compares against the pen ID kept in the item's Tag.
                        if ((long)link.Item.Tag == value)
                        {
                            this.checkEdit_LaserEngrave.Checked = true;
                            this.dropDown_PenList.Text = link.Item.Caption;
                            break;
                        }
                    }
                }

                // Assigned last so it overrides the ID that the CheckStateChanged handler picked
                // above.
                _selectedPenID = value;
            }
        }

        public void HideLaserFunctionalities()
        {
            this.checkEdit_LaserEngrave.Visible = false;
            this.dropDown_PenList.Visible = false;
        }

        private void Item_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Runs when a pen in the popup menu is clicked; the caption shows the choice and the
            // Tag becomes the selected ID.
            this.dropDown_PenList.Text = e.Item.Caption;
            _selectedPenID = (long)e.Item.Tag;
        }

        /// <summary>
        /// Writes back the same value the FieldVisibility getter derives from the boxes, which
        /// keeps the two boxes consistent with the getter's precedence.
        /// </summary>
        private void SetFieldVisibility()
        {
            if (this.nonPrintableCheckEdit.Checked)
                this.FieldVisibility = ELBETO.AsureID.Template.FieldVisibility.NonPrintable;
            else if (this.conditionalDisplayCheckEdit.Checked)
                this.FieldVisibility = ELBETO.AsureID.Template.FieldVisibility.Conditional;
            else
                this.FieldVisibility = ELBETO.AsureID.Template.FieldVisibility.AlwaysPrint;
        }

        private void editConditionButton_Click(object sender, EventArgs e)
        {

            // A fresh condition editor is built on every click, using the current
            // DataSourceManager.
            DBConditionControl _dbConditionControl = new AsureID.CardDesign.Control.DBConditionControl(this.DataSourceManager);

            using (CardDesign.Control.PropertiesDialog _dlg = new PropertiesDialog(_dbConditionControl))
            {
                // Subscribes whatever handlers are attached to this control at the moment of the
                // click.
                _dbConditionControl.GetCurrentFieldListInfo += this.GetCurrentFieldListInfo;

                // The current expression is edited in the dialog; Cancel keeps the old one because
                // it is copied back only on OK.
                _dbConditionControl.ConditionExpression = this.ConditionExpression;

                if (_dlg.ShowDialog() == DialogResult.OK)
                {
                    this.ConditionExpression = _dbConditionControl.ConditionExpression;
                }
            }
        }

        private void nonPrintableCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.SetFieldVisibility();
            // The conditional box stays disabled while non-printable is checked, and always under
            // PersonalizationStation.
            conditionalDisplayCheckEdit.Enabled = !nonPrintableCheckEdit.Checked && !(LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.PersonalizationStation);
        }

        private void conditionalDisplayCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The edit button follows the conditional box, so unchecking it also disables the
            // button.
            editConditionButton.Enabled = conditionalDisplayCheckEdit.Checked;

            // Only a check made by the user, which has focus, opens the dialog at once;
            // programmatic changes through FieldVisibility do not.
            if (conditionalDisplayCheckEdit.Focused)
            {
                if (conditionalDisplayCheckEdit.Checked)
                    editConditionButton.PerformClick();
            }
        }

        private void groupControl2_MouseMove(object sender, MouseEventArgs e)
        {
            // HitTest compares the mouse point against control bounds in group coordinates; the
            // tooltip appears just below the hovered control.
            if (HitTest(editConditionButton, e.Location))
            {
                // Created on first need and reused afterwards.
                if (this._disabledToolTip == null) 
                    this._disabledToolTip = new ToolTip();
                this._disabledToolTip.Show(TemplateResources.FeatureUnavailable, this, new Point(editConditionButton.Location.X, editConditionButton.Location.Y + editConditionButton.Height), Globals.TOOLTIP_POPUP_DURATION);
            }
            else if (HitTest(this.conditionalDisplayCheckEdit, e.Location))
            {
                if (this._disabledToolTip == null)
                    this._disabledToolTip = new ToolTip();
                this._disabledToolTip.Show(TemplateResources.FeatureUnavailable, this, new Point(this.conditionalDisplayCheckEdit.Location.X, this.conditionalDisplayCheckEdit.Location.Y + conditionalDisplayCheckEdit.Height), Globals.TOOLTIP_POPUP_DURATION);
            }
        }

        private bool HitTest(System.Windows.Forms.Control C, Point Pt)
        {
            // Location is relative to the parent, so Pt must be in the same parent's coordinates.
            Rectangle R = new Rectangle(C.Location, new Size(C.Width, C.Height));
            return R.Contains(Pt);
        }

        private void fPanelCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the keyed box runs its own handler, which raises the event too. So
            // checking front while keyed is on fires PrintPanelChanged twice, both times with
            // Front.
            if (this.fPanelCheckEdit.Checked)
            {
                this.kPanelCheckEdit.Checked = false;
            }
            this.OnPrintPanelChanged();
        }

        private void kPanelCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.kPanelCheckEdit.Checked)
            {
                this.fPanelCheckEdit.Checked = false;
            }
            this.OnPrintPanelChanged();
        }

        private void OnPrintPanelChanged()
        {
            // Front is reported before Keyed; if neither is checked, None is sent.
            if (this.PrintPanelChanged != null)
            {
                if (this.fPanelCheckEdit.Checked)
                {
                    this.PrintPanelChanged(this, new PrintPanelEventArgs(PanelType.Front));
                }
                else if (this.kPanelCheckEdit.Checked)
                {
                    this.PrintPanelChanged(this, new PrintPanelEventArgs(PanelType.Keyed));
                }
                else
                {
                    this.PrintPanelChanged(this, new PrintPanelEventArgs(PanelType.None));
                }
            }
        }

        private void OnPrintPanelVisibilityChanged()
        {
            // When the front box is hidden, the keyed box takes its slot; showing it again
            // restores both designer positions.
            if (this.fPanelCheckEdit.Visible)
            {
                this.fPanelCheckEdit.Location = m_panelCheckLocation_1;
                this.kPanelCheckEdit.Location = m_panelCheckLocation_2;
            }
            else
            {
                this.kPanelCheckEdit.Location = m_panelCheckLocation_1;
            }
        }

        private void dropDown_PenList_Click(object sender, EventArgs e)
        {
            // A plain click opens the pen menu rather than acting as a button.
            dropDown_PenList.ShowDropDown();
        }

        private void checkEdit_LaserEngrave_CheckStateChanged(object sender, EventArgs e)
        {
            if (this.checkEdit_LaserEngrave.Checked)
            {
                this.dropDown_PenList.Enabled = true;
                // Checking the box selects the first pen in the bar manager, replacing any earlier
                // choice.
                if (barManager1.Items.Any())
                {
                    this.dropDown_PenList.Text = barManager1.Items[0].Caption;
                    _selectedPenID = (long)barManager1.Items[0].Tag;
                }
            }
            else
            {
                this.dropDown_PenList.Enabled = false;
                this.dropDown_PenList.Text = "Default Pen";
                // -1 marks "no pen chosen", as distinct from the 0 that PenId accepts.
                _selectedPenID = -1;
            }
        }

        /// <summary>
        /// Releases the components container, which owns the popup menu and bar manager.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls, applies their localized layout from resources and wires every
        /// event handler; the constructor relies on this having run.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ELBETO.AsureID.CardDesign.Control.DBFieldOptionsControl));
            this.editConditionButton = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.dropDown_PenList = new DevExpress.XtraEditors.DropDownButton();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.checkEdit_LaserEngrave = new DevExpress.XtraEditors.CheckEdit();
            this.kPanelCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.fPanelCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.nonPrintableCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.conditionalDisplayCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_LaserEngrave.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kPanelCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fPanelCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nonPrintableCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.conditionalDisplayCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // editConditionButton
            // 
            resources.ApplyResources(this.editConditionButton, "editConditionButton");
            this.editConditionButton.Name = "editConditionButton";
            this.editConditionButton.Click += new System.EventHandler(this.editConditionButton_Click);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.dropDown_PenList);
            this.groupControl2.Controls.Add(this.checkEdit_LaserEngrave);
            this.groupControl2.Controls.Add(this.kPanelCheckEdit);
            this.groupControl2.Controls.Add(this.fPanelCheckEdit);
            this.groupControl2.Controls.Add(this.nonPrintableCheckEdit);
            this.groupControl2.Controls.Add(this.conditionalDisplayCheckEdit);
            this.groupControl2.Controls.Add(this.editConditionButton);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // dropDown_PenList
            // 
            resources.ApplyResources(this.dropDown_PenList, "dropDown_PenList");
            this.dropDown_PenList.DropDownControl = this.popupMenu1;
            this.dropDown_PenList.MenuManager = this.barManager1;
            this.dropDown_PenList.Name = "dropDown_PenList";
            this.dropDown_PenList.Click += new System.EventHandler(this.dropDown_PenList_Click);
            // 
            // popupMenu1
            // 
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            // 
            // checkEdit_LaserEngrave
            // 
            resources.ApplyResources(this.checkEdit_LaserEngrave, "checkEdit_LaserEngrave");
            this.checkEdit_LaserEngrave.Name = "checkEdit_LaserEngrave";
            this.checkEdit_LaserEngrave.Properties.Caption = resources.GetString("checkEdit_LaserEngrave.Properties.Caption");
            this.checkEdit_LaserEngrave.CheckStateChanged += new System.EventHandler(this.checkEdit_LaserEngrave_CheckStateChanged);
            // 
            // kPanelCheckEdit
            // 
            resources.ApplyResources(this.kPanelCheckEdit, "kPanelCheckEdit");
            this.kPanelCheckEdit.Name = "kPanelCheckEdit";
            this.kPanelCheckEdit.Properties.Caption = resources.GetString("kPanelCheckEdit.Properties.Caption");
            this.kPanelCheckEdit.CheckedChanged += new System.EventHandler(this.kPanelCheckEdit_CheckedChanged);
            // 
            // fPanelCheckEdit
            // 
            resources.ApplyResources(this.fPanelCheckEdit, "fPanelCheckEdit");
            this.fPanelCheckEdit.Name = "fPanelCheckEdit";
            this.fPanelCheckEdit.Properties.Caption = resources.GetString("fPanelCheckEdit.Properties.Caption");
            this.fPanelCheckEdit.CheckedChanged += new System.EventHandler(this.fPanelCheckEdit_CheckedChanged);
            // 
            // nonPrintableCheckEdit
            // 
            resources.ApplyResources(this.nonPrintableCheckEdit, "nonPrintableCheckEdit");
            this.nonPrintableCheckEdit.Name = "nonPrintableCheckEdit";
            this.nonPrintableCheckEdit.Properties.Caption = resources.GetString("nonPrintableCheckEdit.Properties.Caption");
            this.nonPrintableCheckEdit.CheckedChanged += new System.EventHandler(this.nonPrintableCheckEdit_CheckedChanged);
            // 
            // conditionalDisplayCheckEdit
            // 
            resources.ApplyResources(this.conditionalDisplayCheckEdit, "conditionalDisplayCheckEdit");
            this.conditionalDisplayCheckEdit.Name = "conditionalDisplayCheckEdit";
            this.conditionalDisplayCheckEdit.Properties.Caption = resources.GetString("conditionalDisplayCheckEdit.Properties.Caption");
            this.conditionalDisplayCheckEdit.CheckedChanged += new System.EventHandler(this.conditionalDisplayCheckEdit_CheckedChanged);
            // 
            // DBFieldOptionsControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "DBFieldOptionsControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_LaserEngrave.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kPanelCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fPanelCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nonPrintableCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.conditionalDisplayCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    /// <summary>
    /// Carries the panel chosen in DBFieldOptionsControl to PrintPanelChanged subscribers.
    /// </summary>
    public class PrintPanelEventArgs : System.EventArgs
    {
        public PanelType PrintPanel;
        public PrintPanelEventArgs(PanelType printPanel)
        {
            this.PrintPanel = printPanel;
        }
    }

}
