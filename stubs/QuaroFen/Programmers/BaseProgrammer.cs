// Stand-in for the encoder SDK's programmer base (QuaroFen.UniversalEncoder.Stubs.BaseProgrammer):
// wraps interpreter commands for the SAM and sends them over the SAM's secure channel. The SAM is
// in the encoder, a device not attached here.
using System;
using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Asn1.Messaging.Artemis.Support;
using QuaroFen.Smartcard.CardEdge.Artemis;

namespace QuaroFen.UniversalEncoder.Stubs.BaseProgrammer
{
    public abstract class BaseProgrammer
    {
        protected ArtemisSam artemisSAM;
        protected SecureChannelClient secClient;

        protected BaseProgrammer(ArtemisSam artemisSAM)
        {
            this.artemisSAM = artemisSAM;
        }

        public abstract string AppDomainName { get; }

        /// <summary>
        /// The master key the secure session is opened with (hex).
        /// </summary>
        public string SecureChannelMasterKey { get; set; }

        public void StartSecureSession()
        {
            secClient = new SecureChannelClient { secureChannelUID = Util.HexStringToByteArray(artemisSAM.Exchange("OPENSC " + SecureChannelMasterKey)) };
        }

        public void CloseSecureSession()
        {
            artemisSAM.Exchange("CLOSESC " + Util.ByteArrayToHexString(secClient.secureChannelUID));
            secClient = null;
        }

        protected Payload PrepareInterpreterCommand(byte[] interpreterCommand)
        {
            return new Payload { Response = new Response { SamResponse2 = new SamResponse2 { ResponseInterpreter = new InterpreterResponse { CommandResponse = interpreterCommand } } } };
        }

        /// <summary>
        /// Sends the request to the node and decodes the answer.
        /// </summary>
        protected Payload GetResponse(NodeID.EnumType destination, Payload request, byte[] secureChannelUID)
        {
            string message = MessageBuilder.Create().WithRoute(NodeID.Any.External, destination, NodeID.Any.External).Build(request);
            return MessageBuilder.Create().Decode<Payload>(artemisSAM.Exchange(message));
        }
    }
}
