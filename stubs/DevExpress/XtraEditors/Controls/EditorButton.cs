// Stand-in for DevExpress (not the real library): the buttons of a button editor.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButtonImageOptions
    {
        public Image Image { get; set; }
        public Utils.Svg.SvgImage SvgImage { get; set; }
        public ImageLocation Location { get; set; }
    }

    /// <summary>A button shown at the side of a button editor.</summary>
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
            Visible = true;
            Enabled = true;
            Width = -1;
        }

        public EditorButton(ButtonPredefines kind, string caption) : this(kind)
        {
            Caption = caption;
        }

        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public Image Image { get; set; }
        public EditorButtonImageOptions ImageOptions { get; } = new EditorButtonImageOptions();
        public ImageLocation ImageLocation { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public bool IsLeft { get; set; }
        public bool IsDefaultButton { get; set; }
        public int Width { get; set; }
        public object Tag { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public System.Windows.Forms.Shortcut Shortcut { get; set; }

        /// <summary>The text shown on the button: its caption, else a sign for its kind.</summary>
        public string DisplayText
        {
            get
            {
                if (!string.IsNullOrEmpty(Caption) || Kind == ButtonPredefines.Glyph)
                {
                    return Caption ?? string.Empty;
                }
                // Without a caption, this stub shows a kind as a text sign, and any kind not
                // listed here (Ellipsis, Search and the rest) as three dots; DevExpress paints a
                // glyph image for each kind instead.
                switch (Kind)
                {
                    case ButtonPredefines.Combo: case ButtonPredefines.Down: case ButtonPredefines.DropDown: case ButtonPredefines.SpinDown: return "\u25BE";
                    case ButtonPredefines.Up: case ButtonPredefines.SpinUp: return "\u25B4";
                    case ButtonPredefines.Left: case ButtonPredefines.SpinLeft: return "<";
                    case ButtonPredefines.Right: case ButtonPredefines.SpinRight: return ">";
                    case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "x";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    case ButtonPredefines.OK: return "OK";
                    default: return "...";
                }
            }
        }
    }

    /// <summary>The buttons of a button editor; raises CollectionChanged on every change.</summary>
    public class EditorButtonCollection : Collection<EditorButton>
    {
        public event EventHandler CollectionChanged;

        /// <summary>Set while the editor loads: designer code lists all its buttons, so they replace the default one.</summary>
        internal bool Loading { get; set; }

        public void AddRange(EditorButton[] buttons)
        {
            if (Loading)
            {
                Items.Clear();
                Loading = false;
            }
            foreach (var button in buttons)
            {
                Items.Add(button);
            }
            OnChanged();
        }

        protected override void InsertItem(int index, EditorButton item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, EditorButton item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }

        private void OnChanged()
        {
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
