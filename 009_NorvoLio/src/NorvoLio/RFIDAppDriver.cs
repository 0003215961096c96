/*
 * Drives one card application on a protected RFID device and exposes it to the host through
 * configuration, property, memory-map and authentication interfaces. OnLoad binds the driver to a
 * registry node and a protected device, and reads the target key and credential signature. Open
 * builds an in-memory card image from the device's configuration blocks, and MemoryMap, Flush and
 * CheckTargetPin read that image through mData. Reserve and Clear lock or unlock each mapped app
 * area and change its password; AutoSearchMMP remaps areas that cannot be opened. Authenticate
 * stores a candidate password in m_pwd and caches the result in m_pinStatus, which OnDeviceChanged
 * resets together with the cached app-area lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NorvoLio;
using ELBETO.iDirector;
using ELBETO.iDirector.Driver;
using ELBETO.iDirector.Driver.iClassVolumeDriver;
using ObjType = ELBETO.iDirector.Driver.iClassVolumeDriver.iClassObjType;
using System.Linq;

namespace NorvoLio {
    /// <summary>
    /// The class is its own authenticator as well: GetAuthenObject returns this, so password state
    /// in m_pwd, m_newpwd and m_pinStatus serves every interface at once.
    /// </summary>
    public class RFIDAppDriver : IApplicationDriver, IDriver, IApplication, IDrvMemoryMap, IDrvPropertyContainer, IDrvNotif, IDrvConfig, IDrvAuthentication, IDrvObject {
        enum CardTypes { iCLASS, MiFare }
        /// <summary>
        /// Clear unlocks areas and Reserve locks them; Check only requires each area to
        /// authenticate, and Verify also requires that a password, not open access, was what opened
        /// it.
        /// </summary>
        enum ClearReserveMode { Clear, Reserve, Check, Verify }
		/// <summary>
		/// Result of AuthAppArea: iClassDef when the area needed no PIN, CurrentKey when m_pwd
		/// opened it, NewKey when m_newpwd did, None for any other access status, Fail when nothing
		/// worked.
		/// </summary>
		enum CurrentKey { iClassDef, CurrentKey, NewKey, None, Fail }

        /// <summary>
        /// Set in OnLoad and cast to DirProtectedDriver whenever a card object is fetched, so every
        /// card access depends on OnLoad having succeeded.
        /// </summary>
        private DirProtectedDevice m_devObject;
        internal DirDriverObject m_L1;
        internal System.Resources.ResourceManager m_resMan;
        /// <summary>
        /// Built by Open; MemoryMap, Flush and CheckTargetPin pass it to mData, so Open must run
        /// before any of them.
        /// </summary>
        internal iClassCard m_card;
        /// <summary>
        /// Big-endian value from the first two bytes of registry slot 110, replaced by DoConfig and
        /// compared against that slot by ConfigParam.
        /// </summary>
        public ushort CredentialSignature;
        private DirRegApplication m_regNode;
        private bool m_bExist;
        /// <summary>
        /// Flush does nothing while this is false and clears it only after every write has gone
        /// through.
        /// </summary>
        internal bool m_bDirty;
        private bool m_bOnFakeDev;
        private CardTypes m_cardtype;
        internal RFIDData mData;
        /// <summary>
        /// Copy of the last password given to Authenticate; it is restored to its previous value if
        /// that password fails.
        /// </summary>
        private byte[] m_pwd;
        /// <summary>
        /// Target key: Reserve and Flush move areas onto it, and AuthAppArea and CheckTargetPin try
        /// it after m_pwd.
        /// </summary>
        private byte[] m_newpwd;
        /// <summary>
        /// Cached outcome of CheckTargetPin; Unknown forces a fresh check and is set again on every
        /// volume change.
        /// </summary>
        private PinStatus m_pinStatus;

        internal ReaderType RdrType { get; private set; }

        /// <summary>
        /// Candidate app-area IDs for book 0 and book 1; null means the card has not been scanned
        /// since the last volume change.
        /// </summary>
        private List<uint>[] m_availAppAreas = new List<uint>[2];

        /// <summary>
        /// Reads the registry node, so it throws until OnLoad has set m_regNode.
        /// </summary>
        private uint m_appID { get { return m_regNode.ID; } }
        
        /// <summary>
        /// Starts as a USB reader; strings come from the "NorvoLio.strings" resources embedded in
        /// this type's assembly.
        /// </summary>
        public RFIDAppDriver() {
            RdrType = ReaderType.USB;
            
            m_resMan = new System.Resources.ResourceManager("NorvoLio.strings", System.Reflection.Assembly.GetAssembly(this.GetType()));
            
            mData = new RFIDData(RdrType);
        }
        #region IApplicationDriver Members

        public string Name {
            get {
				return m_resMan.GetString("DriverName");
            }
        }

        public string Description {
            get {
                return m_resMan.GetString("DriverDesc");
            }
        }
        //set registry node and other parameters.
        // function should return to false if device cannot be supported by driver
        public bool OnLoad(DirRegApplication drvReg, uint devDrvID, DirProtectedDevice devObj, DirApplicationObject This) {
            if (DirHelper.EqualString(drvReg.VolumeType.Name, "iCLASS")) {
                m_cardtype = CardTypes.iCLASS;
            } else if (DirHelper.EqualString(drvReg.VolumeType.Name, "MiFare")) {
                m_cardtype = CardTypes.MiFare;
                return false;
            } else {
                return false;
            }

            m_bOnFakeDev = (devDrvID == 0x80000004u);
            
            m_L1 = This;
            m_devObject = devObj;   // keep connection of protected device
            m_regNode = drvReg;

            // Subscribing here lets a volume change reset the cached PIN result and the app-area
            // lists.
            m_devObject.DeviceObject.VolumeChanged += new DirVolumeChangedEventHandler(OnDeviceChanged);

			// Only the first card type reaches this line, so the target key always comes from slot
			// 100 of the registry data.
			m_newpwd = m_regNode.RegData[(uint)(m_cardtype == CardTypes.iCLASS ? 100 : 101)];

            byte[] cs = m_regNode.RegData[110u];
            // Example: stored bytes {0x12, 0x34} give 0x1234. The slot must hold at least two
            // bytes or the indexing throws.
            CredentialSignature = (ushort) (cs[0] << 8 | cs[1]);

            
			return true;
        }
        
        /// <summary>
        /// Clearing both lists makes the next GetTheNextAppArea rescan the new card, since it tests
        /// only index 0 for null.
        /// </summary>
        private void OnDeviceChanged(DirDeviceObject sender, DirVolumeChangedEventArgs e) {
            m_pinStatus = PinStatus.Unknown;
			m_availAppAreas[0] = m_availAppAreas[1] = null;
        }

        /// <summary>
        /// Fetches the area with Change access and reads its status. READY passes with iClassDef.
        /// PIN_REQUIRED tries m_pwd and then m_newpwd, and an exception from Authenticate counts as
        /// a failed try. Any other status passes with None. An exception from GetObject or
        /// GetAccessStatus gives false with Fail.
        /// </summary>
        private bool AuthAppArea(uint objId, out CurrentKey ck) {
            try {
                DirProtectedObject obj = ((DirProtectedDriver)m_devObject).GetObject(objId, AccessType.Change);
                AccessStatus status = obj.GetAccessStatus();
                if (status == AccessStatus.READY) {
                    ck = CurrentKey.iClassDef;
                    return true;
                } else if (status == AccessStatus.PIN_REQUIRED) {
                    ck = CurrentKey.Fail;
                    bool bPass = false;
                    if (m_pwd != null) {
                        try {
                            if (obj.Authenticate(null, m_pwd)) {
                                bPass = true;
                                ck = CurrentKey.CurrentKey;
                            }
                            else
                                ck = CurrentKey.Fail;
                        }
                        catch (Exception) {
                            ck = CurrentKey.Fail;
                        }
                    }
                    // The target key is tried only when there is no current password or the
                    // current password failed.
                    if (!bPass && m_newpwd != null) {
                        try {
                            if (obj.Authenticate(null, m_newpwd)) {
                                ck = CurrentKey.NewKey;
                                bPass = true;
                            }
                            else
                                ck = CurrentKey.Fail;
                        }
                        catch (Exception) {
                            ck = CurrentKey.Fail;
                        }
                    }
                    return bPass;
                }
                ck = CurrentKey.None;
            }
            catch  {
                ck = CurrentKey.Fail;
                return false;
            }
            return true;
        }

        // initialize App IDs on the card, for checking the MMP.
        protected void initIDs() {
            uint[] ids = m_devObject.GetSubObjectIDs(uint.MaxValue);
            m_availAppAreas[0] = new List<uint>();
            m_availAppAreas[1] = new List<uint>();
            if (ids != null) {
                for (int i = 0; i < ids.Length; ++i) {
                    initIDs(ids[i]);
                }
            }
        }
        
        /// <summary>
        /// Records one ID if it qualifies and then recurses into its sub-objects, so the whole
        /// subtree is visited whether or not the node itself was kept.
        /// </summary>
        private void initIDs(uint id) {
            //parse ID
            int book;
            int page;
            int appArea;
            int objType;
            bool option1;
            bool option2;
            bool option3;
            iClassObjIDBuilder.ParseID(id, out book, out option1, out page, out option2, out appArea, out option3, out objType);
            // An ID is a candidate only with the third option flag set and a position other than
            // book 0, page 0, area 0. IDs from books other than 0 and 1 are parsed but not kept.
            if (option3 && !((book == 0) && (page == 0) && (appArea == 0))) {
                if ((book == 0) || (book == 1)) m_availAppAreas[book].Add(id);
            }

            uint[] ids = m_devObject.GetSubObjectIDs(id);
            if (ids != null) {
                for (int i = 0; i < ids.Length; ++i) {
                    initIDs(ids[i]);
                }
            }
        }

        /// <summary>
        /// Scans the card lazily on first use. Returns the last candidate of book iB, or 0 as a
        /// sentinel when that book has none. Callers must Remove what they take, or they get the
        /// same ID again.
        /// </summary>
        private uint GetTheNextAppArea(int iB) {
            if (m_availAppAreas[0] == null) initIDs();

            if (m_availAppAreas[iB].Count == 0)
                return 0;

            return m_availAppAreas[iB].Last();
        }
        
        // search and assign the missing App areas to the memory map
        private bool AutoSearchMMP() {
            try {
                CurrentKey ck;

                uint[] mmp = this.MemoryMap;
                bool bError = false;
                int iB = 0;

                for (int i = 0; i < mmp.Length; ++i) {
                    int iBook = -1;
                    uint newid = mmp[i];
                    // Each replacement candidate goes back through AuthAppArea. Example: entry B
                    // fails and book 0 holds [C, A] with A already mapped, so A is dropped and C
                    // is tested next.
                    while (!AuthAppArea(newid, out ck)) {
                        // The book is parsed once, from the original entry, because later
                        // candidates come from the same book.
                        if (iBook == -1) {
                            int page, appArea, block;
                            bool option, option2, option3;
                            iClassObjIDBuilder.ParseID(mmp[i], out iBook, out option, out page, out option2, out appArea, out option3, out block);
                        }
                        if ((iBook != 0) && (iBook != 1))
                            throw new DirExceptionInvalidMemoryMap();
                        newid = GetTheNextAppArea(iBook);
                        // Skips areas already present in the map, so no area is assigned twice;
                        // the check sees entries replaced earlier in this loop.
                        while (newid != 0 && mmp.Any(a => a == newid)) {
                            m_availAppAreas[iBook].Remove(newid);
                            newid = GetTheNextAppArea(iBook);
                        }
                        // Removing the taken candidate makes the next failure move on. When newid
                        // is 0 this removes nothing.
                        m_availAppAreas[iBook].Remove(newid);
                        if (newid == 0) {
                            bError = true;
                            iB = iBook;
                            // The break leaves only the inner loop: this entry becomes 0 and the
                            // later entries are still processed, but the second pass overwrites
                            // every entry anyway.
                            break;
                        }
                    }
                    mmp[i] = newid;
                }
                if (bError) {
                    // Example: book 1 ran out, so the whole map is refilled from book 0.
                    int iBook = (iB != 0) ? 0 : 1;  // the opposite book

                    for (int i = 0; i < mmp.Length; ++i) {
                        // Every entry, including ones that passed in the first pass, takes the
                        // last remaining candidate of the opposite book; failing candidates are
                        // dropped until one authenticates.
                        uint newid = GetTheNextAppArea(iBook);
                        while (!AuthAppArea(newid, out ck)) {
                            m_availAppAreas[iBook].Remove(newid);
                            newid = GetTheNextAppArea(iBook);
                            while (newid != 0 && mmp.Any(a => a == newid)) {
                                m_availAppAreas[iBook].Remove(newid);
                                newid = GetTheNextAppArea(iBook);
                            }
                            if (newid == 0)
                                return false;   // do not have enough app areas
                        }

                        m_availAppAreas[iBook].Remove(newid);
                        mmp[i] = newid;
                    }
                }

                this.MemoryMap = mmp;
                
                return true;
            }
            catch{
            }

            return false;
        }

        /// <summary>
        /// Tries to reserve every mapped area. On failure it clears them again and, if allowed,
        /// remaps and retries recursively. The recursion ends because AutoSearchMMP returns false
        /// once no areas are left. The result is false when reservation did not succeed.
        /// </summary>
        public bool Reserve(bool bAutoMapMemory) {
            // A negative endindex makes ClearOrReserve cover the whole map.
            int dummy = -1;
            bool bRet = ClearOrReserve(ClearReserveMode.Reserve, ref dummy);
            if (!bRet) {
                // dummy still holds the index where Reserve stopped, so this Clear undoes only the
                // entries before it. Example: a failure at index 2 unlocks entries 0 and 1.
                ClearOrReserve(ClearReserveMode.Clear, ref dummy);
                if (bAutoMapMemory) {
                    if (!AutoSearchMMP())
                        return false;
                    bRet = Reserve(true);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Walks map entries 0 to endindex-1 and authenticates each one. On the first failure or
        /// exception it sets endindex to that index and returns false, which lets the caller undo
        /// only the entries already processed. An exception before the loop returns false and
        /// leaves endindex unchanged.
        /// </summary>
        private bool ClearOrReserve(ClearReserveMode mode, ref int endindex) {
            try {
                bool bClear = (mode == ClearReserveMode.Clear);

                uint[] mmp = this.MemoryMap;

                if (endindex < 0)
                    endindex = mmp.Length;

                for (int i = 0; i < endindex; ++i) {
                    try {
                        uint id = mmp[i];

                        CurrentKey ck;
                        if (AuthAppArea(id, out ck)) {
                            // Check mode needs only authentication, so nothing is locked or
                            // changed.
                            if (mode == ClearReserveMode.Check) continue;
                            if (mode == ClearReserveMode.Verify) {
                                // Verify rejects areas that are open without a password
                                // (iClassDef) or that passed with None.
                                if (ck != CurrentKey.CurrentKey && ck != CurrentKey.NewKey) {
                                    endindex = i;
                                    return false;
                                }
                                continue;
                            }
                            else {
                                using (DirProtectedObject obj = ((DirProtectedDriver)m_devObject).GetObject(id, AccessType.Change)) {
                                    byte[] targetpwd = null;
                                    
                                    bool dochange;
                                    if (bClear) {
                                        // Clear unlocks every area, but changes the password only
                                        // on areas that were opened with a password.
                                        obj.Unlock();
                                        dochange = (ck != CurrentKey.iClassDef);
                                        if (dochange) {
                                            int book, page, appArea, objType;
                                            bool opt1, opt2, opt3;
                                            iClassObjIDBuilder.ParseID(id, out book, out opt1, out page, out opt2, out appArea, out opt3, out objType);
                                            // The registry slot is derived from position. Example:
                                            // page 3, appArea 2 gives slot 7. page 0 with appArea 0
                                            // wraps to uint.MaxValue because of the unchecked
                                            // cast.
                                            uint regInfo = unchecked((uint)(page * 2 + appArea - 1));
                                            targetpwd = m_regNode.RegData[regInfo];
                                        }
                                    }
                                    else {
                                        // Reserve locks the area. It changes the password only if
                                        // the area is not already on the target key, a target key
                                        // exists, and DirHelper.Equals does not report m_pwd and
                                        // m_newpwd as equal.
                                        obj.Lock();
                                        dochange = ck != CurrentKey.NewKey && m_newpwd != null && !DirHelper.Equals(m_pwd, m_newpwd);
                                        if (dochange)
                                            targetpwd = m_newpwd;

                                    }
                                    if (dochange) {
                                        obj.ChangePassword(targetpwd);
                                    }
                                }
                            }
                        }
                        else {
                            endindex = i;
                            return false;
                        }
                    }
                    catch {
                        endindex = i;
                        return false;
                    }
                }
            }
            catch {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Unlocks and rekeys the whole map, stopping at the first area that fails.
        /// </summary>
        public bool Clear() {
            int dummy = -1;
            return ClearOrReserve(ClearReserveMode.Clear, ref dummy);
        }

        /// <summary>
        /// Answers only reference number 0: it advances refNum to 1 and returns Exist. Any other
        /// value returns false and leaves refNum unchanged.
        /// </summary>
        public bool Find(ref int refNum) {
            if (refNum == 0) {
                refNum = 1;
                return Exist;
            }
            return false;
        }
        #endregion

        #region InternalAccess

        public bool Exist {
            get {
                try {
                    return false;
                   
                }
                catch (Exception) {
                    return false;
                }
            }
        }


        /// <summary>
        /// Loads the card image from the device's configuration parameter, a jagged array of
        /// blocks. Block 0 of book 0 is set first so the card can report its page count. Then every
        /// page of book 0 is loaded, and book 1 follows at the next index. Example: 4 pages in book
        /// 0 and 3 in book 1 use blocks 0-3 and 4-6.
        /// </summary>
        public void Open() {
            try {
                byte[][] bytes = (byte[][])m_devObject.DeviceObject.ConfigParam;
                m_card = new iClassCard();
                m_card.SetBlock1(0, 0, bytes[0]);
                
                int numBlocks = m_card.GetNumPages(0);
                int c = 0;
                for (; c < numBlocks; ++c) {
                    m_card.SetBlock1(0, c, bytes[c]);
                }
                if (m_card.GetNumBooks() > 1) {
                    m_card.SetBlock1(1, 0, bytes[c++]);
                    int numBlocks1 = m_card.GetNumPages(1);
                    for (int i = 1; i < numBlocks1; ++i) {
                        m_card.SetBlock1(1, i, bytes[c++]);
                    }
                }

                List<DataLocation> erasurelist = new List<DataLocation>();
                // The erasure list filled here decides m_bExist: it is true when any location was
                // listed.
                this.mData.UseDefaultMMP(m_card, erasurelist);

                m_bExist = erasurelist.Count > 0;
            }
            catch (Exception) {
                throw new DirExceptionConfigTypeNotSupported();
            }
        }

        public void Close() {
        }

        /// <summary>
        /// Writes pending credential data and then updates the application tags. GetWriteInfo gives
        /// one write per call and advances fromInd, until it reports no more. Each non-empty write
        /// goes to its object after any password handling, and its location is recorded for the tag
        /// pass.
        /// </summary>
        public void Flush() {
            if (!m_bDirty) return;

            byte[] writeData;
            uint objId;
            DataLocation dataloc;
            List<DataLocation> writtenLocations = new List<DataLocation>();

            int fromInd = 0;
            bool again = true;
            do {
                again = this.mData.GetWriteInfo(this.m_card, out objId, out dataloc, out writeData, ref fromInd, this.CredentialSignature, true);
                if (writeData != null && writeData.Length > 0) {
                    using (DirProtectedObject dirProtObj = ((DirProtectedDriver)m_devObject).GetObject(objId, AccessType.Change)) {
                        bool forTag = true;
                        // Only objects at FORMAT access level get password handling; other objects
                        // are written directly.
                        if (dirProtObj.GetAccessLevel() == AccessLevel.FORMAT || dirProtObj.GetAccessLevel() == AccessLevel.FORMAT) {
                            // tag area
                            if (dirProtObj.GetAccessStatus() == AccessStatus.PIN_REQUIRED) {
                                bool bAuth = false;
                                if (this.m_pwd != null) {
                                    try {
                                        // Authentication here passes the application ID as the
                                        // user name, unlike AuthAppArea and CheckTargetPin, which
                                        // pass null.
                                        if (dirProtObj.Authenticate(m_appID.ToString(), m_pwd)) {
                                            bAuth = true;
                                        }
                                    }
                                    catch (Exception) {
                                    }
                                }
                                if (!bAuth && m_newpwd != null) {
                                    try {
                                        if (dirProtObj.Authenticate(m_appID.ToString(), m_newpwd)) {
                                            // The area already uses the target key, so no password
                                            // change is needed.
                                            forTag = false;
                                            bAuth = true;
                                        }
                                    }
                                    catch (Exception) {
                                    }
                                }
                                if (!bAuth) {
                                    throw new DirExceptionWrongPassword();
                                }
                            }

                            // Runs when m_pwd opened the area or no PIN was required, moving the
                            // area onto the target key before writing.
                            if (forTag)
                                dirProtObj.ChangePassword(m_newpwd);
                        }
                        dirProtObj.Value = writeData;
                        writtenLocations.Add(dataloc);
                    }
                }
            } while (again);


            //// compress data !
            for (int i = 0; i < writtenLocations.Count; ++i) {
                DataLocation t = writtenLocations.ElementAt(i);
                for (int j = i + 1; j < writtenLocations.Count; ++j) {
                    DataLocation tt = writtenLocations.ElementAt(j);
                    if (t.Book == tt.Book && t.Page == tt.Page) {
                        if (t.AppArea == tt.AppArea) {
                            writtenLocations.RemoveAt(j--);
                        }
                        else {
                            if (t.AppArea == 0)
                                writtenLocations.RemoveAt(j--);
                            else {
                                if (tt.AppArea == 0) {
                                    // The later entry already covers the page, so the earlier one
                                    // is removed. i-- with break makes the outer loop revisit the
                                    // same index.
                                    writtenLocations.RemoveAt(i--);
                                    break;
                                }
                                // Assigning through ElementAt compiles only because DataLocation
                                // is a class, so the list entry itself is changed.
                                writtenLocations.ElementAt(i).AppArea = 0;
                                writtenLocations.RemoveAt(j--);
                            }
                        }
                    }
                }
            }

            // Tag layout: area 0 puts the application ID in both 4-byte halves, area 1 in the
            // first half only and area 2 in the last half only. Any other area writes the 8 zero
            // bytes of a new array.
            foreach (DataLocation dl in writtenLocations) {
                byte[] appTag = DirDataConverter.UInt32ToBytes(m_appID);
                byte[] outdata = new byte[8];

                if (dl.AppArea == 0) {
                    Array.Copy(appTag, outdata, 4);
                    Array.Copy(appTag, 0, outdata, 4, 4);
                }
                else if (dl.AppArea == 1) {
                    outdata.Initialize();
                    Array.Copy(appTag, outdata, 4);
                }
                else if (dl.AppArea == 2) {
                    outdata.Initialize();
                    Array.Copy(appTag, 0, outdata, 4, 4);
                }

                // The tag object sits at app area 0 of the same book and page. Write failures on tags
                // are ignored, so a data write is not rolled back.
                uint id = iClassObjIDBuilder.MakeID(dl.Book, false, dl.Page, false, 0, false, (int)iClassObjType.Tag);

                using (DirProtectedObject dpobj = ((DirProtectedDriver)m_devObject).GetObject(id, AccessType.Change)) {
                    try {
                        dpobj.Value = outdata;
                    }
                    catch (Exception) {
                    }
                }
            }

            // Reached only if no write threw, so a failed Flush stays dirty and the next call
            // writes again.
            m_bDirty = false;
        }

        /// <summary>
        /// Updates half of the 8-byte tag for the page of the given ID, with no authentication
        /// attempt. Returns false on any exception, such as a tag value that is not a byte array or
        /// an appid shorter than 4 bytes.
        /// </summary>
        private bool WriteAppTagNoAuth(uint id, byte[] appid) {
            try {
                int book, page, appArea, objType;
                bool t1, t2, t3;
                iClassObjIDBuilder.ParseID(id, out book, out t1, out page, out t2, out appArea, out t3, out objType);
                uint tagid = iClassObjIDBuilder.MakeID(book, false, page, false, 0, false, (int)ObjType.Tag);
                using (DirProtectedObject obj = ((DirProtectedDriver)m_devObject).GetObject(tagid, AccessType.Change)) {
                    byte[] writeback = obj.Value as byte[];
                    // appArea 1 uses the first 4 bytes of the 8-byte tag and any other value uses the
                    // last 4. The other half is kept by reading the tag first.
                    if (appArea == 1) {
                        Array.Copy(appid, 0, writeback, 0, 4);
                    }
                    else {
                        Array.Copy(appid, 0, writeback, 4, 4);
                    }
                    obj.Value = writeback;
                }
                return true;
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// A new FmtProperty wrapper is created on every call; it keeps this driver and the ID.
        /// </summary>
        public ELBETO.iDirector.Driver.IDrvProperty GetProperty(ushort id) {
            return new FmtProperty(this, id);
        }

        #region object oriented manner
        /// <summary>
        /// Seven IDs: ID 2, which ConfigParam and DoConfig also use for the credential signature,
        /// then the pre and post keystroke IDs of all three credentials.
        /// </summary>
        public ushort[] GetPropertyIDs() {
            return new ushort[] {
                (ushort)2,
                (ushort)FmtProperty.MakeID(CredentialID.Credential1, KeyStrokesID.PreKeyStrokes),
                (ushort)FmtProperty.MakeID(CredentialID.Credential1, KeyStrokesID.PostKeyStrokes),
                (ushort)FmtProperty.MakeID(CredentialID.Credential2, KeyStrokesID.PreKeyStrokes),
                (ushort)FmtProperty.MakeID(CredentialID.Credential2, KeyStrokesID.PostKeyStrokes),
                (ushort)FmtProperty.MakeID(CredentialID.Credential3, KeyStrokesID.PreKeyStrokes),
                (ushort)FmtProperty.MakeID(CredentialID.Credential3, KeyStrokesID.PostKeyStrokes)
            };
		}

		/// <summary>
		/// Non-keystroke IDs are looked up as the resource named after their PropertyID value;
		/// keystroke IDs reuse the object naming.
		/// </summary>
		public string GetPropertyName(ushort id) {
			if(!FmtProperty.IsKeyStroke(id))
				return m_resMan.GetString(((PropertyID)id).ToString());

			return this.GetObjectName(id);
		}

		/// <summary>
		/// Same lookup as GetPropertyName, with "D" appended to the resource name for non-keystroke
		/// IDs.
		/// </summary>
		public string GetPropertyDescription(ushort id) {
			if(!FmtProperty.IsKeyStroke(id))
				return m_resMan.GetString(((PropertyID)id).ToString() + "D");
			
			return this.GetObjectDescription(id);
		}

        #endregion

        #region tree-structure-like object access manner
        // Property
        public ELBETO.iDirector.Driver.IDrvObject GetObject(uint id) {
            if (uint.MaxValue == id) return null;

            return new FieldObj(this, (int)id);
        }

        /// <summary>
        /// Only the first credential node and its data child are required; keystroke children and
        /// the other credentials are not.
        /// </summary>
        public bool IsRequired(uint id) {
            CredentialID cid;
            KeyStrokesID sid;
            FieldObj.ParseID(id, out cid, out sid);
            if (cid == CredentialID.Credential1 &&
                  (sid == KeyStrokesID.NA || sid == KeyStrokesID.Data))
                return true;
            
            return false;
        }

        /// <summary>
        /// The credential name comes from resource "name" plus its number. For a child, resource
        /// "nameX_" plus the child number is a format string whose {0} receives the credential
        /// name.
        /// </summary>
        public string GetObjectName(uint id) {
            CredentialID cid;
            KeyStrokesID sid;
            FieldObj.ParseID(id, out cid, out sid);
            
            string name = string.Format("name{0}", (int)cid);
            string nameString = m_resMan.GetString(name);
            
            if (sid == KeyStrokesID.NA) return nameString;

            name = string.Format("nameX_{0}", (int)sid);
            return string.Format(m_resMan.GetString(name), nameString);
        }

        /// <summary>
        /// Same scheme as GetObjectName, with the "Desc" and "DescX_" resources.
        /// </summary>
        public string GetObjectDescription(uint id) {
            CredentialID cid;
            KeyStrokesID sid;
            FieldObj.ParseID(id, out cid, out sid);

            string desc = string.Format("Desc{0}", (int)cid);
            string descString = m_resMan.GetString(desc);

            if(sid == KeyStrokesID.NA) return descString;

            desc = string.Format("DescX_{0}", (int)sid);
            return string.Format(m_resMan.GetString(desc), descString);
        }

        /// <summary>
        /// Credential nodes report the root uint.MaxValue as their parent; children report their
        /// credential node with KeyStrokesID.NA.
        /// </summary>
        public uint GetParentObjectID(uint id) {
            CredentialID cid;
            KeyStrokesID sid;
            FieldObj.ParseID(id, out cid, out sid);

            if (sid == KeyStrokesID.NA) return uint.MaxValue;
            else return FieldObj.MakeID(cid, KeyStrokesID.NA);
        }

        /// <summary>
        /// True only for the root and credential nodes, matching the levels GetSubObjectIDs
        /// expands.
        /// </summary>
        public bool HasSubObject(uint id) {
            if (id == uint.MaxValue) return true;

            CredentialID cid;
            KeyStrokesID sid;
            FieldObj.ParseID(id, out cid, out sid);

            return (sid == KeyStrokesID.NA);
        }

        /// <summary>
        /// The root gives three credential nodes. Credentials 1 and 2 give pre keystrokes, data and
        /// post keystrokes, credential 3 gives only data, and any leaf gives null.
        /// </summary>
        public uint[] GetSubObjectIDs(uint id) {
            // first level
            if (id == uint.MaxValue) {
                return new uint[] {
                    FieldObj.MakeID(CredentialID.Credential1, KeyStrokesID.NA),
                    FieldObj.MakeID(CredentialID.Credential2, KeyStrokesID.NA),
                    FieldObj.MakeID(CredentialID.Credential3, KeyStrokesID.NA)
                };
            }

            // first-second level
            
            CredentialID cid;
            KeyStrokesID sid;
            FieldObj.ParseID(id, out cid, out sid);

            if (sid == KeyStrokesID.NA) {
                if (cid == CredentialID.Credential1 || cid == CredentialID.Credential2)
                    return new uint[] {
                        FieldObj.MakeID(cid, KeyStrokesID.PreKeyStrokes),
                        FieldObj.MakeID(cid, KeyStrokesID.Data),
                        FieldObj.MakeID(cid, KeyStrokesID.PostKeyStrokes)
                    };
                else
                    return new uint[] {
                        FieldObj.MakeID(cid, KeyStrokesID.Data)
                    };
            }
            return null;
        }

        /// <summary>
        /// Adding objects always throws; the tree has a fixed shape.
        /// </summary>
        public void AddObject(uint curId, ref uint id, ref string objName
            , ObjectType objType, object customParam) {

            throw new DirExceptionFunctionNotSupported();
        }

        /// <summary>
        /// Removing objects always throws.
        /// </summary>
        public void RemoveObject(uint id) {
            throw new DirExceptionFunctionNotSupported();
        }
        #endregion
        #endregion  //[InternalAccess]

        #region IDrvMemoryMap Members

        /// <summary>
        /// True if the given card type support memory map
        /// </summary>
        public bool SupportMemoryMap {
            get { return true; }
        }
        /// <summary>
        /// True if memory mapping is allowed by this driver's configuration
        /// </summary>
        public bool AllowChangeMemoryMap {
            get { return true; }
        }

        public int RequiredMemorySpace {
            get { return 18; }
        }
        /// <summary>
        /// Get/Set the memory mapping for the current setting
        /// </summary>
        public uint[] MemoryMap {
            // Delegates to mData with the card image, so Open must have run.
            get {
                return this.mData.GetMemoryMap(m_card);
            }
            set {
                this.mData.SetMemoryMap(this.m_card, value);
            }
        }

        /// <summary>
        /// Verify if the new memory mapping is valid.
        /// Return true if the memory map is valid
        /// </summary>
        /// <param name="newMemoryMaping">The new memory mapping to be verified with</param>
        public bool VerifyMemoryMap(uint[] newMemoryMaping) {
            if (!this.mData.VerifyMemoryMap(m_card, newMemoryMaping))
                return false;

            CurrentKey ck;
            foreach (uint id in newMemoryMaping) {
                if (!AuthAppArea(id, out ck))
                    return false;
            }
            return true;
        }
        #endregion

        #region IDrvConfig Members

        /// <summary>
        /// No separate authenticator is returned; the caller is told to use Change access.
        /// </summary>
        public IDrvAuthentication GetConfigAuthenticator(out AccessType useAccessType) {
            useAccessType = AccessType.Change;
            return null;
        }

        public bool SupportConfig {
            get { return true; }
        }

        public bool ConfigRequirementLevel {
            get { return false; }
        }

        /// <summary>
        /// The same two names that DoConfig accepts as configuration types.
        /// </summary>
        public string[] SupportedConfigTypes {
            get {
                return new string[] { ReaderType.USB.ToString(), ReaderType.RS232.ToString() };
            }
        }

        public string ConfigType {
            get { return this.RdrType.ToString(); }
        }

        /// <summary>
        /// Packs only what needs saving. The signature is packed under ID 2, masked by
        /// EncryptCredSig, when it differs from the raw first two bytes of registry slot 110.
        /// Non-empty pre and post keystroke strings of credentials 1 to 3 are packed under their
        /// property IDs. Returns null when nothing was packed.
        /// </summary>
        public object ConfigParam {
            get {
                PropertyPacker pack = new ELBETO.iDirector.Driver.PropertyPacker();
                bool bNotEmpty = false;
                byte[] credstrchkinfo = this.m_regNode.RegData[110u];

                ushort storedSignature = (ushort)(credstrchkinfo[0] << 8 | credstrchkinfo[1]);

                if (storedSignature != this.CredentialSignature) {
                    byte[] credstrchkinfo_new = EncryptCredSig(
                        (byte)((CredentialSignature >> 8) & 0xff),
                        (byte)(CredentialSignature & 0xff));

                    pack.Put(2u, credstrchkinfo_new);
                    bNotEmpty = true;
                }

                for (int i = 1; i <= 3; ++i) {
                    RFIDDataBuffer buf = this.mData.GetDataBuf((CredentialID)i);
                    string str = buf.PreKeyStrokesString;
                    if (!string.IsNullOrEmpty(str)) {
                        uint id = FmtProperty.MakeID((CredentialID)i, KeyStrokesID.PreKeyStrokes);
                        pack.Put(id, str);
                        bNotEmpty = true;
                    }

                    str = buf.PostKeyStrokesString;
                    if (!string.IsNullOrEmpty(str)) {
                        uint id = FmtProperty.MakeID((CredentialID)i, KeyStrokesID.PostKeyStrokes);
                        pack.Put(id, str);
                        bNotEmpty = true;
                    }
                }

                if (bNotEmpty) return pack.Data;

                return null;
            }
        }

        public string ConfigTypeName {
            get {
                return m_resMan.GetString("configtypename");
            }
        }

        public string ConfigTypeDescription {
            get {
                return m_resMan.GetString("configtypedesc");
            }
        }

        public string ConfigParamName {
            get {
                return m_resMan.GetString("configparamname");
            }
        }

        public string ConfigParamDescription {
            get {
                return m_resMan.GetString("configparamdesc");
            }
        }

        /// <summary>
        /// Only the type names are compared, with the case-sensitive string !=, and the parameter
        /// is ignored.
        /// </summary>
        public CompatibleLevel GetCompatibleLevel(string targetConfigType, object targetParam) {
            if (ConfigType != targetConfigType)
                return CompatibleLevel.NotCompatible;
            else
                return CompatibleLevel.TypeAndParamsAreCompatible;
        }

        /// <summary>
        /// Four random bytes are followed by each signature byte XORed with two different random
        /// bytes. Example: buf[0] = 0x10 and b1 = 0x12 give buf[4] = 0x02, and buf[2] = 0x55 gives
        /// buf[6] = 0x47.
        /// </summary>
        private byte[] EncryptCredSig(byte b1, byte b2) {
            byte[] buf = new byte[8];
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create()) {
                rng.GetBytes(buf);
            }
            buf[4] = (byte)(buf[0] ^ b1);
            buf[5] = (byte)(buf[1] ^ b2);
            buf[6] = (byte)(buf[2] ^ b1);
            buf[7] = (byte)(buf[3] ^ b2);

            return buf;
        }

        /// <summary>
        /// Recovers both copies of each byte and reports whether they match. Example: 0x02 ^ 0x10
        /// and 0x47 ^ 0x55 both give 0x12. buf must hold at least 8 bytes.
        /// </summary>
        private bool DecryptCredSig(byte[] buf, out byte b1, out byte b2) {
            b1 = (byte)(buf[4] ^ buf[0]);
            b2 = (byte)(buf[5] ^ buf[1]);
            byte cb1 = (byte)(buf[6] ^ buf[2]);
            byte cb2 = (byte)(buf[7] ^ buf[3]);

            return (b1 == cb1 && b2 == cb2);
        }

        /// <summary>
        /// Parses the packed parameters from DoConfig's byte form: ID 2 sets the signature, and
        /// every other ID is read as a keystroke property. Then the config type must be USB or
        /// RS232, or it throws, after the packed values have already been applied.
        /// </summary>
        public bool DoConfig(string newConfigType, object optParams) {
            ReaderType newType;

            if (optParams != null) {
                ELBETO.iDirector.Driver.PropertyPacker pp = new ELBETO.iDirector.Driver.PropertyPacker(
                    (byte[])DirDataConverter.ConvertType(optParams, typeof(byte[])));
                uint id;
                byte[] buf;

                while (pp.Get(out id, out buf)) {
                    if (id == 2u) {
                        byte b1;
                        byte b2;
                        // A packed signature whose two copies disagree is rejected before
                        // CredentialSignature is changed.
                        if (!DecryptCredSig(buf, out b1, out b2))
                            throw new DirExceptionInvalidConfigParam();

                        this.CredentialSignature = (ushort)(b1 << 8 | b2);
                        continue;
                    }
                    
                    CredentialID cid;
                    KeyStrokesID sid;
                    FmtProperty.ParseID(id, out cid, out sid);

                    string value = (string)DirDataConverter.ConvertType(buf, typeof(string));
                    RFIDDataBuffer cdb = this.mData.GetDataBuf(cid);
                    // Any keystroke ID other than pre keystrokes is stored as post keystrokes.
                    if (sid == KeyStrokesID.PreKeyStrokes)
                        cdb.PreKeyStrokesString = value;
                    else
                        cdb.PostKeyStrokesString = value;
                }
            }

            if (DirHelper.EqualString(newConfigType, ReaderType.USB.ToString()))
                newType = ReaderType.USB;
            else if (DirHelper.EqualString(newConfigType, ReaderType.RS232.ToString()))
                newType = ReaderType.RS232;
            else
                throw new DirExceptionInvalidConfigType();

            // The reader type changes only when it differs, and both paths return false.
            if (newType == this.RdrType) {
                return false;
            }

            this.RdrType = newType;
            return false;
        }

        #endregion

        #region IDrvPropertyContainer Members

        public event DirDriverEventHandler DriverEventHandler;

        /// <summary>
        /// Raises a preview event first and then the property change with the old and new values;
        /// nothing is raised when no handler is attached.
        /// </summary>
        internal void FirePropertyChangeEvent(uint propID, object oldValue, object newValue) {
            if (this.DriverEventHandler != null) {
                DirEventArgs e = new DirEventArgs(DirEventArgType.PreviewValueChange);
                this.DriverEventHandler(this, e);

                e = new DirPropertyEventArgs(propID, oldValue, newValue);
                this.DriverEventHandler(this, e);
            }
        }
        #endregion

        #region IDrvAuthentication Members

        // device level (memory map, singature, reader type, etc. )
        public bool SupportAuthentication(AccessType at) {
            // Read and Change access can be authenticated; other access types report no
            // authentication support.
            return (at == AccessType.Read || at == AccessType.Change);
        }

        public IDrvAuthentication GetAuthenObject(AccessType accessType) {
            return this;
        }

        /// <summary>
        /// Enumerate, Format, Write and Change are allowed without a password; anything else, such
        /// as Read, is not.
        /// </summary>
        public bool AllowAccess(AccessType accessType) {
            if (accessType == AccessType.Enumerate ||
                accessType == AccessType.Format ||
                accessType == AccessType.Write ||
                accessType == AccessType.Change)
                return true;
            
            return false;
        }

        /// <summary>
        /// Unless forced, a cached Pass or NotPass is returned at once, and only Unknown leads to a
        /// real check. The check walks every write location as a dry run (last argument false).
        /// Each FORMAT-level object that is not ready must open with m_pwd or m_newpwd. The first
        /// one that does not opens caches NotPass; otherwise Pass is cached.
        /// </summary>
        public bool CheckTargetPin(bool bForceCheck) {
            if (!bForceCheck) {
                if (this.m_pinStatus != PinStatus.Unknown) {
                    uint sn = m_devObject.DeviceObject.VolumeSerialNumber;
                }
                if (this.m_pinStatus == PinStatus.Pass)
                    return true;
                else if (this.m_pinStatus == PinStatus.NotPass)
                    return false;
            }

            byte[] writeData;
            uint objId;
            int fromInd = 0;
            DataLocation dataloc;

            bool again = true;
            do {
                again = this.mData.GetWriteInfo(this.m_card, out objId, out dataloc, out writeData, ref fromInd, this.CredentialSignature, false);

                using (DirProtectedObject dirProtObj = ((DirProtectedDriver)m_devObject).GetObject(objId, AccessType.Change)) {

                    if (dirProtObj.GetAccessLevel() == AccessLevel.FORMAT || dirProtObj.GetAccessLevel() == AccessLevel.FORMAT) {
                        if (!dirProtObj.ReadyAccess()) {
                            if (this.m_pwd != null) {
                                try {
                                    // continue in a do-while jumps to the while (again) test, so a
                                    // successful key moves on to the next location, and using
                                    // still disposes the object.
                                    if (dirProtObj.Authenticate(null, m_pwd)) continue;
                                }
                                catch (Exception) {
                                }
                            }
                            if (this.m_newpwd != null) {
                                try {
                                    if (dirProtObj.Authenticate(null, m_newpwd)) continue;
                                }
                                catch (Exception) {
                                }
                            }
                            m_pinStatus = PinStatus.NotPass;
                            return false;
                        }
                    }
                }
            } while (again);

            m_pinStatus = PinStatus.Pass;
            return true;
        }

        /// <summary>
        /// Depends on the cached PIN check rather than on the password type.
        /// </summary>
        public AccessStatus AllowChangePassword(AccessType pwdType) {
            if (IsAuthenticated(pwdType))
                return AccessStatus.READY;
            else
                return AccessStatus.PIN_REQUIRED;
        }

        /// <summary>
        /// The access type is ignored, and a cached result is reused until a volume change resets
        /// it.
        /// </summary>
        public bool IsAuthenticated(AccessType accessType) {
            return CheckTargetPin(false);
        }

        /// <summary>
        /// Stores a copy of the password, so later changes to the caller's array do not affect it,
        /// and forces a fresh check against the card. On failure the previous password is restored;
        /// CheckTargetPin has already cached NotPass at that point.
        /// </summary>
        public bool Authenticate(string userName, byte[] pwd, AccessType at) {
            byte[] origpwd = m_pwd;
            if (pwd == null)
                m_pwd = null;
            else {
                m_pwd = new byte[pwd.Length];
                Array.Copy(pwd, m_pwd, pwd.Length);
            }

            if (!CheckTargetPin(true)) {
                m_pwd = origpwd;
                return false;
            }
            return true;
        }

        public void Deauthen(AccessType at) {
        }

        /// <summary>
        /// Changes only the in-memory target key; Reserve and Flush later put areas onto it. A null
        /// password takes registry slot 0. The existing m_newpwd buffer is reused when present.
        /// </summary>
        public void ChangePassword(byte[] pwd, AccessType at) {
            if (pwd == null) {
                pwd = m_regNode.RegData[0u];
            }
            if (m_newpwd == null) m_newpwd = new byte[pwd.Length];
            Array.Copy(pwd, m_newpwd, pwd.Length);
        }

        /// <summary>
        /// Minimum and maximum length are both 8, so passwords are exactly 8 bytes.
        /// </summary>
        public int GetMaxPasswordLength(AccessType at) {
            return 8;
        }

        public int GetMinPasswordLength(AccessType at) {
            return 8;
        }
        #endregion
    }
}
