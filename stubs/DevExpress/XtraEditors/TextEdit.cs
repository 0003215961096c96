// Stand-in for DevExpress (not the real library): text, button, combo box, spin, date and related editors.
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A text box. Typing sets EditValue (through ParseEditValue) and raises EditValueChanged and TextChanged.</summary>
    public class TextEdit : BaseEdit
    {
        public TextEdit()
        {
            Inner.TextChanged += (s, e) =>
            {
                if (!UpdatingInner && KeepsNumber())
                {
                    SetEditValue(ParseText(Inner.Text), true);
                }
            };
            Inner.Leave += (s, e) => UpdateInnerFromValue();
            Inner.GotFocus += (s, e) =>
            {
                if (showingPrompt)
                {
                    UpdateInnerFromValue();
                }
            };
            Inner.LostFocus += (s, e) => UpdateInnerFromValue();
            ApplyProperties();
        }

        private bool showingPrompt;

        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        protected TextBoxBase TextBox => Inner as TextBoxBase;

        public override string Text
        {
            get { return Inner.Focused ? Inner.Text : base.Text; }
            set { EditValue = value; }
        }

        public int SelectionStart { get => GetSelection().Item1; set => Select(value, SelectionLength); }
        public int SelectionLength { get => GetSelection().Item2; set => Select(SelectionStart, value); }

        public string SelectedText
        {
            get
            {
                var text = Inner.Text ?? string.Empty;
                var sel = GetSelection();
                return sel.Item1 + sel.Item2 <= text.Length ? text.Substring(sel.Item1, sel.Item2) : string.Empty;
            }
            set
            {
                if (TextBox != null) TextBox.SelectedText = value;
                else if (Inner is ComboBox combo) combo.SelectedText = value;
            }
        }

        public bool CanUndo => TextBox?.CanUndo ?? false;
        public string[] Lines { get => (Text ?? string.Empty).Replace("\r\n", "\n").Split('\n'); set => EditValue = string.Join(Environment.NewLine, value); }

        public void Select(int start, int length)
        {
            if (TextBox != null) TextBox.Select(start, length);
            else if (Inner is ComboBox combo) combo.Select(start, length);
        }

        public override void SelectAll()
        {
            if (TextBox != null) TextBox.SelectAll();
            else if (Inner is ComboBox combo) combo.SelectAll();
        }

        public override void DeselectAll() { TextBox?.DeselectAll(); }
        public void ScrollToCaret() { TextBox?.ScrollToCaret(); }
        public void Undo() { TextBox?.Undo(); }
        public void Copy() { TextBox?.Copy(); }
        public void Cut() { TextBox?.Cut(); }
        public void Paste() { TextBox?.Paste(); }
        public void AppendText(string text) { EditValue = Text + text; }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();

        protected override Control CreateInner() => new EditBox { BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D };

        /// <summary>
        /// A numeric mask keeps a number in the box, as the real mask does: emptied, the box holds zero (selected, so
        /// typing replaces it); a text that is no number is refused and the value's text comes back. A RegEx or Regular
        /// mask keeps the value while the text does not match its expression in full (the value's text comes back on leaving).
        /// </summary>
        private bool KeepsNumber()
        {
            if (Properties.Mask.Refuses(Inner.Text))
            {
                return false;
            }
            if (Properties.Mask.MaskType != Mask.MaskType.Numeric || !(Inner is TextBox) || decimal.TryParse(Inner.Text, NumberStyles.Number, Properties.Mask.Culture, out _))
            {
                return true;
            }
            if (Inner.Text.Trim().Length == 0)
            {
                WhileUpdatingInner(() => Inner.Text = Properties.GetDisplayText(0m));
                SelectAll();
                return true;
            }
            UpdateInnerFromValue();
            SelectionStart = Inner.Text.Length;
            return false;
        }

        /// <summary>The edit value for typed text: the text itself unless ParseEditValue gives another.</summary>
        protected virtual object ParseText(string text) => Properties.RaiseParseEditValue(this, text);

        /// <summary>The value is formatted (FormatEditValue, CustomDisplayText) as it is about to be displayed: once the editor has a handle.</summary>
        protected override void ShowValue(object value)
        {
            if (!IsHandleCreated)
            {
                return;
            }
            string text = Properties.GetDisplayText(value);
            bool prompt = ShowsPrompt(value, text);
            if (prompt)
            {
                text = Properties.NullValuePrompt;
            }
            if (prompt != showingPrompt)
            {
                showingPrompt = prompt;
                Inner.ForeColor = prompt ? SystemColors.GrayText : Properties.Appearance.Options.UseForeColor ? Properties.Appearance.ForeColor : SystemColors.WindowText;
            }
            if (Inner.Text != text)
            {
                Inner.Text = text;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateInnerFromValue();
        }

        /// <summary>The null value prompt is shown (greyed) in an unfocused plain text box whose value is null (or empty, if asked).</summary>
        private bool ShowsPrompt(object value, string text)
        {
            // ShowNullValuePromptWhenFocused is never read here, so a focused box never shows the
            // prompt in this stub. DevExpress keeps the prompt visible in a focused editor when
            // that property is true.
            return !string.IsNullOrEmpty(Properties.NullValuePrompt) && Inner is TextBox box && !box.Focused && box.PasswordChar == '\0' && !box.UseSystemPasswordChar
                && text.Length == 0 && (value == null || value is DBNull || Properties.NullValuePromptShowForEmptyValue);
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            WhileUpdatingInner(ApplyTextBoxProperties);
        }

        private void ApplyTextBoxProperties()
        {
            if (Inner is TextBox box)
            {
                box.ReadOnly = Properties.ReadOnly;
                // A MaxLength of 0 becomes the text box's 32767-character limit in this stub. In
                // DevExpress a MaxLength of 0 means the length is not limited.
                box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
                if (box.PasswordChar != Properties.PasswordChar) box.PasswordChar = Properties.PasswordChar;
                if (box.UseSystemPasswordChar != Properties.UseSystemPasswordChar) box.UseSystemPasswordChar = Properties.UseSystemPasswordChar;
                if (box.CharacterCasing != Properties.CharacterCasing) box.CharacterCasing = Properties.CharacterCasing;
                if (Properties.Appearance.Options.UseTextOptions)
                {
                    var align = Properties.Appearance.TextOptions.HAlignment;
                    box.TextAlign = align == HorzAlignment.Center ? HorizontalAlignment.Center : align == HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
                }
                box.BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
            }
        }

        private Tuple<int, int> GetSelection()
        {
            if (TextBox != null) return Tuple.Create(TextBox.SelectionStart, TextBox.SelectionLength);
            if (Inner is ComboBox combo) return Tuple.Create(combo.SelectionStart, combo.SelectionLength);
            return Tuple.Create(0, 0);
        }
    }

    /// <summary>
    /// The one-line text box of the text editors. Mono lays its line out as high as the font's height but draws the
    /// text lower: the tails of g, p, q and an underscore fall below the line, out of the selection's highlight (white
    /// on white, "Data_10" read "Data 10") and out of what Mono paints again as the text changes (an underscore stayed
    /// where it had been). After each paint the box below the line is painted again as Mono paints the line.
    /// </summary>
    internal sealed class EditBox : TextBox
    {
        // Mono's text layout: its horizontal scroll (GetPositionFromCharIndex adds it, the text is drawn less it) and the caret
        private static readonly FieldInfo s_document = typeof(TextBoxBase).GetField("document", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly FieldInfo s_scroll = s_document?.FieldType.GetField("viewport_x", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly PropertyInfo s_caret = s_document?.FieldType.GetProperty("CaretPosition", BindingFlags.Instance | BindingFlags.NonPublic);

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 0x000F && !Multiline)
            {
                PaintLine(this, this, Rectangle.FromLTRB(0, GetPositionFromCharIndex(0).Y + FontHeight, ClientSize.Width, ClientSize.Height));
            }
        }

        /// <summary>Paints on <paramref name="surface"/> (or with its <paramref name="graphics"/> as it paints), within <paramref name="band"/>, what of the line of <paramref name="box"/> falls there, as Mono paints the line.</summary>
        internal static void PaintLine(TextBox box, Control surface, Rectangle band, Graphics graphics = null)
        {
            if (band.Height <= 0 || s_scroll == null || s_caret == null)
            {
                return;
            }
            Point offset = surface == box ? Point.Empty : box.Location;
            object document = s_document.GetValue(box);
            int scroll = 2 * (int)s_scroll.GetValue(document), top = offset.Y + box.GetPositionFromCharIndex(0).Y;
            bool selection = box.SelectionLength > 0 && (surface.ContainsFocus || !box.HideSelection);
            int from = selection ? box.SelectionStart : box.TextLength, to = selection ? from + box.SelectionLength : box.TextLength;
            Func<int, int> x = i => offset.X + box.GetPositionFromCharIndex(i).X - scroll;
            Color back = box.Enabled || box.BackColor != SystemColors.Window ? box.BackColor : SystemColors.Control;
            Color fore = box.Enabled || box.ForeColor != SystemColors.WindowText ? box.ForeColor : SystemColors.GrayText;
            using (var own = graphics == null ? surface.CreateGraphics() : null)
            using (var backBrush = new SolidBrush(back))
            using (var foreBrush = new SolidBrush(fore))
            {
                Graphics g = graphics ?? own;
                g.SetClip(band);
                if (surface == box)
                {
                    // the caret's foot (Mono inverts the caret's pixels to show and to hide it)
                    g.SetClip(new Rectangle(x((int)s_caret.GetValue(document)), band.Top, 1, 1), System.Drawing.Drawing2D.CombineMode.Exclude);
                }
                g.FillRectangle(backBrush, band);
                g.FillRectangle(SystemBrushes.Highlight, x(from), band.Top, x(to) - x(from), band.Height);
                if (box.PasswordChar == '\0' && !box.UseSystemPasswordChar)
                {
                    foreach (var part in new[] { Tuple.Create(0, from, (Brush)foreBrush), Tuple.Create(from, to, SystemBrushes.HighlightText), Tuple.Create(to, box.TextLength, (Brush)foreBrush) })
                    {
                        if (part.Item1 < part.Item2)
                        {
                            g.DrawString(box.Text.Substring(part.Item1, part.Item2 - part.Item1), box.Font, part.Item3, x(part.Item1), top, StringFormat.GenericTypographic);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The combo box of the combo editors. Mono's combo box keeps its text box (one of its own) as high as the
    /// font's height, which cuts the tails of g, p, q and an underscore ("RK9_pq2" read "RK9 pq2"): the rest of
    /// the text box's line is painted below it, on the combo box, whenever the text box is painted.
    /// </summary>
    internal sealed class EditCombo : ComboBox
    {
        private static readonly FieldInfo s_textBox = typeof(ComboBox).GetField("textbox_ctrl", BindingFlags.Instance | BindingFlags.NonPublic);

        public EditCombo()
        {
            Watch();
        }

        protected override void OnDropDownStyleChanged(EventArgs e)
        {
            base.OnDropDownStyleChanged(e);
            Watch();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 0x000F && s_textBox?.GetValue(this) is TextBox box && box.Visible)
            {
                EditBox.PaintLine(box, this, Below(box));
            }
        }

        /// <summary>Paints the combo box below its text box (a new one with each drop-down style) as the text box is painted.</summary>
        private void Watch()
        {
            if (s_textBox?.GetValue(this) is TextBox box)
            {
                box.Invalidated += (s, e) => Invalidate(Below(box));
            }
        }

        // down to the combo box's border
        private Rectangle Below(Control box) => Rectangle.FromLTRB(box.Left, box.Bottom, box.Right, ClientSize.Height - 2);
    }

    /// <summary>A multi-line text box.</summary>
    public class MemoEdit : TextEdit
    {
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;

        protected override Size DefaultSize => new Size(100, 96);

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();

        protected override Control CreateInner() => new TextBox { Multiline = true, AutoSize = false, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Inner is TextBox box)
            {
                box.ScrollBars = Properties.ScrollBars;
                box.WordWrap = Properties.WordWrap;
                box.AcceptsReturn = Properties.AcceptsReturn;
                box.AcceptsTab = Properties.AcceptsTab;
            }
        }
    }

    /// <summary>A text editor with buttons at its side; a click raises ButtonClick and ButtonPressed.</summary>
    public class ButtonEdit : TextEdit
    {
        private readonly FlowLayoutPanel buttonPanel;

        public ButtonEdit()
        {
            buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
            Controls.Add(buttonPanel);
            Inner.BringToFront();
            LayoutButtons();
        }

        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;

        public event ButtonPressedEventHandler ButtonClick { add { Properties.ButtonClick += value; } remove { Properties.ButtonClick -= value; } }
        public event ButtonPressedEventHandler ButtonPressed { add { Properties.ButtonPressed += value; } remove { Properties.ButtonPressed -= value; } }

        /// <summary>Raises the button events as if <paramref name="button"/> were clicked.</summary>
        public void PerformClick(EditorButton button)
        {
            OnButtonClick(button);
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();

        protected virtual void OnButtonClick(EditorButton button)
        {
            Properties.RaiseButtonClick(this, button);
        }

        /// <summary>Whether a button of this kind is shown (editors with their own drop-down arrow hide Combo buttons).</summary>
        protected virtual bool ShowsButton(EditorButton button) => button.Visible;

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Inner is TextBox box)
            {
                box.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != TextEditStyles.Standard;
                box.Visible = Properties.TextEditStyle != TextEditStyles.HideTextEditor;
            }
            LayoutButtons();
        }

        private void LayoutButtons()
        {
            if (buttonPanel == null)
            {
                return;
            }
            buttonPanel.SuspendLayout();
            buttonPanel.Controls.Clear();
            foreach (var editorButton in Properties.Buttons.Where(ShowsButton))
            {
                var button = new SideButton
                {
                    Caption = editorButton.DisplayText,
                    Image = editorButton.Image ?? editorButton.ImageOptions.Image,
                    Enabled = editorButton.Enabled && !Properties.ReadOnly,
                    Width = editorButton.Width > 0 ? editorButton.Width : Properties.TextEditStyle == TextEditStyles.HideTextEditor ? Math.Max(22, Width - 2) : 22,
                    Height = Math.Max(18, Height - 2),
                    Margin = Padding.Empty,
                    Padding = Padding.Empty,
                    Tag = editorButton,
                };
                button.Click += (s, e) => OnButtonClick((EditorButton)((Button)s).Tag);
                buttonPanel.Controls.Add(button);
            }
            buttonPanel.ResumeLayout();
        }
    }

    /// <summary>A small button that draws its caption itself (the stock button leaves it out when narrow).</summary>
    internal sealed class SideButton : Button
    {
        public string Caption { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Image == null && !string.IsNullOrEmpty(Caption))
            {
                TextRenderer.DrawText(e.Graphics, Caption, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
            }
        }
    }

    /// <summary>A button editor that opens a drop-down.</summary>
    public class PopupBaseEdit : ButtonEdit, Utils.Win.IPopupControl
    {
        /// <summary>The open popup window, if the editor shows one.</summary>
        public virtual Form PopupWindow => null;

        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;

        public event CloseUpEventHandler CloseUp { add { Properties.CloseUp += value; } remove { Properties.CloseUp -= value; } }
        public event ClosedEventHandler Closed { add { Properties.Closed += value; } remove { Properties.Closed -= value; } }
        public event System.ComponentModel.CancelEventHandler QueryPopUp { add { Properties.QueryPopUp += value; } remove { Properties.QueryPopUp -= value; } }
        public event EventHandler Popup { add { Properties.Popup += value; } remove { Properties.Popup -= value; } }

        public bool IsPopupOpen { get; protected set; }

        public virtual void ShowPopup()
        {
            if (Properties.RaiseQueryPopUp(this))
            {
                IsPopupOpen = true;
                Properties.RaisePopup(this);
            }
        }

        public virtual void ClosePopup()
        {
            ClosePopup(PopupCloseMode.Normal);
        }

        public void CancelPopup()
        {
            ClosePopup(PopupCloseMode.Cancel);
        }

        protected void ClosePopup(PopupCloseMode mode)
        {
            if (IsPopupOpen)
            {
                IsPopupOpen = false;
                Properties.RaiseClosed(this, new CloseUpEventArgs(EditValue, mode != PopupCloseMode.Cancel), mode);
            }
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupBase();

        protected override void OnButtonClick(EditorButton button)
        {
            base.OnButtonClick(button);
            if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown)
            {
                ShowPopup();
            }
        }
    }

    /// <summary>A combo box: holds Properties.Items and the selected item (EditValue).</summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        private int lastIndex = -1;

        public ComboBoxEdit()
        {
            var combo = (ComboBox)Inner;
            combo.SelectedIndexChanged += (s, e) =>
            {
                if (!UpdatingInner && combo.SelectedIndex >= 0)
                {
                    SetEditValue(ItemValue(Properties.Items[combo.SelectedIndex]), true);
                }
            };
            // Opening the list with the combo box's own arrow sets IsPopupOpen without calling
            // ShowPopup, so QueryPopUp and Popup are not raised in this stub. DevExpress raises
            // them whenever its drop-down opens.
            combo.DropDown += (s, e) => { IsPopupOpen = true; };
            combo.DrawItem += OnDrawComboItem;
            combo.DropDownClosed += (s, e) => ClosePopup(PopupCloseMode.Normal);
            WhileUpdatingInner(FillItems);
        }

        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;

        public event EventHandler SelectedIndexChanged { add { Properties.SelectedIndexChanged += value; } remove { Properties.SelectedIndexChanged -= value; } }
        public event EventHandler SelectedValueChanged { add { Properties.SelectedValueChanged += value; } remove { Properties.SelectedValueChanged -= value; } }
        public event ListBoxDrawItemEventHandler DrawItem { add { Properties.DrawItem += value; } remove { Properties.DrawItem -= value; } }

        public int SelectedIndex
        {
            get { return IndexOfValue(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? ItemValue(Properties.Items[value]) : null; }
        }

        /// <summary>The item selected, or the edit value when it is none of them; set, it takes only an item of the list (or null), as the real editor does.</summary>
        public object SelectedItem
        {
            get { int index = SelectedIndex; return index >= 0 ? Properties.Items[index] : EditValue; }
            set { if (value == null || IndexOfValue(ItemValue(value)) >= 0) EditValue = ItemValue(value); }
        }

        public override void ShowPopup()
        {
            base.ShowPopup();
            if (IsPopupOpen)
            {
                ((ComboBox)Inner).DroppedDown = true;
            }
        }

        public override void ClosePopup()
        {
            ((ComboBox)Inner).DroppedDown = false;
            base.ClosePopup();
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();

        protected override Control CreateInner() => new EditCombo { DropDownStyle = ComboBoxStyle.DropDown, IntegralHeight = false };

        protected override bool ShowsButton(EditorButton button) => button.Visible && button.Kind != ButtonPredefines.Combo && button.Kind != ButtonPredefines.DropDown;

        /// <summary>The edit value an item stands for.</summary>
        protected virtual object ItemValue(object item) => item;

        protected int IndexOfValue(object value)
        {
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                if (Equals(ItemValue(Properties.Items[i]), value))
                {
                    return i;
                }
            }
            return -1;
        }

        protected override object ParseText(string text)
        {
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                if (Equals(DisplayOf(Properties.Items[i]).ToString(), text))
                {
                    return ItemValue(Properties.Items[i]);
                }
            }
            return base.ParseText(text);
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            // Raised when the selection moves from one item to another, not while a value outside
            // the items stays unselected.
            int index = SelectedIndex;
            if (index != lastIndex)
            {
                lastIndex = index;
                Properties.RaiseSelectedIndexChanged(this);
            }
        }

        protected override void ShowValue(object value)
        {
            var combo = (ComboBox)Inner;
            int index = IndexOfValue(value);
            if (index >= combo.Items.Count)
            {
                // Set while Items is in BeginUpdate: the list is filled first.
                FillItems();
            }
            if (combo.SelectedIndex != index)
            {
                combo.SelectedIndex = index;
            }
            if (index < 0 && combo.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                combo.Text = Properties.GetDisplayText(value);
            }
        }

        protected override void ApplyProperties()
        {
            WhileUpdatingInner(FillItems);
            base.ApplyProperties();
            if (Inner is ComboBox combo)
            {
                WhileUpdatingInner(() => combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList);
                combo.Enabled = Enabled && Properties.Enabled && !Properties.ReadOnly;
                combo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
                combo.DrawMode = Properties.HasDrawItem ? DrawMode.OwnerDrawFixed : DrawMode.Normal;
                UpdateInnerFromValue();
            }
        }

        private void FillItems()
        {
            if (!(Inner is ComboBox combo) || Properties == null)
            {
                return;
            }
            combo.BeginUpdate();
            combo.Items.Clear();
            combo.Items.AddRange(Properties.Items.Select(DisplayOf).ToArray());
            combo.EndUpdate();
        }

        private void OnDrawComboItem(object sender, DrawItemEventArgs e)
        {
            var combo = (ComboBox)Inner;
            if (e.Index < 0 || e.Index >= combo.Items.Count)
            {
                return;
            }
            bool selected = (e.State & DrawItemState.Selected) != 0;
            var appearance = new AppearanceObject();
            appearance.Assign(Properties.AppearanceDropDown);
            appearance.BackColor = selected ? SystemColors.Highlight : e.BackColor;
            appearance.ForeColor = selected ? SystemColors.HighlightText : e.ForeColor;
            appearance.Font = e.Font;
            var args = new ListBoxDrawItemEventArgs(new Utils.Drawing.GraphicsCache(e.Graphics), appearance, e.Bounds, Properties.Items[e.Index], e.Index, e.State);
            Properties.RaiseDrawItem(this, args);
            if (!args.Handled)
            {
                e.DrawBackground();
                TextRenderer.DrawText(e.Graphics, Convert.ToString(combo.Items[e.Index]), e.Font, e.Bounds, appearance.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
                e.DrawFocusRectangle();
            }
        }

        /// <summary>What the drop-down list shows for an item.</summary>
        protected virtual object DisplayOf(object item) => item ?? string.Empty;
    }

    /// <summary>A combo box whose items carry a description, a value (the edit value) and an image.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemImageComboBox();

        protected override object ItemValue(object item) => item is ImageComboBoxItem imageItem ? imageItem.Value : item;

        protected override object DisplayOf(object item) => item is ImageComboBoxItem imageItem ? imageItem.Description ?? string.Empty : base.DisplayOf(item);
    }

    /// <summary>A combo box that remembers entered values.</summary>
    public class MRUEdit : ComboBoxEdit
    {
        public new RepositoryItemMRUEdit Properties => (RepositoryItemMRUEdit)base.Properties;

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMRUEdit();
    }

    /// <summary>A combo box listing the installed font families.</summary>
    public class FontEdit : ComboBoxEdit
    {
        public new RepositoryItemFontEdit Properties => (RepositoryItemFontEdit)base.Properties;

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemFontEdit();
    }

    /// <summary>A numeric up-down editor; Value and EditValue are decimal.</summary>
    public class SpinEdit : ButtonEdit
    {
        public SpinEdit()
        {
            var spin = (NumericUpDown)Inner;
            spin.ValueChanged += (s, e) =>
            {
                if (!UpdatingInner)
                {
                    SetEditValue(spin.Value, true);
                }
            };
            EditValue = 0m;
        }

        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;

        public event EventHandler ValueChanged { add { Properties.EditValueChanged += value; } remove { Properties.EditValueChanged -= value; } }

        public decimal Value
        {
            get { return EditValue == null || EditValue is DBNull ? 0m : Convert.ToDecimal(EditValue, CultureInfo.CurrentCulture); }
            set { EditValue = Properties.CheckValue(value); }
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                if (value != null && !(value is DBNull) && !(value is decimal))
                {
                    try
                    {
                        value = Convert.ToDecimal(value, CultureInfo.CurrentCulture);
                    }
                    catch (FormatException)
                    {
                        value = 0m;
                    }
                }
                base.EditValue = value;
            }
        }

        /// <summary>Commits the typed text, as leaving does (the spin box reads it back within its limits), then validates.</summary>
        public override bool DoValidate()
        {
            _ = ((NumericUpDown)Inner).Value;
            return base.DoValidate();
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSpinEdit();

        protected override Control CreateInner() => new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue };

        /// <summary>
        /// Editor buttons are never shown here and SpinStyle is ignored; the NumericUpDown's own
        /// vertical arrows step the value. DevExpress's SpinEdit draws its spin buttons, horizontal
        /// ones when asked, beside any other editor buttons.
        /// </summary>
        protected override bool ShowsButton(EditorButton button) => false;

        protected override object ParseText(string text)
        {
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out var value) ? Properties.CheckValue(value) : EditValue;
        }

        protected override void ShowValue(object value)
        {
            var spin = (NumericUpDown)Inner;
            decimal number = value == null || value is DBNull ? 0m : Convert.ToDecimal(value, CultureInfo.CurrentCulture);
            spin.Value = Math.Max(spin.Minimum, Math.Min(spin.Maximum, number));
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Inner is NumericUpDown spin)
            {
                WhileUpdatingInner(() => ApplySpinProperties(spin));
                UpdateInnerFromValue();
            }
        }

        private void ApplySpinProperties(NumericUpDown spin)
        {
            bool limited = Properties.MinValue != 0 || Properties.MaxValue != 0;
            spin.Minimum = limited ? Properties.MinValue : decimal.MinValue;
            spin.Maximum = limited ? Math.Max(Properties.MinValue, Properties.MaxValue) : decimal.MaxValue;
            spin.Increment = Properties.Increment;
            spin.DecimalPlaces = Properties.IsFloatValue ? DecimalPlacesOf(Properties.Mask.EditMask) : 0;
            spin.ReadOnly = Properties.ReadOnly;
            spin.InterceptArrowKeys = !Properties.ReadOnly;
        }

        private static int DecimalPlacesOf(string mask)
        {
            // "d" (digits) takes whole numbers
            if (!string.IsNullOrEmpty(mask) && "dD".IndexOf(mask[0]) >= 0)
            {
                return 0;
            }
            if (!string.IsNullOrEmpty(mask) && mask.Length > 1 && "nNfF".IndexOf(mask[0]) >= 0 && int.TryParse(mask.Substring(1), out var places))
            {
                return Math.Min(places, 10);
            }
            return 2;
        }
    }

    /// <summary>A date editor on a date picker; EditValue is a DateTime or null.</summary>
    public class DateEdit : PopupBaseEdit
    {
        public DateEdit()
        {
            var picker = (DateTimePicker)Inner;
            picker.ValueChanged += (s, e) =>
            {
                if (!UpdatingInner)
                {
                    SetEditValue(picker.Value, true);
                }
            };
        }

        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;

        public event EventHandler DateTimeChanged { add { Properties.EditValueChanged += value; } remove { Properties.EditValueChanged -= value; } }

        public DateTime DateTime
        {
            get { return EditValue is DateTime date ? date : Properties.NullDate; }
            set { EditValue = value; }
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemDateEdit();

        protected override Control CreateInner() => new DateTimePicker { Format = DateTimePickerFormat.Short };

        protected override object ParseText(string text) => ((DateTimePicker)Inner).Value;

        /// <summary>
        /// Every editor button is hidden, and the picker's own drop-down opens the calendar without
        /// ShowPopup, so QueryPopUp, Popup, CloseUp and Closed are not raised for it in this stub.
        /// DevExpress raises them around its calendar popup.
        /// </summary>
        protected override bool ShowsButton(EditorButton button) => false;

        protected override void ShowValue(object value)
        {
            var picker = (DateTimePicker)Inner;
            // A null or DBNull value leaves the picker on its previous date in this stub.
            // DevExpress's DateEdit shows empty text for a null value.
            if (value is DateTime date && date >= picker.MinDate && date <= picker.MaxDate)
            {
                picker.Value = date;
            }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Inner is DateTimePicker picker)
            {
                string format = !string.IsNullOrEmpty(Properties.DisplayFormat.FormatString) ? Properties.DisplayFormat.FormatString : Properties.Mask.EditMask;
                if (!string.IsNullOrEmpty(format) && format.Length > 1)
                {
                    picker.Format = DateTimePickerFormat.Custom;
                    picker.CustomFormat = format;
                }
                picker.Enabled = Enabled && !Properties.ReadOnly;
                UpdateInnerFromValue();
            }
        }
    }

    /// <summary>A time editor on a time picker.</summary>
    public class TimeEdit : ButtonEdit
    {
        public TimeEdit()
        {
            var picker = (DateTimePicker)Inner;
            picker.ValueChanged += (s, e) =>
            {
                if (!UpdatingInner)
                {
                    SetEditValue(picker.Value, true);
                }
            };
        }

        public new RepositoryItemTimeEdit Properties => (RepositoryItemTimeEdit)base.Properties;

        public DateTime Time
        {
            get { return EditValue is DateTime date ? date : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTimeEdit();

        protected override Control CreateInner() => new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true };

        protected override object ParseText(string text) => ((DateTimePicker)Inner).Value;

        protected override bool ShowsButton(EditorButton button) => false;

        protected override void ShowValue(object value)
        {
            var picker = (DateTimePicker)Inner;
            if (value is DateTime date && date >= picker.MinDate && date <= picker.MaxDate)
            {
                picker.Value = date;
            }
        }
    }

    /// <summary>A colour editor: shows the colour and opens a colour dialog from its button.</summary>
    public class ColorEdit : PopupBaseEdit
    {
        public ColorEdit()
        {
            Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            Inner.Click += (s, e) => ShowPopup();
        }

        public new RepositoryItemColorEdit Properties => (RepositoryItemColorEdit)base.Properties;

        public event EventHandler ColorChanged { add { Properties.EditValueChanged += value; } remove { Properties.EditValueChanged -= value; } }

        public Color Color
        {
            get { return EditValue is Color color ? color : EditValue is int argb ? Color.FromArgb(argb) : Color.Empty; }
            set { EditValue = Properties.StoreColorAsInteger ? (object)value.ToArgb() : value; }
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemColorEdit();

        public override void ShowPopup()
        {
            base.ShowPopup();
            if (!IsPopupOpen)
            {
                return;
            }
            // The standard colour dialog opens here, so ShowSystemColors, ShowWebColors and
            // ShowCustomColors have no effect in this stub. DevExpress's ColorEdit shows a
            // drop-down with custom, web and system colour tabs that these settings show or hide.
            using (var dialog = new ColorDialog { Color = Color, FullOpen = true })
            {
                bool ok = dialog.ShowDialog(FindForm()) == DialogResult.OK;
                if (ok)
                {
                    SetEditValue(Properties.StoreColorAsInteger ? (object)dialog.Color.ToArgb() : dialog.Color, true);
                }
                ClosePopup(ok ? PopupCloseMode.Normal : PopupCloseMode.Cancel);
            }
        }

        protected override void ShowValue(object value)
        {
            base.ShowValue(value);
            Inner.BackColor = Color.IsEmpty ? SystemColors.Window : Color;
            Inner.ForeColor = Color.GetBrightness() < 0.5f ? Color.White : Color.Black;
        }
    }

    public class ColorPickEdit : ColorEdit
    {
    }

    /// <summary>A hyperlink: clicking raises OpenLink and, unless handled, opens the link.</summary>
    public class HyperLinkEdit : ButtonEdit
    {
        public HyperLinkEdit()
        {
            ((LinkLabel)Inner).LinkClicked += (s, e) => ShowBrowser(EditValue);
        }

        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)base.Properties;

        public event OpenLinkEventHandler OpenLink { add { Properties.OpenLink += value; } remove { Properties.OpenLink -= value; } }

        public override string Text
        {
            get { return base.Text; }
            set { EditValue = value; }
        }

        public void ShowBrowser(object link)
        {
            var e = new OpenLinkEventArgs(link);
            Properties.RaiseOpenLink(this, e);
            if (!e.Handled && e.EditValue != null)
            {
                try
                {
                    System.Diagnostics.Process.Start(e.EditValue.ToString());
                }
                catch (Exception ex) when (ex is System.ComponentModel.Win32Exception || ex is InvalidOperationException || ex is System.IO.FileNotFoundException)
                {
                }
            }
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemHyperLinkEdit();

        protected override Control CreateInner() => new LinkLabel { AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft };

        protected override void ShowValue(object value)
        {
            Inner.Text = !string.IsNullOrEmpty(Properties.Caption) ? Properties.Caption : Properties.GetDisplayText(value);
        }
    }

    /// <summary>An editor whose drop-down shows a <see cref="PopupContainerControl"/>.</summary>
    public class PopupContainerEdit : PopupBaseEdit
    {
        private ToolStripDropDown dropDown;

        public new RepositoryItemPopupContainerEdit Properties => (RepositoryItemPopupContainerEdit)base.Properties;

        public event QueryResultValueEventHandler QueryResultValue { add { Properties.QueryResultValue += value; } remove { Properties.QueryResultValue -= value; } }
        public event QueryDisplayTextEventHandler QueryDisplayText { add { Properties.QueryDisplayText += value; } remove { Properties.QueryDisplayText -= value; } }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupContainerEdit();

        public override void ShowPopup()
        {
            var popup = Properties.PopupControl;
            if (popup == null || IsPopupOpen)
            {
                return;
            }
            base.ShowPopup();
            if (!IsPopupOpen)
            {
                return;
            }
            popup.OwnerEdit = this;
            var host = new ToolStripControlHost(popup) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = popup.Size };
            dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(host);
            dropDown.Closed += (s, e) =>
            {
                if (IsPopupOpen)
                {
                    SetEditValue(Properties.RaiseQueryResultValue(this, EditValue), true);
                    ClosePopup(PopupCloseMode.Normal);
                }
            };
            dropDown.Show(this, new Point(0, Height));
        }

        public override void ClosePopup()
        {
            dropDown?.Close();
            base.ClosePopup();
        }

        protected override void OnButtonClick(EditorButton button)
        {
            if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown)
            {
                Properties.RaiseButtonClick(this, button);
                ShowPopup();
                return;
            }
            base.OnButtonClick(button);
        }
    }

    /// <summary>The panel shown in a <see cref="PopupContainerEdit"/>'s drop-down.</summary>
    public class PopupContainerControl : PanelControl
    {
        public bool FireScrollEventOnMouseWheel { get; set; }

        public PopupContainerEdit OwnerEdit { get; internal set; }
    }
}
