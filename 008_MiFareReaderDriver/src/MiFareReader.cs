/*
 * Base reader with no physical device: a connection is just a stored port name, block reads and
 * writes go to the card model's buffers, and Authen accepts any key. Derived readers can override
 * the virtual members. The authentication helpers look up an access condition on the card and pass
 * it to authen, which tries key A and then key B and remembers any user key the device accepted.
 */
using ELBETO.iDirector;

namespace MiFareReaderDriver
{
    public class MiFareReader
    {
        public string Port { get; protected set; }
        public MiFareCard Card { get; protected set; }

        public MiFareReader() { }
        public MiFareReader(MiFareCardType ct)
        {
            Card = new MiFareCard(ct);
        }
        public virtual void Connect(string port)
        {
            Port = port;

        }
        /// <summary>
        /// Connected means a non-empty port, so Disconnect clears Port to an empty string.
        /// </summary>
        public bool Connected { get { return (string.IsNullOrEmpty(Port) == false); } }
        public virtual void Disconnect(bool b)
        {
            Port = "";
        }
        public virtual string[] GetSupportedPorts()
        {
            return new string[] { "Virtual MiFare1", "Virtual MiFare2", "Virtual MiFare3" };
        }

        /// <summary>
        /// Returns true when key A succeeds and false when key B succeeds; a Never condition or a
        /// rejection by every applicable key throws. A null userKey uses the card's stored key, and
        /// an accepted non-null key is stored. Example: KeyAB with user key K, A rejected, B
        /// accepted stores K as key B and returns false.
        /// </summary>
        private bool authen(int isec, int iBlk, AccessCondition ac, byte[] userKey)
        {
            if (ac == AccessCondition.Never)
                throw new DirExceptionAccessDenied();

            bool bKeyA = (AccessCondition.KeyA == ac) || (AccessCondition.KeyAB == ac);
            bool bKeyB = (AccessCondition.KeyB == ac) || (AccessCondition.KeyAB == ac);

            bool bOK = false;

            if (bKeyA)
            {
                byte[] pwd = (userKey == null) ? Card.GetSectorKey(isec, true) : userKey;
                bool setKey;
                bOK = Authen(iBlk, true, pwd);
                if (!bOK) setKey = false; else setKey = userKey != null;

                if (setKey)                 //device has accepted, good key, let's remember
                    Card.SetSectorKey(isec, true, pwd);
                if (bOK)
                    return true;

            }
            if (!bOK & bKeyB)
            {
                byte[] pwd = (userKey == null) ? Card.GetSectorKey(isec, false) : userKey;
                bool setKey;
                bOK = Authen(iBlk, false, pwd);
                if (!bOK) setKey = false; else setKey = userKey != null;
                if (setKey)                 //device has accepted, good key, let's remember
                    Card.SetSectorKey(isec, false, pwd);

                if (bOK)
                    return false;
            }
            throw new DirExceptionWrongPassword();
        }

        public bool AuthenDataBlock(int iBlk, bool bForWrite, byte[] userKey)
        {
            // The condition belongs to the data block itself; the sector is derived from the block
            // number.
            AccessCondition ac = Card.GetBlockAccessCondition(iBlk, bForWrite);
            int iSec = Card.CalcuSectorID(iBlk);
            return authen(iSec, iBlk, ac, userKey);
        }

        /// <summary>
        /// Note well: since the change key will cause the transition of accessCondition... better to use the Authen_ACCBlock to authentica before change the key
        /// change key... 
        /// </summary>
        public bool AuthenChangeKey(int isec, byte[] userKey)
        {
            AccessCondition ac;


            // Authenticates against the sector trailer, using the condition for writing key A.
            int iBlk = Card.GetSectorTrailerBlockID(isec);
            ac = AccessBits.GetWriteConditionKeyA(Card.GetAccessBytes(isec).ACBs[3]);

            return authen(isec, iBlk, ac, userKey);
        }

        public bool AuthenACCBlock(int isec, bool bForWrite, byte[] userKey)
        {
            AccessCondition ac;

            int iBlk = Card.GetSectorTrailerBlockID(isec);
            // Uses the access-bits read or write condition of the trailer rather than the
            // key-write condition.
            if (bForWrite)
                ac = AccessBits.GetWriteConditionABs(Card.GetAccessBytes(isec).ACBs[3]);
            else
                ac = AccessBits.GetReadConditionABs(Card.GetAccessBytes(isec).ACBs[3]);

            return authen(isec, iBlk, ac, userKey);
        }
        /// <summary>
        /// The base accepts every key, so real outcomes depend on an override.
        /// </summary>
        public virtual bool Authen(int iblk, bool bKeyA, byte[] userKey)
        { return true; }
        public virtual void ChangePwd(int isec, bool bKeyA, bool bKeyB, byte[] newKey)
        {
        }
        public virtual byte[] ReadCSN()
        {
            return new byte[] { 1, 2, 3, 4 };
        }
        public virtual byte[] ReadBlock(int iBlk)
        {
            byte[] buff = Card.GetBuffData(iBlk);
            // An unwritten 16-byte trailer block returns a fixed default trailer pattern; any
            // other unwritten block returns zeros of BlockSize length.
            if (buff == null)
            {
                if ((Card.GetSectorTrailerBlockID(Card.CalcuSectorID(iBlk)) == iBlk) && Card.BlockSize == 16)
                    buff = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0xFF, 0x07, 0x80, 0x69, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                else
                {
                    buff = new byte[Card.BlockSize];
                    buff.Initialize();
                }
            }
            return buff;
        }
        public virtual void WriteBlock(int blk, byte[] data)
        {
            // Stored as given, with no length check here; MiFareDataObj pads its data to a full
            // block first.
            Card.SetBuffData(blk, data);
        }
        public virtual bool SupportConfig { get { return true; } }
    }
}
