/*
 * Connects a native internal UART to a managed SAMComm object. The constructor registers two Cdecl
 * callbacks with the native layer. When native code writes, each byte is passed to SAMComm's frame
 * accumulator. When native code reads, SAMComm's pending bytes are drained into the native buffer.
 * Both callbacks do nothing until the SAMComm property has been set, and each suspends the
 * watchdog around its managed work, resuming it in a finally block. ReadBufferChanged and
 * WriteBufferChanged subscribers receive copies of the bytes moved in each direction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public class InternalUARTManager
    {
        private SAMComm m_samComm;
        private WatchDogManager m_watchDogManager;
        /// <summary>
        /// Held in fields so the delegates stay reachable as long as this manager lives; native
        /// code keeps only raw function pointers to them, which the garbage collector does not
        /// track.
        /// </summary>
        private AccumulateFrameDelegate m_intUartWriteDataAvailable;
        private ReadBufferDelegate m_intUartGetReadBuffer;

        public IntUartReadBufferChangedDelegate ReadBufferChanged;
        public IntUartWriteBufferChangedDelegate WriteBufferChanged;

        public unsafe InternalUARTManager(WatchDogManager watchDogManager)
        {
            m_watchDogManager = watchDogManager;

            m_intUartWriteDataAvailable = new AccumulateFrameDelegate(this.intUartWriteDataAvailable_ManagedWrapper);
            m_intUartGetReadBuffer = new ReadBufferDelegate(this.intUartGetReadBuffer_ManagedWrapper);

            ArtemisNativeMethods.IntUartRegisterCallbacks(m_intUartWriteDataAvailable, m_intUartGetReadBuffer);
        }

        public SAMComm SAMComm { set { m_samComm = value; } }

        private unsafe void intUartWriteDataAvailable_ManagedWrapper(byte* buffer, ushort length)
        {
            // With no SAMComm attached, the written bytes are dropped and the watchdog is left
            // untouched.
            if (m_samComm == null)
            {
                return;
            }

            m_watchDogManager.SuspendWDT();
            try
            {
                byte[] written = new byte[length];

                // Each byte is both copied for the event and fed to SAMComm in order, so a length
                // of 0 accumulates nothing and still raises WriteBufferChanged with an empty
                // array.
                for (int index = 0; index < length; index++)
                {
                    written[index] = buffer[index];
                    m_samComm.AccumulateFrameByte(buffer[index]);
                }

                if (WriteBufferChanged != null)
                {
                    WriteBufferChanged(written);
                }
            }
            finally
            {
                m_watchDogManager.ResumeWDT();
            }
        }

        /// <summary>
        /// Returns how many bytes were placed in buffer, or 0 when no SAMComm is attached or it
        /// reports no data.
        /// </summary>
        private unsafe ushort intUartGetReadBuffer_ManagedWrapper(byte* buffer)
        {
            if (m_samComm == null || !m_samComm.HasDataAvailable)
            {
                return 0;
            }

            m_watchDogManager.SuspendWDT();
            try
            {
                List<byte> readBytes = new List<byte>();
                ushort count = 0;
                byte nextByte;

                // Drains SAMComm until GetNextByte returns false; three pending bytes give count
                // 3, filling buffer[0] to buffer[2].
                while (m_samComm.GetNextByte(out nextByte))
                {
                    buffer[count] = nextByte;
                    count++;
                    readBytes.Add(nextByte);
                }

                // The event is raised only when at least one byte was moved.
                if (count > 0 && ReadBufferChanged != null)
                {
                    ReadBufferChanged(readBytes.ToArray());
                }

                return count;
            }
            finally
            {
                m_watchDogManager.ResumeWDT();
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal unsafe delegate void AccumulateFrameDelegate(byte* buffer, ushort length);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal unsafe delegate ushort ReadBufferDelegate(byte* buffer);
    }
}
