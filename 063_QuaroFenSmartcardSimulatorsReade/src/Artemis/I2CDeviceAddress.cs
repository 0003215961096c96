using System;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis {

    /// <summary>
    /// Addreses for MCUs on artemis and artemis ultra.
    /// the H (Elbeto) MCUs are the ones that have a native ELBETO usb interface
    /// or serve as a bridge for the Tx*** MCUs
    /// </summary>
    public enum I2CDeviceAddress : byte {
        /// <summary>
        /// Names that share a value are aliases, so converting 0x16 back to a name may give either
        /// one.
        /// </summary>
        RevD_SDR        = 0x16,
        Simulator_LF   = 0x16,
        /// <summary>
        /// RevE entries share 0xFF with None.
        /// </summary>
        RevE_LF         = 0xFF,
        RevD_Keypad        = 0x2a,
        Simulator_Keypad     = 0x2a,
        RevE_Keypad    = 0xFF,

        /// <summary>
        /// Reserved is 0xFE and None is 0xFF, both outside the assigned range.
        /// </summary>
        SmartHalfDuplex     = 0x2d,
        UHFModule = 0x2e,
        SideCar      = 0x42,
        Rs485HalfDuplex                = 0x3f,
        Reserved         = 0xFE,
        None         = 0xFF
    }

    /// <summary>
    /// The message array is passed by reference, so handlers see the caller's buffer.
    /// </summary>
    public delegate void I2CReceiveMessageChangedDelegate(I2CDeviceAddress deviceAddress, Byte[] message);

    public delegate void I2CSendMessageChangedDelegate(I2CDeviceAddress deviceAddress, Byte[] message);

}
