// Stand-in for DevExpress (not the real library): the popup window of an image editor.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>A borderless window showing an image with OK/Cancel buttons below it.</summary>
    public class PopupBaseForm : Form
    {
        public PopupBaseForm(PopupBaseEdit ownerEdit)
        {
            OwnerEdit = ownerEdit;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            KeyPreview = true;
            ControlBox = false;
        }

        public PopupBaseEdit OwnerEdit { get; private set; }
    }

    public class ImagePopupForm : PopupBaseForm
    {
        public ImagePopupForm(ImageEdit ownerEdit) : base(ownerEdit)
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            CloseButton = new Button { Text = "Cancel" };
            OkButton = new Button { Text = "OK" };
            buttons.Controls.Add(CloseButton);
            buttons.Controls.Add(OkButton);
            Picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = ownerEdit.Image };
            Controls.Add(Picture);
            Controls.Add(buttons);
            Size = new Size(Math.Max(ownerEdit.Width, 220), 220);
            OkButton.Click += (s, e) => ownerEdit.ClosePopup();
            CloseButton.Click += (s, e) => ownerEdit.CancelImagePopup();
        }

        public new ImageEdit OwnerEdit => (ImageEdit)base.OwnerEdit;
        public Button OkButton { get; private set; }
        public Button CloseButton { get; private set; }
        public PictureBox Picture { get; private set; }

        private static class Math
        {
            public static int Max(int a, int b) => a > b ? a : b;
        }
    }
}
