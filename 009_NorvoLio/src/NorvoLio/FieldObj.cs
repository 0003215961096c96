/*
 * Exposes one credential field of the RFID data as a driver object. Its numeric ID packs a
 * credential number and a keystroke kind, and the constructor decodes both parts once. Writes go
 * to that credential's buffer in the shared driver data and set the driver's dirty flag, while
 * reads of the value are refused. Objects whose keystroke part is NA act as credential folders:
 * they allow more access types and own a memory map. The map is translated between per-block card
 * object IDs and the credential's stored location record (book, page, app area, start block, block
 * count).
 */
using ELBETO.iDirector;
using ELBETO.iDirector.Driver;
using iClassVolumeDriver = ELBETO.iDirector.Driver.iClassVolumeDriver;
using System;

namespace NorvoLio
{
    internal class FieldObj : IDrvLogicalData, IDrvAuthentication3, IDrvMemoryMap
    {
        private RFIDAppDriver m_driver;
        private uint mObjID;
        private CredentialID mCredID;
        private KeyStrokesID mKeyStrokesID;

        /// <summary>
        /// Credential numbers are used 1-based here: a credential with underlying value 1 reads
        /// mLocations[0], and a value of 0 would index -1 and fail.
        /// </summary>
        private DataLocation Location { get => m_driver.mData.mLocations[(int)mCredID - 1]; }

        /// <summary>
        /// Packs the credential into the thousands and the keystroke kind into the hundreds:
        /// underlying values 2 and 3 give 2300. ParseID reverses it (2300 / 1000 = 2, 2300 % 1000 /
        /// 100 = 3) and ignores the last two digits, so a keystroke value must stay below 10 to
        /// round-trip.
        /// </summary>
        internal static uint MakeID(CredentialID iCred, KeyStrokesID iKeyStrokes)
        {
            return (uint)iCred * 1000u + (uint)iKeyStrokes * 100u;
        }
        internal static void ParseID(uint id, out CredentialID iCred, out KeyStrokesID iKSs)
        {
            iCred = (CredentialID)(id / 1000);
            iKSs = (KeyStrokesID)(id % 1000 / 100);
        }

        public Type ValueType { get { return typeof(string); } }
        public bool Removed { get; private set; }

        public FieldObj(RFIDAppDriver drv, int iField)
        {
            m_driver = drv;
            
            // The raw field number is both kept as the ID and decoded, so ID and the credential
            // and keystroke parts always agree.
            mObjID = (uint)iField;

            ParseID((uint)iField, out mCredID, out mKeyStrokesID);
        }

        public uint ID { get { return mObjID; } }

        public bool Required
        {
            get
            {
                // True only for the NA (folder) object of Credential1; every other combination is
                // optional.
                return !(mCredID != CredentialID.Credential1 || mKeyStrokesID != KeyStrokesID.NA);
            }
        }
        public void Remove()
        {
            Removed = true;
        }

        public object Value
        {
            get
            {
                // The value is write-only through this object.
                throw new DirExceptionFunctionNotSupported();
            }
            set
            {
                // NA and Data objects both write the credential text; keystroke objects accept a
                // single string or an array of strings and use the buffer setter matching the
                // runtime type.
                var buf = Data.GetDataBuf(mCredID);
                switch (mKeyStrokesID)
                {
                    case KeyStrokesID.NA:
                    case KeyStrokesID.Data:
                        buf.CredentialText = (string)value;
                        break;
                    case KeyStrokesID.PreKeyStrokes:
                        if (value.GetType() == typeof(string))
                            buf.PreKeyStrokesString = (string)value;
                        else if (value.GetType() == typeof(string[]))
                            buf.PreKeyStrokes = (string[])value;
                        else
                            buf.PreKeyStrokesString = (string)value;
                        break;
                    case KeyStrokesID.PostKeyStrokes:
                        if (value.GetType() == typeof(string))
                            buf.PostKeyStrokesString = (string)value;
                        else if (value.GetType() == typeof(string[]))
                            buf.PostKeyStrokes = (string[])value;
                        else
                            buf.PostKeyStrokesString = (string)value;
                        break;
                }
                // Runs after every switch outcome, so the driver sees a pending change even when
                // the keystroke kind matched no case.
                m_driver.m_bDirty = true;
            }
        }

        public bool VerifyValue(object value)
        {
            var buf = Data.GetDataBuf(mCredID);
            switch (mKeyStrokesID)
            {
                case KeyStrokesID.NA:
                case KeyStrokesID.Data:
                    // Text fields only need a non-empty string; a non-string value makes the cast
                    // throw instead of returning false.
                    return !string.IsNullOrEmpty((string)value);

                case KeyStrokesID.PreKeyStrokes:
                case KeyStrokesID.PostKeyStrokes:
                    // Keystroke checks are delegated to the credential's buffer through the
                    // overload matching the runtime type; other types are rejected.
                    if (value.GetType() == typeof(string))
                        return buf.VerifyKeyStrokes((string)value);
                    else if (value.GetType() == typeof(string[]))
                        return buf.VerifyKeyStrokes((string[])value);
                    else
                        return false;
                    break;
            }
            return false;
        }

        private RFIDData Data { get { return m_driver.mData; } }

        private bool IsCredTextObj { get { return mKeyStrokesID == KeyStrokesID.Data; } }
        private bool IsKeyStrokeObj { get { return mKeyStrokesID == KeyStrokesID.PostKeyStrokes || mKeyStrokesID == KeyStrokesID.PreKeyStrokes; } }
        private bool IsCredFolderObj { get { return mKeyStrokesID == KeyStrokesID.NA; } }

        public bool GetAuthenObject(AccessType at, out IDrvAuthentication authObj)
        {
            // The driver itself is handed out as the authentication object for every field and
            // every access type, so this always succeeds.
            authObj = m_driver;
            return true;
        }

        public bool AllowAccess(AccessType accessType)
        {
            // Folder objects allow Management, Enroll, Modify and ReadOnly; text and keystroke
            // objects allow only Enroll.
            return IsCredFolderObj ? (accessType == AccessType.Management || accessType == AccessType.Enroll || accessType == AccessType.Modify || accessType == AccessType.ReadOnly) : accessType == AccessType.Enroll;
        }

        public bool SupportMemoryMap { get { return IsCredFolderObj; } }

        public bool AllowChangeMemoryMap { get { return true; } }

        public int RequiredMemorySpace { get { return 8; } }

        public uint[] MemoryMap
        {
            get
            {
                var loc = Location;
                var each_obj_ids = new System.Collections.Generic.List<uint>();

                // One object ID is produced per reserved block: StartBlock 6 with 3 reserved gives
                // blocks 6, 7 and 8, and zero reserved gives an empty array.
                int max_block = loc.NumBlocksReserved + loc.StartBlock;
                int aa = loc.AppArea;
                for (int block = loc.StartBlock; block < max_block; block++)
                {
                    // A stored AppArea of 0 or below means the blocks may differ, so each block's
                    // app area is read from the card instead.
                    if (loc.AppArea <= 0)
                        aa = m_driver.m_card.GetBlockAA(loc.Book, loc.Page, block);
                    each_obj_ids.Add(iClassVolumeDriver.iClassObjIDBuilder.MakeID(loc.Book, false, loc.Page, false, aa, false, block));
                }
                return each_obj_ids.ToArray();
            }
            set
            {
                int iBook = -1;
                int iPage = -1;
                int iAppArea = -1;
                // iStBlk starts at 255 so the first block read becomes the minimum; iNumBlk ends
                // up holding the highest block, not a count.
                int iStBlk = 255;
                int iNumBlk = 0;
                bool bMixAppArea = false;
                foreach (var id in value)
                {
                    int book, page, block, clsAA;
                    bool useBook, usePage, useAppArea;
                    iClassVolumeDriver.iClassObjIDBuilder.ParseID(id, out book, out useBook, out page, out usePage, out clsAA, out useAppArea, out block);
                    if (!iClassVolumeDriver.iClassObjIDBuilder.CheckParams(book, useBook, page, usePage, clsAA, useAppArea, block, m_driver.m_card))
                        throw new DirExceptionObjectNotFound();
                    if (iBook == -1)
                    {
                        iBook = book;
                        iPage = page;
                        iAppArea = clsAA;
                    }
                    else
                    {
                        // All IDs must share one book and page; differing app areas are allowed
                        // but recorded as mixed.
                        if (iBook != book || iPage != page) throw new DirExceptionInvalidMemoryMap();
                        if (clsAA != iAppArea)
                            bMixAppArea = true;
                    }
                    if (block < iStBlk) iStBlk = block;
                    if (block > iNumBlk) iNumBlk = block;
                }

                // An empty map clears the reservation and leaves the other location fields as they
                // were.
                if (iBook == -1)
                {
                    Location.NumBlocksReserved = 0;
                    return;
                }
                Location.AppArea = 0;
                Location.Book = (byte)iBook;
                Location.Page = (byte)iPage;
                // Mixed app areas are stored as 0, which the getter reads back as per-block card
                // lookups.
                Location.AppArea = (byte)(bMixAppArea ? 0 : iAppArea);
                Location.StartBlock = (byte)iStBlk;
                // The reservation spans the lowest to the highest block and fills gaps: blocks 6
                // and 9 give StartBlock 6 with 4 reserved blocks.
                Location.NumBlocksReserved = (byte)(iNumBlk - iStBlk + 1);
            }
        }

        /// <summary>
        /// Applies the same book and page rule as the setter but reports failure as false instead
        /// of throwing; an empty array passes.
        /// </summary>
        public bool VerifyMemoryMap(uint[] newMemoryMaping)
        {
            int book = -1, page = -1;
            foreach (var id in newMemoryMaping)
            {
                int iBook, iPage, iClsBlkAA, iBlock;
                bool bUseBook, bUsePage, bUseClsBlkAA;
                try
                {
                    iClassVolumeDriver.iClassObjIDBuilder.ParseID(id, out iBook, out bUseBook, out iPage, out bUsePage, out iClsBlkAA, out bUseClsBlkAA, out iBlock);
                }
                catch (Exception)
                {
                    return false;
                }
                // Blocks below 6 are rejected only here, since the setter does not apply this
                // limit; callers that need it must call this before assigning MemoryMap.
                if (iBlock < 6)
                    return false;
                if (!iClassVolumeDriver.iClassObjIDBuilder.CheckParams(iBook, bUseBook, iPage, bUsePage, iClsBlkAA, bUseClsBlkAA, iBlock, m_driver.m_card))
                    return false;
                if (book == -1)
                {
                    book = iBook; page = iPage;
                }
                else if (book != iBook || page != iPage)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
