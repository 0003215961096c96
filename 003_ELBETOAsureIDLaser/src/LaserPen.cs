namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// The settings of one engraver pen, as "getpen" returns and "setpen" stores them.
    /// </summary>
    public class LaserPen
    {
        public LaserPen()
        {
            this.PixelMap = new LaserPenPixelMap();
        }

        public string Name { get; set; }

        public bool Valid { get; set; }

        public int Number { get; set; }

        public int Power { get; set; }

        public int Speed { get; set; }

        public int Frequency { get; set; }

        public int PulseLength { get; set; }

        public int FirstPulse { get; set; }

        public int JumpDelay { get; set; }

        public int MarkDelay { get; set; }

        public int PolyDelay { get; set; }

        public int LaserOnDelay { get; set; }

        public int LaserOffDelay { get; set; }

        public int JumpSpeed { get; set; }

        /// <summary>
        /// Pens for images and barcodes are bitmap pens; text pens are not.
        /// </summary>
        public bool BitmapPen { get; set; }

        /// <summary>
        /// When set on a bitmap pen with a valid PixelMap, the pen's own pixel map replaces the
        /// system pixel map.
        /// </summary>
        public bool OverrideSystemPixelMap { get; set; }

        public LaserPenPixelMap PixelMap { get; set; }
    }

    /// <summary>
    /// The six pixel map zones of a bitmap pen ("setpenpixelmap").
    /// </summary>
    public class LaserPenPixelMap
    {
        public int Zone0 { get; set; }

        public int Zone1 { get; set; }

        public int Zone2 { get; set; }

        public int Zone3 { get; set; }

        public int Zone4 { get; set; }

        public int Zone5 { get; set; }

        /// <summary>
        /// Every zone lies in the engraver's range 0-100 (as for the system pixel map).
        /// </summary>
        public bool IsValid()
        {
            foreach (int zone in new int[] { this.Zone0, this.Zone1, this.Zone2, this.Zone3, this.Zone4, this.Zone5 })
            {
                if (zone < 0 || zone > 100)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
