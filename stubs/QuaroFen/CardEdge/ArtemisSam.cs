// Stand-in for the encoder SDK's SAM classes (QuaroFen.Smartcard.CardEdge.Artemis). The SAM sits in
// the encoder, a device: opening it reports that no encoder is attached.
using System;
using QuaroFen.Asn1.Messaging.Artemis;

namespace QuaroFen.Smartcard.CardEdge.Artemis
{
    /// <summary>
    /// A secure channel opened with the SAM.
    /// </summary>
    public class SecureChannelClient
    {
        public byte[] secureChannelUID { get; set; }
    }

    /// <summary>
    /// Firmware version of the SAM (major, minor, ...).
    /// </summary>
    public class SamVersionInfo
    {
        public byte[] Version { get; set; }
    }

    /// <summary>
    /// The SAM of an encoder, reached through its PC/SC reader.
    /// </summary>
    public class ArtemisSam : IDisposable
    {
        private readonly ITransmit _channel;
        private readonly bool _ownsChannel;

        /// <summary>
        /// The SAM behind a PC/SC reader, which it closes when disposed.
        /// </summary>
        protected ArtemisSam(QuaroFen.Smartcard.PCSC.PCSC reader)
        {
            _channel = reader;
            _ownsChannel = true;
            ReaderName = reader.ReaderName;
        }

        /// <summary>
        /// The SAM reached through a reader core's command channel (the reader stays open).
        /// </summary>
        public ArtemisSam(ITransmit channel)
        {
            _channel = channel;
        }

        public string ReaderName { get; private set; }

        public string ChipSpecificEngineId { get; protected set; }

        public SecureChannelClient CurrentClientSecureChannel { get; set; }

        /// <summary>
        /// Sends one message to the SAM and returns its answer.
        /// </summary>
        public virtual string Exchange(string message)
        {
            return _channel.Transmit(message);
        }

        public string ExchangeSnmpMessage(string snmpMessage)
        {
            return Exchange(snmpMessage);
        }

        /// <summary>
        /// Looks for a card in the encoder's field.
        /// </summary>
        public CardInfo ScanFieldForCard(FrameProtocol.EnumType protocol)
        {
            string answer = Exchange("SCAN " + protocol);
            return new CardInfo { Csn = QuaroFen.Util.HexStringToByteArray(answer) };
        }

        public SamVersionInfo GetVersionInfo()
        {
            return new SamVersionInfo { Version = QuaroFen.Util.HexStringToByteArray(Exchange("VERSION")) };
        }

        public void TurnOffField()
        {
            Exchange("FIELDOFF");
        }

        public void Reset()
        {
            Exchange("RESET");
        }

        public void SuspendAutonomousMode()
        {
        }

        public void Dispose()
        {
            if (_ownsChannel && _channel is IDisposable)
                ((IDisposable)_channel).Dispose();
        }
    }

    /// <summary>
    /// A SAM that takes SNMP messages (keys, counters, users).
    /// </summary>
    public class SamWithSnmpSupport : ArtemisSam
    {
        protected SamWithSnmpSupport(QuaroFen.Smartcard.PCSC.PCSC reader) : base(reader)
        {
        }

        /// <summary>
        /// Connects to the SAM of the encoder on the reader.
        /// </summary>
        public static SamWithSnmpSupport Open(string readerName)
        {
            QuaroFen.Smartcard.PCSC.PCSC reader = new QuaroFen.Smartcard.PCSC.PCSC(readerName, QuaroFen.Smartcard.PCSC.ShareMode.Exclusive, QuaroFen.Smartcard.PCSC.ProtocolType.T1);
            SamWithSnmpSupport sam = new SamWithSnmpSupport(reader);
            sam.ChipSpecificEngineId = sam.Exchange("ENGINEID");
            return sam;
        }

        public void Login(string userName, string authKey, string privacyKey)
        {
            Exchange("LOGIN " + userName + " " + authKey + " " + privacyKey);
        }

        public void ChangeUserKeys(string userName, string authKey, string privacyKey)
        {
            Exchange("USERKEYS " + userName + " " + authKey + " " + privacyKey);
        }
    }

    /// <summary>
    /// An error response of the SAM.
    /// </summary>
    public class ArtemisMessageException : Exception
    {
        public Payload Payload { get; private set; }

        public ErrorCode.EnumType ErrorCode
        {
            get { return Payload.ErrorResponse.ErrorCode.Value; }
        }

        public ArtemisMessageException(Payload payload)
            : base("Encoder error response: " + payload.ErrorResponse.ErrorCode.Value)
        {
            Payload = payload;
        }
    }
}
