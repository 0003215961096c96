// Stand-in for the encoder SDK (QuaroFen.Smartcard.Reader.Artemis): the base of an Artemis reader.
using System;
using QuaroFen.Smartcard.CardEdge.Artemis;

namespace QuaroFen.Smartcard.Reader.Artemis
{
    /// <summary>
    /// An Artemis reader reached over a serial connector: commands go out as hex text and the
    /// answer comes back the same way. A reader that is not powered, or that never answers, is
    /// reported with an ArtemisReaderException.
    /// </summary>
    public abstract class ArtemisReader : ITransmit, IDisposable
    {
        /// <summary>Default time to wait for an answer, in milliseconds.</summary>
        protected int m_defaultTimeOut = 30000;

        /// <summary>True while the reader's core runs.</summary>
        protected bool m_isPowered;

        public BasicReaderSerialConnector SerialConnector { get; set; }

        private ArtemisSam _artemisSam;

        /// <summary>
        /// The SAM behind the reader's core, reached through this reader's command channel.
        /// </summary>
        public ArtemisSam ArtemisSam
        {
            get { return _artemisSam ?? (_artemisSam = new ArtemisSam(this)); }
        }

        public abstract IUart ExternalUart { get; }

        public abstract BaudRate BaudRate { get; set; }

        public abstract int NumberOfRetries { get; }

        public abstract int TimeOut { get; set; }

        public abstract void HardwareReboot();

        public abstract void RebootEvent(bool commSpeedAutoDetectionRequested, bool maxSpeedActivationRequested);

        public abstract void TriggerBreak();

        public abstract void AutoDetectSettings();

        public abstract void Dispose();

        /// <summary>
        /// True once the core runs and its serial line is up.
        /// </summary>
        protected bool IsInitialized()
        {
            return m_isPowered && ExternalUart != null && ExternalUart.IsReady;
        }

        /// <summary>
        /// Sends the command, trying again NumberOfRetries times when no answer comes; returns the
        /// answer.
        /// </summary>
        public string Transmit(string input, out string output)
        {
            if (!m_isPowered || SerialConnector == null)
                throw new ArtemisReaderException(ArtemisReaderStatus.NOT_CONNECTED);
            for (int attempt = 0; attempt <= NumberOfRetries; attempt++)
            {
                output = SerialConnector.Transmit(input);
                if (output != null)
                    return output;
            }
            throw new ArtemisReaderException(ArtemisReaderStatus.NO_RESPONSE);
        }

        public string Transmit(string input)
        {
            string output;
            return Transmit(input, out output);
        }
    }
}
