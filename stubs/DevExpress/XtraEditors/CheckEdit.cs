// Stand-in for DevExpress (not the real library): check box, radio group, track bar, progress bar and picture editors.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A check box; EditValue is ValueChecked/ValueUnchecked. With a RadioGroupIndex, checking one unchecks its siblings.</summary>
    public class CheckEdit : BaseEdit
    {
        public CheckEdit()
        {
            var box = (CheckBox)Inner;
            box.CheckStateChanged += (s, e) =>
            {
                if (!UpdatingInner)
                {
                    SetEditValue(Properties.GetValueByState(box.CheckState), true);
                }
            };
            EditValue = Properties.ValueUnchecked;
            ApplyProperties();
        }

        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;

        public event EventHandler CheckedChanged { add { Properties.CheckedChanged += value; } remove { Properties.CheckedChanged -= value; } }
        public event EventHandler CheckStateChanged { add { Properties.CheckStateChanged += value; } remove { Properties.CheckStateChanged -= value; } }

        public bool Checked
        {
            get { return CheckState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        public CheckState CheckState
        {
            get { return Properties.GetStateByValue(EditValue); }
            set { EditValue = Properties.GetValueByState(value); }
        }

        public override string Text
        {
            get { return Properties.Caption; }
            set { Properties.Caption = value; }
        }

        protected override Size DefaultSize => new Size(75, 19);

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();

        protected override Control CreateInner() => new CheckBox { AutoCheck = true };

        protected override void ShowValue(object value)
        {
            ((CheckBox)Inner).CheckState = Properties.GetStateByValue(value);
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
            {
                foreach (Control sibling in Parent.Controls)
                {
                    if (sibling != this && sibling is CheckEdit other && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex)
                    {
                        other.Checked = false;
                    }
                }
            }
            UpdateAutoCheck();
            Properties.RaiseCheckedChanged(this);
        }

        /// <summary>A read-only box, or a checked one of a radio group, does not toggle on a click.</summary>
        private void UpdateAutoCheck()
        {
            if (Inner is CheckBox box)
            {
                box.AutoCheck = !Properties.ReadOnly && !(Properties.RadioGroupIndex >= 0 && Checked);
            }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Inner is CheckBox box)
            {
                box.Text = Properties.Caption;
                UpdateAutoCheck();
                box.ThreeState = Properties.AllowGrayed;
                if (Properties.Appearance.Options.UseTextOptions)
                {
                    box.TextAlign = Properties.Appearance.TextOptions.ToContentAlignment();
                }
            }
        }
    }

    /// <summary>
    /// A set of radio buttons; EditValue is the value of the selected item. Items may share a value:
    /// the one picked (SelectedIndex or a click) stays selected while the EditValue is its value.
    /// </summary>
    public class RadioGroup : BaseEdit
    {
        private int selectedIndex = -1;

        public RadioGroup()
        {
            ApplyProperties();
        }

        public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;

        public event EventHandler SelectedIndexChanged { add { Properties.SelectedIndexChanged += value; } remove { Properties.SelectedIndexChanged -= value; } }

        public int SelectedIndex
        {
            get
            {
                bool picked = selectedIndex >= 0 && selectedIndex < Properties.Items.Count && Equals(Properties.Items[selectedIndex].Value, EditValue);
                return picked ? selectedIndex : Properties.Items.GetItemIndexByValue(EditValue);
            }
            set { SelectItem(value, false); }
        }

        /// <summary>Selects an item (its value becomes the EditValue); a new index raises SelectedIndexChanged once.</summary>
        private void SelectItem(int index, bool fromUser)
        {
            int old = SelectedIndex;
            object oldValue = EditValue;
            selectedIndex = index >= 0 && index < Properties.Items.Count ? index : -1;
            SetEditValue(selectedIndex >= 0 ? Properties.Items[selectedIndex].Value : null, fromUser);
            if (!Equals(oldValue, EditValue) || SelectedIndex == old) return;
            UpdateInnerFromValue();
            Properties.RaiseSelectedIndexChanged(this);
        }

        protected override Size DefaultSize => new Size(100, 96);

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemRadioGroup();

        protected override Control CreateInner() => new TableLayoutPanel();

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            Properties.RaiseSelectedIndexChanged(this);
        }

        protected override void ShowValue(object value)
        {
            int index = SelectedIndex;
            foreach (Control control in Inner.Controls)
            {
                if (control is RadioButton radio)
                {
                    radio.Checked = (int)radio.Tag == index;
                }
            }
        }

        /// <summary>
        /// The columns the items stand in: Properties.Columns, or with 0 as many as the items need
        /// when each column holds the rows (a radio button and its margin) the editor's height has room for.
        /// </summary>
        private int ColumnCount()
        {
            if (Properties.Columns > 0) return Properties.Columns;
            int rowHeight;
            using (var probe = new RadioButton { Text = "A", Font = Font })
                rowHeight = probe.PreferredSize.Height + probe.Margin.Vertical;
            int rows = Math.Max(1, ClientSize.Height / rowHeight);
            return Math.Max(1, (Properties.Items.Count + rows - 1) / rows);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (Inner is TableLayoutPanel table && table.ColumnCount != ColumnCount()) ApplyProperties();
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var table = (TableLayoutPanel)Inner;
            table.SuspendLayout();
            table.Controls.Clear();
            table.ColumnStyles.Clear();
            table.RowStyles.Clear();
            int count = Properties.Items.Count;
            int columns = ColumnCount();
            int rows = Math.Max(1, (count + columns - 1) / columns);
            table.ColumnCount = columns;
            table.RowCount = rows;
            for (int c = 0; c < columns; c++) table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / columns));
            for (int r = 0; r < rows; r++) table.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / rows));
            for (int i = 0; i < count; i++)
            {
                var item = Properties.Items[i];
                var radio = new RadioButton { Text = item.Description, Tag = i, Enabled = item.Enabled && !Properties.ReadOnly, Dock = DockStyle.Fill, AutoCheck = false };
                // The buttons don't check themselves (AutoCheck off): a click selects its item and
                // shows the selection on all of them.
                radio.Click += (s, e) => { SelectItem((int)((Control)s).Tag, true); UpdateInnerFromValue(); };
                table.Controls.Add(radio, i % columns, i / columns);
            }
            table.ResumeLayout();
            UpdateInnerFromValue();
        }
    }

    /// <summary>A track bar; Value and EditValue are int.</summary>
    public class TrackBarControl : BaseEdit
    {
        public TrackBarControl()
        {
            var bar = (TrackBar)Inner;
            bar.ValueChanged += (s, e) =>
            {
                if (!UpdatingInner)
                {
                    SetEditValue(bar.Value, true);
                }
            };
            EditValue = 0;
            ApplyProperties();
        }

        public new RepositoryItemTrackBar Properties => (RepositoryItemTrackBar)base.Properties;

        public event EventHandler ValueChanged { add { Properties.ValueChanged += value; } remove { Properties.ValueChanged -= value; } }

        public int Value
        {
            get { return EditValue == null || EditValue is DBNull ? 0 : Convert.ToInt32(EditValue); }
            set { EditValue = value; }
        }

        protected override Size DefaultSize => new Size(100, 45);

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTrackBar();

        protected override Control CreateInner() => new TrackBar();

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            Properties.RaiseValueChanged(this);
        }

        protected override void ShowValue(object value)
        {
            var bar = (TrackBar)Inner;
            int number = value == null || value is DBNull ? 0 : Convert.ToInt32(value);
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, number));
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Inner is TrackBar bar)
            {
                WhileUpdatingInner(() => ApplyBarProperties(bar));
                UpdateInnerFromValue();
            }
        }

        private void ApplyBarProperties(TrackBar bar)
        {
            bar.Minimum = Properties.Minimum;
            bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
            bar.TickFrequency = Properties.TickFrequency;
            bar.SmallChange = Properties.SmallChange;
            bar.LargeChange = Properties.LargeChange;
            bar.Orientation = Properties.Orientation;
            bar.TickStyle = Properties.TickStyle;
            bar.Enabled = Enabled && !Properties.ReadOnly;
        }
    }

    public struct TrackBarRange
    {
        public TrackBarRange(int minimum, int maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public int Minimum { get; set; }
        public int Maximum { get; set; }
    }

    /// <summary>A range track bar: two values (Minimum..Maximum); the stand-in moves the upper one.</summary>
    public class RangeTrackBarControl : TrackBarControl
    {
        public new RepositoryItemRangeTrackBar Properties => (RepositoryItemRangeTrackBar)base.Properties;

        public new TrackBarRange Value
        {
            get { return EditValue is TrackBarRange range ? range : new TrackBarRange(Properties.Minimum, base.Value); }
            set { EditValue = value; }
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemRangeTrackBar();

        protected override void ShowValue(object value)
        {
            base.ShowValue(value is TrackBarRange range ? range.Maximum : value);
        }
    }

    /// <summary>A progress bar; Position (EditValue) between Properties.Minimum and Maximum.</summary>
    public class ProgressBarControl : BaseEdit
    {
        public ProgressBarControl()
        {
            EditValue = 0;
            ApplyProperties();
        }

        public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;

        public int Position
        {
            get { return EditValue == null || EditValue is DBNull ? 0 : Convert.ToInt32(EditValue); }
            set { EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value)); }
        }

        public event EventHandler PositionChanged { add { Properties.EditValueChanged += value; } remove { Properties.EditValueChanged -= value; } }

        public void PerformStep() { Position += Properties.Step; }
        public void Increment(int value) { Position += value; }
        public void Reset() { Position = Properties.Minimum; }

        protected override Size DefaultSize => new Size(100, 18);

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemProgressBar();

        protected override Control CreateInner() => new ProgressBar();

        protected override void ShowValue(object value)
        {
            var bar = (ProgressBar)Inner;
            int number = value == null || value is DBNull ? 0 : Convert.ToInt32(value);
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, number));
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Inner is ProgressBar bar)
            {
                bar.Minimum = Properties.Minimum;
                bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
                bar.Step = Properties.Step;
                UpdateInnerFromValue();
            }
        }
    }

    /// <summary>A progress bar that only shows that work is going on.</summary>
    public class MarqueeProgressBarControl : BaseEdit
    {
        public new RepositoryItemMarqueeProgressBar Properties => (RepositoryItemMarqueeProgressBar)base.Properties;

        protected override Size DefaultSize => new Size(100, 18);

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMarqueeProgressBar();

        protected override Control CreateInner() => new ProgressBar { Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 100 };

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Inner is ProgressBar bar)
            {
                bar.MarqueeAnimationSpeed = Properties.Stopped ? 0 : Properties.MarqueeAnimationSpeed;
            }
        }
    }

    /// <summary>A picture box; EditValue is an Image (or the image's bytes).</summary>
    public class PictureEdit : BaseEdit
    {
        public PictureEdit()
        {
            ApplyProperties();
        }

        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;

        public event EventHandler ImageChanged { add { Properties.EditValueChanged += value; } remove { Properties.EditValueChanged -= value; } }

        public Image Image
        {
            get { return ToImage(EditValue); }
            set { EditValue = value; }
        }

        public void LoadImage()
        {
            using (var dialog = new OpenFileDialog { Filter = "Images|*.bmp;*.jpg;*.jpeg;*.png;*.gif;*.tif;*.tiff|All files|*.*" })
            {
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    SetEditValue(Image.FromFile(dialog.FileName), true);
                }
            }
        }

        protected override Size DefaultSize => new Size(100, 96);

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPictureEdit();

        protected override Control CreateInner() => new PictureBox { SizeMode = PictureBoxSizeMode.Normal };

        protected override void ShowValue(object value)
        {
            ((PictureBox)Inner).Image = ToImage(value);
            ApplySizeMode();
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            ApplySizeMode();
        }

        private void ApplySizeMode()
        {
            var box = (PictureBox)Inner;
            switch (Properties.SizeMode)
            {
                // StretchHorizontal and StretchVertical stretch the picture both ways in this
                // stub, unlike DevExpress, which stretches it only along the named side and keeps
                // the other at its own size.
                case PictureSizeMode.Stretch: case PictureSizeMode.StretchHorizontal: case PictureSizeMode.StretchVertical: box.SizeMode = PictureBoxSizeMode.StretchImage; break;
                case PictureSizeMode.Zoom: box.SizeMode = PictureBoxSizeMode.Zoom; break;
                case PictureSizeMode.Squeeze:
                    box.SizeMode = box.Image != null && (box.Image.Width > box.Width || box.Image.Height > box.Height) ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.CenterImage;
                    break;
                // Only a MiddleCenter alignment is kept here: every other PictureAlignment puts
                // the picture at the top left, unlike DevExpress, which places it by any of the
                // nine alignments.
                default: box.SizeMode = Properties.PictureAlignment == ContentAlignment.MiddleCenter ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.Normal; break;
            }
        }

        internal static Image ToImage(object value)
        {
            if (value is Image image)
            {
                return image;
            }
            if (value is byte[] bytes && bytes.Length > 0)
            {
                try
                {
                    return Image.FromStream(new MemoryStream(bytes));
                }
                catch (ArgumentException)
                {
                }
            }
            return null;
        }
    }

    /// <summary>An image editor (shown as a picture).</summary>
    public class ImageEdit : PopupBaseEdit
    {
        private Popup.ImagePopupForm popupForm;

        public ImageEdit()
        {
            Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            Inner.Click += (s, e) => ShowPopup();
        }

        public new RepositoryItemImageEdit Properties => (RepositoryItemImageEdit)base.Properties;

        public override Form PopupWindow => popupForm;

        /// <summary>Opens a window showing the image; Popup is raised once it is open.</summary>
        public override void ShowPopup()
        {
            if (popupForm != null || Properties.ShowDropDown == ShowDropDown.Never || !Properties.RaiseQueryPopUp(this))
            {
                return;
            }
            popupForm = new Popup.ImagePopupForm(this) { Location = PointToScreen(new Point(0, Height)) };
            IsPopupOpen = true;
            popupForm.Show(FindForm());
            Properties.RaisePopup(this);
        }

        public override void ClosePopup()
        {
            CloseImagePopup(PopupCloseMode.Normal);
        }

        internal void CancelImagePopup()
        {
            CloseImagePopup(PopupCloseMode.Cancel);
        }

        private void CloseImagePopup(PopupCloseMode mode)
        {
            if (popupForm == null)
            {
                return;
            }
            ClosePopup(mode);
            popupForm.Close();
            popupForm.Dispose();
            popupForm = null;
        }

        public Image Image
        {
            get { return PictureEdit.ToImage(EditValue); }
            set { EditValue = value; }
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemImageEdit();
    }
}
