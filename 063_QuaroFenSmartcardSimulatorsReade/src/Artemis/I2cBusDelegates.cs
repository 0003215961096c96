/*
 * Signatures for reading and writing I2C messages by device address; a read returns its bytes
 * through the ref array.
 */
using System;
namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public delegate void I2cBusReadMessageDelegate(I2CDeviceAddress deviceAddress, ref Byte[] result);
    public delegate void I2cBusWriteMessageDelegate(I2CDeviceAddress deviceAddress, Byte[] message);
}
