namespace ELBETO.AsureID.Core.Common.Leonardo
{
    /// <summary>
    /// Image Pen Configuration (Image Tab)
    /// ***** OPERATIONAL CONFIGURATION SET BY ENGINEERING
    /// </summary>
    public class ImagePenConfig
    {
        /// <summary>
        /// NAME (Internal tags Isolator)
        /// </summary>
        public static readonly string Name_default = "Image Pen";

        /// <summary>
        /// DEFAULT
        /// </summary>
        public static readonly bool Default = true; // TRUE  (one per type allowed NB namedParams)

        /// <summary>
        /// ENABLED
        /// </summary>
        public static readonly bool Enabled = true; // TRUE

        /// <summary>
        /// POWER
        /// </summary>
        public static readonly int Power_default = 85;

        /// <summary>
        /// POWER_MIN
        /// </summary>
        public static readonly int Power_min = 1;

        /// <summary>
        /// POWER_MAX
        /// </summary>
        public static readonly int Power_max = 100;

        /// <summary>
        /// SPEED
        /// </summary>
        public static readonly int Speed_default = 1750;

        /// <summary>
        /// SPEED_MIN
        /// </summary>
        public static readonly int Speed_min = 2;

        /// <summary>
        /// SPEED_MAX
        /// </summary>
        public static readonly int Speed_max = 20000;

        /// <summary>
        /// FREQUENCY
        /// </summary>
        public static readonly int Frequency_default = 25000;

        /// <summary>
        /// FREQUENCY_MIN
        /// </summary>
        public static readonly int Frequency_min = 167;

        /// <summary>
        /// FREQUENCY_MAX
        /// </summary>
        public static readonly int Frequency_max = 200000;

        /// <summary>
        /// PULSELENGTH
        /// </summary>
        public static readonly int PulseLength_default = 2;

        /// <summary>
        /// PULSELENGTH_MIN
        /// </summary>
        public static readonly int PulseLength_min = 1;

        /// <summary>
        /// PULSELENGTH_MAX
        /// </summary>
        public static readonly int PulseLength_max = 699051;

        /// <summary>
        /// FIRSTPULSE
        /// </summary>
        public static readonly int FirstPulse_default = 200;

        /// <summary>
        /// FIRSTPULSE_MIN
        /// </summary>
        public static readonly int FirstPulse_min = 0;

        /// <summary>
        /// FIRSTPULSE_MAX
        /// </summary>
        public static readonly int FirstPulse_max = 87000;

        /// <summary>
        /// JUMPDELAY
        /// </summary>
        public static readonly int JumpDelay_default = 0;

        /// <summary>
        /// JUMPDELAY_MIN
        /// </summary>
        public static readonly int JumpDelay_min = 0;

        /// <summary>
        /// JUMPDELAY_MAX
        /// </summary>
        public static readonly int JumpDelay_max = 2000000;

        /// <summary>
        /// MARKDELAY
        /// </summary>
        public static readonly int MarkDelay_default = 0;

        /// <summary>
        /// MARKDELAY_MIN
        /// </summary>
        public static readonly int MarkDelay_min = 0;

        /// <summary>
        /// MARKDELAY_MAX
        /// </summary>
        public static readonly int MarkDelay_max = 10000000;

        /// <summary>
        /// POLYDELAY
        /// </summary>
        public static readonly int PolyDelay_default = 0;

        /// <summary>
        /// POLYDELAY_MIN
        /// </summary>
        public static readonly int PolyDelay_min = 0;

        /// <summary>
        /// POLYDELAY_MAX
        /// </summary>
        public static readonly int PolyDelay_max = 2000000;

        /// <summary>
        /// LASERONDELAY
        /// </summary>
        public static readonly int LaserOnDelay_default = 0;

        /// <summary>
        /// LASERONDELAY_MIN
        /// </summary>
        public static readonly int LaserOnDelay_min = -1000000;

        /// <summary>
        /// LASERONDELAY_MAX
        /// </summary>
        public static readonly int LaserOnDelay_max = 32768;

        /// <summary>
        /// LASEROFFDELAY
        /// </summary>
        public static readonly int LaserOffDelay_default = 1;

        /// <summary>
        /// LASEROFFDELAY_MIN
        /// </summary>
        public static readonly int LaserOffDelay_min = 1;

        /// <summary>
        /// LASEROFFDELAY_MAX
        /// </summary>
        public static readonly int LaserOffDelay_max = 32768;

        /// <summary>
        /// JUMPSPEED
        /// </summary>
        public static readonly int JumpSpeed_default = 5000;

        /// <summary>
        /// JUMPSPEED_MIN
        /// </summary>
        public static readonly int JumpSpeed_min = 1;

        /// <summary>
        /// JUMPSPEED_MAX
        /// </summary>
        public static readonly int JumpSpeed_max = 32768;

        /// <summary>
        /// BIDIRECTIONAL
        /// </summary>
        public static readonly bool Bidirectional_default = false;

        /// <summary>
        /// SCANDIRECTION
        /// </summary>
        public static readonly int ScanDirection_default = 0;

        /// <summary>
        /// SCANDIRECTION_MIN
        /// </summary>
        public static readonly int ScanDirection_min = 0;

        /// <summary>
        /// SCANDIRECTION_MAX
        /// </summary>
        public static readonly int ScanDirection_max = 1;

        /// <summary>
        /// BRIGHTNESS
        /// </summary>
        public static readonly float Brightness_default = 0;

        /// <summary>
        /// BRIGHTNESS_MIN
        /// </summary>
        public static readonly float Brightness_min = -1;

        /// <summary>
        /// BRIGHTNESS_MAX
        /// </summary>
        public static readonly float Brightness_max = 1;

        /// <summary>
        /// INTENSITY
        /// </summary>
        public static readonly float Intensity_default = 1;

        /// <summary>
        /// INTENSITY_MIN
        /// </summary>
        public static readonly float Intensity_min = 0;

        /// <summary>
        /// INTENSITY_MAX
        /// </summary>
        public static readonly float Intensity_max = 2;

        /// <summary>
        /// DITHERSTEP
        /// </summary>
        public static readonly float Ditherstep_default = 0.042f;

        /// <summary>
        /// DITHERSTEP_MIN
        /// </summary>
        public static readonly float Ditherstep_min = 0.001f;

        /// <summary>
        /// DITHERSTEP_MAX
        /// </summary>
        public static readonly float Ditherstep_max = 10.0f;

        /// <summary>
        /// IMAGEMODE
        /// </summary>
        public static readonly float ImageMode_default = 0;

        /// <summary>
        /// IMAGEMODE_MIN
        /// </summary>
        public static readonly float ImageMode_min = 0;

        /// <summary>
        /// IMAGEMODE_MAX
        /// </summary>
        public static readonly float ImageMode_max = 1;

        /// <summary>
        /// INVERTIMAGE
        /// </summary>
        public static readonly bool InvertImage_default = false;

        /// <summary>
        /// LOOPCOUNT
        /// </summary>
        public static readonly int LoopCount_default = 1;

        /// <summary>
        /// LOOPCOUNT_MIN
        /// </summary>
        public static readonly int LoopCount_min = 1;

        /// <summary>
        /// LOOPCOUNT_MAX
        /// </summary>
        public static readonly int LoopCount_max = 10;

        /// <summary>
        /// PIXELMAPZONE0
        /// </summary>
        public static readonly int PixelMapZone0 = -1;

        /// <summary>
        /// PIXELMAPZONE0_MIN
        /// </summary>
        public static readonly int PixelMapZone0_min = 0;

        /// <summary>
        /// PIXELMAPZONE0_MAX
        /// </summary>
        public static readonly int PixelMapZone0_max = 100;

        /// <summary>
        /// PIXELMAPZONE1
        /// </summary>
        public static readonly int PixelMapZone1 = -1;

        /// <summary>
        /// PIXELMAPZONE1_MIN
        /// </summary>
        public static readonly int PixelMapZone1_min = 0;

        /// <summary>
        /// PIXELMAPZONE1_MAX
        /// </summary>
        public static readonly int PixelMapZone1_max = 100;


        /// <summary>
        /// PIXELMAPZONE2
        /// </summary>
        public static readonly int PixelMapZone2 = -1;

        /// <summary>
        /// PIXELMAPZONE2_MIN
        /// </summary>
        public static readonly int PixelMapZone2_min = 0;

        /// <summary>
        /// PIXELMAPZONE2_MAX
        /// </summary>
        public static readonly int PixelMapZone2_max = 100;

        /// <summary>
        /// PIXELMAPZONE3
        /// </summary>
        public static readonly int PixelMapZone3 = -1;

        /// <summary>
        /// PIXELMAPZONE3_MIN
        /// </summary>
        public static readonly int PixelMapZone3_min = 0;

        /// <summary>
        /// PIXELMAPZONE3_MAX
        /// </summary>
        public static readonly int PixelMapZone3_max = 100;

        /// <summary>
        /// PIXELMAPZONE4
        /// </summary>
        public static readonly int PixelMapZone4 = -1;

        /// <summary>
        /// PIXELMAPZONE4_MIN
        /// </summary>
        public static readonly int PixelMapZone4_min = 0;

        /// <summary>
        /// PIXELMAPZONE4_MAX
        /// </summary>
        public static readonly int PixelMapZone4_max = 100;

        /// <summary>
        /// PIXELMAPZONE5
        /// </summary>
        public static readonly int PixelMapZone5 = -1;

        /// <summary>
        /// PIXELMAPZONE5_MIN
        /// </summary>
        public static readonly int PixelMapZone5_min = 0;

        /// <summary>
        /// PIXELMAPZONE5_MAX
        /// </summary>
        public static readonly int PixelMapZone5_max = 100;
    }

    /// <summary>
    /// Pixelmap configuration values
    /// </summary>
    public static class PixelMapConfig
    {
        /// <summary>
        /// PIXELMAPZONE0
        /// </summary>
        public static readonly int Zone0 = 0;

        /// <summary>
        /// PIXELMAPZONE1
        /// </summary>
        public static readonly int Zone1 = 20;

        /// <summary>
        /// PIXELMAPZONE2
        /// </summary>
        public static readonly int Zone2 = 40;

        /// <summary>
        /// PIXELMAPZONE3
        /// </summary>
        public static readonly int Zone3 = 60;

        /// <summary>
        /// PIXELMAPZONE4
        /// </summary>
        public static readonly int Zone4 = 80;

        /// <summary>
        /// PIXELMAPZONE5
        /// </summary>
        public static readonly int Zone5 = 100;
    }
}
