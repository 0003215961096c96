using System;

namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// Installed options in printer
    /// </summary>
    [Serializable]
    public struct PrinterInfoInstalledOptions
    {
        //Engraver
        public bool EngraverConnected;

        //Laserwriter
        public bool LaserWriterConnected;
        
        /// <summary>
        /// Laminator
        /// </summary>
        public bool LaminatorInstalled;
    }
}
