/*
 * Acts as the card side of an ISO/IEC 7816-3 T=1 link for a comm mediator that moves one byte at a
 * time, and forwards the work to a physical SAM in a PC/SC reader. AccumulateFrameByte collects
 * incoming bytes into a block, checks it, and joins chained I-blocks into an APDU in apduBuffer.
 * It sends that APDU through the reader, then splits the reply plus its status word into I-blocks
 * in outputBuffer, which GetNextByte hands out byte by byte. Reset opens or resets the reader
 * connection, queues the ATR and restarts N(S) numbering, so it has to run before the first APDU
 * unless the PCSC property supplies a connection. The entry points that change the shared buffers
 * serialize on syncRoot with a timed lock and throw TimeoutException when the lock can't be taken.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Threading;
using log4net;
using QuaroFen.Smartcard.PCSC;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public class SAMComm : ITransmit, IDisposable
    {
        /// <summary>
        /// Largest information field size sent in one outgoing I-block. It starts at 254 and is
        /// replaced by the value carried in an incoming IFS request S-block.
        /// </summary>
        byte ifsc;
        
        /// <summary>
        /// Holds the command APDU joined from chained I-blocks. apduLength counts the bytes filled
        /// so far and goes back to 0 once the APDU is sent or when it would overflow.
        /// </summary>
        byte[] apduBuffer;
        int apduLength;
        /// <summary>
        /// Starts at prologue size only and is regrown to the full block size once LEN has arrived.
        /// frameLength counts the bytes received for the current block.
        /// </summary>
        byte[] frameBuffer;
        int frameLength;
        /// <summary>
        /// Bytes waiting for GetNextByte, such as the ATR, an I-block, R-block or S-block. Each new
        /// reply is copied in from index 0 and sets outputLength, so any unread bytes of an earlier
        /// reply are overwritten.
        /// </summary>
        byte[] outputBuffer;
        int outputLength;
        string readerName;
        static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        QuaroFen.Smartcard.PCSC.PCSC reader;
        string atr;
        /// <summary>
        /// N(S) bit for the next I-block sent to the terminal. BuildInformationBlock toggles it,
        /// and Reset and a resync clear it.
        /// </summary>
        bool sendSequence;
        /// <summary>
        /// Reader response followed by its two status bytes. responseIndex is the next byte to send
        /// and responseRemaining is how many bytes are still unsent; R-blocks drain it chunk by
        /// chunk.
        /// </summary>
        byte[] responseData;
        int responseIndex;
        int responseRemaining;
        bool escapeMode;
        /// <summary>
        /// Guards every buffer and counter above across the mediator's threads.
        /// </summary>
        readonly object syncRoot=new object();

        public SAMComm(string primarySamCardReaderLocation)
        {
            readerName = primarySamCardReaderLocation;
            escapeMode = false; 
            List<string> boardReaderNamesLevel2;
            // Returns ATRs with a parallel list of reader names, so index i pairs a name with its
            // ATR. The name match below ignores case.
            List<string> atrs = QuaroFen.Smartcard.PCSC.PCSC.GetATRList(out boardReaderNamesLevel2);
            for (int i = 0; i < atrs.Count; i++)
            {
                if (boardReaderNamesLevel2[i].ToLower() == primarySamCardReaderLocation.ToLower())
                {
                    atr = atrs[i];
                    break;
                }
            }

           // A reader is accepted only if it currently reports an ATR; otherwise construction
           // fails.
           if (atr == null)
           {
               throw new Exception(Constants.BOARD_SAM_CARD_READER_NOT_FOUND);
           }

           int fapduFrameHeaderSize = 3;
           int fapduFrameCrcSize = 2;

           // Capacity is 4 + 3 + 6 + 770 + 2 = 785 bytes. A chained APDU that would grow past this
           // is rejected in AccumulateFrameByte.
           apduBuffer=new byte[4 + fapduFrameHeaderSize + 6 + 770 + fapduFrameCrcSize];
           apduLength = 0;

           // Prologue-only buffer; AccumulateFrameByte regrows it once the LEN byte is known.
           frameBuffer=new byte[Constants.NAD_CHN_SIZE + Constants.LEN_SIZE];
           frameLength = 0;

           outputBuffer=new byte[258];
           outputLength = 0;

           // Default outgoing chunk size, used until the terminal sends an IFS request.
           ifsc= 254;
        }

        /// <summary>
        /// Names containing the board tag count as not external and are never opened. Other readers
        /// are opened in direct mode only to probe them, and any exception, including a failed
        /// connect, yields false.
        /// </summary>
        private static bool IsExternalBoardReader(string physicalReaderName)
        {
            try
            {               
                if (physicalReaderName.ToLower().Contains(Constants.BOARD_SAM_CARD_READER_NAMETAG))
                    return false;
                
                using (QuaroFen.Smartcard.PCSC.PCSC testReader = new QuaroFen.Smartcard.PCSC.PCSC(physicalReaderName, ShareMode.Direct, ProtocolType.Unset))
                {                
                    return IsExternalBoardReader(testReader);
                }               
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Probes the reader with escape command "E1" and treats a reply starting with "E1" as
        /// external. A null reply or any exception means false.
        /// </summary>
        private static bool IsExternalBoardReader(QuaroFen.Smartcard.PCSC.PCSC reader)
        {
            if (reader.ReaderName.ToLower().Contains(Constants.BOARD_SAM_CARD_READER_NAMETAG))            
                return false;
           
            try
            {
                log.Info(Constants.EXTERNAL_SAM_READER_BOARD_IDENTIFYNAME+reader.ReaderName+Constants.PCSCCONTROLMETHOD_BOARD_RUNNING);
                               
                string response= SendEscapeCommand(reader, "E1");
                if (response != null && response.StartsWith("E1"))
                    return true;
            }
            catch {}
            return false;
        }

        /// <summary>
        /// Gets the next byte in the response data. This method is called asynchronously by the comm mediator.
        /// </summary>
        /// <param name="val">Output. Contains the value of the next byte in the response data. Set only when the method returns true.</param>
        /// <returns>True if a new value is provided for val, else false.</returns>
        public bool GetNextByte(out byte val)
        {
            bool lockStatus = false;

            try
            {
                // Waits at most SAMCOMM_LOCKTIMEOUT for the lock; if AccumulateFrameByte or Reset
                // holds it longer, the failure is logged and a TimeoutException is thrown.
                lockStatus =  Monitor.TryEnter(syncRoot,Constants.SAMCOMM_LOCKTIMEOUT);
                if (!lockStatus)
                {
                    log.ErrorFormat(Constants.SAMCOMM_LOCKOPERATIONFAILED,Constants.SAMCOMM_LOCKTIMEOUT);
                    throw new TimeoutException(Constants.SAMCOMM_LOCKTIMEOUT_FORSAMCARD);
                }
                // Pops the head of the queue by returning outputBuffer[0] and shifting the rest
                // down one place. For example, with 5 bytes queued, 4 remain afterwards starting
                // at index 0.
                if (outputLength > 0)
                {
                    val = outputBuffer[0];
                    outputLength--;
                    Array.Copy(outputBuffer, 1, outputBuffer, 0, outputLength);
                    return true;
                }
                // Nothing is queued, so val is 0 and the caller is told no byte was produced.
                val = 0;
                return false;
            }
            finally
            {
                // Exit only when TryEnter succeeded; exiting a monitor that isn't held throws
                // SynchronizationLockException.
                if (lockStatus)
                {
                    Monitor.Exit(syncRoot);
                }
            }
        }

        /// <summary>
        /// Sends the data as hex after a control prefix through SendEscapeCommand, then drops the
        /// first two hex characters (one byte) of the reply before converting it back to bytes.
        /// </summary>
        private byte[] TransmitEscape(byte[] txdata)
        {
            string output = SendEscapeCommand(reader, Constants.CTRL_CMD_CRYPTO_PROTOCOLTX_STRING + Util.ByteArrayToHexString(txdata));

            return Util.HexStringToByteArray(output.Remove(0, 2));
        }

        private byte[] TransmitEscapeExtended(byte[] txdata, int nad_chn)
        {
            // Command text is the prefix, then the data length and nad_chn in the
            // HEXADECIMAL_BASENUMBER format, then the data as hex.
            string output = SendEscapeCommand(reader, Constants.CTRL_CMD_CRYPTO_PROTOCOLTXEXT_STRING + txdata.Length.ToString(Constants.HEXADECIMAL_BASENUMBER) + nad_chn.ToString(Constants.HEXADECIMAL_BASENUMBER) + Util.ByteArrayToHexString(txdata));
            // The three removals strip 2 + 4 + 4 = 10 hex characters, that is 5 header bytes, from
            // the reply before it is converted to bytes.
            output = output.Remove(0, 2);
            output = output.Remove(0, 4);
            output = output.Remove(0, 4);
            return Util.HexStringToByteArray(output);
        }

        /// <summary>
        /// Constructs a block as per the T1 protocol and updates the "I" sequence number
        /// </summary>
        private void BuildInformationBlock(ref bool send_seq, byte[] dataBuffer, ref int startIndex, ref int dataAmountLeft)
        {
            // Chunk size is the smaller of the remaining data and ifsc. For example, 300 bytes
            // with ifsc 254 go out as a 254-byte block with the more bit set, then, after the
            // terminal's R-block, a 46-byte block with it clear.
            byte fHandle = (byte)(dataAmountLeft > ifsc ? ifsc : dataAmountLeft);
            // Full block size is the prologue, then the chunk, then CRC_SIZE check bytes.
            ushort totalLen = (ushort)(Constants.NAD_CHN_SIZE + Constants.LEN_SIZE + fHandle + Constants.CRC_SIZE);

            outputBuffer[Constants.NAD_CHN_INDEX] = Constants.PROTOCOL_T1_NAD;

            // The more bit is set whenever data is still left after this chunk.
            bool more = (fHandle < dataAmountLeft);
            outputBuffer[Constants.PCB_INDEX] = (byte)((send_seq ? Constants.PROTOCOL_T1_PCB_I_NS_DEFAULT : 0) | (more ? Constants.PROTOCOL_T1_PCB_I_MORE_DEFAULT : 0));
            // Toggled after every block, so consecutive I-blocks alternate their N(S) bit as T=1
            // requires.
            send_seq = !send_seq;
            outputBuffer[Constants.LEN_INDEX] = fHandle;

            Array.Copy(dataBuffer, startIndex, outputBuffer, Constants.NAD_CHN_SIZE + Constants.LEN_SIZE, fHandle);

            // The caller's cursor moves forward through ref parameters, so the next R-block
            // continues where this chunk ended.
            startIndex = startIndex + fHandle;
            dataAmountLeft = dataAmountLeft - fHandle;

            // Check byte is the XOR of everything before it in the block.
            outputBuffer[totalLen - Constants.CRC_SIZE] = ComputeEdc(outputBuffer, (ushort)(totalLen - Constants.CRC_SIZE));
            // Publishing the block for GetNextByte replaces whatever output was queued.
            outputLength = totalLen;
        }

        /// <summary>
        /// Accumulates a byte of a frame for the SAM card. This method is called asynchronously by the comm mediator.
        /// </summary>
        /// <param name="val">Byte of the frame for the SAM card</param>
        public void AccumulateFrameByte(byte val)
        {
            bool lockStatus = false;
            try
            {
               
                lockStatus = Monitor.TryEnter(syncRoot,Constants.SAMCOMM_LOCKTIMEOUT);
                if (!lockStatus)
                {
                    log.ErrorFormat(Constants.SAMCOMM_LOCKOPERATIONFAILED, Constants.SAMCOMM_LOCKTIMEOUT);
                    throw new TimeoutException(Constants.SAMCOMM_LOCKTIMEOUT_FORSAMCARD);
                }

                // A call that ends mid-block leaves frameLength below frameBuffer.Length, so the
                // partial block carries over to the next call.
                frameBuffer[frameLength] = val;
                frameLength++;
                // Once the prologue is complete, LEN is known. The buffer is regrown to prologue +
                // LEN + CRC_SIZE, keeping the bytes already received. With LEN = 5, for example,
                // five data bytes and the check bytes are still expected.
                if (frameLength == Constants.NAD_CHN_SIZE+Constants.LEN_SIZE)
                {
                    byte[] tempBuffer = new byte[Constants.NAD_CHN_SIZE + Constants.LEN_SIZE + frameBuffer[Constants.LEN_INDEX] + Constants.CRC_SIZE];
                    Array.Copy(frameBuffer, 0, tempBuffer, 0, frameBuffer.Length);
                    frameBuffer = tempBuffer;
                }
                // A block is complete only when the regrown size is reached, so a block with LEN 0
                // still waits for its check bytes.
                if (frameLength == frameBuffer.Length)
                {
                    // In escape mode the raw block is forwarded whole without parsing, and the
                    // reader's reply becomes the output.
                    if (escapeMode)
                    {
                        byte[] response = TransmitEscape(frameBuffer);
                        Array.Copy(response, outputBuffer, response.Length);
                        outputLength = response.Length;
                    }
                    else
                    {
                        // Throws on a wrong NAD, a bad LRC or a length mismatch. The exception
                        // reaches the caller, and the finally below discards the block.
                        ValidateBlock(frameBuffer, (ushort)frameBuffer.Length);

                        byte NAD = frameBuffer[Constants.NAD_INDEX];
                        byte PCB = frameBuffer[Constants.PCB_INDEX];
                        byte LEN = frameBuffer[Constants.LEN_INDEX];

                        // A clear bit 8 in PCB marks an I-block.
                        if ((PCB & Constants.PROTOCOL_T1_I_PCB_BIT8) == 0) // I-block
                        {
                            if (LEN > 0)
                            {
                                // If appending LEN bytes would pass apduBuffer's 785 bytes, the
                                // partial APDU and the current frame are dropped and the call
                                // fails.
                                if (LEN > apduBuffer.Length - apduLength)
                                {
                                    apduLength = 0;
                                    frameBuffer = new byte[Constants.NAD_CHN_SIZE + Constants.LEN_SIZE];
                                    frameLength = 0;
                                    log.Error(Constants.FORMAT_NOT_UNDERSTOOD);
                                    throw new Exception(Constants.FORMAT_NOT_UNDERSTOOD);
                                }
                                // The information field starts right after the prologue and is
                                // appended at apduLength.
                                Array.Copy(frameBuffer, Constants.NAD_CHN_SIZE+Constants.LEN_SIZE, apduBuffer, apduLength, LEN);
                                apduLength += LEN;
                            }

                            // A set more bit means the chain continues, so the reply is an R-block
                            // acknowledging this I-block.
                            if ((PCB & Constants.PROTOCOL_T1_PCB_I_MORE_BIT) == Constants.PROTOCOL_T1_PCB_I_MORE_BIT)
                            {
                                byte[] receivedAck = new byte[Constants.NAD_CHN_SIZE + Constants.LEN_SIZE + Constants.CRC_SIZE];
                                receivedAck[Constants.NAD_CHN_INDEX] = Constants.PROTOCOL_T1_NAD;
                                // N(R) is the opposite of the received N(S). A received N(S) of 1
                                // leaves the N(R) bit clear, and 0 sets it, which asks the
                                // terminal for its next block.
                                receivedAck[Constants.PCB_INDEX] = (byte)(Constants.PROTOCOL_T1_PCB_ACK | ((PCB & Constants.PROTOCOL_T1_PCB_I_NS_BIT) == Constants.PROTOCOL_T1_PCB_I_NS_BIT ? Constants.PROTOCOL_T1_PCB_BIT_NONE : Constants.PROTOCOL_T1_PCB_R_NR_BIT));
                                receivedAck[Constants.LEN_INDEX] = Constants.LEN_NONE;
                                // The R-block carries no information field, so its last byte is
                                // the LRC of the prologue.
                                receivedAck[receivedAck.Length - 1] = ComputeEdc(receivedAck, (ushort)(receivedAck.Length - 1));

                                Array.Copy(receivedAck, 0, outputBuffer, 0, receivedAck.Length);
                                outputLength = receivedAck.Length;
                            }
                            else
                            {
                                // This is the last block of the chain. The whole APDU is copied
                                // out and apduLength is cleared so the next chain starts empty.
                                byte[] response = new byte[apduLength];                           
                                Array.Copy(apduBuffer, 0, response, 0, apduLength);
                                apduLength = 0;
                               
                                if (log.IsDebugEnabled)
                                {
                                    log.DebugFormat( Constants.META_LOG_REQDATA, Util.ByteArrayToHexString(response));
                                }

                                byte[] tempResponse;
                                ushort status;

                                try
                                {
                                    // Returns the status word separately, with the response body
                                    // in tempResponse.
                                    status = reader.Transmit(response, out tempResponse);
                                }
                                catch (Exception ex)
                                {
                                    // Any failure, including a reader that was never opened by
                                    // Reset, becomes an empty body with status 0x9999, so the
                                    // terminal still gets a well-formed answer.
                                    log.Error(Constants.WRITE_TO_PCSC_READER_FAILED, ex);
                                    tempResponse = new byte[0];
                                    status = 0x9999;
                                }

                                if (log.IsDebugEnabled)
                                {
                                    log.DebugFormat( Constants.META_LOG_RSPDATA, Util.ByteArrayToHexString(tempResponse));
                                    log.DebugFormat(Constants.META_LOG_RSPTAIL, status.ToString(Constants.HEXADECIMAL_BASENUMBER));
                                }

                                
                                // Body is followed by SW1 then SW2, high byte first. For example,
                                // status 0x6A82 appends 0x6A and 0x82.
                                responseData = new byte[tempResponse.Length + Constants.SWx_SIZE];                                
                                Array.Copy(tempResponse, 0, responseData, 0, tempResponse.Length);
                                responseData[tempResponse.Length] = (byte)(status >> 8);
                                responseData[tempResponse.Length+1] =(byte) status;
                                responseRemaining = responseData.Length;
                                responseIndex = 0;
                                // Every new response continues the alternating N(S) numbering
                                // and sends the first chunk straight away.

                                BuildInformationBlock(ref sendSequence, responseData, ref responseIndex, ref responseRemaining);
                            }
                        }
                        else if ((PCB & Constants.PROTOCOL_T1_R_PCB_BIT87) == Constants.PROTOCOL_T1_PCB_R_BIT8) // R-block
                        {
                            // The terminal's R-block acknowledges the previous chunk, and the next
                            // chunk is picked by responseIndex alone. Once responseRemaining
                            // reaches 0 nothing is queued.
                            if (responseRemaining > 0)
                            {
                                BuildInformationBlock(ref sendSequence, responseData, ref responseIndex, ref responseRemaining);
                            }
                        }
                        else if ((PCB & Constants.PROTOCOL_T1_S_PCB_BIT8) == Constants.PROTOCOL_T1_S_PCB_BIT8) //S-block
                        {
                            // Removing bit 8 from PCB leaves the S-block type bits.
                            byte sCode = (byte)(PCB & Constants.PROTOCOL_T1_S_PCB_NOT_BIT8);

                            switch (sCode)
                            {
                                // Types 2 and 3 are accepted with no reply queued.
                                case 2:
                                case 3:
                                    break;
                                // Answers with a resync response S-block that carries no
                                // information field.
                                case Constants.PROTOCOL_T1_S_PCB_RESYNCH_REQUEST:
                                    byte[] resyncRequest = new byte[Constants.NAD_CHN_SIZE + Constants.LEN_SIZE + Constants.CRC_SIZE];
                                    resyncRequest[Constants.NAD_CHN_INDEX] = Constants.PROTOCOL_T1_NAD;
                                    resyncRequest[Constants.PCB_INDEX] = Constants.PROTOCOL_T1_PCB_S_RESYNC;
                                    resyncRequest[Constants.LEN_INDEX] = Constants.LEN_NONE;
                                    resyncRequest[resyncRequest.Length - 1] = ComputeEdc(resyncRequest, (ushort)(resyncRequest.Length - 1));
                                    Array.Copy(resyncRequest, 0, outputBuffer, 0, resyncRequest.Length);
                                    outputLength = resyncRequest.Length;
                                    // A resync restarts the N(S) numbering at 0.
                                    sendSequence = false;
                                    break;
                                // The request's one-byte information field becomes the new ifsc
                                // and is echoed back. For example, after a request for 32, a
                                // 300-byte response goes out as nine 32-byte blocks and one
                                // 12-byte block.
                                case Constants.PROTOCOL_T1_S_PCB_IFS_REQUEST:
                                    byte[] ifsRequest = new byte[Constants.NAD_CHN_SIZE + Constants.LEN_SIZE + 1 /*1 byte of info field */ + Constants.CRC_SIZE];
                                    ifsRequest[Constants.NAD_CHN_INDEX] = Constants.PROTOCOL_T1_NAD;
                                    ifsRequest[Constants.PCB_INDEX] = Constants.PROTOCOL_T1_PCB_S_IFS_REQUEST;
                                    ifsRequest[Constants.LEN_INDEX] = Constants.PROTOCOL_T1_SIZE_ONE_BYTE_INF;
                                    ifsc = frameBuffer[Constants.NAD_CHN_SIZE + Constants.LEN_SIZE];

                                    ifsRequest[Constants.NAD_CHN_SIZE + Constants.LEN_SIZE] = ifsc;
                                    ifsRequest[ifsRequest.Length - 1] = ComputeEdc(ifsRequest, (ushort)(ifsRequest.Length - 1));
                                    Array.Copy(ifsRequest, 0, outputBuffer, 0, ifsRequest.Length);
                                    outputLength = ifsRequest.Length;
                                    break;
                                // Any other S-block type is rejected and the block is discarded by
                                // the finally.
                                default:
                                    log.Error(Constants.FORMAT_NOT_UNDERSTOOD);
                                    throw new Exception(Constants.FORMAT_NOT_UNDERSTOOD);

                            }
                        }
                    }
                    // Frame state is reset after every complete frame; when handling throws, the
                    // finally below resets it.
                    frameBuffer = new byte[Constants.NAD_CHN_SIZE + Constants.LEN_SIZE];
                    frameLength = 0;
                }               
            }
            finally
            {
                if (lockStatus)
                {
                    // True only when a complete block was being handled and an exception escaped;
                    // the normal path has already reset the frame by this point.
                    if (frameLength == frameBuffer.Length)
                    {
                        frameBuffer = new byte[Constants.NAD_CHN_SIZE + Constants.LEN_SIZE];
                        frameLength = 0;
                    }
                    Monitor.Exit(syncRoot);
                }
            }
        }
        /// <summary>
        /// LRC algorithm as specified in the ISO/IEC-7816-3 T1 protocol
        /// </summary>
        private byte ComputeEdc(byte[] data, ushort length)
        {
            ushort index;
            byte crc = 0;

            // LRC is the XOR of the first length bytes. For example, the bytes 0x00, 0x40, 0x00
            // give 0x40.
            for (index = 0; index < length; ++index)
            {
                crc ^= data[index];
            };
            return crc;
        }

        /// <summary>
        /// Checks the LRC, NAD and LEN of the block received
        /// </summary>
        private void ValidateBlock(byte[] data, ushort length)
        {
            byte receivedNAD = (byte)data[Constants.NAD_INDEX];
            byte receivedPCB = (byte)data[Constants.PCB_INDEX];
            byte receivedLEN = (byte)data[Constants.LEN_INDEX];

            // The node address byte must equal the single NAD this side uses.
            if (receivedNAD != Constants.PROTOCOL_T1_NAD)
            {
                log.Error(Constants.FORMAT_NOT_UNDERSTOOD);
                throw new Exception(Constants.FORMAT_NOT_UNDERSTOOD);
            }
            // The last byte must equal the XOR of all the bytes before it.
            if (ComputeEdc(data, (ushort)(length - 1)) != data[length - 1])
            {
                log.Error(Constants.FORMAT_NOT_UNDERSTOOD);
                throw new Exception(Constants.FORMAT_NOT_UNDERSTOOD);
            }
            // Declared LEN must match the actual size. AccumulateFrameByte sizes the buffer from
            // LEN, so this holds for blocks it assembles.
            if (Constants.NAD_CHN_SIZE + Constants.LEN_SIZE + receivedLEN + Constants.CRC_SIZE != length)
            {
                log.Error(Constants.FORMAT_NOT_UNDERSTOOD);
                throw new Exception(Constants.FORMAT_NOT_UNDERSTOOD);
            }
        }

        public string AssociatedReaderName
        {
            get { return readerName; }
        }

        /// <summary>
        /// Gets a value indicating if the virtual device has any data to provide for the comm mediator
        /// </summary>
        public bool HasDataAvailable
        {
            // Read without taking syncRoot, so the value can change right after it is returned.
            get { return outputLength>0; }
        }

        /// <summary>
        /// Resets the SAM device as per the relevant specification for a contact card(ISO 7816 / EMV)
        /// </summary>
        public void Reset()
        {
            bool lockStatus = false;
            try
            {
               lockStatus = Monitor.TryEnter(syncRoot, Constants.SAMCOMM_LOCKTIMEOUT); 
                if (!lockStatus)
                {
                    log.ErrorFormat(Constants.SAMCOMM_LOCKOPERATIONFAILED, Constants.SAMCOMM_LOCKTIMEOUT);
                    throw new TimeoutException(Constants.SAMCOMM_LOCKTIMEOUT_FORSAMCARD); 
                }
                try
                {
                    // In escape mode a direct-mode connection is opened once, with a communication
                    // transaction begun. Each Reset then does a warm reset and sends a fixed
                    // extended escape command with nad_chn 4.
                    if (escapeMode)
                    {
                        if (reader == null)
                        {
                            reader = new QuaroFen.Smartcard.PCSC.PCSC(readerName, ShareMode.Direct, ProtocolType.Unset);
                            reader.BeginCommunicationTransaction();
                        }
                        reader.WarmReset();
                        TransmitEscapeExtended(new byte[] { 255, 17, 17, 255 }, 4);
                    }
                    else if (reader == null)
                    {
                        // The first Reset opens an exclusive T=1 connection; connecting supplies
                        // the ATR, so no cold reset is done here.
                        reader = new QuaroFen.Smartcard.PCSC.PCSC(readerName, ShareMode.Exclusive, ProtocolType.T1);
                    }
                    else
                    {
                        // Later Resets cold-reset the existing connection, using the configured
                        // reconnect wait.
                        reader.ColdResetDisconnectConnectWaitTime = Constants.COLDRESET_CONNECTION_WAITTime;
                        reader.ColdReset();
                    }
                    // The reader's ATR, held as hex, is queued as the first bytes the terminal
                    // reads.
                    byte[] rsp = Util.HexStringToByteArray(reader.ATR);

                    Array.Copy(rsp, 0, outputBuffer, 0, rsp.Length);
                    outputLength = rsp.Length;
                    // After the ATR the first I-block goes out with N(S) = 0 again.
                    sendSequence = false;
                    
                    if (log.IsDebugEnabled)
                    {
                        log.Debug(Constants.SAM_ATR_DEBUGTAG + reader.ATR);
                    }
                }
                catch (Exception ae)
                {
                    // Any failure is logged and then thrown again to the caller.
                    log.ErrorFormat(Constants.COLDRESET_RETURNED_ERROR, ae);
                    throw ae;
                }
            }
            finally
            {
                if (lockStatus)
                {
                    Monitor.Exit(syncRoot);
                }
            }
        }

        
        private static string SendEscapeCommand(QuaroFen.Smartcard.PCSC.PCSC reader, string inputData)
        {
            string strOK = string.Empty;

            // Byte count of the hex input, at two characters per byte.
            uint len = (uint)(inputData.Length / 2);
            string strLen = new StringBuilder().Append(len.ToString(ResourceStrings.GetResourceString(-1695004010))).ToString();
            
            string CMD_APDU="";

            try
            {
                StringBuilder stringBuilder = new StringBuilder(Constants.SCARD_CTL_CODE_4_SETEXTENDEDAPDU_PREFIX);
               
                // Takes the first eight characters of strLen as four two-character groups in
                // reverse order. For example, "00000012" would append "12000000". strLen must be
                // at least eight characters long.
                stringBuilder.Append(strLen.Substring(6, 2));
                stringBuilder.Append(strLen.Substring(4, 2));
                stringBuilder.Append(strLen.Substring(2, 2));
                stringBuilder.Append(strLen.Substring(0, 2));
                stringBuilder.Append(Constants.SCARD_CTL_CODE_4_SETEXTENDEDAPDU);
                stringBuilder.Append(inputData);
                CMD_APDU = stringBuilder.ToString();

                // The command sent is the prefix, the reordered length, a fixed constant and the
                // input hex, using the control code constant.
                strOK = reader.Control((ReaderControlCode)Constants.SCARD_CTL_CODE_4_SETEXTENDEDAPDU_VALUE, CMD_APDU);                
            }
            catch (PCSCException ex)
            {
                // Only PCSCException is rewrapped with its message appended; other exception types
                // pass through unchanged.
                throw new Exception(Constants.SCARD_CTL_CODE_4_SETEXTENDEDAPD_FAILED + ex.Message);
            }

            // The reply must hold at least 10 bytes (20 hex characters) and start with the
            // SW1_CORRECTLY_EXECUTED constant; otherwise the call throws.
            if (strOK.Length / 2 < 10 || strOK.Substring(0, 2) != Constants.SW1_CORRECTLY_EXECUTED)
                throw new Exception(Constants.SCARD_CTL_CODE_4_SETEXTENDEDAPD_ERROR);
            
            // Characters 16 to 19 are compared with the execute-OK constant. On a match,
            // everything from character 20 on is returned, and otherwise null is returned.
            if (strOK.Substring(16, 4) == Constants.PCSC_SCardEXECUTEOK)
            {
                return strOK.Substring(20);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Stops the virtual smart card's clock
        /// </summary>
        public void StopClock()
        {
            bool lockStatus = false;
            try
            {
                lockStatus = Monitor.TryEnter(syncRoot, Constants.SAMCOMM_LOCKTIMEOUT);
                if (!lockStatus)
                {
                    log.ErrorFormat(Constants.SAMCOMM_LOCKOPERATIONFAILED, Constants.SAMCOMM_LOCKTIMEOUT);
                    throw new TimeoutException(Constants.SAMCOMM_LOCKTIMEOUT_FORSAMCARD);
                }               
                // Only readers whose lower-case name starts with this resource string get the
                // stop-clock escape; for any other reader the call does nothing. A failed stop is
                // only logged.
                if (reader.ReaderName.ToLower().StartsWith(ResourceStrings.GetResourceString(-1695005316)))
                {
                    string response = SendEscapeCommand(reader, Constants.BOARD_STOPCLOCK_ESC_COMMAND);
                    if (response != Constants.BOARD_ESCCMD_SUCCESS_STATE)
                        log.Error(Constants.BOARD_ESCCMD_STOPCLOCK_FAILED + reader.ReaderName);

                }
            }
            finally
            {
                if (lockStatus)
                {
                    Monitor.Exit(syncRoot);
                }
            }
        }

        /// <summary>
        /// Resumes the virtual smart card's clock
        /// </summary>
        public void ResumeClock()
        {
            bool lockStatus = false;
            try
            {
                lockStatus = Monitor.TryEnter(syncRoot, Constants.SAMCOMM_LOCKTIMEOUT);
                if (!lockStatus)
                {
                    log.ErrorFormat(Constants.SAMCOMM_LOCKOPERATIONFAILED, Constants.SAMCOMM_LOCKTIMEOUT);
                    throw new TimeoutException(Constants.SAMCOMM_LOCKTIMEOUT_FORSAMCARD);
                }              
                // Same reader-name filter as StopClock. A failed restart is only logged and never
                // thrown.
                if (reader.ReaderName.ToLower().StartsWith(ResourceStrings.GetResourceString(-1695005316)))
                {
                    string response = SendEscapeCommand(reader, Constants.BOARD_RESTARTCLOCK_ESC_COMMAND);

                    if (response != Constants.BOARD_ESCCMD_SUCCESS_STATE)
                    {
                        log.Error(Constants.BOARD_ESCCMD_RESTARTLOCK_FAILED + reader.ReaderName);
                    }
                }             
            }
            finally
            {
                if (lockStatus)
                {
                    Monitor.Exit(syncRoot);
                }
            }
        }

        /// <summary>
        /// Lets a caller supply or replace the connection, in which case Reset uses it instead of
        /// opening one. The setter doesn't take syncRoot.
        /// </summary>
        public QuaroFen.Smartcard.PCSC.PCSC PCSC
        {
            get { return reader; }
            set { reader = value; }
        }

        bool disposed;
        /// <summary>
        /// Disposes the reader on the first call only; later calls do nothing. The call doesn't
        /// take syncRoot.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;                
                if (reader != null)
                {
                   reader.Dispose();
                   reader = null;
                }
            }
        }

        public string Transmit(string input, out string output)
        {

            // Clock is resumed before the APDU and stopped again in the finally, even when
            // Transmit throws. Each clock call takes the lock on its own, and the reader call
            // between them runs outside syncRoot.
            ResumeClock();
            try
            {
                string res1 = reader.Transmit(input, out output);
                return res1;
            }
            finally
            {
                StopClock();
            }           
        }
        /// <summary>
        /// Same as the overload above, with the response text thrown away.
        /// </summary>
        public string Transmit(string input)
        {
            string ignoredoutput;
            return Transmit(input, out ignoredoutput);
        }
        
    }
}
