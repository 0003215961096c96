/*
 * Adapts a card reader to the host's IDeviceDriver interface and shows the card as a tree of
 * objects: a root (uint.MaxValue), sectors, data blocks and sector keys. Each object has a numeric
 * ID that MiFareCard builds and parses. Every member that touches Card goes through Reader, so
 * Open or DoConfig must run first. DoConfig swaps the reader for another card type and connects it
 * on the port that OnLoad stored. Access conditions come from ReadTrailer, which authenticates and
 * fills the card's block cache; AccessBytes and AccessBits then decode the trailer.
 */
using System.Text;
using System.Resources;
using ELBETO.iDirector;
using ELBETO.iDirector.Driver;

namespace MiFareReaderDriver
{
    public class Driver : IDeviceDriver
    {
        private DirDriverObject m_L1;
        public ResourceManager m_resMan;
        public MiFareReader Reader;
        /// <summary>
        /// Throws NullReferenceException until Open or DoConfig has assigned Reader.
        /// </summary>
        public MiFareCard Card { get { return Reader.Card; } }
        /// <summary>
        /// Returns null when the trailer cannot be read because both keys fail. Otherwise it throws
        /// ArgumentException if the trailer's access bytes fail the inverted-copy check.
        /// </summary>
        public AccessBytes GetAccessBytes(int iSec)
        {
            byte[] trailer = ReadTrailer(iSec);
            if (trailer == null) return null;
            return new AccessBytes(trailer[6], trailer[7], trailer[8]);
        }
        /// <summary>
        /// OnLoad overwrites this value, and DoConfig connects to whatever it holds.
        /// </summary>
        string m_port = "Fake Port";
        public Driver()
        {
            // The name, descriptions and object labels are looked up by key in the embedded
            // strings resource through this manager.
            m_resMan = new ResourceManager("MiFareReaderDriver.strings", typeof(Driver).Assembly);
        }
        #region IDeviceDriver 成员

        public string Name
        {
            get { return m_resMan.GetString("DrvName"); }
        }

        public string Description
        {
            get { return m_resMan.GetString("DrvDesc"); }
        }

        #endregion

        #region IDevice 成员

        public string Port
        {
            get { return m_port; }
        }



        /// <summary>
        /// The serial number comes from Reader.ReadCSN on each call, whatever bForceRead is.
        /// </summary>
        public void GetVolumeSerialNumber(out byte[] sn, bool bForceRead)
        {
            sn = Reader.ReadCSN();
        }
        #endregion

        #region IDriver 成员

        /// <summary>
        /// Only records the host object and the port; no reader is created or connected here.
        /// </summary>
        public virtual void OnLoad(DirRegDevice drvReg, string portName,
            ELBETO.iDirector.Driver.IDeviceDriver defVol,
            DirDriverObject This)
        {
            m_L1 = This;
            m_port = portName;
        }

        public virtual string[] SupportedPorts
        {
            get
            {
                // Builds a separate reader just to list ports, so this does not depend on Reader
                // having been assigned.
                MiFareReader dummyReader = new MiFareReader(MiFareCardType.MiFareLight);
                return dummyReader.GetSupportedPorts();
            }
        }

        /// <summary>
        /// Open does not call Connect; in this class only DoConfig connects a reader to m_port.
        /// </summary>
        public virtual void Open()
        {
            //note default is 1K
            Reader = new MiFareReader(MiFareCardType.MiFare1K);
            
        }

        public virtual void Close()
        {
        }

        public virtual void Flush()
        {
        }

        /// <summary>
        /// Offers no authenticator and tells the caller that configuration needs read-write access.
        /// </summary>
        public IDrvAuthentication GetConfigAuthenticator(out AccessType useAccessType)
        {
            useAccessType = AccessType.ReadWrite;
            return null;
        }


        public virtual bool SupportConfig
        {
            get { return true; }
        }


        public bool ConfigRequirementLevel
        {
            get
            {
                return false;
            }
        }

        public string ConfigType
        {
            get { return Card.ConfigType; }
        }

        public object ConfigParam
        {
            get { return null; }
        }

        public string ConfigTypeName
        {
            get { return m_resMan.GetString("configtypename"); }
        }

        public string ConfigTypeDescription
        {
            get { return m_resMan.GetString("configtypedesc"); }
        }

        public string ConfigParamName
        {
            get { return m_resMan.GetString("configparamname"); }
        }

        public string ConfigParamDescription
        {
            get { return m_resMan.GetString("configparamdesc"); }
        }

        /// <summary>
        /// Differs from GetCompatibleLevel only on a mismatch: here a different card type is
        /// Incompatible, there it is Confirmable.
        /// </summary>
        public CompatibleLevel GetCompatibleLevelLogic(string targetConfigType, object targetParam)
        {
            if (ConfigType != targetConfigType)
                return CompatibleLevel.Incompatible;

            return CompatibleLevel.Connectable;
        }

        public CompatibleLevel GetCompatibleLevel(string targetConfigType, object targetParam)
        {
            if (ConfigType != targetConfigType) return CompatibleLevel.Confirmable;

            return CompatibleLevel.Connectable;

        }

        /// <summary>
        /// TranslateCardType throws ArgumentException for an unknown name. If the type differs from
        /// the current one, a new reader replaces the old one and connects on m_port. Returns
        /// false, with nothing changed, when the type is already current.
        /// </summary>
        public bool DoConfig(string newConfigType, object configParea)
        {
            MiFareCardType preCt = Card.CardType;
            MiFareCardType newct = MiFareCard.TranslateCardType(newConfigType);
            if (preCt != newct)
            {
                Reader = new MiFareReader(newct);
                Reader.Connect(m_port);
                return true;
            }
            return false;


        }

        public string[] SupportedConfigTypes
        {
            get { return MiFareCard.SupportedConfigTypes; }
        }



        #endregion

        #region IDrvObject 成员

        /// <summary>
        /// Driver-level access is granted only for Admin.
        /// </summary>
        public bool AllowAccess(AccessType at)
        {
            if (at == AccessType.Admin) return true;
            return false;
        }


        /// <summary>
        /// PurseObjID's outputs land in locals with swapped names: iblk gets the sector index and
        /// isec the block index. Example on a 1K card: block ID 22 is in sector 5, so its parent is
        /// 1005; key ID 2005 also gives 1005; a sector's parent is the root uint.MaxValue.
        /// </summary>
        public uint GetParentObjectID(uint id)
        {
            int isec, iblk;
            bool bid1, bid2, bid3, bkeya;
            MiFareCard.PurseObjID(id, out iblk, out bid1, out isec, out bid2, out bkeya, out bid3);
            if (bid1) //sector
            {
                return uint.MaxValue;

            }
            if (bid2)//block
            {
                iblk = Card.CalcuSectorID(isec);
                return MiFareCard.MakeObjID_Sec(iblk);
            }
            //key
            return MiFareCard.MakeObjID_Sec(iblk);
        }

        /// <summary>
        /// The root lists sector IDs 1000 up to 1000 + TotalSectors - 1. A card with no sectors
        /// lists the blocks of sector 0 instead, which is empty for DesFire. For a sector ID, the
        /// data blocks start at CalcuSectBlk0 and leave out the trailer: 1K sector 5 gives 20, 21,
        /// 22 and sector 0 gives 1, 2. Blocks and keys have no children and return null.
        /// </summary>
        public uint[] GetSubObjectIDs(uint id)
        {
            if (id == uint.MaxValue) //card
            {
                int isec = Card.TotalSectors;
                if (isec > 0)
                {
                    uint[] full = new uint[isec];
                    for (int i = 0; i < isec; i++)
                        full[i] = MiFareCard.MakeObjID_Sec(i);
                    return full;
                }
                else //no sector, send blocks
                {
                    int size = Card.GetNumBlocks(0);
                    uint[] full = new uint[size];
                    for (int i = 0; i < size; i++)
                        full[i] = MiFareCard.MakeObjID_Blk(i);
                    return full;
                }
            }
            int iblk; int isec2;
            bool bid1, bid2, bid3, bkeya;
            MiFareCard.PurseObjID(id, out isec2, out bid1, out iblk, out bid2, out bid3, out bkeya);
            if (bid1) //sector
            {
                int size = Card.GetNumBlocks(isec2);
                uint[] full = new uint[size];
                int iblk0 = Card.CalcuSectBlk0(isec2);
                for (int i = 0; i < size; i++)
                    full[i] = MiFareCard.MakeObjID_Blk(i + iblk0);
                return full;
            }
            return null;

        }

        /// <summary>
        /// The root has no object. Sector IDs become MiFareContObj and block IDs MiFareDataObj;
        /// anything else becomes a MiFareKeyObj, with bid3 holding the Key A flag.
        /// </summary>
        public ELBETO.iDirector.Driver.IDrvObject GetObject(uint id)
        {
            if (id == uint.MaxValue) return null;
            int isec; int iblk;
            bool bid1, bid2, bid3, bkeya;
            MiFareCard.PurseObjID(id, out isec, out bid1, out iblk, out bid2, out bid3, out bkeya);
            if (bid1)
                return new MiFareContObj(this, id, isec);
            else if (bid2)
                return new MiFareDataObj(this, id, iblk);
            return new MiFareKeyObj(this, id, isec, bid3, AccessType.ReadWrite);
        }

        #endregion


        #region Accessbits related

        /// <summary>
        /// Unlike MiFareCard.GetBlockAccessCondition, this may authenticate and read the trailer
        /// when it is not cached. Example on a 1K card: block 22 is in sector 5 and uses group 22 %
        /// 4 = 2. Returns Unknown when the trailer cannot be read.
        /// </summary>
        public AccessCondition GetReadCondition(int iBlk)
        {
            int iSec = Card.CalcuSectorID(iBlk);
            int iACBID = Card.GetBlockAccessConditionID(iBlk);
            AccessBytes acs = GetAccessBytes(iSec);
            if (acs != null)
                return AccessBits.GetReadConditionData(acs.ACBs[iACBID]);
            return AccessCondition.Unknown;
        }

        /// <summary>
        /// Same path as GetReadCondition, but ends in the data write lookup.
        /// </summary>
        public AccessCondition GetWriteCondition(int iBlk)
        {
            int iSec = Card.CalcuSectorID(iBlk);
            int iACBID = Card.GetBlockAccessConditionID(iBlk);
            AccessBytes acs = GetAccessBytes(iSec);
            if (acs == null) return AccessCondition.Unknown;
            return AccessBits.GetWriteConditionData(acs.ACBs[iACBID]);
        }

        #endregion

        #region IDrvObjConfig 成员

        public bool IsRequired(uint id)
        {
            return false;
        }

        /// <summary>
        /// Sector and block labels come from resource format strings filled in with the index; key
        /// IDs are named from their Key A flag.
        /// </summary>
        public string GetObjectName(uint id)
        {
            int isec; int iblk;
            bool bid1, bid2, bid3, bkeya;
            MiFareCard.PurseObjID(id, out isec, out bid1, out iblk, out bid2, out bid3, out bkeya);
            if (bid1) return string.Format(m_resMan.GetString("sector"), isec);
            if (bid2) return string.Format(m_resMan.GetString("block"), iblk);
            if (!bid3) return "KeyB";
            return "KeyA";
        }

        /// <summary>
        /// Splits IDs as GetObjectName does, but uses the description resources, and the root is
        /// described as "/".
        /// </summary>
        public string GetObjectDescription(uint id)
        {
            if (id == uint.MaxValue) return "/";
            int isec; int iblk;
            bool bid1, bid2, bid3, bkeya;
            MiFareCard.PurseObjID(id, out isec, out bid1, out iblk, out bid2, out bid3, out bkeya);
            if (bid1) return string.Format(m_resMan.GetString("sector_des"), isec);
            if (bid2) return string.Format(m_resMan.GetString("block_des"), iblk);
            if (!bid3) return "KeyB";

            return "KeyA";
        }

        /// <summary>
        /// The object tree is fixed by the card layout, so adding objects is rejected.
        /// </summary>
        public void AddObject(uint curId, ref uint id, ref string objName,
            ObjectType objType,
            object customParam)
        {
            throw new DirExceptionFunctionNotSupported();
        }

        public void RemoveObject(uint id)
        {
            throw new DirExceptionFunctionNotSupported();
        }

        #endregion
        #region IDrvNotif 成员

        public event DirDriverEventHandler DriverEventHandler;


        /// <summary>
        /// Returns the cached trailer when there is one. Otherwise it authenticates the trailer
        /// block with the cached Key A, retries with the cached Key B, and returns null if both
        /// fail. On success the block read is copied into the cache, so later calls skip the
        /// reader. On a cache miss the array returned is the one from ReadBlock, not the cached
        /// copy.
        /// </summary>
        internal byte[] ReadTrailer(int iSec)
        {
            int iBlk = Card.GetSectorTrailerBlockID(iSec);
            byte[] blkbuff = Card.GetBuffData(iBlk);

            if (blkbuff == null)
            {
                byte[] key = Card.GetSectorKey(iSec, true);


                bool ok = Reader.Authen(iBlk, true, key);

                if (!ok)
                {
                    key = Card.GetSectorKey(iSec, false);
                    ok = Reader.Authen(iBlk, false, key);
                }


                if (!ok) { return null; }

                blkbuff = Reader.ReadBlock(iBlk);
                Card.SetBuffData(iBlk, blkbuff);
                return blkbuff;
            }

            return blkbuff;
        }

        /// <summary>
        /// Works like the one-argument ReadTrailer, but the Key A attempt uses the supplied key;
        /// the retry still uses the cached Key B. The supplied key is not stored in the cache.
        /// </summary>
        internal byte[] ReadTrailer(int iSec, byte[] key)
        {
            int iBlk = Card.GetSectorTrailerBlockID(iSec);
            byte[] blkbuff = Card.GetBuffData(iBlk);

            if (blkbuff == null)
            {

                bool ok = Reader.Authen(iBlk, true, key);
                if (!ok)
                {
                    key = Card.GetSectorKey(iSec, false);
                    ok = Reader.Authen(iBlk, false, key);
                }

                if (!ok) { return null; }

                blkbuff = Reader.ReadBlock(iBlk);
                Card.SetBuffData(iBlk, blkbuff);
                return blkbuff;
            }

            return blkbuff;
        }

        #endregion
    }
}
