/*
 * Routes native primary HF front-end calls (set protocol, set speed and transceive) to a managed
 * RF_IReader assigned through FrontEnd. The constructor registers the three callbacks, and each
 * later call reads m_frontEnd at that moment, so the reader can be assigned or replaced at any
 * time. The watchdog is suspended while the reader works and resumed in finally blocks. Without a
 * reader, the setters return false and transceive reports status 32 with nothing received.
 * Exceptions from the reader are logged and turned into false or zeroed outputs rather than passed
 * back to native code.
 */
using log4net;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using QuaroFen.Smartcard.Reader;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public class PrimaryFrontEndManager
    {
        private WatchDogManager m_watchDogManager;
        /// <summary>
        /// The three delegates live in fields so the function pointers given to native code remain
        /// valid while this manager lives.
        /// </summary>
        private ProtocolDelegate m_primaryFrontEndSetProtocol;
        private SpeedDelegate m_primaryFrontEndSetSpeed;
        private TransceiveDelegate m_primaryFrontEndTransceive;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public unsafe PrimaryFrontEndManager(WatchDogManager watchDogManager)
        {
            m_watchDogManager = watchDogManager;

            m_primaryFrontEndSetProtocol = new ProtocolDelegate(this.primaryFrontEndSetProtocol_ManagedWrapper);
            m_primaryFrontEndSetSpeed = new SpeedDelegate(this.primaryFrontEndSetSpeed_ManagedWrapper);
            m_primaryFrontEndTransceive = new TransceiveDelegate(this.primaryFrontEndTransceive_ManagedWrapper);

            ArtemisNativeMethods.LowLevelPrimaryHfRegisterCallbacks(m_primaryFrontEndSetProtocol, m_primaryFrontEndSetSpeed, m_primaryFrontEndTransceive);
        }

        private RF_IReader m_frontEnd = null;
        public RF_IReader FrontEnd { set { m_frontEnd = value; } get { return m_frontEnd; } }

        /// <summary>
        /// Returns true only when a reader is attached and SetProtocol returns without throwing.
        /// </summary>
        private bool primaryFrontEndSetProtocol_ManagedWrapper(RF_Protocol protocol)
        {
            m_watchDogManager.SuspendWDT();
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.DebugFormat(ResourceStrings.GetResourceString(-1695002651), protocol.ToString());
                }

                if (m_frontEnd == null)
                {
                    log.ErrorFormat(ResourceStrings.GetResourceString(-1695002630), protocol.ToString());
                    return false;
                }

                try
                {
                    m_frontEnd.SetProtocol(protocol);
                    return true;
                }
                catch (Exception ex)
                {
                    log.WarnFormat(ResourceStrings.GetResourceString(-1695002659), ex);
                    return false;
                }
            }
            finally
            {
                m_watchDogManager.ResumeWDT();
            }
        }

        /// <summary>
        /// Returns true only when a reader is attached and SetSpeed returns without throwing.
        /// </summary>
        private bool primaryFrontEndSetSpeed_ManagedWrapper(RF_Speed txSpeed, RF_Speed rxSpeed, bool option)
        {
            m_watchDogManager.SuspendWDT();
            try
            {
                if (log.IsDebugEnabled)
                {
                    log.DebugFormat(ResourceStrings.GetResourceString(-1695003036), txSpeed.ToString(), rxSpeed.ToString(), option);
                }

                if (m_frontEnd != null)
                {
                    try
                    {
                        m_frontEnd.SetSpeed(txSpeed, rxSpeed, true);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        log.WarnFormat(ResourceStrings.GetResourceString(-1695003072), ex);
                        return false;
                    }
                }

                // Reached only when no reader is attached.
                log.Warn(ResourceStrings.GetResourceString(-1695003002));
                return false;
            }
            finally
            {
                m_watchDogManager.ResumeWDT();
            }
        }

        /// <summary>
        /// Copies the transmit bytes out of native memory, calls the reader, and copies up to
        /// rxLength received bytes back into rxBuffer.
        /// </summary>
        private unsafe void primaryFrontEndTransceive_ManagedWrapper(byte* txBuffer, ushort txLength, byte txLastBits, RF_Flags flags, byte* rxBuffer,
                                                                     out ushort rxLength, out byte rxLastBits, out RF_RxStatus rxStatus,
                                                                     uint timeout, uint parameter, out uint result)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug(ResourceStrings.GetResourceString(-1695002906));
            }

            // Every out value is zeroed first so that returns through the catch below still hand
            // native code defined values.
            rxLastBits = 0;
            rxLength = 0;
            rxStatus = default(RF_RxStatus);
            result = 0;

            // The low three bits of txLastBits count valid bits in a trailing partial byte. For
            // example, txLength 4 with txLastBits 0x0B gives validBits 3 and a 5-byte txData whose
            // fifth byte holds the partial bits.
            byte validBits = (byte)(txLastBits & 7);
            byte[] txData = new byte[txLength + (validBits > 0 ? 1 : 0)];

            for (int index = 0; index < txData.Length; index++)
            {
                txData[index] = txBuffer[index];
            }

            if (log.IsDebugEnabled)
            {
                // Only the first txLength whole bytes are dumped here; the partial byte is logged
                // separately below.
                log.DebugFormat(ResourceStrings.GetResourceString(-1695002887), Util.ByteArrayToHexString(txData, 0, txLength));
            }

            if (validBits > 0 && log.IsDebugEnabled)
            {
                log.Debug(ResourceStrings.GetResourceString(-1695002936) + validBits + ResourceStrings.GetResourceString(-1695002923) +
                          txData[txLength].ToString("X2") + ResourceStrings.GetResourceString(-1695004375));
            }

            // The timeout is scaled and truncated before reaching the reader, so 100 becomes 118.
            timeout = (uint)(timeout * 1.18);

            // The watchdog is paused only around the reader call, not during the copy and logging
            // above.
            m_watchDogManager.SuspendWDT();
            try
            {
                try
                {
                    // The reader fills this fixed 290-byte scratch buffer, and only its first
                    // rxLength bytes are copied out.
                    byte[] rxData = new byte[290];

                    if (m_frontEnd == null)
                    {
                        result = 0;
                        rxLength = 0;
                        rxLastBits = 0;
                        // Reports status value 32 with zero length, bits and result when no reader
                        // is attached.
                        rxStatus = (RF_RxStatus)32;
                        log.Warn(ResourceStrings.GetResourceString(-1695004367));
                        return;
                    }

                    m_frontEnd.Transceive(txData, txLength, txLastBits, flags, rxData, out rxLength, out rxLastBits, out rxStatus, timeout, parameter, out result);

                    // A null rxBuffer discards the received bytes, but rxLength and the other
                    // outputs are still returned.
                    if (rxBuffer != null)
                    {
                        for (int index = 0; index < rxLength; index++)
                        {
                            rxBuffer[index] = rxData[index];
                        }
                    }

                    if (rxLength > 0)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.DebugFormat(ResourceStrings.GetResourceString(-1695004400), Util.ByteArrayToHexString(rxData, 0, rxLength));
                        }

                        if (rxLastBits > 0 && log.IsDebugEnabled)
                        {
                            log.DebugFormat(ResourceStrings.GetResourceString(-1695004316) + rxLastBits + ResourceStrings.GetResourceString(-1695004305));
                        }
                    }

                    if (log.IsDebugEnabled)
                    {
                        log.Debug(ResourceStrings.GetResourceString(-1695004343) + rxStatus.ToString() + ResourceStrings.GetResourceString(-1695004328) +
                                  result + ResourceStrings.GetResourceString(-1695004375));
                    }
                }
                catch (Exception ex)
                {
                    // After an exception the outputs keep their zeroed values, unless the reader
                    // assigned them before throwing.
                    log.ErrorFormat(ResourceStrings.GetResourceString(-1695004229), ex);
                }
            }
            finally
            {
                m_watchDogManager.ResumeWDT();
            }
        }

        /// <summary>
        /// The enum arguments cross the boundary as single bytes (U1), while transceive flags and
        /// status cross as 16-bit values (U2).
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate bool ProtocolDelegate([MarshalAs(UnmanagedType.U1)] RF_Protocol protocol);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate bool SpeedDelegate([MarshalAs(UnmanagedType.U1)] RF_Speed txSpeed, [MarshalAs(UnmanagedType.U1)] RF_Speed rxSpeed, bool option);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal unsafe delegate void TransceiveDelegate(byte* txBuffer, ushort txLength, byte txLastBits, [MarshalAs(UnmanagedType.U2)] RF_Flags flags, byte* rxBuffer,
                                                         out ushort rxLength, out byte rxLastBits, [MarshalAs(UnmanagedType.U2)] out RF_RxStatus rxStatus,
                                                         uint timeout, uint parameter, out uint result);
    }
}
