using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Main
{
    /// <summary>
    /// The main window's placement as RestoreFormPosition saves it (XML) in the WindowGeometry
    /// setting: location, size, state and the working area of every screen at the time.
    /// </summary>
    public class WindowPositionInfo
    {
        public Point Location { get; set; }
        public Size Size { get; set; }
        public FormWindowState WindowState { get; set; }
        public List<Rectangle> WorkingArea { get; set; } = new List<Rectangle>();

        /// <summary>
        /// A point inside the saved window, so a maximised window opens on the screen it was on.
        /// </summary>
        [XmlIgnore]
        public Point MaximisedPoint
        {
            get { return new Point(Location.X + Size.Width / 2, Location.Y + Size.Height / 2); }
        }
    }
}
