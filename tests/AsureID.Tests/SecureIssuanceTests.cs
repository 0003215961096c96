/*
 * Round-trips ASN.1 messages through a DER encoder and a BER decoder, and checks that a SEQUENCE
 * writes only the optional fields that are set and enforces its mandatory ones in both directions.
 * It also runs the reader and secure-channel classes with no smart-card reader attached. Encode
 * and Decode both go through CoderFactory.getInstance(). Each test builds its own objects, so no
 * state passes between tests.
 */
using System;
using System.IO;
using ELBETO.SecureIssuance.CredentialEncoder;
using ELBETO.SecureIssuance.SymeNia;
using ELBETO.SecureIssuance.SymeNia.ASN1;
using org.bn;
using Xunit;

namespace AsureID.Tests
{
    public class SecureIssuanceTests
    {
        /// <summary>
        /// Uses DER because its encoding is canonical, so a test can compare exact byte arrays;
        /// ToArray returns the whole buffer whatever the stream position.
        /// </summary>
        private static byte[] Encode<T>(T message)
        {
            var stream = new MemoryStream();
            CoderFactory.getInstance().newEncoder("DER").encode(message, stream);
            return stream.ToArray();
        }

        /// <summary>
        /// Decodes as BER, and DER is a subset of BER, so any bytes Encode produces read back here.
        /// </summary>
        private static T Decode<T>(byte[] bytes)
        {
            return CoderFactory.getInstance().newDecoder("BER").decode<T>(new MemoryStream(bytes));
        }

        [Fact]
        public void PayloadChoicesEncodeAndDecodeThroughTheirPreparedData()
        {
            // A CHOICE inside a CHOICE is tagged explicitly; [2] NULL implicitly.
            var reset = new Payload { CoreCommand = new CoreCommand() };
            // Selecting the inner reset alternative gives the outer CoreCommand choice a value to
            // encode; the checks after decoding test both levels of the selection.
            reset.CoreCommand.selectCoreCommandReset();
            Assert.Equal(new byte[] { 0xA5, 0x02, 0x82, 0x00 }, Encode(reset));
            Payload back = Decode<Payload>(new byte[] { 0xA5, 0x02, 0x82, 0x00 });
            Assert.True(back.isCoreCommandSelected());
            Assert.True(back.CoreCommand.isCoreCommandResetSelected());

            // ENUMERATED goes on the wire as its item tag (erNotSupported is item 2, tag 3).
            var error = new Payload { ErrorResponse = new ErrorResponse { ErrorCode = new ErrorCode { Value = ErrorCode.EnumType.erNotSupported } } };
            Assert.Equal(new byte[] { 0xBE, 0x03, 0x80, 0x01, 0x03 }, Encode(error));
            back = Decode<Payload>(new byte[] { 0xBE, 0x03, 0x80, 0x01, 0x03 });
            Assert.Equal(ErrorCode.EnumType.erNotSupported, back.ErrorResponse.ErrorCode.Value);
            // The decoded bytes carry only the error code, so the optional Data field must come
            // back absent.
            Assert.False(back.ErrorResponse.isDataPresent());
        }

        [Fact]
        public void SequenceKeepsOnlyThePresentOptionalFieldsAndNeedsItsMandatoryOnes()
        {
            // Sak is left unset, so it must be missing from the encoding and reported absent after
            // decoding.
            var card = new CardInfo { Protocol = new Protocol { Value = new byte[] { 0x00, 0x01 } }, Csn = new byte[] { 1, 2, 3, 4 }, Fsd = 256 };
            byte[] der = Encode(card);
            Assert.Equal(new byte[] { 0x30, 0x0E, 0x80, 0x02, 0x00, 0x01, 0x81, 0x04, 1, 2, 3, 4, 0x88, 0x02, 0x01, 0x00 }, der);

            CardInfo back = Decode<CardInfo>(der);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, back.Csn);
            Assert.Equal(256L, back.Fsd);
            Assert.False(back.isSakPresent());

            // Given only Protocol, the encoder refuses the missing mandatory fields with
            // InvalidOperationException instead of writing a short SEQUENCE.
            Assert.Throws<InvalidOperationException>(() => Encode(new CardInfo { Protocol = card.Protocol }));
            // These bytes hold only the Protocol field, so decoding must fail on the missing
            // mandatory fields; any exception type is accepted.
            Assert.ThrowsAny<Exception>(() => Decode<CardInfo>(new byte[] { 0x30, 0x04, 0x80, 0x02, 0x00, 0x01 }));
        }

        [Fact]
        public void ReaderCommandsReportThatNoReaderIsAttached()
        {
            // The test host is expected to have no readers, and the reader assertions below depend
            // on that.
            Assert.Empty(SCardInterop.ListAvailableReaders());

            string error;
            using (var reader = new Ok5x27CkMiniBaseReader("OMNIKEY 5127 CK 0"))
            {
                // With no reader, the serial-number read returns an empty string and puts the
                // smart-card status name into error.
                Assert.Equal(string.Empty, reader.ReadCardSerialNumber(out error));
                Assert.Contains("SCARD_E_NO_READERS_AVAILABLE", error);
            }
            // The prox reader is used through its Reader base type, and it reports a missing card
            // rather than the status name.
            using (Reader reader = new Ok5x27CkMiniProxReader("OMNIKEY 5127 CK 0"))
            {
                Assert.Empty(reader.ReadPacsFormatData(CredentialType.Any, out error));
                Assert.Equal("Error: no card detected on encoder.", error);
            }
        }

        [Fact]
        public void AShortErrorReplyToTheSecurePacsReadIsReportedAsFailed()
        {
            var channel = new Ok5x27CkMiniSecureChannel();
            byte[] reply = { 0x6A, 0x82 };
            int length = 0;
            // A reply of only two bytes makes GetPacsResponse return false instead of filling the
            // 64-byte output buffer.
            Assert.False(channel.GetPacsResponse(reply, reply.Length, new byte[64], ref length));
        }

        [Fact]
        public void EachSecureChannelHandshakeSendsANewChallenge()
        {
            // The init-auth APDU differs only in the client challenge RandA it carries.
            var channel = new Ok5x27CkMiniSecureChannel();
            // Two calls on one channel must build different APDUs, because each call draws a fresh
            // random challenge.
            Assert.NotEqual(channel.InitAuth(), channel.InitAuth());
        }
    }
}
