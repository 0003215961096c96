using System.Drawing;

namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// A vision system pattern: the image the engraver's camera looks for, the pattern's area in
    /// it and the area searched, stored on the engraver under Name.
    /// </summary>
    public class LaserVisionProfile
    {
        public string Name { get; set; }

        public Image PatternImage { get; set; }

        public Rectangle SearchArea { get; set; }

        public Rectangle PatternArea { get; set; }
    }
}
