using System;
using QuaroFen.Smartcard.CardEdge.Artemis;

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

        public ArtemisSam GetArtemisSam()
        {
            _sam = SamWithSnmpSupport.Open(_readerName);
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
