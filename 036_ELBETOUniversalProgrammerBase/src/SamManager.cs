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
                    return sam == null ? null : sam.ChipSpecificEngineId;
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(typeof(SamManager), TraceEventType.Error, ex);
                return null;
            }
        }

        /// <summary>
        /// True (and logged) when the error says the SAM is out of memory.
        /// </summary>
        public static bool ProcessOutOfMemoryExceptions(ArtemisMessageException ex, string readerName)
        {
            if (ex.ErrorCode != QuaroFen.Asn1.Messaging.Artemis.ErrorCode.EnumType.Not_Enough_Memory)
                return false;
            Logging.Instance.LogEvent(typeof(SamManager), TraceEventType.Error, "The SAM of encoder {0} is out of memory.", readerName);
            return true;
        }
    }
}
