/*
 * Plain holder of laser settings: current, derivative, integrative and proportional gains with a
 * setpoint, two fans, a float Peltier voltage and six pixel map zones, all settable without
 * checks.
 */
namespace ELBETO.AsureID.Laser
{
    public class LaserConfiguration
    {
        public int Current { get; set; }

        public int DerivativeGain { get; set; }

        public int IntegrativeGain { get; set; }

        public int ProportionalGain { get; set; }

        public int Setpoint { get; set; }

        public int Fan1 { get; set; }

        public int Fan2 { get; set; }

        public float PeltierVoltage { get; set; }

        public int PixelMapZone0 { get; set; }

        public int PixelMapZone1 { get; set; }

        public int PixelMapZone2 { get; set; }

        public int PixelMapZone3 { get; set; }

        public int PixelMapZone4 { get; set; }

        public int PixelMapZone5 { get; set; }
    }
}
