/*
 * Describes a card's layout for each MiFareCardType and caches data read from it, block by block.
 * The layout methods map between block numbers, sectors, sector trailers and access-bit groups.
 * The static ID helpers pack blocks, sectors and keys into the single uint object IDs that Driver
 * passes around. Keys and access bytes come only from cached trailer blocks, so they are known
 * only after ReadTrailer, SetBuffData or SetSectorKey has filled them. MiFareContObj shows one
 * sector as a single object and authenticates each data block before reading or writing it through
 * the reader.
 */
using System;
using System.Linq;
using ELBETO.iDirector;

namespace MiFareReaderDriver
{
    public class MiFareCard
    {
        /// <summary>
        /// One slot per block, null until something is cached. The size comes from TotalBlocks, so
        /// DesFire gets an empty array and any index throws.
        /// </summary>
        byte[][] m_buffer;
        public MiFareCard(MiFareCardType ct)
        {
            this.CardType = ct;
            m_buffer = new byte[TotalBlocks][];
        }


        #region Buffer related
        /// <summary>
        /// Returns the cached array itself, or null if the block was never cached; an index out of
        /// range throws IndexOutOfRangeException.
        /// </summary>
        public byte[] GetBuffData(int iblk)
        {
            return m_buffer[iblk];
        }
        /// <summary>
        /// Copies exactly BlockSize bytes into the slot and allocates the slot on first use. Data
        /// shorter than BlockSize makes Array.Copy throw ArgumentException.
        /// </summary>
        public void SetBuffData(int iblk, byte[] data)
        {

            if (m_buffer[iblk] == null)
                m_buffer[iblk] = new byte[BlockSize];
            Array.Copy(data, m_buffer[iblk], BlockSize);
        }
        #endregion
        #region Inner Sec func
        /// <summary>
        /// Key A is read from bytes 0 to 5 of the trailer and Key B from bytes 10 to 15 (offset
        /// 0x0A). Null means the key is not known: the trailer is not cached, or every key byte is
        /// 0x00 or 0xFF.
        /// </summary>
        private byte[] GetKey(int iKeyBlk, bool bKeyA)
        {
            if (m_buffer[iKeyBlk] == null) { return null; }
            byte[] ret = new byte[6];
            Array.Copy(m_buffer[iKeyBlk], bKeyA ? 0 : 0x0A, ret, 0, 6);
            if (ret.All(a => (a == 0 || a == 0xFF))) return null;
            return ret;
        }
        /// <summary>
        /// Writes six key bytes at the offsets GetKey reads, allocating a zeroed block if needed;
        /// the access bytes in between are left as they are.
        /// </summary>
        private void SetKey(int iKeyBlk, bool bKeyA, byte[] key)
        {
            if (m_buffer[iKeyBlk] == null)
                m_buffer[iKeyBlk] = new byte[BlockSize];
            Array.Copy(key, 0, m_buffer[iKeyBlk], bKeyA ? 0 : 0x0A, 6);
        }
        void SetACCBlock(int iAccBlk, byte[] blkdata)
        {
            if (CardType == MiFareCardType.MiFareLight)
            {
                if (m_buffer[iAccBlk] == null)
                    m_buffer[iAccBlk] = new byte[BlockSize];
                Array.Copy(blkdata, 0, m_buffer[iAccBlk], 0x02, 0x02);
            }
            else
            {
                if (m_buffer[iAccBlk] == null)
                    m_buffer[iAccBlk] = new byte[BlockSize];
                Array.Copy(blkdata, 0x06, m_buffer[iAccBlk], 0x06, 0x03);
            }
        }

        /// <summary>
        /// Uses only the cache, never the reader; returns null when the trailer is not cached.
        /// </summary>
        public AccessBytes GetAccessBytes(int iSec)
        {
            byte[] data = GetBuffData(GetSectorTrailerBlockID(iSec));
            if (data == null) return null;
            return new AccessBytes(data[6], data[7], data[8]);
        }



        #endregion



        #region Card profile
        public MiFareCardType CardType { get; private set; }
        public bool SupportAuth { get { return CardType != MiFareCardType.MiFareLight; } }
        /// <summary>
        /// Four-byte blocks for MiFareLight, sixteen for every other type.
        /// </summary>
        public int BlockSize { get { return CardType == MiFareCardType.MiFareLight ? 4 : 16; } }
        public int TotalSectors
        {
            get
            {
                switch (this.CardType)
                {
                    case MiFareCardType.MiFareLight: return 1;
                    case MiFareCardType.MiFare1K: return 16;
                    case MiFareCardType.MiFare4K: return 40;
                    case MiFareCardType.DesFire: return 0;


                }
                return 0;
            }
        }
        public int TotalBlocks
        {
            get
            {
                switch (this.CardType)
                {
                    case MiFareCardType.MiFareLight: return 16;
                    case MiFareCardType.MiFare1K: return 64;
                    case MiFareCardType.MiFare4K: return 256;
                    case MiFareCardType.DesFire: return 0;
                }
                return 0;
            }
        }
        /// <summary>
        /// Counts data blocks, leaving out the sector trailer and, in sector 0, block 0. A 1K card
        /// has 2 in sector 0 and 3 elsewhere; 4K sectors 32 to 39 have 15. MiFareLight gives 12 for
        /// any index.
        /// </summary>
        public int GetNumBlocks(int iSec)
        {
            switch (this.CardType)
            {
                case MiFareCardType.MiFareLight: return 12;
                case MiFareCardType.MiFare1K:
                    if (iSec == 0) return 2;
                    return 3;
                case MiFareCardType.MiFare4K:
                    {
                        if (iSec == 0) return 2;
                        if (iSec < 32) return 3;
                        return 15;
                    }
                case MiFareCardType.DesFire: return 0;
            }
            return 0;
        }
        /// <summary>
        /// Example: 1K sector 5 holds 3 × 16 = 48 bytes.
        /// </summary>
        public int GetSectorSize(int iSec)
        {
            return GetNumBlocks(iSec) * BlockSize;
        }

        /// <summary>
        /// Indexes SupportedConfigTypes by position, so that array's order must match this switch
        /// and TranslateCardType.
        /// </summary>
        public string ConfigType
        {
            get
            {

                switch (this.CardType)
                {

                    case MiFareCardType.MiFareLight: return SupportedConfigTypes[0];
                    case MiFareCardType.MiFare1K: return SupportedConfigTypes[1];
                    case MiFareCardType.MiFare4K: return SupportedConfigTypes[2];
                    case MiFareCardType.DesFire: return SupportedConfigTypes[3];
                }
                return "Unknown";
            }
        }


        public static string[] SupportedConfigTypes
        {
            // A new array is built on each call, so a caller cannot change the names others see.
            get { return new string[] { "UltraLight", "1K", "4K", "DesFire" }; }
        }

        /// <summary>
        /// Throws ArgumentException for a name that matches none of the four types.
        /// </summary>
        public static MiFareCardType TranslateCardType(string strCardType)
        {
            var types = MiFareCard.SupportedConfigTypes;
            if ((DirHelper.EqualString(strCardType, types[0])
                ))
                return MiFareCardType.MiFareLight;
            if ((DirHelper.EqualString(strCardType, types[1])
                ))
                return MiFareCardType.MiFare1K;
            if ((DirHelper.EqualString(strCardType, types[2])
                ))
                return MiFareCardType.MiFare4K;
            if ((DirHelper.EqualString(strCardType, types[3])
                ))
                return MiFareCardType.DesFire;
            throw new ArgumentException();
        }


        #endregion
        #region Card Memory


        /// <summary>
        /// 4K sectors from 32 up have 16 blocks each, starting at block 128: sector 35 gives 128 +
        /// 3 × 16 + 15 = 191. MiFareLight uses block 2 for any sector.
        /// </summary>
        public int GetSectorTrailerBlockID(int iSec)
        {
            switch (this.CardType)
            {
                case MiFareCardType.MiFareLight: return 2;
                case MiFareCardType.MiFare1K: return iSec * 4 + 3;
                case MiFareCardType.MiFare4K:
                    if (iSec < 32) return iSec * 4 + 3;
                    else return 128 + ((iSec - 32) * 16) + 15; ;
                case MiFareCardType.DesFire: return 0;
            }
            return 0;
        }
        /// <summary>
        /// Picks which of the four AccessBits in the trailer applies to a block. In 16-block 4K
        /// sectors, runs of five blocks share one group: block 140 is at offset 12, giving 12 / 5 =
        /// 2, and offset 15, the trailer, gives 3.
        /// </summary>
        public int GetBlockAccessConditionID(int iBlk)
        {
            switch (this.CardType)
            {
                case MiFareCardType.MiFareLight:
                    return iBlk % 4;
                case MiFareCardType.MiFare1K:
                    return iBlk % 4;
                case MiFareCardType.MiFare4K:
                    if (iBlk < 128) return iBlk % 4;
                    else return ((iBlk - 128) % 16) / 5;
                case MiFareCardType.DesFire: return 0;
            }
            return 0;
        }
        /// <summary>
        /// Cache-only counterpart of Driver.GetReadCondition and GetWriteCondition; returns Unknown
        /// when the trailer is not cached.
        /// </summary>
        public AccessCondition GetBlockAccessCondition(int iBlk, bool bWrite)
        {
            int iSec = CalcuSectorID(iBlk);
            int iACBID = GetBlockAccessConditionID(iBlk);
            AccessBytes acs = GetAccessBytes(iSec);
            if (acs == null) return AccessCondition.Unknown;
            if (bWrite) return AccessBits.GetWriteConditionData(acs.ACBs[iACBID]);
            return AccessBits.GetReadConditionData(acs.ACBs[iACBID]);

        }
        public byte[] GetSectorKey(int iSec, bool bKeyA)
        {
            int iBlk = GetSectorTrailerBlockID(iSec);
            return GetKey(iBlk, bKeyA);
        }
        public void SetSectorKey(int iSec, bool bKeyA, byte[] key)
        {
            int iBlk = GetSectorTrailerBlockID(iSec);
            SetKey(iBlk, bKeyA, key);
        }

        #endregion

        #region Engineering

        /// <returns>Err return -1</returns>
        public int CalcuSectorID(int iBlk)
        {
            // Example: 4K block 200 is past 128, so it gives 32 + 72 / 16 = 36; 1K block 22 gives
            // 5. DesFire returns 0 for any block.
            switch (this.CardType)
            {
                case MiFareCardType.MiFareLight:
                    if (iBlk < 0 || iBlk >= 16) return -1;
                    else return 0;
                case MiFareCardType.MiFare1K:
                    if (iBlk < 0 || iBlk >= 64) return -1;
                    else return iBlk / 4;
                case MiFareCardType.MiFare4K:
                    if (iBlk >= 0 && iBlk < 256)
                    {
                        if (iBlk < 128)
                            return iBlk / 4;
                        else
                            return 32 + (iBlk - 128) / 16;

                    }
                    return -1;
                case MiFareCardType.DesFire: return 0;
            }
            return -1;

        }
        /// <summary>
        /// Gives the first data block of a sector and skips block 0 in sector 0; MiFareLight data
        /// starts at block 4. A type not listed returns -1.
        /// </summary>
        public int CalcuSectBlk0(int iSec)
        {
            switch (this.CardType)
            {
                case MiFareCardType.MiFareLight:
                    return 4;
                case MiFareCardType.MiFare1K:
                    if (iSec == 0) return 1;
                    else return iSec * 4;
                case MiFareCardType.MiFare4K:
                    if (iSec < 32)
                    {
                        if (iSec == 0) return 1;
                        return iSec * 4; ;
                    }
                    else
                        return 128 + (iSec - 32) * 16;
                case MiFareCardType.DesFire: return 0;
            }
            return -1;

        }

        #endregion

        public bool MultiLevelTreeStruct { get { return CardType != MiFareCardType.MiFareLight; } }

        public bool SupportACBs { get { return CardType != MiFareCardType.MiFareLight; } }


        #region Helper Functions for ObjectID
        /// <summary>
        /// All IDs share one number range: blocks 0 to 999, sectors from 1000, Key A from 2000, Key
        /// B from 3000.
        /// </summary>
        public static uint MakeObjID_Blk(int iBlk)
        {
            return (uint)iBlk;
        }
        public static uint MakeObjID_Sec(int iSec)
        {
            return (uint)(1000 + iSec);
        }
        public static uint MakeObjID_Key(int iSec, bool bKeyA)
        {
            return (uint)((bKeyA ? 2000 : 3000) + iSec);
        }


        /// <summary>
        /// Reverses the Make helpers by range, clearing every output first. Example: 3005 gives
        /// bOnKey, bKeyA false and sector 5; 1012 gives sector 12; 40 gives block 40. Every value
        /// from 2000 up, uint.MaxValue included, is read as a key.
        /// </summary>
        public static void PurseObjID(uint objId, out int iSec, out bool bOnSec,
            out int iBlk, out bool bOnBlk,
            out bool bKeyA, out bool bOnKey)
        {
            bOnBlk = bKeyA = bOnKey = bOnSec = false;
            iSec = iBlk = 0;
            if (objId >= 2000) //key
            {
                bOnKey = true;
                bKeyA = objId < 3000;
                iSec = (int)(objId % 1000);
            }
            else if (objId >= 1000)
            {
                bOnSec = true;
                iSec = (int)objId % 1000;

            }
            else
            {
                bOnBlk = true;

                iBlk = (int)objId;
            }
        }


        #endregion

    }
    /// <summary>
    /// Shows one whole sector as a data object. The sector index goes to the base constructor in
    /// the block slot, and Sector reads it back from m_iBlock.
    /// </summary>
    public class MiFareContObj : MiFareDataObj
    {
        /// <summary>
        /// Authenticate sets this and Deauthen clears it; while it is false, IsAuthenticated tries
        /// again with the last credentials.
        /// </summary>
        bool m_bAuthenticated = false;
        public MiFareContObj(Driver parent, uint id, int isec)
            : base(parent, id, isec)
        {

        }
        internal int Sector { get { return m_iBlock; } }
        /// <summary>
        /// Counts data bytes only, without the trailer: 48 for any 1K sector except 0.
        /// </summary>
        public override int Capacity
        {
            get
            {
                return Card.GetSectorSize(Sector);
            }
            set
            {
                throw new DirExceptionFunctionNotSupported();
            }
        }
        public override byte[] BinaryData
        {
            // Authenticates and reads each data block in turn and joins the results. The first
            // block that fails authentication throws DirExceptionAccessDenied, and whatever was
            // already read is discarded.
            get
            {
                byte[] buff = null;

                int iNumberOfbytesLeft = Card.GetNumBlocks(Sector);
                int iFirstBlock = Card.CalcuSectBlk0(Sector);
                for (int j = 0; j < iNumberOfbytesLeft; j++)
                {
                    if (!AuthBlock(Sector, iFirstBlock + j, m_lastUserName, m_lastPassword, AccessType.Read))
                    {
                        throw new DirExceptionAccessDenied();
                    }
                    byte[] blockData = Reader.ReadBlock(iFirstBlock + j);
                    buff = DirHelper.MergeArrays(buff, blockData);
                }
                return buff;

            }
            // Writes block by block and fills the rest of the last block with zeros; bytes past
            // the sector's capacity are dropped. Example with 16-byte blocks: 20 bytes put 16 in
            // the first block and 4 plus 12 zeros in the second, leaving the third untouched.
            set
            {
                int iNumberOfbytesLeft = Card.GetNumBlocks(Sector);
                int iFirstBlock = Card.CalcuSectBlk0(Sector);
                int BlockSize = Card.BlockSize;
                int bytesLeft = value.Length;
                for (int j = 0; j < iNumberOfbytesLeft && bytesLeft > 0; j++)
                {
                    if (!AuthBlock(Sector, iFirstBlock + j, m_lastUserName, m_lastPassword, AccessType.ReadWrite))
                    {
                        throw new DirExceptionAccessDenied();
                    }


                    byte[] currBlockData = new byte[BlockSize];
                    currBlockData.Initialize();

                    int valuein = Math.Min(BlockSize, bytesLeft);
                    Array.Copy(value, j * BlockSize, currBlockData, 0, valuein);
                    Reader.WriteBlock(iFirstBlock + j, currBlockData);
                    bytesLeft -= valuein;
                }
            }
        }

        /// <summary>
        /// Read, ReadWrite and Admin are allowed; any other access type is refused.
        /// </summary>
        public override bool AllowAccess(AccessType accType)
        {
            if (accType == AccessType.Read || accType == AccessType.ReadWrite || accType == AccessType.Admin) return true;
            return false;
        }
        /// <summary>
        /// Passwords are 6 to 12 bytes long, whatever the access type.
        /// </summary>
        public override int GetMaxPasswordLength(AccessType at)
        {
            return 12;

        }

        public override int GetMinPasswordLength(AccessType at)
        {
            return 6;
        }



        public override bool Authenticate(string userName, byte[] pwd, AccessType at)
        {
            bool keyAok, keyByok;
            return Authenticate(userName, pwd, at, out keyAok, out keyByok);
        }
        /// <summary>
        /// Tries each data block until both key flags have been seen. bKeyA and bKeyB build up
        /// across blocks, but success holds only the result of the last block tried. The password
        /// is stored for later lazy checks even when authentication fails.
        /// </summary>
        public override bool Authenticate(string userName, byte[] pwd, AccessType at,
            out bool bKeyA, out bool bKeyB)
        {


            bKeyA = false;
            bKeyB = false;
            bool success = true;
            bool blkKeyA, blkKeyB;
            int iNumberOfbytesLeft = Card.GetNumBlocks(Sector);
            int iFirstBlock = Card.CalcuSectBlk0(Sector);
            for (int j = 0; j < iNumberOfbytesLeft; j++)
            {
                success = AuthBlock(this.Sector, iFirstBlock + j, userName, pwd, at, out blkKeyA, out blkKeyB);
                if (blkKeyA) { bKeyA = true; }
                if (blkKeyB) bKeyB = true;
                if (bKeyA && bKeyB) break;
            }

            m_lastPassword = pwd;
            m_bAuthenticated = success;

            return success;

        }

        /// <summary>
        /// Only clears the flag; the stored password stays, so the next IsAuthenticated call may
        /// log in again.
        /// </summary>
        public void Deauthen(AccessType at)
        {
            m_bAuthenticated = false;
        }

        /// <summary>
        /// The steps run in order: authenticate with the stored password, authenticate for the key
        /// change, write the new key, then authenticate with the new password. Any failed step
        /// throws DirExceptionWrongPassword. The last step runs as ReadWrite when at is ReadWrite
        /// and as Read otherwise, and it leaves the new password stored.
        /// </summary>
        public override void ChangePassword(byte[] pwd, AccessType at)
        {
            bool bChangeKeyA = at == AccessType.ReadWrite;
            bool bKeyA; bool bKeyB;
            if (!Authenticate(m_lastUserName, m_lastPassword, at, out bKeyA, out bKeyB))
                throw new DirExceptionWrongPassword();
            if (!this.Reader.AuthenChangeKey(this.Sector, m_lastPassword))
                throw new DirExceptionWrongPassword();
            this.Reader.ChangePwd(this.Sector, bKeyA, bKeyB, pwd);
            if (!Authenticate(m_lastUserName, pwd, bChangeKeyA ? AccessType.ReadWrite : AccessType.Read))
                throw new DirExceptionWrongPassword();
        }
        public override bool ReadyAccess(AccessType accType)
        {
            return IsAuthenticated(accType);
        }
        /// <summary>
        /// Authenticates lazily with the last user name and password when not yet authenticated, so
        /// this check can cause card I/O.
        /// </summary>
        public override bool IsAuthenticated(AccessType accessType)
        {
            if (!m_bAuthenticated) Authenticate(m_lastUserName, m_lastPassword, accessType);
            return m_bAuthenticated;
        }


    }

}
