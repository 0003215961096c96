/*
 * MiFare reader implementation that sends block operations through MiFareAPI on the card handle of
 * one owned PCSC connection. Connect and Disconnect keep that connection in step with the base
 * reader. Authen authenticates a block with a given key or with a list of fallback keys.
 * ReadBlock, WriteBlock and ChangePwd work on 16-byte blocks. RaiseException turns native error
 * codes into driver exceptions, so failed reads and writes surface as exceptions rather than
 * return values.
 */
namespace ELBETO.iDirector.Driver.OkMiFareReader
{
    using System;
    using MiFareReaderDriver;
    using ELBETO.iDirector.Driver.OKiClassReader;

    public class OkMiFareReader : MiFareReader
    {
        public OkMiFareReader()
        {
        }

        public void InitCard(MiFareCardType ct)
        {
            // Card must be set here before methods such as ChangePwd that ask it for the block
            // layout.
            Card = new MiFareCard(ct);
        }

        public override void Connect(string port)
        {
            // The PCSC connection opens before the base connect and closes before the base
            // disconnect. This keeps m_pcsc.HCARD valid for as long as the base reader counts
            // itself connected.
            m_pcsc.Connect(port);
            base.Connect(port);
        }

        public byte[] ReadATR()
        {
            return m_pcsc.ReadATR();
        }

        public override void Disconnect(bool bLeaveCard)
        {
            m_pcsc.Disconnect();
            base.Disconnect(bLeaveCard);
        }

        public override string[] GetSupportedPorts()
        {
            using (var pcsc = new PCSC())
            {
                return pcsc.GetActiveReaders(false, kDefPollTimeOutMS, kDefCmdTimeOutMS);
            }
        }

        private int GetDefReaderKeyNum(int iblk, bool bKeyA)
        {
            return 1;
        }

        /// <summary>
        /// Key A is requested with auth mode 0x60 and key B with 0x61. Block numbers above 255 are
        /// truncated to their low byte.
        /// </summary>
        public override bool Authen(int iBlk, bool bKeyA, byte[] usrkey)
        {
            if (usrkey == null)
            {
                // Without a user key, each default key is tried in order and the first one the
                // card accepts ends the search. If none works, the result is false.
                for (var i = 0; i < m_defKeys.Length; i++)
                {
                    ErrorType errret = MiFareAPI.Authent(m_pcsc.HCARD, (byte)iBlk, bKeyA ? (byte)0x60 : (byte)0x61, 0x00, 0x00, m_defKeys[i]);
                    if (errret == ErrorType.SCARD_S_SUCCESS)
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                ErrorType errret = MiFareAPI.Authent(m_pcsc.HCARD, (byte)iBlk, bKeyA ? (byte)0x60 : (byte)0x61, 0x00, 0x00, usrkey);
                return (errret == ErrorType.SCARD_S_SUCCESS);
            }
        }

        public bool Authen(int iBlk, bool bKeyA, int nKeyNum)
        {
            ErrorType errret = MiFareAPI.Authent(m_pcsc.HCARD, (byte)iBlk, bKeyA ? (byte)0x60 : (byte)0x61, 0x01, (byte)nKeyNum, null);
            return (errret == ErrorType.SCARD_S_SUCCESS);
        }


        public override byte[] ReadBlock(int iBlk)
        {
            // Both the buffer and the requested length are 16 bytes, one block. Read copies data
            // into buf only on success.
            var buf = new byte[16];
            uint blen = 16;

            var errret = MiFareAPI.Read(m_pcsc.HCARD, (uint)iBlk, buf, ref blen);
            if (errret == ErrorType.SCARD_S_SUCCESS)
            {
                return buf;
            }
            else
            {
                // RaiseException throws for every non-success code, so a failed read ends in an
                // exception.
                RaiseException(errret);
            }
            return null;
        }

        /// <summary>
        /// Writes the specified block number with its associated data.
        /// </summary>
        /// <param name="iBlk">block number</param>
        /// <param name="data">block data</param>
        public override void WriteBlock(int iBlk, byte[] data)
        {
            // RaiseException returns quietly on success and throws otherwise, so the call also
            // serves as the success check.
            var errret = MiFareAPI.Write(m_pcsc.HCARD, (uint)iBlk, data);
            RaiseException(errret);
        }

        /// <summary>
        /// Rewrites keys by reading, changing and writing back the sector trailer. Bytes 0 to 5
        /// take the new key A, bytes 10 to 15 the new key B, and bytes 6 to 9 are written back as
        /// read. newPin needs at least six bytes, and setting both flags gives both keys the same
        /// value.
        /// </summary>
        public override void ChangePwd(int iSec, bool bKeyA, bool bKeyB, byte[] newPin)
        {
            var iBlk = Card.GetSectorTrailerBlockID(iSec);

            var stb = ReadBlock(iBlk);
            if (bKeyA)
            {
                Array.Copy(newPin, 0, stb, 0, 6); //password
            }
            if (bKeyB)
            {
                Array.Copy(newPin, 0, stb, 10, 6); //password
            }
            WriteBlock(iBlk, stb);
        }

        public override byte[] ReadCSN()
        {
            // The serial number comes from the PCSC connection, not from a block read.
            return m_pcsc.GetUID();
        }

        public override bool SupportConfig
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Poll and command timeouts in milliseconds, used only when listing readers in
        /// GetSupportedPorts.
        /// </summary>
        private const int kDefPollTimeOutMS = 500;
        private const int kDefCmdTimeOutMS = 600;

        /// <summary>
        /// Fallback keys for Authen when no user key is given, tried in the listed order.
        /// </summary>
        private static readonly byte[][] m_defKeys =
        {
            new byte[]{ 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF },
            new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },
            new byte[] { 0xA1, 0xA2, 0xA3, 0xA4, 0xA5, 0xA6 },
            new byte[] { 0xB1, 0xB2, 0xB3, 0xB4, 0xB5, 0xB6 },
        };

        public static void RaiseException(ErrorType err)
        {
            // Success is the only case that returns. Each listed error maps to its own exception,
            // and any other code becomes a protocol error carrying the numeric value.
            switch (err)
            {
                case ErrorType.SCARD_S_SUCCESS:
                    break;
                case ErrorType.SCARD_E_SHARING_VIOLATION:
                    throw new DirExceptionDeviceSharingViolation();
                case ErrorType.SCARD_E_TIMEOUT:
                    throw new DirExceptionDeviceTimeOut();
                case ErrorType.SCARD_W_REMOVED_CARD:
                    throw new DirExceptionFailedConnectVolume();
                case ErrorType.ERROR_ACCESS_DENIED:
                    throw new DirExceptionAccessDenied();
                default:
                    throw new DirExceptionLowLevelProtocolError((int)err);
            }
        }

        private byte GetCustomKeyNum()
        {
            return 0xF0;
        }


        #region Fields

        /// <summary>
        /// Created with the reader and shared by every card operation through its HCARD handle.
        /// </summary>
        private readonly PCSC m_pcsc = new PCSC();

        private int m_iDefKey;

        #endregion
    }

}
