using System.Linq;
using System.Drawing;

namespace ELBETO.RibbonApp
{
    /// <summary>
    /// contains the options for an instance of a <see cref="SplashForm"/>. can optionally be provided when invoking 
    /// <see cref="SplashScreenManager.StartSplashScreen(SplashScreenOptions)"/>
    /// </summary>
    public class SplashScreenOptions
    {
        private SplashScreenBackground m_background;
        private SplashScreenStatusTextOptions m_statusTextOptions;

        /// <summary>
        /// creates a new <see cref="SplashScreenOptions"/> instance without <see cref="SplashScreenStatusTextOptions"/>
        /// </summary>
        /// <param name="background">background for the splash form</param>
        public SplashScreenOptions(SplashScreenBackground background)
            : this(background, null)
        {
        }

        /// <summary>
        /// creates a new <see cref="SplashScreenOptions"/> instance
        /// </summary>
        /// <param name="background">toggler for the splash form's background color, image, and end-user interaction</param>
        /// <param name="statusTextOptions">toggler for the position, font, and forecolor of the text that explains what
        /// the application is doing while the end-user waits</param>
        public SplashScreenOptions(SplashScreenBackground background, SplashScreenStatusTextOptions statusTextOptions)
        {
            // Both references are stored as given, with no null check; a null background is
            // accepted here.
            m_background = background;
            m_statusTextOptions = statusTextOptions;
        }
        
        internal SplashScreenBackground Background
        {
            get
            {
                return m_background;
            }
        }

        internal SplashScreenStatusTextOptions StatusTextOptions
        {
            get
            {
                return m_statusTextOptions;
            }
        }
    }

    /// <summary>
    /// provides options for a splashscreen's background: use an image from a resource; display an image while the app. 
    /// is loading and rendering (fadeInDurationMilliseconds &gt; 0); set a transparency key so that portions of the image 
    /// become transparent
    /// </summary>
    public class SplashScreenBackground
    {
        private Bitmap m_image;
        /// <summary>
        /// Default fade-in used by the image-only constructor; it is not clamped because it is
        /// already above the 10 ms floor.
        /// </summary>
        private int m_fadeInDurationMilliseconds = 750;
        /// <summary>
        /// Color.Empty means no transparency key; IsTransparent depends on this default.
        /// </summary>
        private Color m_transparencyKey = Color.Empty;

        /// <summary>
        /// creates a new <see cref="SplashScreenBackground"/> instance with default fade-in duration and default transparency
        /// key
        /// </summary>
        /// <param name="image">the background image of the splashscreen</param>
        public SplashScreenBackground(Bitmap image)
        {
            // The bitmap is stored by reference and not copied or disposed here, so the caller
            // must keep it alive while the splash form uses it.
            m_image = image;
        }

        /// <summary>
        /// creates a new <see cref="SplashScreenBackground"/> instance
        /// </summary>
        /// <param name="image">the background image of the splashscreen</param>
        /// <param name="fadeInDurationMilliseconds">the duration of the fade-in transition from no screen to visible
        /// in milliseconds; when value is less than 10 (milliseconds) it will be set to 10</param>
        /// <param name="transparencyKey">a single color within the background that will be transparent</param>
        public SplashScreenBackground(Bitmap image, int fadeInDurationMilliseconds, Color transparencyKey)
        {
            m_image = image;
            m_fadeInDurationMilliseconds = fadeInDurationMilliseconds;
            // The floor is applied only in this constructor; the one-argument constructor keeps
            // the 750 ms default. Any value below 10, including zero and negative numbers, becomes
            // 10, so the fade always has a positive duration, e.g. 0 or -200 both give 10.
            if (m_fadeInDurationMilliseconds < 10)
            {
                m_fadeInDurationMilliseconds = 10;
            }
            m_transparencyKey = transparencyKey;
        }

        internal Bitmap Image
        {
            get
            {
                return m_image;
            }
        }

        internal int FadeInDurationMilliseconds
        {
            get
            {
                return m_fadeInDurationMilliseconds;
            }
        }

        internal Color TransparencyKey
        {
            get
            {
                return m_transparencyKey;
            }
        }

        internal bool IsTransparent
        {
            get
            {
                // Color.Empty is the "no key" marker. Comparison uses Color equality, which also
                // compares name and kind, so a key built from ARGB 0 still counts as transparent
                // while only Color.Empty itself turns transparency off.
                return m_transparencyKey != Color.Empty;
            }
        }
    }

    /// <summary>
    /// toggle the location, foreground color, and font for status text that that is positioned over the background
    /// image of a splash form
    /// </summary>
    public class SplashScreenStatusTextOptions
    {
        private Point m_location;
        private Color m_foreColor;
        private Font m_font;

        /// <summary>
        /// create a new instance of the splash status text options
        /// </summary>
        /// <param name="location">the (top, left) corner where the status text will start</param>
        /// <param name="foreColor">status text color</param>
        /// <param name="font">the font for text in the splash form</param>
        public SplashScreenStatusTextOptions(Point location, Color foreColor, Font font)
        {
            m_location = location;
            m_foreColor = foreColor;
            // The font is stored by reference; disposing it elsewhere leaves this option holding a
            // disposed font.
            m_font = font;
        }

        internal Point Location { get { return m_location; } }
        internal Color ForeColor { get { return m_foreColor; } }
        internal Font Font { get { return m_font; } }
    }
}
