/*
 * Connects native RF requests to a managed front end. The constructor binds three private methods
 * to cdecl delegates and registers them through ArtemisNativeMethods, and native code then calls
 * them to choose an RF protocol, set rx/tx speeds and exchange a packet. Each call is forwarded to
 * the RF_IReader held in FrontEnd, which is set after construction and checked for null on every
 * call. Every callback suspends the watchdog manager before it touches the front end and resumes
 * it in a finally block. Front end exceptions are logged and turned into a false result or default
 * outputs, so they are not thrown back into native code.
 */
using System;
using System.Runtime.InteropServices;
using QuaroFen.Smartcard.Reader;
using log4net;
using System.Text;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public class SecondaryFrontEndManager
    {
        #region Delegation Methods called outside Artemis core
        //===================================================================================
        // Start of Delegation Methods called outside Artemis core
        //===================================================================================

        /// <summary>
        /// art_bool (* artSetupRFProtocol) (
        ///    art_RF_Protocol protocolIndex
        ///);
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal delegate bool SetProtocolDelegate(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] RF_Protocol protocolIndex
        );

        /// <summary>
        /// art_bool (* artSetupRFSpeed) (
        ///    art_RF_Speed rxSpeedIndex,
        ///   art_RF_Speed txSpeedIndex,
        ///   art_bool differentiateSpeeds
        ///);
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal delegate bool SetSpeedDelegate(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] RF_Speed rxSpeedIndex,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] RF_Speed txSpeedIndex,
            bool differentiateSpeeds
        );

        /// <summary>
        /// void ( * artExchangeRFPacket ) (
        ///    unsigned char * transmitPacket ,
        ///    unsigned short transmitPacketLength ,
        ///    unsigned char transmitPacketLengthSignificantBits ,
        ///    art_RF_Flags transceiveFlags ,
        ///    unsigned char * receivePacket ,
        ///    unsigned short * receivePacketLength ,
        ///    unsigned char * receivePacketLengthSignificantBitCount ,
        ///    art_RF_RxStatus *rxStatus ,
        ///    unsigned int waitForRxTimeoutMicroseconds ,
        ///    unsigned int ignoreRxTimeAfterTxMicroseconds ,
        ///    unsigned int * transceiveTimeMicroseconds
        ///    );
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal unsafe delegate void TransceiveDelegate(
            byte* transmitPacket,
            ushort transmitPacketLength,
            byte transmitPacketLengthSignificantBits,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] RF_Flags transceiveFlags,
            byte* receivePacket,
            out ushort receivePacketLength,
            out byte receivePacketLengthSignificantBitCount,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] out RF_RxStatus receivePacketStatus,
            uint waitForRxTimeoutMicroseconds,
            uint ignoreRxTimeAfterTxMicroseconds,
            out uint transceiveTimeMicroseconds
        );

        //===================================================================================
        // End of Delegation Methods called outside Artemis core
        //===================================================================================
        #endregion Delegation Methods called outside Artemis core

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Shared with the other managers; each callback here brackets its front-end work with
        /// SuspendWDT and ResumeWDT.
        /// </summary>
        private WatchDogManager m_WatchDogManager;        
        /// <summary>
        /// These fields keep the delegates handed to native code reachable for as long as this
        /// manager lives; a delegate referenced only through an unmanaged function pointer can be
        /// garbage-collected, leaving native code to call a dangling pointer.
        /// </summary>
        private SetProtocolDelegate m_SetupRFProtocolNativeDelegate;
        private SetSpeedDelegate m_SetupRFSpeedNativeDelegate;
        private TransceiveDelegate m_ExchangeRFPacketNativeDelegate;        
        /// <summary>
        /// Null until FrontEnd is assigned; every callback checks it and takes a failure path
        /// instead of calling through.
        /// </summary>
        private RF_IReader m_FrontEnd;

        #region Constructor / Destructor
        //---------------------------------------------------------------------
        // Constructor / Destructor
        //--------------------------------------------------------------------- 
        
        public unsafe SecondaryFrontEndManager(
            WatchDogManager watchDogManager
            ) {
            m_WatchDogManager = watchDogManager;
            

            m_SetupRFProtocolNativeDelegate = SetupRFProtocol;
            m_SetupRFSpeedNativeDelegate = SetupRFSpeed;
            m_ExchangeRFPacketNativeDelegate = ExchangeRFPacket;            

            // Registration happens here, before FrontEnd can have been set, so a callback that
            // arrives in between finds m_FrontEnd null and reports failure.
            ArtemisNativeMethods.RegisterCallbacks(m_SetupRFProtocolNativeDelegate, m_SetupRFSpeedNativeDelegate, m_ExchangeRFPacketNativeDelegate);
        }
        #endregion Constructor / Destructor

        #region Public Properties
        //---------------------------------------------------------------------
        // Public Properties
        // --------------------------------------------------------------------
        
        public RF_IReader FrontEnd {
            get { return m_FrontEnd; }
            // The next native callback uses whatever is stored here; null makes protocol and speed
            // setup return false and packet exchange report NOT_IMPLEMENTED.
            set {m_FrontEnd  = value; }
        }
        #endregion Public Properties

        #region Native Method
        //---------------------------------------------------------------------
        // Native Method
        // --------------------------------------------------------------------
        private bool SetupRFProtocol(RF_Protocol protocol) {
            // Suspended before anything else, so the ResumeWDT in finally runs on every exit,
            // including both early returns below.
            m_WatchDogManager.SuspendWDT();
            try {
                if (log.IsDebugEnabled) log.DebugFormat("SetupRFProtocol(): [{0}]", protocol.ToString());
                // Without a front end the protocol cannot be applied, so native code receives
                // false.
                if (m_FrontEnd == null) {
                    log.Error("SetupRFProtocol(): frontend is null");
                    return false;
                }
                try {
                    // Returns true only when SetProtocol completes; any exception is logged as a
                    // warning and becomes false rather than reaching native code.
                    m_FrontEnd.SetProtocol(protocol);
                    return true;
                }
                catch (System.Exception ex) {
                    log.WarnFormat("SetupRFProtocol(): {0}", ex);
                    return false;
                }
            }
            finally {
                m_WatchDogManager.ResumeWDT();
            }
        }

        /// <summary>
        /// Same suspend/resume bracket and failure handling as SetupRFProtocol: true only when
        /// SetSpeed completes without throwing, false otherwise.
        /// </summary>
        private bool SetupRFSpeed(RF_Speed rxSpeed, RF_Speed txSpeed, bool differentiateSpeeds) {
            m_WatchDogManager.SuspendWDT();
            try {
                if (log.IsDebugEnabled) log.DebugFormat("SetupRFSpeed(): rx=[{0}], tx=[{1}], [{2}]", rxSpeed.ToString(), txSpeed.ToString(), differentiateSpeeds);
                if (m_FrontEnd != null) {
                    try {
                        m_FrontEnd.SetSpeed(rxSpeed, txSpeed, true);
                        return true;
                    }
                    catch (System.Exception ex) {
                        log.WarnFormat("SetupRFSpeed(): {0}", ex);
                        return false;
                    }
                }
                else {
                    // Reached when FrontEnd was never assigned or was set to null; native code
                    // receives false.
                    log.Warn("SetupRFSpeed(): front end is null, using default of 106kb.");
                    return false;
                }
            }
            finally {
                m_WatchDogManager.ResumeWDT();
            }
        }
        
        /// <summary>
        /// Copies the native transmit buffer into a managed array, calls Transceive on the front
        /// end with a managed receive buffer, then copies the received bytes back into the native
        /// receivePacket buffer. Native code must supply transmitPacket with transmitPacketLength
        /// bytes, plus one more when the low three bits of transmitPacketLengthSignificantBits are
        /// non-zero, and a receivePacket that can hold the returned receivePacketLength bytes.
        /// </summary>
        private unsafe void ExchangeRFPacket(
            byte* transmitPacket,
            ushort transmitPacketLength,
            byte transmitPacketLengthSignificantBits,
            RF_Flags transceiveFlags,
            byte* receivePacket,
            out ushort receivePacketLength,
            out byte receivePacketLengthSignificantBitCount,
            out RF_RxStatus receivePacketStatus,
            uint waitForRxTimeoutMicroseconds,
            uint ignoreRxTimeAfterTxMicroseconds,
            out uint transceiveTimeMicroseconds
            ) {
            if (log.IsDebugEnabled) log.Debug("ExchangeRFPacket()");
            // Assigning every out parameter on entry satisfies C# definite assignment on the catch
            // path, where the method returns normally, and gives native code defined values if the
            // front end throws before writing them.
            receivePacketLengthSignificantBitCount = 0;
            receivePacketLength = 0;
            receivePacketStatus = 0;
            transceiveTimeMicroseconds = 0;


            Byte[] txPacket;
            
            // If there are significant bits, add an extra byte to account for them
            byte significantBits = (byte)(transmitPacketLengthSignificantBits & 0x07);

            // With transmitPacketLength 4 and transmitPacketLengthSignificantBits 0x0B the mask
            // gives 3, so txPacket holds 5 bytes and the last carries the partial byte; with 0x08
            // the mask gives 0 and no byte is added.
            txPacket = new byte[transmitPacketLength + (significantBits > 0 ? 1 : 0)];            

            // Reads txPacket.Length bytes straight through the raw pointer, so the native buffer
            // must cover the extra partial byte when there is one.
            for (int i = 0; i < txPacket.Length; i++) {
                txPacket[i] = transmitPacket[i];
            }
            // Only the full bytes are logged here; the partial byte, if any, is logged separately
            // on the next line.
            if (log.IsDebugEnabled) log.DebugFormat("ExchangeRFPacket() Tx Packet=< [{0}] >", Util.ByteArrayToHexString(txPacket, 0, transmitPacketLength));
            if ((significantBits > 0) && log.IsDebugEnabled) log.Debug("ExchangeRFPacket() Tx Packet - significant bits count=< [" + significantBits + "] >, value=< [" + txPacket[transmitPacketLength].ToString("X2") + "] >");

            // Stretches the receive timeout by 18% before passing it on, e.g. 1000 microseconds
            // becomes 1180; the fractional part of the double product is dropped by the cast.
            waitForRxTimeoutMicroseconds = (uint)(waitForRxTimeoutMicroseconds * 1.18);

            // The watchdog is suspended only around the front-end exchange, not around the packet
            // copy and logging above.
            m_WatchDogManager.SuspendWDT();
            try {
                try {

                    // Fixed 290-byte managed receive buffer; the front end writes into it, and
                    // receivePacketLength says how many bytes are valid.
                    Byte[] rxPacket = new byte[290]; // iso picopass max size = 255 + overhead

                    if (m_FrontEnd != null) {
                        // Passes the original transmitPacketLength and the unmasked
                        // significant-bits byte rather than the padded array length, so the front
                        // end sees the same length fields native code sent.
                        m_FrontEnd.Transceive(txPacket, transmitPacketLength, transmitPacketLengthSignificantBits, transceiveFlags, rxPacket, out receivePacketLength, out receivePacketLengthSignificantBitCount, out receivePacketStatus, waitForRxTimeoutMicroseconds, ignoreRxTimeAfterTxMicroseconds, out transceiveTimeMicroseconds);

                        // A null receivePacket skips the copy, yet length, bit count, status and
                        // time are still returned to the caller.
                        if (receivePacket != null) {
                            for (int i = 0; i < receivePacketLength; i++) {
                                receivePacket[i] = rxPacket[i];
                            }
                        }
                    }
                    else {
                        // Without a front end nothing is sent: outputs are zeroed and
                        // NOT_IMPLEMENTED tells native code why; the return still passes through
                        // finally, so the watchdog is resumed.
                        transceiveTimeMicroseconds = 0;
                        receivePacketLength = 0;
                        receivePacketLengthSignificantBitCount = 0;
                        receivePacketStatus = RF_RxStatus.NOT_IMPLEMENTED;
                        log.Warn("ExchangeRFPacket() - frontend is null");
                        return;
                    }

                    if (receivePacketLength > 0) {
                        if (log.IsDebugEnabled) log.DebugFormat("ExchangeRFPacket() - Rx Packet=< [{0}] >", Util.ByteArrayToHexString(rxPacket, 0, receivePacketLength));
                        if ((receivePacketLengthSignificantBitCount > 0) && log.IsDebugEnabled) log.DebugFormat(new StringBuilder("ExchangeRFPacket() - Rx Packet - significant bits count=< [").Append(receivePacketLengthSignificantBitCount).Append("] >").ToString());
                    }

                    if (log.IsDebugEnabled) log.DebugFormat("ExchangeRFPacket() Rx Packet Status=< [{0}] >, time=< [{1}] >", receivePacketStatus.ToString(), transceiveTimeMicroseconds);
                }
                catch (System.Exception ex) {
                    // The exception is logged and swallowed; out parameters keep the values last
                    // written to them, starting from the zeros set on entry.
                    log.ErrorFormat("ExchangeRFPacket()  {0}", ex);
                }
            }
            finally {
                m_WatchDogManager.ResumeWDT();
            }
            
        }
        #endregion Native Method
    }
}
