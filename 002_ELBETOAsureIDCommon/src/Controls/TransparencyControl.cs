/*
 * Paints a see-through user control: it fills its area with BackColor at the alpha given by
 * Transparency, so what lies under the control shows through. The Opaque style stops the framework
 * from painting a background, and the WS_EX_TRANSPARENT extended style makes Windows draw sibling
 * windows beneath it first.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.AsureID.Common.Controls
{
    public class TransparencyControl : UserControl
    {
        private const int WS_EX_TRANSPARENT = 0x00000020;
        private IContainer components = null;
        /// <summary>
        /// Used as the alpha channel in OnPaint: 0 is fully clear and 255 is solid, so the default
        /// of 128 is about half opaque.
        /// </summary>
        private byte _transparency = 128;

        public TransparencyControl()
        {
            SetStyle(ControlStyles.Opaque, true);
            UpdateStyles();
            InitializeComponent();
        }

        public byte Transparency
        {
            get { return _transparency; }
            // Does not invalidate the control, so a new value appears only at the next repaint.
            set { _transparency = value; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The flag is ORed in so that the style bits set by the base class are kept.
                cp.ExStyle = cp.ExStyle | WS_EX_TRANSPARENT;
                return cp;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(Transparency, BackColor)))
            {
                // Covers the whole client area from (0,0) to Size with the translucent brush.
                e.Graphics.FillRectangle(brush, new Rectangle(Point.Empty, Size));
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
