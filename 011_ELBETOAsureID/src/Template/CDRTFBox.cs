/*
 * Renders a range of a RichTextBox's text onto a GDI+ Graphics surface by sending the rich edit
 * format-range message with a marshalled FORMATRANGE structure. FormatRange turns the pixel target
 * rectangle into twips, borrows the Graphics device context for the call and returns where drawing
 * stopped. FormatRangeDone sends the same message with null arguments, which frees the control's
 * cached formatting data after a series of FormatRange calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ELBETO.AsureID.Template
{
    class CDRTFBox : RichTextBox
    {
        struct CHARRANGE
        {
            public int cpMin;
            public int cpMax;
        };

        struct FORMATRANGE
        {
            public IntPtr hdc;
            public IntPtr hdcTarget;
            public RECT rc;
            public RECT rcPage;
            public CHARRANGE chrg;
        };

        struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(
            IntPtr hWnd,
            int msg,
            IntPtr wParam,
            IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool SystemParametersInfo(
            uint uiAction,
            uint uiParam,
            IntPtr pvParam,
            uint fWinIni);

        private System.ComponentModel.IContainer components = null;

        internal CDRTFBox()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Twips are 1/1440 inch, so pixels become n * 1440 / dpi on the chosen axis, plus 0.5
        /// before truncation to round; at 96 dpi, 100 pixels give 1500 twips.
        /// </summary>
        private int PixelToTwips(int n, Graphics g, Orientation dir)
        {
            return (int)((float)(n * 1440 / (float)(dir == Orientation.Horizontal ? g.DpiX : g.DpiY)) + 0.5f);
        }
        const uint SPI_SETFONTSMOOTHING = 75;

        /// <summary>
        /// Returns the index of the first character that did not fit in rect, so a caller can pass
        /// it as charFrom of the next call to continue the text.
        /// </summary>
        public int FormatRange(bool bAntiAlias, Graphics gr, Rectangle rect, int charFrom, int charTo)
        {
            IntPtr res;

            // When bAntiAlias is false, font smoothing is switched off system-wide for the draw
            // and switched back on after it.
            if (!bAntiAlias)
            {
                SystemParametersInfo(SPI_SETFONTSMOOTHING, 0, IntPtr.Zero, 0);
            }

            CHARRANGE cposRange;   /* range of characters to draw */
            cposRange.cpMin = charFrom;
            cposRange.cpMax = charTo;

            RECT contRectangle = new RECT();
            contRectangle.top = PixelToTwips(rect.Top, gr, Orientation.Vertical);
            contRectangle.bottom = PixelToTwips(rect.Bottom, gr, Orientation.Vertical);
            contRectangle.left = PixelToTwips(rect.Left, gr, Orientation.Horizontal);
            contRectangle.right = PixelToTwips(rect.Right, gr, Orientation.Horizontal);

            RECT fullPageRectangle = new RECT();
            // The page rectangle equals the drawing rectangle, so the layout area is rect alone.
            fullPageRectangle = contRectangle;

            IntPtr hDC = gr.GetHdc();

            FORMATRANGE formatRangeObj = new FORMATRANGE();
            formatRangeObj.chrg = cposRange;
            formatRangeObj.hdc = hDC;
            formatRangeObj.hdcTarget = hDC;
            formatRangeObj.rc = contRectangle;
            formatRangeObj.rcPage = fullPageRectangle;

            // A nonzero wParam makes the control render the text rather than only measure it.
            IntPtr wParam = (IntPtr)(1);

            // Copied to unmanaged memory for the synchronous SendMessage call and freed as soon as
            // it returns.
            IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(formatRangeObj));
            Marshal.StructureToPtr(formatRangeObj, lParam, false);

            // 1081 is WM_USER + 57, the same EM_FORMATRANGE value FormatRangeDone builds by name.
            res = SendMessage(Handle, 1081, wParam, lParam);
            Marshal.FreeCoTaskMem(lParam);

            if (!bAntiAlias)
            {
                SystemParametersInfo(SPI_SETFONTSMOOTHING, 1, IntPtr.Zero, 0);
            }

            gr.ReleaseHdc(hDC);

            return res.ToInt32();
        }

        public void FormatRangeDone()
        {
            const int WM_USER = 0x0400;
            const int EM_FORMATRANGE = WM_USER + 57;

            IntPtr wparam = new IntPtr(0);
            IntPtr lparam = new IntPtr(0);

            SendMessage(Handle, EM_FORMATRANGE, wparam, lparam);
        }

        // Dispose design
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
