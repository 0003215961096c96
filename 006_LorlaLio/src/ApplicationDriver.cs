using ELBETO.iDirector;
using ELBETO.iDirector.Driver;
using System;
using System.Collections.Generic;
using System.Linq;


namespace LorlaLio
{
    /// <summary>
    /// Application driver that detects which access-control formats match the data object on the
    /// card, exposes the decoded fields as read-only sub-objects, and lets the user choose among
    /// the matching formats.
    /// </summary>
    public class FmtAppDriver : IApplicationDriver
    {
        private CardType        m_volType;
        private bool            m_bOpen = true;
        private DirProtectedDevice m_devObject;
        private Format          m_format;
        internal byte[]         m_data;
        /// <summary>
        /// Format indices that matched the cached card data; cleared together with m_data when the
        /// reader or card changes, so the two always describe the same card.
        /// </summary>
        public List<int>        m_matchFmts = new List<int>();
        internal DirDriverObject m_L1;
        internal System.Resources.ResourceManager m_resMan;
        /// <summary>
        /// Memory map used for iClass volumes; all other volume types use map 0.
        /// </summary>
        private static uint     iClassMM = 1900;

        public FmtAppDriver()
        {
            m_resMan = new System.Resources.ResourceManager("LorlaLio.strings", GetType().Assembly);
        }

        public Format Format
        {
            get { return m_format; }
        }

        /// <summary>
        /// Reads the format from the object in memory map 0
        /// </summary>
        /// <returns></returns>
        internal byte[] ReadFmtData()
        {
            // The object is always opened through MemoryMap[0], so the volume type set in OnLoad
            // decides which block is read.
            using (DirProtectedObject protObj = ((DirProtectedDriver)m_devObject).GetObject(MemoryMap[0], AccessType.Read))
            {
                m_data = protObj.Value as byte[];
                if (m_data == null)
                    return null;

                // Check if the sentinel bit is set (it will be for most cards)
                bool bSentinelBit = true;
                // Property 0xFF00 is read only when the device offers it; any failure or a
                // non-bool value leaves the sentinel flag at its default of true.
                try
                {
                    if (m_devObject is IDrvPropertyContainer)
                        bSentinelBit = (bool)((IDrvPropertyContainer)m_devObject).GetProperty(0xFF00).Value;
                }
                catch (Exception) { }

                // special feature for appliers with a blank card 
                // (assuming ID object exist on memory map 0, we still need to set format)
                bool allZero = Array.TrueForAll<byte>(m_data, (b) => { return (b == 0); });
                
                // Start at 0 so that a card with no match still has a valid selection rather than
                // the -1 left by Format.init.
                m_format.m_iCurIndex = 0;
                // detect all possible format on the card
                for (int i = 0; i < m_format.FormatCount; i++)
                {
                    // An all-zero card makes every loaded format count as a match, so a blank card
                    // can still be given a format. Otherwise DirDetectFmt returns a negative value
                    // for no match.
                    int iFmt = allZero ? i : FormatAPI.DirDetectFmt(m_data, m_data.Length, bSentinelBit, i);
                    if (iFmt >= 0)
                    {
                        m_format.m_iCurIndex = iFmt;
                        // m_matchFmts is not cleared here, so a second read without a device
                        // change event would add duplicate indices.
                        m_matchFmts.Add(iFmt);
                    }
                }

                // if more than one format were found, use the first one
                if (m_matchFmts.Count > 0)
                    m_format.m_iCurIndex = m_matchFmts.ElementAt(0);

                return m_data;
            }
        }

        #region IApplicationDriver Members

        /// <summary>
        /// Name of the application driver
        /// </summary>
        public string Name
        {
            get { return "ELBETO Access Control Application"; }
        }

        /// <summary>
        /// Description of the application driver
        /// </summary>
        public string Description
        {
            get { return m_resMan.GetString("AppDrvDesc"); }
        }

        /// <summary>
        /// Device changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeviceChanged(IDriver sender, DirEventArgs e)
        {
            // Only a reader or card change makes the cached data stale; other events keep the
            // cache and the matched list.
            if ((e.EventType == DirEventArgType.ReaderChanged) || (e.EventType == DirEventArgType.CardChanged))
            {
                m_data = null;
                m_matchFmts.Clear();
            }
        }

        /// <summary>
        /// Event to let the dirver perform tasks after it being loaded.
        /// This is irrelavant to be loaded OR reloaded
        /// Check <see cref="ELBETO.iDirector.Driver.IApplicationDriver.Reserve()"/> for reserving objects
        /// </summary>
        public bool Reserve(bool bAutoMapMemory)
        {
            try
            {
                // Locks the format object so it stays on memory map 0. An exception while opening
                // or locking is reported as false.
                using (DirProtectedObject protObj = ((DirProtectedDriver)m_devObject).GetObject(MemoryMap[0], AccessType.Read))
                    protObj.Lock();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This function should always search for just ONE data object.
        /// So parameter <c>iStartIndex</c> is ignored
        /// This object won't write until <see cref="ELBETO.iDirector.Driver.IApplicationDriver.Flush()"/> is called
        /// Same as most of the function calls, this function is asserted to be different instance by different data stream
        /// </summary>
        public bool Find(ref int refNum)
        {
            // Only one data object exists: the first call (refNum 0) reports whether it is present
            // and sets refNum to 1, and any later call ends the search.
            if (refNum == 0)
            {
                refNum = 1; // this parameter should indicate it is still searching or done, see the next function for details
                return Exist;
            }
            else
                return false;
        }

        /// <summary>
        /// This function should hide the specified memory field (write all 0).
        /// The driver keeps a copy of the data within this object. 
        /// Anything that is not within the mapping window(fields) 
        /// is guaranteed to be intact after <see cref="ELBETO.iDirector.Driver.IApplicationDriver.Flush()"/> is called
        /// return false for Failure (the call needs to be cached and re-performed during <see cref="ELBETO.iDirector.Driver.IApplicationDriver.Flush()"/>)
        /// </summary>
        public bool Clear()
        {
            try
            {
                // Unlocks the object reserved in Reserve. The method returns true when the unlock
                // succeeds and false when it throws.
                using (DirProtectedObject protObj = ((DirProtectedDriver)m_devObject).GetObject(MemoryMap[0], AccessType.Read))
                    protObj.Unlock();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool OnLoad(DirRegApplication drvReg,
                                 uint devDrvID,
                                 DirProtectedDevice devObj,
                                 DirApplicationObject This)
        {
            // Only iClass and Prox volumes are accepted; any other volume type throws, and the
            // driver then keeps no device or format state.
            if (DirHelper.EqualString(drvReg.VolumeType.Name, "iCLASS"))
                m_volType = CardType.iClass;
            else if (DirHelper.EqualString(drvReg.VolumeType.Name, "Prox"))
                m_volType = CardType.Prox;
            else 
                throw new DirExceptionVolumeTypeNotSupported(drvReg.VolumeType.Name);

            m_L1 = This;
            m_devObject = devObj;
            // Format loads the DER and EFI definitions in its constructor, so the format files are
            // read once for each load of the driver.
            m_format = new Format(this);

            // Subscribing to device notifications is what clears the cached card data on a reader
            // or card change. Devices without IDrvNotif keep the first data read.
            if (m_devObject is IDrvNotif)
                ((IDrvNotif)m_devObject).DriverEventHandler += OnDeviceChanged;

            return true;
        }

        public void Open()
        {
            try
            {
                // The card is read only once; later opens reuse m_data until a device change event
                // clears it.
                if (m_data == null)
                    ReadFmtData();
            }
            catch (Exception)
            {
                // A read failure still leaves a usable first format selected instead of -1.
                m_format.m_iCurIndex = 0;
            }
            m_bOpen = true;
        }

        public void Close()
        {
            m_bOpen = false;
        }

        public void Flush()
        {
        }

        public bool AllowAccess(AccessType accessType)
        {
            // Field values are read-only: Apply, Write and Modify are refused, and only Read,
            // Clear and Create are allowed at the driver level.
            switch ((accessType))
            {
                case AccessType.Apply:
                    return false;

                case AccessType.Clear:
                    return true;
                case AccessType.Create:
                    return true;

                case AccessType.Read:
                    return true;

                case AccessType.Write:
                case AccessType.Modify:
                    return false;
            }
            return false;
        }

        public ushort[] GetPropertyIDs()
        {
            // One property, with ID 0, the format type; GetProperty ignores the id it is given.
            return new ushort[] { 0 };
        }

        public string GetPropertyName(ushort id)
        {
            return "Format Type";
        }

        public string GetPropertyDescription(ushort id)
        {
            return "des of Format Type";
        }

        public IDrvProperty GetProperty(ushort id)
        {
            return new FmtProperty(this);
        }

        public uint GetParentObjectID(uint id)
        {
            // uint.MaxValue serves as the root id, the object that holds the whole format data;
            // every field id is its child.
            return uint.MaxValue;
        }

        public bool HasSubObject(uint id)
        {
            return false;
        }

        public uint[] GetSubObjectIDs(uint id)
        {
            // Field ids are the field positions 0..n-1 of the selected format, so the list changes
            // when the selection changes.
            if (id == uint.MaxValue)
            {
                string[] ids = Format.GetFmtFields();
                uint[] subObjs = new uint[ids.Length];

                for (int i = 0; i < ids.Length; i++)
                    subObjs[i] = (uint)i;
                return subObjs;
            }
            else
                return null;
        }

        public IDrvObject GetObject(uint id)
        {
            // The id >= 0 test is always true for uint; the upper bound depends on the field count
            // of the selected format.
            if (uint.MaxValue == id || (id >= 0 && id < Format.GetFmtFields().Length))
                return new FmtFieldObj(this, (int)id);
            else
                throw new DirExceptionObjectNotFound();
        }

        public bool IsRequired(uint id)
        {
            return false;
        }

        public string GetObjectName(uint id)
        {
            if (id == uint.MaxValue)
                return "Format Data";
            else
                return Format.GetFieldName((int)id);
        }

        public string GetObjectDescription(uint id)
        {
            if (id == uint.MaxValue)
                return m_resMan.GetString("ObjDesc1");                
            else
                return String.Format(m_resMan.GetString("ObjDesc2"), Format.GetFieldName((int)id) );
        }

        public void AddObject(uint curId, ref uint id, ref string objName, ObjectType objType, object customParam)
        {
            throw new DirExceptionFunctionNotSupported();
        }

        public void RemoveObject(uint id)
        {
            throw new DirExceptionFunctionNotSupported();
        }

        /// <summary>
        /// Indicates whether the format data can be read from the card
        /// </summary>
        public bool Exist
        {
            get
            {
                try
                {
                    // Reading on demand means Exist also fills m_data and m_matchFmts as a side
                    // effect.
                    if (m_data == null)
                        ReadFmtData();
                    return (m_data != null);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        #endregion

        #region IDrvMemoryMap Members

        /// <summary>
        /// This driver MUST reside on memory map 0
        /// </summary>
        public bool SupportMemoryMap
        {
            get { return true; }
        }

        /// <summary>
        /// This driver <b>MUST</b> always remain on memory map 0
        /// This way the reader will always know what format we are using on the card
        /// </summary>
        public bool AllowChangeMemoryMap
        {
            get { return false; }
        }

        /// <summary>
        /// We consider all card format would be 18 bytes maxmial
        /// </summary>
        public int RequiredMemorySpace
        {
            // The space is fixed at 18 bytes whatever format is selected.
            get { return 18; }
        }

        /// <summary>
        /// Indicates where current format field resides
        /// </summary>
        public uint[] MemoryMap
        {
            get
            {
                // A new array is returned on every get, so callers cannot change the driver's map.
                if (m_volType == CardType.iClass)
                    return new uint[] { iClassMM };
                else
                    return new uint[1];
            }
            set
            {                
                throw new DirExceptionPropertyNotWritable("Memory Map");
            }
        }

        /// <summary>
        /// Verify the given memory map is fine for the driver
        /// This is a testing function indeed
        /// </summary>
        public bool VerifyMemoryMap(uint[] newMemoryMaping)
        {
            //driver will take the 0% block if only one memory map is providec
            return (newMemoryMaping.Length == 1) && (newMemoryMaping[0] % 100 == 0);
        }

        #endregion

        #region IDrvConfig Members

        /// <summary>
        /// <c>true</c> indicates the driver is capable if doing advanced jobs(abilities e.g. EncryptData)
        /// </summary>
        public bool SupportConfig
        {
            get { return true; }
        }

        /// <summary>
        /// This function provide the driver an opportunity to initiate tasks that ususally need authentication
        /// <paramref name="useAccessType"/>Specify how the authetication object be used
        /// <returns>authentication object needed to be carried out before call "AdvancedFunction" </returns>
        /// </summary>
        public IDrvAuthentication GetConfigAuthenticator(out AccessType useAccessType)
        {
            // No authentication object is given; the caller gets null together with Write access.
            useAccessType = AccessType.Write;
            return null;
        }

        public string[] SupportedConfigTypes
        {            
            // Only the formats detected on this card are offered, so the list is empty until the
            // card has been read.
            get { return Format.GetAllFormat( m_matchFmts.ToArray() ); }
        }

        public string ConfigType
        {
            get { return Format.GetCurFmtName(); }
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

        public CompatibleLevel GetCompatibleLevel(string targetConfigType, object targetParam)
        {
            if (ConfigType == targetConfigType)
                return CompatibleLevel.IdenticallyCompatible;
            else
                return CompatibleLevel.NotCompatible;
        }

        public bool DoConfig(string newConfigType, object optParams)
        {
            // oldFmtName is kept but not used.
            int iOldIndex = Format.m_iCurIndex;
            string oldFmtName = Format.GetCurFmtName();

            // A name outside all loaded formats throws, and the selection is unchanged when it
            // does.
            if (!Format.SetCurFmt(newConfigType))
                throw new DirExceptionConfigTypeNotSupported();

            // Returns true only when the selection actually moved, so choosing the current format
            // again reports no change.
            return ((Format.m_iCurIndex == iOldIndex) ? false : true);
        }

        #endregion

        #region IDriver Members
        public event DirDriverEventHandler DriverEventHandler;

        internal void FirePropertyChangeEvent(uint propID, object oldValue, object newValue)
        {
            // A tree change is raised before the property change because the field sub-objects
            // depend on the selected format.
            if (DriverEventHandler != null)
            {
                DirEventArgs e;
                e = new DirEventArgs(DirEventArgType.TreeChanged);
                DriverEventHandler(this, e);

                // Property ID 0 is always sent; the propID argument is ignored.
                e = new DirPropertyEventArgs(0, oldValue, newValue);
                DriverEventHandler(this, e);
            }
        }
        internal void FireTreeChangeEvent()
        {
            if (DriverEventHandler != null)
            {
                DirEventArgs e;
                e = new DirEventArgs( DirEventArgType.TreeChanged);
                DriverEventHandler(this, e);
            }
        }
        
        #endregion
    }

    /// <summary>
    /// One object per field, or the root holding the raw data when m_iField is -1. A driver
    /// GetObject call with uint.MaxValue gives a field index of -1 through the int cast.
    /// </summary>
    internal class FmtFieldObj : IDrvLogicalData
    {
        private ulong m_value;
        private FmtAppDriver m_driver;
        private int m_iField = -1;
        private bool OnRoot
        {
            get { return (m_iField == -1); }
        }

        public FmtFieldObj(FmtAppDriver drv, int iField)
        {
            m_driver = drv;
            m_iField = iField;
            // m_value is set here but never read; Value always reads through the driver.
            m_value = ulong.MaxValue;
        }

        public System.Type ValueType
        {
            get { return OnRoot ? typeof(byte[]) : typeof(ulong); }
        }

        /// <summary>
        /// Inidicates whether this object is required to do things
        /// The value is always <c>False</c>
        /// </summary>
        /// <remarks>
        /// This function will never be called if the driver does not 
        /// pass a parent(a super object) to It's sub objects
        /// During <see cref="Reserve()"/> call, 
        /// if current driver finds some objects missing(<c>Required = false</c> and it supports
        /// <see cref="ELBETO.iDirector.Driver.IDrvObject.AddObject"/> method), it must add
        /// relavant sub object to the parent object.       
        /// </remarks>
        public bool Required
        {
            get { return false; }
        }

        /// <summary>
        /// Only DirectObject can call this fucntion
        /// Detach itself from Parent
        /// </summary>
        public void Remove()
        {
            throw new DirExceptionFunctionNotSupported();
        }

        public object Value
        {
            get 
            {
                // Field values are decoded on each read with the format selected at that moment,
                // so a change of selection changes the value of the same object.
                if (m_driver.Exist)
                    return (OnRoot ? m_driver.m_data : m_driver.Format.GetFmtValue(m_iField, m_driver.m_data));
                else
                    throw new DirExceptionDataNotAvailable();
            }
            set 
            {
                throw new DirExceptionDataNotWritable();
            }
        }

        public bool VerifyValue(object value)
        {
            return false;
        }

        public bool AllowAccess(AccessType accessType)
        {
            // The root also allows Clear, which matches the driver's Clear of the whole object;
            // fields are read-only.
            return OnRoot ? ( accessType == AccessType.Read || accessType == AccessType.Clear ) : (accessType == AccessType.Read);
        }
    }

    /// <summary>
    /// Reserved property
    /// </summary>
    class FmtProperty : IDrvProperty, IDrvValueRange
    {
        private FmtAppDriver m_driver;

        public FmtProperty(FmtAppDriver drv)
        {
            m_driver = drv;
        }

        public Type ValueType
        {
            get { return typeof(string); }
        }

        public bool Readable
        {
            get { return true; }
        }

        public bool Writable
        {
            // Editable only when the card matched more than one format, since otherwise there is
            // no alternative to pick.
            get { return (m_driver.m_matchFmts.Count > 1); }
        }

        public object Value
        {
            get { return m_driver.Format.GetCurFmtName(); }
            set 
            {
                // The name must be one of the formats matched on this card, not merely any loaded
                // format.
                if (!VerifyValue(value))
                    throw new DirExceptionInvalidPropertyValue();

                int iOldIndex = m_driver.Format.m_iCurIndex;
                string oldValue = m_driver.Format.GetCurFmtName();
                if (!m_driver.Format.SetCurFmt((string)value))
                    throw new DirExceptionInvalidPropertyValue();

                // The event is raised only when the index really changes.
                if (m_driver.Format.m_iCurIndex != iOldIndex)
                    m_driver.FirePropertyChangeEvent(0, oldValue, m_driver.Format.GetCurFmtName());
            }
        }

        public bool VerifyValue(object value)
        {
            foreach (object s in this.ListRange)
                if (DirHelper.EqualString((string)s, (string)value))
                    return (true);
            return (false);
        }

        public DataRangeMode RangeMode
        {
            get { return DataRangeMode.List; }
        }

        public object[] ListRange
        {
            get
            {
                return m_driver.Format.GetAllFormat(m_driver.m_matchFmts.ToArray());
            }
        }

        public object MinValue
        {
            get { throw new DirExceptionFunctionNotSupported(); }
        }

        public object MaxValue
        {
            get { throw new DirExceptionFunctionNotSupported(); }
        }
    }
}
