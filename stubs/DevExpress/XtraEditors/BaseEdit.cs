// Stand-in for DevExpress (not the real library): base control and base editor, built on WinForms controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>Base of the stand-in's controls: look and feel, tool tips and super tips.</summary>
    public class BaseControl : Control, ISupportInitialize
    {
        private ToolTipController toolTipController;
        private string toolTip;
        private SuperToolTip superTip;

        public BaseControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
        /// <summary>
        /// StyleController is only stored here. In DevExpress, assigning one applies the
        /// controller's appearance and border style to the control.
        /// </summary>
        public object StyleController { get; set; }
        /// <summary>
        /// ToolTipTitle, ToolTipIconType and AllowHtmlTextInToolTip are only stored; the ToolTip
        /// setter passes the text alone to the controller. In DevExpress the title and icon appear
        /// in the hint, and HTML tags can format it.
        /// </summary>
        public string ToolTipTitle { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; (toolTipController ?? ToolTipController.DefaultController).SetToolTip(this, value); }
        }

        public SuperToolTip SuperTip
        {
            get { return superTip ?? (superTip = new SuperToolTip()); }
            set { superTip = value; (toolTipController ?? ToolTipController.DefaultController).SetSuperTip(this, value); }
        }

        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set { toolTipController = value; value?.Attach(this); }
        }

        /// <summary>The menu manager for the context menu (a bar manager or ribbon); kept, not used.</summary>
        public object MenuManager { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }

        public bool IsLoading { get; private set; }
        public virtual void BeginInit() { IsLoading = true; }
        public virtual void EndInit() { IsLoading = false; }

        /// <summary>Lays the inner controls out again once they have handles (Mono resizes a text box then).</summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            PerformLayout();
        }
    }

    /// <summary>
    /// Base of the editors. Holds the edit value and the settings (<see cref="Properties"/>) and hosts a WinForms
    /// control that shows and edits the value; user input sets <see cref="EditValue"/> and raises the change events.
    /// </summary>
    public class BaseEdit : BaseControl
    {
        private RepositoryItem properties;
        private object editValue;
        private object oldEditValue;
        private string errorText;
        private int updatingInner;

        public BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.OwnerEdit = this;
            properties.PropertiesChanged += (s, e) => ApplyProperties();
            Inner = CreateInner();
            if (Inner != null)
            {
                Inner.Dock = DockStyle.Fill;
                Controls.Add(Inner);
                Inner.Click += (s, e) => OnClick(e);
                Inner.DoubleClick += (s, e) => OnDoubleClick(e);
                Inner.KeyDown += (s, e) => OnKeyDown(e);
                Inner.KeyUp += (s, e) => OnKeyUp(e);
                Inner.KeyPress += (s, e) => OnKeyPress(e);
                Inner.MouseDown += (s, e) => OnMouseDown(e);
                Inner.MouseUp += (s, e) => OnMouseUp(e);
                Inner.MouseMove += (s, e) => OnMouseMove(e);
                Inner.MouseEnter += (s, e) => OnMouseEnter(e);
                Inner.MouseLeave += (s, e) => OnMouseLeave(e);
            }
            Size = DefaultSize;
        }

        /// <summary>The WinForms control that shows and edits the value.</summary>
        protected Control Inner { get; private set; }

        protected override Size DefaultSize => new Size(100, 20);

        public RepositoryItem Properties => properties;

        /// <summary>True while the stand-in copies the value into the inner control (its events are then not user input).</summary>
        protected bool UpdatingInner => updatingInner > 0;

        public event EventHandler EditValueChanged { add { properties.EditValueChanged += value; } remove { properties.EditValueChanged -= value; } }
        public event ChangingEventHandler EditValueChanging { add { properties.EditValueChanging += value; } remove { properties.EditValueChanging -= value; } }
        public event CustomDisplayTextEventHandler CustomDisplayText { add { properties.CustomDisplayText += value; } remove { properties.CustomDisplayText -= value; } }
        public event ConvertEditValueEventHandler ParseEditValue { add { properties.ParseEditValue += value; } remove { properties.ParseEditValue -= value; } }
        public event ConvertEditValueEventHandler FormatEditValue { add { properties.FormatEditValue += value; } remove { properties.FormatEditValue -= value; } }
        public event InvalidValueExceptionEventHandler InvalidValue;
        public event EventHandler Modified;

        public virtual string EditorTypeName => properties.EditorTypeName;

        public virtual object EditValue
        {
            get { return editValue; }
            set { SetEditValue(value, false); }
        }

        public object OldEditValue => oldEditValue;
        public bool IsModified { get; set; }
        public bool EnterMoveNextControl { get; set; }
        public bool InplaceType => false;
        public BorderStyles BorderStyle { get => properties.BorderStyle; set => properties.BorderStyle = value; }
        public virtual bool ReadOnly { get => properties.ReadOnly; set => properties.ReadOnly = value; }
        public AppearanceObject Appearance => properties.Appearance;

        public string ErrorText
        {
            get { return errorText; }
            // An error icon appears only when DXErrorProvider.FindFor finds a provider for this
            // control, and ErrorIcon and ErrorIconAlignment are never used. DevExpress editors
            // show their own error icon inside the editor when ErrorText is set.
            set { errorText = value; ErrorProviderFor(this)?.SetError(this, value); }
        }

        public ErrorIconAlignment ErrorIconAlignment { get; set; }
        public Image ErrorIcon { get; set; }

        public virtual bool EditorContainsFocus => ContainsFocus;

        public override string Text
        {
            get { return properties.GetDisplayText(editValue); }
            set { EditValue = value; }
        }

        /// <summary>The text shown for the current value.</summary>
        public virtual string GetDisplayText() => Text;

        /// <summary>Raises Validating for the editor and reports whether the value is valid.</summary>
        public virtual bool DoValidate()
        {
            var e = new CancelEventArgs();
            OnValidating(e);
            properties.RaiseValidating(this, e);
            return !e.Cancel;
        }

        public void Reset()
        {
            EditValue = null;
        }

        /// <summary>Passes a mouse click at <paramref name="point"/> (client coordinates) to the editor.</summary>
        public void SendMouse(Point point, MouseButtons buttons)
        {
            var args = new MouseEventArgs(buttons, 1, point.X, point.Y, 0);
            OnMouseDown(args);
            OnMouseUp(args);
            if (buttons == MouseButtons.Right)
            {
                (Inner?.ContextMenuStrip ?? ContextMenuStrip)?.Show(this, point);
            }
        }

        public virtual void SelectAll() { }
        public virtual void DeselectAll() { }
        /// <summary>
        /// The body is empty, so a key sent here is dropped. In DevExpress, SendKey passes the key
        /// on to the editor as if it had been typed.
        /// </summary>
        public virtual void SendKey(object message, KeyPressEventArgs e) { }

        public override void BeginInit() { base.BeginInit(); properties.BeginInit(); }
        public override void EndInit() { base.EndInit(); properties.EndInit(); }

        /// <summary>Sets the value; a cancelled EditValueChanging keeps the old one.</summary>
        protected void SetEditValue(object value, bool fromUser)
        {
            if (Equals(editValue, value) && (editValue == null || editValue.GetType() == value?.GetType()))
            {
                return;
            }
            var args = new ChangingEventArgs(editValue, value);
            if (!properties.RaiseEditValueChanging(this, args))
            {
                if (fromUser)
                {
                    UpdateInnerFromValue();
                }
                return;
            }
            oldEditValue = editValue;
            editValue = args.NewValue;
            if (fromUser)
            {
                IsModified = true;
                Modified?.Invoke(this, EventArgs.Empty);
            }
            if (!fromUser || !Equals(args.NewValue, value))
            {
                UpdateInnerFromValue();
            }
            OnEditValueChanged();
        }

        protected virtual void OnEditValueChanged()
        {
            properties.RaiseEditValueChanged(this);
            OnTextChanged(EventArgs.Empty);
        }

        /// <summary>Copies the value into the inner control without taking it as user input.</summary>
        protected void UpdateInnerFromValue()
        {
            WhileUpdatingInner(() => ShowValue(editValue));
        }

        /// <summary>Runs <paramref name="action"/> with the inner control's change events not taken as user input.</summary>
        protected void WhileUpdatingInner(Action action)
        {
            updatingInner++;
            try
            {
                action();
            }
            finally
            {
                updatingInner--;
            }
        }

        protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();
        protected virtual Control CreateInner() => null;
        protected virtual void ShowValue(object value) { }

        /// <summary>Applies the settings (read-only, enabled, appearance) to the inner control.</summary>
        protected virtual void ApplyProperties()
        {
            if (Inner != null)
            {
                Inner.Enabled = properties.Enabled;
                if (properties.Appearance.Options.UseBackColor) Inner.BackColor = properties.Appearance.BackColor;
                if (properties.Appearance.Options.UseForeColor) Inner.ForeColor = properties.Appearance.ForeColor;
                if (properties.Appearance.Options.UseFont) Inner.Font = properties.Appearance.Font;
            }
            if (!string.IsNullOrEmpty(properties.AccessibleName)) AccessibleName = properties.AccessibleName;
            if (!string.IsNullOrEmpty(properties.AccessibleDescription)) AccessibleDescription = properties.AccessibleDescription;
            UpdateInnerFromValue();
        }

        protected override void OnClick(EventArgs e) { base.OnClick(e); properties.RaiseClick(this, e); }
        protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); properties.RaiseDoubleClick(this, e); }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            properties.RaiseKeyDown(this, e);
            if (EnterMoveNextControl && e.KeyCode == Keys.Enter && !e.Handled)
            {
                Parent?.SelectNextControl(this, true, true, true, true);
            }
        }
        protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); properties.RaiseKeyUp(this, e); }
        protected override void OnKeyPress(KeyPressEventArgs e) { base.OnKeyPress(e); properties.RaiseKeyPress(this, e); }
        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); properties.RaiseMouseDown(this, e); }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); properties.RaiseMouseUp(this, e); }
        protected override void OnEnter(EventArgs e) { base.OnEnter(e); properties.RaiseEnter(this, e); }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); properties.RaiseLeave(this, e); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Inner?.Focus(); }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (Inner != null)
            {
                Inner.Enabled = Enabled && properties.Enabled;
            }
        }

        private static DXErrorProvider.DXErrorProvider ErrorProviderFor(Control control)
        {
            return DXErrorProvider.DXErrorProvider.FindFor(control);
        }
    }
}
