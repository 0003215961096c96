using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;

namespace ELBETO.RibbonApp
{
    /// <summary>
    /// Displays a Splash Screen for a Windows Forms application.
    /// </summary>
    public partial class SplashForm : Form
    {
        #region Private v. Variables
        private static SplashScreenOptions s_options;
        private static SplashForm s_splashForm;
        private static bool s_formClosed;
        private static float s_fadeInOpacityIncrement;
        private static readonly object s_closeLock = new object();
        private static readonly System.Threading.ManualResetEvent s_shown = new System.Threading.ManualResetEvent(false);
        #endregion

        #region Internal Methods
        internal static void ShowSplashScreen(SplashScreenOptions options)
        {
            // Stored statically before the thread starts, since ShowForm takes no parameters.
            s_options = options;
            // On Mono, libgdiplus ties a font to the thread that first draws with it; the shared
            // default font is measured here so the startup form's thread owns it, not the splash's.
            System.Windows.Forms.TextRenderer.MeasureText("A", System.Windows.Forms.Control.DefaultFont);
            // Mono's WindowsFormsSynchronizationContext posts through one control, made on the first
            // thread that uses it: made here, background work completes on this thread, not on the
            // splash's, which has ended by then.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

            // The splash form runs its own message loop on a separate thread, so it keeps painting
            // and fading while the calling thread builds the startup form. As a background thread,
            // it never keeps the process alive.
            new System.Threading.Thread(ShowForm) { IsBackground = true }.Start();
            // Mono draws text through pango, which two threads may not use at once: the caller
            // waits until the splash has laid out and shown, after which it only paints its image.
            s_shown.WaitOne(5000);
        }

        private static void ShowForm()
        {
            s_splashForm = new SplashForm(s_options);
            s_splashForm.Shown += delegate { s_shown.Set(); };

            // If CloseSplashScreen ran before this form had a handle, it only set this flag, and
            // the loop is not started at all.
            if (!s_formClosed)
            {
                Application.Run(s_splashForm);

                Application.DoEvents();
            }
        }
        #endregion

        #region Constructors
        private SplashForm(SplashScreenOptions options)
        {
            InitializeComponent();

            Cursor = Cursors.WaitCursor;

            // Background.Image is required, and the form takes its size from it.
            Size = options.Background.Image.Size;
            BackgroundImage = options.Background.Image;

            if (options.Background.IsTransparent)
            {
                // Clips the window to the pixels that do not match the transparency key.
                Region = GetRegion(options.Background.Image, options.Background.TransparencyKey);
            }

            // Without StatusTextOptions the status label stays hidden, and UpdateStatusText then
            // throws.
            if (options.StatusTextOptions != null)
            {
                lblStatus.Visible = true;
                lblStatus.Text = string.Empty;
                lblStatus.Font = options.StatusTextOptions.Font;
                lblStatus.ForeColor = options.StatusTextOptions.ForeColor;
                lblStatus.Location = options.StatusTextOptions.Location;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Closes the splash screen.
        /// </summary>
        public static void CloseSplashScreen()
        {
            lock (s_closeLock)
            {
                if (s_splashForm != null && s_splashForm.IsHandleCreated)
                {
                    // BeginInvoke queues DelayedClose on the splash thread, which owns the form.
                    s_splashForm.BeginInvoke(new System.Threading.ThreadStart(s_splashForm.DelayedClose));
                }
                else
                {
                    s_formClosed = true;
                }
            }
        }

        private void DelayedClose()
        {
            Cursor = Cursors.Default;
            Hide();
            // The form is hidden at once and closed 500 ms later by tmrCloseForm. Closing ends the
            // splash thread's message loop.
            tmrCloseForm.Start();
        }

        private void tmrCloseForm_Tick(object sender, EventArgs e)
        {
            tmrCloseForm.Stop();
            // Disposed, not closed: Mono refuses to close a form while a modal dialog is up, also one
            // of another thread (the trial notice closes the splash from its Shown), and the splash
            // thread would go on taking X events the main window's thread waits for.
            Dispose();
        }

        /// <summary>
        /// Updates the status text on the splash screen.
        /// </summary>
        /// <param name="status">The new status text.</param>
        public static void UpdateStatusText(string status)
        {
            if (s_splashForm == null || !s_splashForm.IsHandleCreated)
            {
                return;
            }

            // The delegate runs on the splash thread. The InvalidOperationException it throws is
            // passed back to the caller through Invoke.
            s_splashForm.Invoke(new MethodInvoker(
                delegate
                {
                    if (!s_splashForm.lblStatus.Visible)
                    {
                        throw new InvalidOperationException("The UpdateStatusText method can only be used if the SplashScreenOptions constructor included a StatusTextOptions type parameter to specify the status text label's position and appearance.");
                    }

                    s_splashForm.lblStatus.Text = status;
                }));
        }

        /// <summary>
        /// Creates a GDI+ region from the specified bitmap using the specified 
        /// transparency key to treat as transparent.
        /// </summary>
        /// <param name="bitmap">The bitmap to create the region from.</param>
        /// <param name="transparencyKey">The color to treat as transparent.</param>
        /// <remarks>
        /// The algorithm used is the Bounding Box Algorithm described in
        /// http://www.codeproject.com/vb/net/cpumaskfrombitmap.asp
        /// </remarks>
        private static unsafe Region GetRegion(Bitmap bitmap, Color transparencyKey)
        {
            GraphicsUnit unit = GraphicsUnit.Pixel;
            RectangleF rc = bitmap.GetBounds(ref unit);
            Rectangle rect = new Rectangle((int)rc.Left, (int)rc.Top, (int)rc.Width, (int)rc.Height);
            // Packs the key the way a 32bpp ARGB pixel reads as a uint, e.g. opaque magenta (A
            // 255, R 255, G 0, B 255) becomes 0xFFFF00FF. Alpha is compared too.
            uint keyRGB = (uint)transparencyKey.A << 24 | 
                (uint)transparencyKey.R << 16 | 
                (uint)transparencyKey.G << 8 | 
                (uint)transparencyKey.B;

            // lock bitmap
            BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            // LockBits converts to 32bpp ARGB whatever the source format, so each pixel is one
            // uint.
            uint* scan0 = (uint*)bitmapData.Scan0.ToPointer();

            // Rows are advanced by Stride from each row's start rather than by the width, since
            // Stride may include padding.
            int rows = (int)rc.Height, columns = (int)rc.Width;
            var rspans = new System.Drawing.Drawing2D.GraphicsPath(); // rectangles describing the region

            // process all rows
            for (int row = 0; row < rows; row++)
            {
                // pointer to next row's first pixel
                byte* scanline = (byte*)scan0;

                // process all columns
                for (int col = 0; col < columns; )
                {
                    // Each run of non-key pixels becomes a one-pixel-high rectangle, e.g. columns
                    // 3 to 9 of row 5 add (3, 5, 7, 1).
                    if (*scan0 != keyRGB)
                    {
                        // start of opaque line segment, search until transparent pixel or end of row
                        int startOfOpaqueSegment = col;
                        while (col < columns && *scan0 != keyRGB)
                        { 
                            ++col;
                            ++scan0;
                        }

                        // add rectangle describing opaque line segment
                        rspans.AddRectangle(new Rectangle(startOfOpaqueSegment, row, col - startOfOpaqueSegment, 1));
                    }
                    else
                    {
                        ++col;
                        ++scan0;
                    }
                }
                
                // advance pointers to next row's first pixel
                scan0 = (uint*)(scanline + bitmapData.Stride);
            }

            Region result = new Region(rspans);

            // undo lock and use region
            rspans.Dispose();
            bitmap.UnlockBits(bitmapData);
            return result;
        }
        #endregion

        private void SplashForm_Load(object sender, System.EventArgs e)
        {
            lock (s_closeLock)
            {
                if (s_formClosed)
                {
                    DelayedClose();
                    return;
                }
            }
            // In a remote session the fade is skipped, and the form shows fully opaque at once.
            if (SystemInformation.TerminalServerSession)
            {
                Opacity = 1;
                return;
            }

            // The opacity step per tick is interval over duration, e.g. 25 ms / 1000 ms gives
            // 0.025 and reaches 1 after 40 ticks. A zero duration gives an infinite step, which
            // Opacity clamps to 1 on the first tick.
            s_fadeInOpacityIncrement = Convert.ToSingle(tmrFadeIn.Interval) / Convert.ToSingle(s_options.Background.FadeInDurationMilliseconds);
            tmrFadeIn.Start();
        }

        private void tmrFadeIn_Tick(object sender, System.EventArgs e)
        {
            this.Opacity += s_fadeInOpacityIncrement;
            // Stops at 1 so the timer does not keep firing once fully shown.
            if (Opacity >= 1)
            {
                tmrFadeIn.Stop();
            }
        }
	} //fim SplashForm
}
