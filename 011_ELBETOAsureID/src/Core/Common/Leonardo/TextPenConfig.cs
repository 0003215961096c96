namespace ELBETO.AsureID.Core.Common.Leonardo
{
    /// <summary>
    /// Text Pen Configuration (Text Tab)
    /// 
    /// *** OPERATIONAL CONFIGURATION SET BY ENGINEERING
    /// 
    /// </summary>
    public class TextPenConfig
    {
        /// <summary>
        /// PEN NAME 
        /// </summary>
        public static readonly string Name_default = "Text Pen"; 

        /// <summary>
        /// DEFAULT PEN
        /// </summary>
        public static readonly bool Default = true;  // TRUE

        /// <summary>
        /// ENABLED PEN 
        /// </summary>
        public static readonly bool Enabled = true; // TRUE

        /// <summary>
        /// Font Color
        /// </summary>
        public static readonly int FontColor_default = 0;


        /// <summary>
        /// FONTCOLOR_MIN
        /// </summary>
        public static readonly int FontColor_min = 0;

        /// <summary>
        /// FONTCOLOR_MAX
        /// </summary>
        public static readonly int FontColor_max = 16777215; // Intrapolated from 0x00FFFFFF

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
        public static readonly int FirstPulse_default = 1;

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
        public static readonly int JumpDelay_default = 300;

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
        public static readonly int MarkDelay_default = 300;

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
        public static readonly int LaserOnDelay_default = 40;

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
        public static readonly int LaserOffDelay_default = 130;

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
        public static readonly int JumpSpeed_default = 8000;

        /// <summary>
        /// JUMPSPEED_MIN
        /// </summary>
        public static readonly int JumpSpeed_min = 1;

        /// <summary>
        /// JUMPSPEED_MAX
        /// </summary>
        public static readonly int JumpSpeed_max = 32768;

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
        /// MARKCONTOUR
        /// </summary>
        public static readonly bool MarkContour_default = true;

        /// <summary>
        /// MARKHATCH
        /// </summary>
        public static readonly bool MarkHatch_default = true;

        /// <summary>
        /// BEAMCOMPENSATION
        /// </summary>
        public static readonly float BeamCompensation_default = 0.02f;

        /// <summary>
        /// BEAMCOMPENSATION_MIN
        /// </summary>
        public static readonly float BeamCompensation_min = -1;

        /// <summary>
        /// BEAMCOMPENSATION_MAX
        /// </summary>
        public static readonly float BeamCompensation_max = 1;

        /// <summary>
        /// CHARSPACING
        /// </summary>
        public static readonly float CharSpacing_default = 1;

        /// <summary>
        /// CHARSPACING_MIN
        /// </summary>
        public static readonly float CharSpacing_min = 0.1f;

        /// <summary>
        /// CHARSPACING_MAX
        /// </summary>
        public static readonly float CharSpacing_max = 10;

        /// <summary>
        /// HATCHDISTANCE
        /// </summary>
        public static readonly float HatchDistance_default = 0.05f;

        /// <summary>
        /// HATCHDISTANCE_MIN
        /// </summary>
        public static readonly float HatchDistance_min = 0.01f;

        /// <summary>
        /// HATCHDISTANCE_MAX
        /// </summary>
        public static readonly float HatchDistance_max = 1;

        /// <summary>
        /// HATCHSTYLE
        /// </summary>
        public static readonly int HatchStyle_default = 1;

        /// <summary>
        /// HATCHSTYLE_MIN
        /// </summary>
        public static readonly int HatchStyle_min = 1;

        /// <summary>
        /// HATCHSTYLE_MAX
        /// </summary>
        public static readonly int HatchStyle_max = 2;
    }
}
