using System;
using QuaroFen;

using System.Runtime.InteropServices;
using System.Reflection;
using log4net;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    /// <summary>
    /// Bridges the native I2C bus to managed handlers, and every transfer runs with the watchdog
    /// suspended.
    /// </summary>
    public class I2CManager : IDisposable
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // Simplified delegates to delegate send/receive message to another handler ( see spi_bus_sim.cpp ) 
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal unsafe delegate void I2cReadCallback([MarshalAs(UnmanagedType.U1)] I2CDeviceAddress address, byte* message, ushort messageLength);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal unsafe delegate UInt16 I2cWriteCallback([MarshalAs(UnmanagedType.U1)] I2CDeviceAddress address, byte* message, UInt16 maxMessageLength);

        public I2cBusWriteMessageDelegate BusWriteMessage;
        public I2cBusReadMessageDelegate BusReadMessage;
        public I2CSendMessageChangedDelegate SendMessageChanged;
        public I2CReceiveMessageChangedDelegate ReceivedMessageChanged;

        I2cReadCallback m_SendMessage;
        I2cWriteCallback m_ReceiveMessage;

        /// <summary>
        /// Watch dog manager to notify BIOS so that it does not timeout when doing simulator stuff
        /// </summary>
        private WatchDogManager m_watchDogManager; 

        public unsafe I2CManager(WatchDogManager watchDogManager)
        {
            m_watchDogManager = watchDogManager;
            
            // The delegates are kept in fields so they are not collected while native code still
            // holds their function pointers.
            m_SendMessage = new I2cReadCallback(this.SendMessage);
            m_ReceiveMessage = new I2cWriteCallback(this.ReceiveMessage);
          
            // Delegate bus write/read request to A4muxSimulator, but not here ( see spi_bus_sim.cpp )
            ArtemisNativeMethods.aj(m_SendMessage, m_ReceiveMessage);
        }

        /// <summary>
        /// Write to the I2C bus
        /// </summary>
        /// <param name="message"></param>
        /// <param name="messageLength"></param>
        public unsafe void SendMessage(I2CDeviceAddress moduleAddress, byte* message, UInt16 messageLength)
        {
             // Copy to byte array since 1) well it's convenient 2) A4muxSimulator should not see pointers
            byte[] tmpMessage = new byte[messageLength];
            for (int i = 0; i < messageLength; i++)
                tmpMessage[i] = message[i];

            // Checked first so the hex string is only built when debug logging is on.
            if (logger.IsDebugEnabled) 
            {
                logger.Debug("----- I2C send: [" + Util.ByteArrayToHexString(tmpMessage));
            }

            // Suspend WDT to tell bios we are doing some work, we should not be timed-out
            m_watchDogManager.SuspendWDT();
            // The finally keeps every SuspendWDT paired with a ResumeWDT, even if a handler
            // throws.
            try
            {
                // BusWriteMessage of interest is given by A4muxSimulator
                if (this.BusWriteMessage != null && messageLength > 0)
                {
                    // Empty messages are logged but never forwarded, and observers are not told of
                    // them.
                    this.BusWriteMessage(moduleAddress, tmpMessage);

                    if (this.SendMessageChanged != null)
                        this.SendMessageChanged(moduleAddress, tmpMessage);
                }
            }
            finally
            {
                m_watchDogManager.ResumeWDT();
            }
            return;
        }

        public unsafe UInt16 ReceiveMessage(I2CDeviceAddress moduleAddress, byte* message, UInt16 maxMessageLength)
        {
            // Read from I2C bus

            if (logger.IsDebugEnabled)
                logger.Debug("----- I2C ReceiveMessage called");

            m_watchDogManager.SuspendWDT();
            // A return inside the try still runs the finally, so the watchdog is resumed on every
            // path.
            try
            {
                // BusReadMessage of interest is given by A4muxSimulator
                if (this.BusReadMessage != null)
                {
                    byte[] message_out = null;
                    this.BusReadMessage(moduleAddress, ref message_out);
                    if (message_out != null)
                    {
                        for (int i = 0; i < message_out.Length; i++)
                            message[i] = message_out[i];
                    }
                    // Observers are told even when the handler returned null.
                    if (this.ReceivedMessageChanged != null)
                        this.ReceivedMessageChanged(moduleAddress, message_out);

                    if (message_out != null)
                    {
                        logger.Debug("----- I2C ReceiveMessage : " + Util.ByteArrayToHexString(message_out));
                        return (UInt16)message_out.Length;
                    }
                }
            }
            finally
            {
                m_watchDogManager.ResumeWDT();
            }

            if (logger.IsDebugEnabled)
                logger.Debug("----- No data");
            // Zero means no data: either no read handler is set or it returned null.
            return 0;
        }

        #region Dispose implementation
        private bool m_isDisposed = false;
        public void Dispose()
        {
            if(!m_isDisposed)
            {
                m_isDisposed = true;
            }
        }
        #endregion Dispose implementation

        ~I2CManager() 
        {
            Dispose();
        }    
    }
}
