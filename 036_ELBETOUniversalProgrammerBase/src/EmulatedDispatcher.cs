/*
 * Builds a simulated Artemis reader from two PC/SC readers and hands out its ArtemisSam: one
 * reader holds the SAM and the other serves the RC632 card front end. GetArtemisSam creates and
 * starts the simulated reader, then blocks until it answers a version query. Dispose releases the
 * PC/SC instance, the SAM and the reader.
 */
using System;
using QuaroFen.Smartcard.Simulators.Readers.Artemis;
using QuaroFen.Smartcard.CardEdge.Artemis;
using QuaroFen.Smartcard.Reader.Artemis;
using QuaroFen.Smartcard.Reader.OK5x21;
using QuaroFen.Asn1.Messaging.Artemis.Support;
using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Smartcard.PCSC;

namespace ELBETO.UniversalProgrammer.Base
{
    public class EmulatedDispatcher : IUniversalEncoderDispatcher, IDisposable
    {
        /// <summary>
        /// Reader names used by the parameterless constructor.
        /// </summary>
        internal const string DEFAULT_READER_WITH_CARD = "TORTENIX CardMan 5x21-CL 0";
        internal const string DEFAULT_READER_WITH_SAM = "TORTENIX CardMan 5x21 0";

        private string readerWithCard;
        private string readerWithSam;

        private ArtemisWin32SimulatedReader dispatcher;
        private PCSC pcscForRC632;

        public EmulatedDispatcher(string readerWithCard, string readerWithSam)
        {
            this.readerWithCard = readerWithCard;
            this.readerWithSam = readerWithSam;
        }

        public EmulatedDispatcher()
            : this(DEFAULT_READER_WITH_CARD, DEFAULT_READER_WITH_SAM)
        {
        }

        /// <summary>
        /// Sends a GetVersionInfo core command routed from External through InternalDispatcher and
        /// back. An error response is raised as an exception so that it yields false, the same as a
        /// transmit or decode failure.
        /// </summary>
        private static bool IsInitializationSequenceComplete(ArtemisReader dispatcher)
        {
            try
            {
                Payload txPayload = new Payload();
                txPayload.CoreCommand = new CoreCommand();
                txPayload.CoreCommand.CoreCommandGetVersionInfo = new NoArgument();
                string sendBuffer = MessageBuilder.Create()
                    .WithRoute(NodeID.Any.External, NodeID.Any.InternalDispatcher, NodeID.Any.External)
                    .Build(txPayload);

                string receiveBuffer;
                dispatcher.Transmit(sendBuffer, out receiveBuffer);

                Payload rx = MessageBuilder.Create().Decode<Payload>(receiveBuffer);

                if (rx.isErrorResponseSelected())
                    throw new Exception("IsInitializationSequenceComplete() error : " + receiveBuffer + " -- error code : " + rx.ErrorResponse.ErrorCode.Value);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Retries about once a second, spinning on Environment.TickCount rather than sleeping,
        /// with no limit on the number of attempts.
        /// </summary>
        private static void WaitUntilReaderCanAcceptExternalCommands(ArtemisReader dispatcher)
        {
            while (!IsInitializationSequenceComplete(dispatcher))
            {
                long TickBeforeDelay = System.Environment.TickCount;
                do { } while ((System.Environment.TickCount - TickBeforeDelay) < 1000);

            };
        }

        #region IUniversalEncoderDispatcher Members

        public void Dispose()
        {
            // The nested finally blocks run each of the three disposals even if an earlier one
            // throws. The null checks let Dispose run before GetArtemisSam has been called.
            try
            {
                System.Console.WriteLine("Disposing PCSC object for RC632 ..");
                if (pcscForRC632 != null) pcscForRC632.Dispose();
            }
            finally
            {
                try
                {
                    System.Console.WriteLine("Disposing reader with SAM ..");
                    if (dispatcher != null && dispatcher.SAM != null) dispatcher.SAM.Dispose();
                }
                finally
                {
                    System.Console.WriteLine("Disposing Dispatcher ..");
                    if (dispatcher != null) dispatcher.Dispose();
                }
            }
        }

        public ArtemisSam GetArtemisSam()
        {
            // The SAM and the RC632 front end are attached before Start, and the SAM is returned
            // only after the reader accepts external commands.
            SAMComm SAM = new SAMComm(readerWithSam);

            this.dispatcher = new ArtemisWin32SimulatedReader();
            this.dispatcher.SAM = SAM;

            pcscForRC632 = RC632.AllocateSpecialPCSCInstanceforRC632(readerWithCard);

            this.dispatcher.PrimaryFrontEnd = new RC632(pcscForRC632);

            this.dispatcher.Start();

            WaitUntilReaderCanAcceptExternalCommands(this.dispatcher);

            return this.dispatcher.ArtemisSam;
        }

        #endregion
    }
}
