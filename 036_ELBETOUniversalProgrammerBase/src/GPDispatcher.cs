using System;
using System.Diagnostics;
using QuaroFen.Smartcard.CardEdge.Artemis;
using QuaroFen.Smartcard.PCSC;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// Dispatcher of a Tortenix 5427 encoder: opens the SAM through the PC/SC reader.
    /// </summary>
    public class GPDispatcher : IUniversalEncoderDispatcher
    {
        private readonly string _readerName;
        private ArtemisSam _sam;

        public GPDispatcher(string readerName)
        {
            _readerName = readerName;
        }

        /// <summary>
        /// The SAM of the encoder; null when no encoder is attached on the reader.
        /// </summary>
        public ArtemisSam GetArtemisSam()
        {
            try
            {
                _sam = SamWithSnmpSupport.Open(_readerName);
            }
            catch (PCSCException ex)
            {
                Logging.Instance.LogEvent(this, TraceEventType.Warning, ex.Message);
                _sam = null;
            }
            return _sam;
        }

        public void Dispose()
        {
            if (_sam != null)
                _sam.Dispose();
            _sam = null;
        }
    }
}
