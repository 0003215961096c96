/*
 * Exposes one card block as a driver data object and each sector key as a separate key object.
 * MiFareDataObj reads and writes its block through the driver's Reader, but first re-authenticates
 * with the user name and password from the last AuthBlock call. AuthBlock gets the block's read or
 * write condition from the driver. If that condition is Unknown, it reads the sector trailer with
 * the password and asks again. It then tries key A and then key B on the reader, and records which
 * key succeeded. MiFareKeyObj has no readable content, and its authentication is the reader's
 * change-key check on the sector trailer. GetKeyAuthenObject links the two: it finds the key
 * guarding the block, then asks a key object what guards that key.
 */
using System;
using ELBETO.iDirector;
using ELBETO.iDirector.Driver;
namespace MiFareReaderDriver
{
    public class MiFareDataObj : IDrvMemorySpace, IDrvObject, IDrvAuthentication, IDrvAuthentication2K
    {
        /// <summary>
        /// Source of Card, Reader and the resource manager; every card access in this object goes
        /// through it.
        /// </summary>
        protected Driver m_driver;
        /// <summary>
        /// Own object id, also handed back by GetKeyAuthenObject when it cannot resolve a guarding
        /// object.
        /// </summary>
        protected uint m_id;
        /// <summary>
        /// Absolute block number; the sector is recomputed from it through CalcuSectorID on each
        /// use.
        /// </summary>
        protected int m_iBlock;
        /// <summary>
        /// Set by every AuthBlock call that reaches a key attempt, successful or not; BinaryData,
        /// IsAuthenticated and ChangePassword reuse it.
        /// </summary>
        protected internal string m_lastUserName;
        protected internal byte[] m_lastPassword;

        protected MiFareCard Card { get { return m_driver.Card; } }
        protected MiFareReader Reader { get { return m_driver.Reader; } }
        protected System.Resources.ResourceManager ResMan { get { return m_driver.m_resMan; } }

        /// <summary>
        /// Which key last authenticated reads (m_writeStatus does the same for writes); Neither
        /// makes IsAuthenticated re-authenticate.
        /// </summary>
        AuthStatus m_readStatus = AuthStatus.Neither;
        AuthStatus m_writeStatus = AuthStatus.Neither;
        #region Constructor
        public MiFareDataObj(Driver parent, uint id, int iBlk)
        {
            this.m_driver = parent;
            m_id = id;
            m_iBlock = iBlk;
        }
        #endregion

        #region Note_
        int Block { get { return m_iBlock; } }
        int Sector { get { return Card.CalcuSectorID(m_iBlock); } }
        #endregion

        #region Memory
        /// <summary>
        /// Size is fixed to the card's block size, so setting it throws.
        /// </summary>
        public virtual int Capacity { get { return Card.BlockSize; } set { throw new DirExceptionFunctionNotSupported(); } }
        public void GetCapacityRange(out int minSize, out int maxSize)
        {
            // Minimum and maximum are equal because a block cannot be resized.
            minSize = maxSize = Capacity;
        }
        public virtual byte[] BinaryData
        {
            get {
                // Each read re-authenticates with the remembered credentials, so a read after
                // Deauthen still works if they remain valid.
                if (!Authenticate(m_lastUserName, m_lastPassword, AccessType.Read))
                    throw new DirExceptionWrongPassword();
                return Reader.ReadBlock(Block); 
            }
            set
            {
                int iLen = Card.BlockSize;
                // The length check runs before authentication, so oversized data throws without
                // contacting the reader.
                if(value.Length>iLen)
                    throw new DirExceptionDataTooLong();
                if(!Authenticate(m_lastUserName, m_lastPassword, AccessType.Write))
                    throw new DirExceptionWrongPassword();
                // The buffer is always a full block and starts zeroed, so shorter values are
                // padded: 10 bytes on a 16-byte block leave bytes 10 to 15 as zero.
                byte[] cbuff = new byte[iLen];
                cbuff.Initialize();
                Array.Copy(value, cbuff, Math.Min(iLen, value.Length));
                Reader.WriteBlock(Block, cbuff);
            }
        }
        /// <summary>
        /// A negative sector id from CalcuSectorID marks the block as lying outside the card.
        /// </summary>
        public bool ValidMemBlock()
        {
            //check sector no
            return m_driver.Card.CalcuSectorID(Block) >-1;

        }
        #endregion

        /// <summary>
        /// Read and write are refused only when the card supports access bits and the driver
        /// reports Never; without access-bit support they are always allowed, and every other
        /// access type is refused.
        /// </summary>
        public virtual bool AllowAccess(AccessType accType)
        {
            switch (accType)
            {
                case AccessType.Read:
                    if (Card.SupportACBs)
                    {
                        if (m_driver.GetReadCondition(Block) == AccessCondition.Never)
                            return false;
                    }
                    return true;
                case AccessType.Write:
                    if (Card.SupportACBs)
                    {
                        if (m_driver.GetWriteCondition(Block) == AccessCondition.Never)
                            return false;
                    }
                    return true;

                case AccessType.Select:
                    return false;//no access to object content
                case AccessType.Format:
                case AccessType.Purge:
                    //reserved for further use
                    return false; //data object has NO spare space

                default:
                    return false;
            }

        }
        /// <summary>
        /// Picks the sector key object guarding this block. An Unknown condition triggers a trailer
        /// read; a null trailer is treated as KeyAB, otherwise the card is asked again. Never
        /// yields handle 0 and false, KeyB yields the sector's key-B object, and any other
        /// condition yields the key-A object.
        /// </summary>
        public bool GetAuthenObject(AccessType at, out uint authHandlerObj)
        {
            AccessCondition ac = Card.GetBlockAccessCondition(m_iBlock, at == AccessType.Write);

            if (ac == AccessCondition.Unknown)
            {
                byte[] pwd = m_driver.ReadTrailer(Sector);

                if (pwd == null)
                {
                    //authen requirement has to be ok
                    ac = AccessCondition.KeyAB;
                }
                else
                {
                    ac = Card.GetBlockAccessCondition(m_iBlock, at == AccessType.Write);
                }
            }

            if (ac == AccessCondition.Never)
            {
                authHandlerObj = 0; //as no access allow
                return false;
            }
            if (ac == AccessCondition.KeyB)
                authHandlerObj = MiFareCard.MakeObjID_Key(Sector, false);
            else
                authHandlerObj = MiFareCard.MakeObjID_Key(Sector, true);
            return true;
        }
        /// <summary>
        /// returns the object id of object granting the access right... In mifare case, because we assume the 'authentication code' is
        /// defined by the sector, granting objectID is the associated sector key-object
        /// </summary>
        public bool GetKeyAuthenObject(AccessType at, out uint authHandlerObj)
        {
            if ((at == AccessType.Read) || (at == AccessType.Write))
            {
                // Preset to this object's id, so an early false return still leaves a defined
                // handle.
                authHandlerObj = m_id;
                uint keyAuthObjID;
                if (!GetAuthenObject(at, out keyAuthObjID))
                    return false;
                //get its authentication object
                bool bKeyA = Reader.AuthenDataBlock(Block, at == AccessType.Write, null);

                // The key object works out on its own which key guards changes to this sector's
                // keys, from the trailer access bits.
                MiFareKeyObj  keyObj  = new MiFareKeyObj(m_driver, keyAuthObjID, Sector, bKeyA, at);
                return keyObj.GetAuthenObject(at, out authHandlerObj);

            }
            else
            {
                authHandlerObj = m_id;
                return false;
            }
        }
        public bool SupportAuthentication(AccessType at)
        {
            // Only read and write can be authenticated, and only on cards reporting SupportAuth.
            return ((at == AccessType.Read) || (at == AccessType.Write)) && Card.SupportAuth;
        }

        /// <summary>
        /// A stored status short-circuits; otherwise the remembered credentials are tried again,
        /// which also refreshes the status. Every non-Write type uses the read status.
        /// </summary>
        public virtual bool IsAuthenticated(AccessType at)
        {
            if (at == AccessType.Write)
            {
                if (m_writeStatus != AuthStatus.Neither)
                    return true;
            }
            else
            {
                if (m_readStatus != AuthStatus.Neither)
                    return true;
            }
            return Authenticate(this.m_lastUserName, m_lastPassword, at);
        }
        public virtual bool Authenticate(string userName, byte[] pwd, AccessType at)
        {
            bool bNA, bNB;
            return Authenticate(userName, pwd, at, out bNA, out bNB);
        }
        public virtual bool Authenticate(string userName, byte[] pwd, AccessType at, out bool bKeyA, out bool bKeyB)
        {
            // Both Authenticate overloads resolve to AuthBlock on this object's own sector and
            // block.
            return AuthBlock(Sector, Block, userName, pwd, at, out  bKeyA, out bKeyB);

        }

        /// <summary>
        /// diff from Authenticate, the data block to be authenticated might not be the block target... 
        /// it could be needs to be authenticated by its parent sector's sector trailer block...
        /// </summary>
        public bool AuthBlock(int sector, int block, string userName, byte[] pwd, AccessType at)
        {
            bool bNA, bNB;
            return AuthBlock(sector, block, userName, pwd, at, out bNA, out bNB);
        }
        /// <summary>
        /// diff from Authenticate, the data block to be authenticated might not be the block target... 
        /// it could be needs to be authenticated by its parent sector's sector trailer block...
        /// </summary>
        public bool AuthBlock(int sector, int block, string userName, byte[] pwd, AccessType at,
             out bool bKeyA, out bool bKeyB)
        {
            bool bWrite = (at == AccessType.Write);
            //confirm the access rule..
            //reader Driver might have cached the password... 
            bKeyA = false;
            bKeyB = false;
            // A Never condition fails at once without contacting the reader or touching the stored
            // credentials.
            AccessCondition ac = bWrite ? m_driver.GetWriteCondition(block) : m_driver.GetReadCondition(block);
            if (ac == AccessCondition.Never)
                return false;


            // Reading the trailer with the given password lets the driver learn the condition
            // before it is queried again. With a null password, an Unknown condition always fails.
            if (AccessCondition.Unknown == ac && pwd != null)
            {

                byte[] b0 = m_driver.ReadTrailer(sector, pwd);
                //have any of KeyA or KeyB been authenticated in the past operations?
                ac = bWrite ? m_driver.GetWriteCondition(block) : m_driver.GetReadCondition(block);

            }
            if (ac == AccessCondition.Never)
                return false;
            if (AccessCondition.Unknown == ac)
            {
                //unknown
                return false;
            }
            // KeyAB sets both flags, so both keys may be tried.
            bKeyA = ac == AccessCondition.KeyA || ac == AccessCondition.KeyAB;
            bKeyB = ac == AccessCondition.KeyB || ac == AccessCondition.KeyAB;
            bool bOK = false;
            bool bOK1 = false;
            // Key A is tried first and key B only if A was not applicable or was rejected. For
            // example, with KeyAB, A rejected and B accepted, bOK is true and bOK1 is false, so
            // the status becomes AuthByKeyB.
            if (bKeyA)
                bOK = bOK1 = Reader.Authen(block, true, pwd);

            if (bOK == false)
                if (bKeyB)
                    bOK = Reader.Authen(block, false, pwd);
            // Only the status for the requested direction changes, and a failure resets it to
            // Neither.
            if (bWrite)
                m_writeStatus = bOK ? (bOK1 ? AuthStatus.AuthByKeyA : AuthStatus.AuthByKeyB) : AuthStatus.Neither;
            else
                m_readStatus = bOK ? (bOK1 ? AuthStatus.AuthByKeyA : AuthStatus.AuthByKeyB) : AuthStatus.Neither;
            // The credentials are kept even after a failed attempt, so later calls retry with
            // them.
            m_lastUserName = userName;
            m_lastPassword = pwd;
            return bOK;

        }
        /// <summary>
        /// Clears the stored status only; the remembered credentials stay, so the next check
        /// authenticates again with them.
        /// </summary>
        public void Deauthen(AccessType at)
        {
            if (at == AccessType.Write)
                m_writeStatus = AuthStatus.Neither;
            else
                m_readStatus = AuthStatus.Neither;
        }
        public virtual bool ReadyAccess(AccessType accType)
        {
            return IsAuthenticated(accType);
        }
        /// <summary>
        /// Allow is returned only after IsAuthenticated succeeds, which may itself run an
        /// authentication.
        /// </summary>
        public AccessStatus AllowChangePassword(AccessType pwdType)
        {
            if (!IsAuthenticated(pwdType))
                return AccessStatus.AuthenNeeded;
            else
                return AccessStatus.Allow;
        }
        /// <summary>
        /// The steps must run in order. Authenticating with the old credentials learns which keys
        /// (A, B or both) govern the block. The trailer is then authenticated for a key change with
        /// the old password, the flagged keys are rewritten, and the block is re-authenticated with
        /// the new password, which also becomes the remembered one. Any failing step throws
        /// DirExceptionWrongPassword; a failure in the last step comes after the reader has already
        /// been told to change the key.
        /// </summary>
        public virtual void ChangePassword(byte[] pwd, AccessType at)
        {
            int iSec = Card.CalcuSectorID(Block);
            bool bWrite = at == AccessType.Write;

            bool bSecKeyA, bSecKeyB;
            if (!Authenticate(m_lastUserName, m_lastPassword,
                bWrite ? AccessType.Write : AccessType.Read, out bSecKeyA, out bSecKeyB))
                throw new DirExceptionWrongPassword();

            if (!Reader.AuthenChangeKey(iSec, m_lastPassword))
                throw new DirExceptionWrongPassword();

            Reader.ChangePwd(iSec, bSecKeyA, bSecKeyB, pwd);
            if (!Authenticate(m_lastUserName, pwd,
                      bWrite ? AccessType.Write : AccessType.Read))
                throw new DirExceptionWrongPassword();

        }
        public virtual int GetMaxPasswordLength(AccessType at)
        {
            // MiFare keys are 6 bytes, so both the minimum and the maximum are 6.
            return 6;
        }
        public virtual int GetMinPasswordLength(AccessType at)
        {
            return 6;
        }
    }

    /// <summary>
    /// Stands for one sector's key, bound to that sector's trailer block. Its content can never be
    /// read or written, and authenticating it means passing the reader's change-key check for the
    /// sector.
    /// </summary>
    public class MiFareKeyObj : IDrvMemorySpace, IDrvObject, IDrvAuthentication
    {
        protected Driver m_driver;
        protected uint m_id;
        protected int m_iSec;
        protected bool m_bKeyA;
        protected int m_targetBlk;

        AccessType m_accessType;

        protected MiFareCard Card { get { return m_driver.Card; } }
        protected MiFareReader Reader { get { return m_driver.Reader; } }
        protected System.Resources.ResourceManager ResMan { get { return m_driver.m_resMan; } }
        #region Constructor
        public MiFareKeyObj(Driver parent, uint id, int iSec, bool bKeyA, AccessType at)
        {
            this.m_driver = parent;
            m_id = id;
            m_bKeyA = bKeyA;
            m_iSec = iSec;
            m_accessType = at;

            // Card reads m_driver, so the driver must be assigned before this line; the trailer
            // block is computed once here.
            m_targetBlk = Card.GetSectorTrailerBlockID(m_iSec);
        }
        #endregion

        #region Note_
        int Block { get { return m_targetBlk; } }
        #endregion

        #region Memory
        /// <summary>
        /// The six bytes of a sector key.
        /// </summary>
        public virtual int Capacity { get { return 6; } set { throw new DirExceptionFunctionNotSupported(); } }
        public void GetCapacityRange(out int minSize, out int maxSize)
        {
            minSize = maxSize = Capacity;
        }
        public virtual byte[] BinaryData
        {
            get { throw new DirExceptionAccessDenied(); }
            set { throw new DirExceptionAccessDenied(); }
        }
        public bool ValidMemBlock() { return true; }
        #endregion

        public virtual bool AllowAccess(AccessType accType)
        {
            // Every access type is refused; the key is handled only through authentication and the
            // reader.
            switch (accType)
            {
                case AccessType.Read:
                    return false;	//no access to the object by default..	
                case AccessType.Write:
                    return false;	//no access to the object by default..

                case AccessType.Select:
                    return false;	//no access to object content
                case AccessType.Format:
                case AccessType.Purge:
                    //reserved for further use
                    return false; //data object has NO spare space

                default:
                    return false;
            }

        }
        public bool GetAuthenObject(AccessType at, out uint authHandlerObj)
        {
            // Uses the same trailer access-bits entry as MiFareReader.AuthenChangeKey, so both
            // agree on which key guards the sector key; an Unknown condition maps to the key-A
            // object.
            AccessCondition ac = AccessBits.GetWriteConditionKeyA(Card.GetAccessBytes(m_iSec).ACBs[3]);
            if (ac == AccessCondition.Never)
            {
                authHandlerObj = 0; //as no access allow
                return false;
            }
            if (ac == AccessCondition.KeyB)
                authHandlerObj = MiFareCard.MakeObjID_Key(m_iSec, false);
            else
                authHandlerObj = MiFareCard.MakeObjID_Key(m_iSec, true);
            return true;
        }
        public bool SupportAuthentication(AccessType at)
        {
            // Reports false even though Authenticate below performs a check.
            return false;
        }

        public virtual bool IsAuthenticated(AccessType at)
        {
            // A null key makes the reader use its stored sector keys. Only an exception counts as
            // failure, so success by key B, which the reader reports as false, still counts as
            // authenticated.
            try
            {
                Reader.AuthenChangeKey(m_iSec, null);
                return true;
            }
            catch { return false; }
        }

        public virtual bool Authenticate(string userName, byte[] pwd, AccessType at)
        {
            try
            {
                // When the supplied key is accepted, the reader stores it on the card as that
                // sector's key.
                Reader.AuthenChangeKey(m_iSec, pwd);
                return true;
            }
            catch { return false; }
        }

        public void Deauthen(AccessType at)
        {
        }
        public virtual bool ReadyAccess(AccessType accType)
        {
            return IsAuthenticated(accType);
        }
        public AccessStatus AllowChangePassword(AccessType pwdType)
        {
            if (!IsAuthenticated(pwdType))
                return AccessStatus.AuthenNeeded;
            else
                return AccessStatus.Allow;
        }
        public virtual void ChangePassword(byte[] pwd, AccessType at)
        {
        }
        public virtual int GetMaxPasswordLength(AccessType at)
        {
            return 6;
        }
        public virtual int GetMinPasswordLength(AccessType at)
        {
            return 6;
        }
    }
}
