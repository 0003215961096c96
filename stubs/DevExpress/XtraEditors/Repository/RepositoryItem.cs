// Stand-in for DevExpress (not the real library): editor settings shared by a standalone editor and by in-place (grid) editors.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// The settings and events of an editor. A <see cref="BaseEdit"/> owns one (its Properties); grids hold them as column
    /// editors and call <see cref="CreateEditor"/> and <see cref="GetDisplayText(object)"/>.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool readOnly;
        private bool enabled = true;

        public RepositoryItem()
        {
            Appearance = new AppearanceObject();
            AppearanceDisabled = new AppearanceObject();
            AppearanceFocused = new AppearanceObject();
            AppearanceReadOnly = new AppearanceObject();
            LookAndFeel = new UserLookAndFeel(this);
            DisplayFormat = new FormatInfo();
            EditFormat = new FormatInfo();
            AutoHeight = true;
            Appearance.Changed += (s, e) => OnPropertiesChanged();
        }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event CustomDisplayTextEventHandler CustomDisplayText;
        public event ConvertEditValueEventHandler ParseEditValue;
        public event ConvertEditValueEventHandler FormatEditValue;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler Enter;
        public event EventHandler Leave;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseDown;
        public event CancelEventHandler Validating;

        /// <summary>Raised when a setting the owner editor shows has changed.</summary>
        public event EventHandler PropertiesChanged;

        /// <summary>The editor that owns these settings, or null for a repository (grid) item.</summary>
        public BaseEdit OwnerEdit { get; internal set; }

        public string Name { get; set; }
        public object Tag { get; set; }
        public AppearanceObject Appearance { get; private set; }
        public AppearanceObject AppearanceDisabled { get; private set; }
        public AppearanceObject AppearanceFocused { get; private set; }
        public AppearanceObject AppearanceReadOnly { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public FormatInfo DisplayFormat { get; private set; }
        public FormatInfo EditFormat { get; private set; }
        public bool AutoHeight { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public AccessibleRole AccessibleRole { get; set; }
        public bool AllowFocused { get; set; } = true;
        public string NullText { get; set; } = string.Empty;
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public int EditValueChangedDelay { get; set; }
        public ExportMode ExportMode { get; set; }
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public DefaultBoolean AllowMouseWheel { get; set; }
        public virtual string EditorTypeName => "BaseEdit";

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; OnPropertiesChanged(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; OnPropertiesChanged(); }
        }

        /// <summary>
        /// Always false in this stub. DevExpress reports true when the item is hosted by the Visual
        /// Studio designer.
        /// </summary>
        public bool IsDesignMode => false;
        public bool IsLoading { get; private set; }

        public virtual void BeginInit() { IsLoading = true; }

        public virtual void EndInit()
        {
            IsLoading = false;
            OnPropertiesChanged();
        }

        /// <summary>
        /// Has an empty body, so every setter called between BeginUpdate and EndUpdate still raises
        /// PropertiesChanged, and EndUpdate raises it once more. DevExpress holds change
        /// notifications back until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { OnPropertiesChanged(); }

        /// <summary>A new standalone editor with a copy of these settings and events (used for in-place editing).</summary>
        public BaseEdit CreateEditor()
        {
            var edit = NewEditor();
            edit.Properties.Assign(this);
            edit.Properties.OnPropertiesChanged();
            return edit;
        }

        protected virtual BaseEdit NewEditor() => new TextEdit();

        /// <summary>The text shown for <paramref name="editValue"/>: the display format, then CustomDisplayText.</summary>
        public virtual string GetDisplayText(object editValue)
        {
            return GetDisplayText(DisplayFormat, editValue);
        }

        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            var convert = new ConvertEditValueEventArgs(editValue);
            FormatEditValue?.Invoke(OwnerEdit ?? (object)this, convert);
            string text = FormatValue(format ?? DisplayFormat, convert.Value);
            if (CustomDisplayText != null)
            {
                var args = new CustomDisplayTextEventArgs(editValue, text);
                CustomDisplayText(OwnerEdit ?? (object)this, args);
                text = args.DisplayText;
            }
            return text;
        }

        /// <summary>The plain text of a value under a format.</summary>
        protected virtual string FormatValue(FormatInfo format, object value)
        {
            return format.GetDisplayText(value);
        }

        /// <summary>Copies the settings (not the events) of <paramref name="item"/>.</summary>
        public virtual void Assign(RepositoryItem item)
        {
            Name = item.Name; Tag = item.Tag; AutoHeight = item.AutoHeight; BorderStyle = item.BorderStyle;
            readOnly = item.readOnly; enabled = item.enabled; NullText = item.NullText;
            // Of the four appearance objects, only Appearance is copied here. AppearanceDisabled,
            // AppearanceFocused and AppearanceReadOnly keep their own settings, whereas DevExpress
            // copies all four.
            Appearance.Assign(item.Appearance);
            DisplayFormat.Assign(item.DisplayFormat);
            EditFormat.Assign(item.EditFormat);
            EditValueChanged = item.EditValueChanged; EditValueChanging = item.EditValueChanging;
            CustomDisplayText = item.CustomDisplayText; ParseEditValue = item.ParseEditValue; FormatEditValue = item.FormatEditValue;
            Click = item.Click; DoubleClick = item.DoubleClick; KeyDown = item.KeyDown; KeyUp = item.KeyUp; KeyPress = item.KeyPress;
            Enter = item.Enter; Leave = item.Leave; MouseUp = item.MouseUp; MouseDown = item.MouseDown; Validating = item.Validating;
        }

        public virtual RepositoryItem Clone()
        {
            var copy = (RepositoryItem)Activator.CreateInstance(GetType());
            copy.Assign(this);
            return copy;
        }

        internal object RaiseParseEditValue(object sender, object value)
        {
            if (ParseEditValue == null)
            {
                return value;
            }
            var args = new ConvertEditValueEventArgs(value);
            ParseEditValue(sender, args);
            return args.Value;
        }

        internal bool RaiseEditValueChanging(object sender, ChangingEventArgs e)
        {
            EditValueChanging?.Invoke(sender, e);
            return !e.Cancel;
        }

        /// <summary>
        /// Invokes EditValueChanged immediately, whatever EditValueChangedFiringMode and
        /// EditValueChangedDelay hold. In DevExpress the Buffered mode postpones the event until
        /// the delay passes with no further change.
        /// </summary>
        internal void RaiseEditValueChanged(object sender) { EditValueChanged?.Invoke(sender, EventArgs.Empty); }
        internal void RaiseClick(object sender, EventArgs e) { Click?.Invoke(sender, e); }
        internal void RaiseDoubleClick(object sender, EventArgs e) { DoubleClick?.Invoke(sender, e); }
        internal void RaiseKeyDown(object sender, KeyEventArgs e) { KeyDown?.Invoke(sender, e); }
        internal void RaiseKeyUp(object sender, KeyEventArgs e) { KeyUp?.Invoke(sender, e); }
        internal void RaiseKeyPress(object sender, KeyPressEventArgs e) { KeyPress?.Invoke(sender, e); }
        internal void RaiseEnter(object sender, EventArgs e) { Enter?.Invoke(sender, e); }
        internal void RaiseLeave(object sender, EventArgs e) { Leave?.Invoke(sender, e); }
        internal void RaiseMouseUp(object sender, MouseEventArgs e) { MouseUp?.Invoke(sender, e); }
        internal void RaiseMouseDown(object sender, MouseEventArgs e) { MouseDown?.Invoke(sender, e); }
        internal void RaiseValidating(object sender, CancelEventArgs e) { Validating?.Invoke(sender, e); }

        internal bool HasCustomDisplayText => CustomDisplayText != null || FormatEditValue != null;

        /// <summary>Tells the owner editor to show the changed settings.</summary>
        protected internal void OnPropertiesChanged()
        {
            if (!IsLoading)
            {
                PropertiesChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public enum ExportMode { Default, Value, DisplayText }

    /// <summary>A list of repository items (a grid's or bar manager's RepositoryItems).</summary>
    public class RepositoryItemCollection : System.Collections.ObjectModel.Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        public RepositoryItem this[string name]
        {
            get
            {
                foreach (var item in this)
                {
                    if (item.Name == name)
                    {
                        return item;
                    }
                }
                return null;
            }
        }
    }

    /// <summary>A component holding repository items shared by several controls.</summary>
    public class PersistentRepository : Component
    {
        public PersistentRepository() { }

        public PersistentRepository(IContainer container)
        {
            container?.Add(this);
        }

        public RepositoryItemCollection Items { get; } = new RepositoryItemCollection();
    }
}
