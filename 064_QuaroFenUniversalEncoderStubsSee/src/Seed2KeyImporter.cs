/*
 * Builds a byte-coded interpreter command that asks the SAM to decrypt an encrypted key and load
 * it under a target OID, then sends it over this programmer's secure channel. DecryptAndLoadKey
 * assembles the command as a hex string, converts it to bytes and passes it to sendToSam.
 * sendToSam turns SAM error replies into exceptions. Dispose closes the secure session when a
 * secure client exists.
 */
using System;
using QuaroFen.UniversalEncoder.Stubs.BaseProgrammer;
using QuaroFen.Asn1.Messaging.Artemis.Support;
using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Smartcard.CardEdge.Artemis;
using log4net;

namespace QuaroFen.UniversalEncoder.Stubs.Seed2KeyImporter
{
    public class Seed2KeyImporter : BaseProgrammer.BaseProgrammer, IDisposable
    {
        protected const string DEFAULT_APPDOMAIN_NAME = "Seed2KeyImporterApp_app";
        public Seed2KeyImporter(ArtemisSam artemisSAM):base(artemisSAM)
        {
        }

        private static readonly ILog log = LogManager.GetLogger(typeof(Seed2KeyImporter));

        public override string AppDomainName { get { return Seed2KeyImporter.DEFAULT_APPDOMAIN_NAME; }
        }

        /// <summary>
        /// Wraps the raw command in an interpreter payload and sends it to the POLAR_SAM node on
        /// secClient's channel UID. On success it returns the interpreter's command response bytes.
        /// </summary>
        private byte[] sendToSam(byte[] interpreterCommand)
        {   
            Payload req = PrepareInterpreterCommand(interpreterCommand);
            // The SAM's current client channel is set to this session's client before the request
            // goes out on that channel's UID.
            artemisSAM.CurrentClientSecureChannel = this.secClient;
            
            Payload payloadResponse = GetResponse(NodeID.EnumType.POLAR_SAM, req, secClient.secureChannelUID);

            if (payloadResponse.isErrorResponseSelected())
            {
                // A two-byte UNSPECIFIED error whose value is a defined status, such as 0xCF02,
                // becomes Seed2KeyImporterException with INVALID_INPUT_COMMAND. Any other error
                // becomes ArtemisMessageException.
                if (payloadResponse.ErrorResponse.ErrorCode.Value == ErrorCode.EnumType.UNSPECIFIED &&
                payloadResponse.ErrorResponse.Data.Length == 2 &&
                Enum.IsDefined(typeof(Seed2KeyImporterStatus), Util.GetUInt16(payloadResponse.ErrorResponse.Data)))
                {
                    throw new Seed2KeyImporterException((Seed2KeyImporterStatus) Util.GetUInt16(payloadResponse.ErrorResponse.Data));
                }
                else{
                    throw new ArtemisMessageException(payloadResponse);
                }

            }

            return payloadResponse.Response.SamResponse2.ResponseInterpreter.CommandResponse;
        }


        public void DecryptAndLoadKey(string targetOid, byte[] encryptedKey, 
            Seed2KeyEncryptionAlgo algo, Seed2KeyPaddingType padType)
        {
            Guard.NullOrEmptyString(targetOid, "3.1 - Prepare Key Diversify Input Data");
            Guard.NullArgument(encryptedKey, "3.2 - Prepare Key Diversify Input Data");

            // Layout is 01, algo byte, padding byte, OID byte length, OID hex, key byte length,
            // key hex. For example, AES with PKCS7, OID "2A03" and a 16-byte key gives "010301" +
            // "02" + "2A03" + "10" + key hex.
            string commandHex = null;
            commandHex += ((byte) 1).ToString("X2");
            commandHex += ((byte) algo).ToString("X2");
            commandHex += ((byte) padType).ToString("X2");
            // targetOid is taken as hex text, so its byte length is half its character count.
            commandHex += (targetOid.Length / 2).ToString("X2") + targetOid;
            commandHex += (encryptedKey.Length).ToString("X2") + Util.ByteArrayToHexString(encryptedKey);

            // The SAM's reply bytes are discarded; failures surface only as exceptions from
            // sendToSam.
            sendToSam(Util.HexStringToByteArray(commandHex));
        }

        public void Dispose()
        {
            log.Info("Dispose Method");
            if (this.secClient != null)
            {
                this.CloseSecureSession();
            }
        }

    }


}
