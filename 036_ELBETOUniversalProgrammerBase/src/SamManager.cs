using System;
using System.Diagnostics;
using QuaroFen.Smartcard.CardEdge.Artemis;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// Reads from an encoder's SAM.
    /// </summary>
    public static class SamManager
    {
        /// <summary>
        /// The engine ID of the encoder's SAM, or null when the encoder cannot be reached.
        /// </summary>
        public static string GetSamEngineID(string readerName)
        {
            if (string.IsNullOrEmpty(readerName))
                return null;
            try
            {
                using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(readerName))
                using (ArtemisSam sam = dispatcher.GetArtemisSam())
                {
                    return sam.ChipSpecificEngineId;
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(typeof(SamManager), TraceEventType.Error, ex);
                return null;
            }
        }
    }
}
