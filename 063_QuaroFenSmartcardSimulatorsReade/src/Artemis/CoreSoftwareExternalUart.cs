using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using QuaroFen.Smartcard.Reader;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    /// <summary>
    /// The simulated core's external UART. Bytes written here wait until the core asks for them
    /// (the read callback) and are then handed over with extUart_setBuffer; bytes the core sends
    /// (the write callback) are queued for Read. The line counts as ready once the core has asked
    /// for data, which only a running core does.
    /// </summary>
    public class CoreSoftwareExternalUart : IUart
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ExtUartReadCallback();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate void ExtUartWriteCallback(byte* data, ushort length);

        private WatchDogManager m_watchDogManager;
        // Kept in fields so the delegates outlive the function pointers the core holds.
        private ExtUartReadCallback m_readCallback;
        private ExtUartWriteCallback m_writeCallback;
        private readonly object m_lock = new object();
        private readonly List<byte> m_toCore = new List<byte>();
        private readonly List<byte> m_fromCore = new List<byte>();
        private readonly AutoResetEvent m_received = new AutoResetEvent(false);
        private bool m_isReady;

        public unsafe CoreSoftwareExternalUart(WatchDogManager watchDogManager)
        {
            m_watchDogManager = watchDogManager;
            m_readCallback = CoreReadsData;
            m_writeCallback = CoreWritesData;
            ReadTimeout = 30000;
            ArtemisNativeMethods.ExtUartRegisterWin32Callbacks(m_readCallback, m_writeCallback);
        }

        public int ReadTimeout { get; set; }

        public bool IsReady
        {
            get { lock (m_lock) { return m_isReady; } }
        }

        public void Write(byte[] data)
        {
            lock (m_lock)
            {
                m_toCore.AddRange(data);
            }
        }

        /// <summary>
        /// Waits up to ReadTimeout for the core's first bytes, then takes what came.
        /// </summary>
        public byte[] Read()
        {
            lock (m_lock)
            {
                if (m_fromCore.Count == 0)
                {
                    Monitor.Exit(m_lock);
                    try { m_received.WaitOne(ReadTimeout); }
                    finally { Monitor.Enter(m_lock); }
                }
                byte[] data = m_fromCore.ToArray();
                m_fromCore.Clear();
                return data;
            }
        }

        public void ResetCommunicationState()
        {
            lock (m_lock)
            {
                m_toCore.Clear();
                m_fromCore.Clear();
                m_isReady = false;
                m_received.Reset();
            }
        }

        /// <summary>
        /// A break on the line makes the core reboot.
        /// </summary>
        public void TriggerBreak()
        {
            ResetCommunicationState();
            ArtemisNativeMethods.CoreBreak();
        }

        private void CoreReadsData()
        {
            m_watchDogManager.SuspendWDT();
            try
            {
                byte[] data;
                lock (m_lock)
                {
                    m_isReady = true;
                    data = m_toCore.ToArray();
                    m_toCore.Clear();
                }
                if (data.Length > 0)
                {
                    ArtemisNativeMethods.ExtUartSetBuffer(data, (UInt16)data.Length);
                }
            }
            finally
            {
                m_watchDogManager.ResumeWDT();
            }
        }

        private unsafe void CoreWritesData(byte* data, ushort length)
        {
            m_watchDogManager.SuspendWDT();
            try
            {
                lock (m_lock)
                {
                    for (int i = 0; i < length; i++)
                    {
                        m_fromCore.Add(data[i]);
                    }
                }
                m_received.Set();
            }
            finally
            {
                m_watchDogManager.ResumeWDT();
            }
        }
    }
}
