/*
 * Pairs an encoder name with its SAM engine ID; the constructor looks the ID up through SamManager
 * at once, so creating an instance queries the encoder.
 */
using QuaroFen.Smartcard.CardEdge.Artemis;
using QuaroFen.Asn1.Messaging.Artemis.Support;

namespace ELBETO.UniversalProgrammer.Base
{
    public class EncoderInfo
    {
        #region Public Properties

        public string EncoderName { get; set; }
        public string EngineID { get; set; }

        #endregion

        #region Constructors

        public EncoderInfo(string encoderName)
        {
            EncoderName = encoderName;
            EngineID = SamManager.GetSamEngineID(EncoderName);
        }

        #endregion
    }
}
