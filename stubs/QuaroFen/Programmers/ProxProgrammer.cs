// Stand-in for the encoder SDK's 125 kHz prox programmer (QuaroFen.UniversalEncoder.Stubs.ProxProgrammer):
// the names the prox plug-in uses. Card commands go to the encoder's SAM, a device not attached here.
using System;
using QuaroFen.Smartcard.CardEdge.Artemis;

namespace QuaroFen.UniversalEncoder.Stubs.ProxProgrammer
{
    public enum ProxProgrammerStatus
    {
        Success = 0,
        NoCreditsRemaining = 1,
        NotGenuineELBETO = 2
    }

    public class ProxProgrammerException : Exception
    {
        public ProxProgrammerStatus Status { get; private set; }

        public ProxProgrammerException(ProxProgrammerStatus status) : base(status.ToString())
        {
            Status = status;
        }
    }

    /// <summary>
    /// The answer of the card to the field being turned on.
    /// </summary>
    public class LFCommandResponseCardInfo
    {
        public string CardData { get; set; }
    }

    public class ProxProgrammer : BaseProgrammer.BaseProgrammer, IDisposable
    {
        public ProxProgrammer(ArtemisSam artemisSAM) : base(artemisSAM)
        {
        }

        public override string AppDomainName
        {
            get { return "ProxProgrammerApp_app"; }
        }

        private string Send(string command, params object[] args)
        {
            return artemisSAM.Exchange(string.Format("PROX " + command, args));
        }

        public LFCommandResponseCardInfo TurnOn()
        {
            return new LFCommandResponseCardInfo { CardData = Send("ON") };
        }

        public void TurnOff()
        {
            Send("OFF");
        }

        public void SetGain(int gain)
        {
            Send("GAIN {0}", gain);
        }

        public void ConfigureForReading()
        {
            Send("CONFIGREAD");
        }

        public void ConfigureForWriting()
        {
            Send("CONFIGWRITE");
        }

        public void Login(string pin)
        {
            Send("LOGIN {0}", pin);
        }

        /// <summary>
        /// One block of the card, as hex.
        /// </summary>
        public string ReadBlock(int block)
        {
            return Send("READBLOCK {0}", block);
        }

        public string ReadCredential()
        {
            return Send("READCREDENTIAL");
        }

        public void WriteCredential(string credentialHex)
        {
            Send("WRITECREDENTIAL {0}", credentialHex);
        }

        public EM4305.ConfigurationBlock ReadConfigurationBlock()
        {
            return new EM4305.ConfigurationBlock { Encoder = (EM4305.EncodingType)Enum.Parse(typeof(EM4305.EncodingType), Send("CONFIGBLOCK")) };
        }

        public void Dispose()
        {
            if (secClient != null)
                CloseSecureSession();
        }
    }
}

namespace QuaroFen.UniversalEncoder.Stubs.ProxProgrammer.EM4305
{
    public enum EncodingType
    {
        Unknown = 0,
        ElbetoProx = 1
    }

    /// <summary>
    /// The configuration block of an EM4305 card.
    /// </summary>
    public class ConfigurationBlock
    {
        public EncodingType Encoder { get; set; }
    }
}
