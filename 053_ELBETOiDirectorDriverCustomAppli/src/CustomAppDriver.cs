using System;
namespace ELBETO.iDirector.Driver.CustomApplication
{
    using System.Resources;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Reflection;

    using ELBETO.iDirector;

    //////////////////////////////////////////////////////////////////////
    public enum CardType { PROX, iCLASS, MiFare, DesFire, ISO7816 }; // Add more memory management unit type if there are additional
                                                                       // available parameter in related card structure

    public class CustomAppDriver : IApplicationDriver, IDrvObject
    {
        public CardType TargetCardType { get; protected set; } // it  must be accessible to public in regardless of the usage of XXXObjCreator
        internal DirProtectedDevice m_devObject = null;
        internal DirDriverObject m_L1 = null;
        internal ResourceManager m_resMan; // String  resource  manager
        private DirRegApplication m_regNode = null;
        private bool m_bOnFakeDev;
        // A warpper of database value registry.If  available parameter(s)  is  only  one,  it  is  not  necessary  to  do so.
        internal IDirDataConverter DataConverter = null;
        // It takes some times for requesting from cards in one search. In  order to reduce the card requesting  times, the higher level application may create one control object for each driver object. It can allow the high level application to maintain the control objects.
        private List<FieldObj> m_fields = new List<FieldObj>();
        // Construct a driver object and prepare something for using.
        // An example is  opening  the  related  reference  materials  which  are  titled  in strings properties of driver resource.
        public CustomAppDriver()
        {
            // Use the global resource in this example. It applies the same string resources in the future version.
            m_resMan = new ResourceManager("ELBETO.iDirector.Driver.CustomApplication.strings", Assembly.GetAssembly(GetType()));
            DataConverter = new DirDataConverter();
        }
        #region IApplicationDriver Members
        // Interal driver's name,  which  is  a  key  of  internal  driver  registry  and global object registry.Generally driver's name is formed by <provider_name>.<driver_name>.
        // It is not advised to  enquire  the  driver  name  again  after  the  driver  object loaded successfully.
        public string Name
        {
            get { return m_resMan.GetString("DriverName"); }
        }
        // Description of driver
        public string Description
        {
            get
            {
                return m_resMan.GetString("DriverDesc");
            }
        }
        // This function  is called when the driver object is constructed and inserted into the global object root or parent object.If nothing wrong happened and returned true, the driver object would be inserted into the global object tree.Otherwise,the  return  value false denotes the driver object is not created.
        // The outputs include the binded device object and the application object. That the information of application and device are stored in driver nodes, a more general case is that  the  settings  of  device  and  application  are  stored in the registry entries  which  are  not  related  to  global object root's.
        // In the second case, the driver object must get the information by itself in related registry entry.
        // @ Parameters
        // drvReg [in]: The driver node which is searched successfully by Name field of driver object in global object root.
        // devDrvID [in]: the identifier number of device driver which binds associated device object.
        // devObj [in]:  The device object binded to the driver object.Also, it is a must so that driver object could access memory maps of cards and readers.         
        // This [out]: The protected application object which created by the driver object. 
        public bool OnLoad(DirRegApplication drvReg, uint devDrvID, DirProtectedDevice devObj, DirApplicationObject This)
        {
            // development parameter preparing
            try
            {
                // The volume type name must match a CardType member exactly, with the same case;
                // any other name makes OnLoad return false and the driver is not loaded.
                TargetCardType = (CardType)Enum.Parse(typeof(CardType), drvReg.VolumeType.Name);
            }
            catch
            {
                return false;
            }
            m_L1 = This;
            m_devObject = devObj;

            m_regNode = drvReg;

            // Only this one device driver identifier sets the flag; every other value clears it.
            m_bOnFakeDev = devDrvID == 0x80000004u;
	        return true;
        }
        #endregion
        #region IDriver Membsers
        // Reserve field(card  access  control)  of XXXObject. It is to lock  the  required protected objects which are specified  by  MMU(Memory Management Unit) properties.If the return  value  is  true,  the  all  fields  on  card  are reserved(locked).Otherwise,the reserved fields  are  released(unlocked)  and  the  return value false denotes the card cannot be easily controlled now.

	    // For example, Reserve function is used to lock card sectors for security consideration.
	    // In  another  words,it's  impossible  to  write  data  into  these  sectors  for others, so other writing access  will  be  failed  by  the  card  itself.This  method could manage safely the card content by control driver in higher level application.
	    // Usually such a behavior is called by application explicitly.

	    // The private object Fields can not be operated directly by hosting class InternalDriver. Any operation to Fields should use methods Reserve(),Find(),  and Clear().

	    // @ Parameters
	    // bAutoMapMemory [in]: boolean flag to indicate whether the SubObject's memory mapping can be changed automatically in order to successfully reserve objects.
        // That the memory mapping of child object was changed may impact the reserved result of further objects which are sequential controlled later. 
        public bool Reserve(bool bAutoMapMemory)
        {
            bool failed = false;
            // Fields that were locked successfully are collected so they can be unlocked again if
            // a later field fails, which makes reserving all-or-nothing.
            var table = new List<FieldObj>();
            foreach (FieldObj field in m_fields)
            {
                if (field.Reserve())
                    table.Add(field);
                else
                {
                    failed = true;
                    // Stopping at the first failure relies on FieldObj.Reserve having already
                    // unlocked its own objects; only the fields in table are cleared here.
                    break;
                }
            }

            if (failed)
            {
                foreach (FieldObj field in table)
                {
                    field.Clear();
                }
            }

            return !failed;
        }
        // For safety,usually the driver must de-authenticate accessible keys and un-access card data after using.
        public bool Clear()
        {
            foreach (var i in m_fields)
            {
                i.Clear(); // all un-access
            }
            return true;
        }

	    // @ Parameters
		// refNum [in/out]: If the scan count (refNum) is 0, fully scanning is asked. The driver object will try to connect and identify the card which is placed over the reader. If this methods returns true, a valid AIDCard object is constructed and exists in the reader then. This is a default behavior when the driver is loaded.

		// If the scan count is a non-zero value, drivers return true if refNum remains  0,  and  the control object  still  exists  physically in scope of driver device. Otherwise drivers return false if the control object  is  well  out  of  scope  of  communication on behalf of drivers.

		// When  detecting  a  control  object  for the first time,  drivers  always  fill refNum field with 1.
        public bool Find(ref int refNum)
        {
            // A scan count of 0 asks for a full scan: refNum is set to 1 and the result comes from
            // Exist. Any non-zero count always returns false.
            if (refNum == 0)
            {
                refNum = 1;
                return Exist;
            }
            return false;
	
        }
        #endregion
        #region CLightObj interface and iDriverProtected Members

	    // The opened/closed states are not the explicit states of the driver object because  the  nodes  of card structure are not opened/closed explicitly. The only thing  object  can  do  is  preloading  data(privately) or lazily to improve the performance which is also implemented in Open/Close  methods.
	    // It depends that which information is pre-processed when the control object is openedor closed.
	    // For example when the AIDCard object opened, AIDCardProperties could  be  parsed in the beginning time to improve performance of property Description.
        public void Open()
        {
        }

	    // Do nothing
        public void Close()
        {
        }
	    // Flush method writes back all changes made on the root nodes /object of driver in this example. Do nothing
        public void Flush()
        {
        }

	    // Each top level object can has only the valid parent Id with value of 0xFFFFFFFF.
        public uint GetParentObjectID(uint id)
        {
            return uint.MaxValue/*0xFFFFFFFF*/;
        }
        #endregion
        #region iDrvObjectPrivilege Members

	    // This property is usually helpful to export the sub-objects for the requirement of Advanced mode.  Please  refer  to enuJHandleMode in Driver.h
        public bool HasSubObject(uint id)
        {
            return (id == uint.MaxValue/*0xFFFFFFFF*/);
        }
	
	    // In custom driver there is no distinction from base objects.The sub objects are same as top level entries.
        public uint[] GetSubObjectIDs(uint id)
        {
            if (id == uint.MaxValue/*0xFFFFFFFF*/)
            {
                return this.m_fields.Where(a => a.Removed == false).
                     Select(a => a.ID).
                    ToArray();
            }
            return null;
        }
        #endregion
        #region IDrvObject interface Members
        FieldObj GetField(uint id)
        {
            return m_fields.Find(a => a.ID == id);
        }
        FieldObj GetField(string fname)
        {
            return m_fields.Find(a => DirHelper.EqualString(a.mName, fname));
        }

        public IDrvObject GetObject(uint id)
        {
            return m_fields.Find(a => a.ID == id);
        }
        // DrvObject as the high level control container works better behind the designer(program) layer code at sometimes.  
        // For example, the driver writer(or designer) doesn't  know that if the program uses the controlled driver object.The designer layer asks whether the controlled objects are required or optional. 
        // If  the  required(return value is true) objects are  missing  or  removed  during creating/destroying (or reserving /un-reserving), the custom driver forces to destroy itself which is not allowed to be removed voluntarily.
        // An example  :  a  driver  object is  required  by the SLE. So an error is  generated  when  user  tries  to delete/remove/fully disconnect it.
        public bool IsRequired(uint id)
        {
            return false;
        }

        public string GetObjectName(uint id)
        {
            return GetField(id).mName;
        }
        public string GetObjectDescription(uint id)
        {
            return m_resMan.GetString("DescPattern");
        }
        // The framework's IDriver.AddObject form: no data type (byte array) and no fixed id.
        public void AddObject(uint curId, ref uint id, ref string objName, ObjectType objType, object customParam)
        {
            AddObject(curId, ref id, ref objName, objType, customParam, null, false);
        }
        // Basic growable structure can allow external drivers or editors attach sub objects dynamically
        public void AddObject(uint curId, ref uint id, ref string objName, ObjectType objType,
            object customParam, object p2, bool bFixId)
        {
            if (objType == ObjectType.none) throw new DirExceptionInvalidDataValue();
            // Fields may only be added at top level, which has the parent id 0xFFFFFFFF.
            if (curId != uint.MaxValue) throw new DirExceptionObjectNotFound();

            // Guard against a field that already holds the top-level id.
            if (m_fields.Find(a => a.ID == curId) != null) throw new DirExceptionInvalidObjectID();

            bool bSucceed = false;

            DirProtectedObject parentObj = null;
            try
            {
                // try to extend
                parentObj = m_devObject.GetObject(id, AccessType.SetReadWrite);
                bSucceed = parentObj != null;
            }
            catch { }

            if (bSucceed == false) // Can't be auto-extended.
            {
                try
                {
                    parentObj = m_devObject.AddObject(uint.MaxValue, id, objName, objType, customParam);
                    uint allowID = parentObj.ID;
                    // If the device assigned a different id than the one requested, the new object
                    // is removed again, so a field never maps to an id the caller did not ask for.
                    if (id != allowID)
                    {
                        parentObj.Remove();
                    }
                    else
                        bSucceed = true;
                }
                catch { }
            }

            if (bSucceed == false) // id is conflict
            {
                // try again
                id = GetNextAvailMM(null);
                bSucceed = id != uint.MaxValue;
                if (bSucceed)
                    parentObj = m_devObject.GetObject(id, AccessType.SetReadWrite);
            }

            if (bSucceed == false)
                throw new DirExceptionInvalidMemoryMap();

            uint byteCount = 0;
            if (customParam != null)
                byteCount = (uint)DirDataConverter.ConvertType(customParam, typeof(uint)); // transfer byte to unit

            if (string.IsNullOrEmpty(objName))
                objName = parentObj.Name;
            string newName = objName;
            int numTag = 1;
            // Field names are kept unique by adding a counter. Example: if "Data" and "Data1"
            // already exist, the new field is named "Data2".
            while (true)
            {
                var result = GetField(newName);
                if (result == null)
                {
                    break;
                }
                newName = string.Format("{0}{1}", objName, numTag++);
            }
            var newField = new FieldObj(this, newName, id, byteCount, parentObj);
            // The is check also rejects null, so p2 only replaces the default byte-array data type
            // when it is a Type.
            if (p2 != null && p2 is Type)
                newField.mDataType = (Type)p2;
            m_fields.Add(newField);
        }
        // remove objects from physical structure but leave blank
        public void RemoveObject(uint id)
        {
            // If no field has the id, GetField returns null and Remove does nothing.
            m_fields.Remove(GetField(id));
        }

        public bool Exist
        {
            get
            {
                return false;
            }
        }
        #endregion
        #region IDrvMemoryMap Members
        // The memory map is a structure to discribe the required data for control objects. Each driver writer can define the integer value for  the  required memory mapping field. After the memory mapped together(also by IDrvObjectCreator interface), Driver writer is free to construct the logical object.
        // The real object  instance  is  only  reachable in  advanced mode, that is the strong reference of sub objects.  In Advanced mode, containers of objects  are objects also.  Each driver writer  must dynamic cast the sub-objects(XXXObj) by IDrvLogicalData. It is assumed that the InternalDriver class only calls the interface IDrvObjectCreator while the driver mode is advanced.Other cases are fault/illegal.
        // InternalDriver will discover the subobject from sub-proxy-entries if the sub-objects do not support interface IDrvLogicalData.
        //	The structure of memory maps is pure virtual levels in this example. So no white lies would be made.
        public bool SupportMemoryMap { get { return true; } }
        public int RequiredMemorySpace
        {
            get
            {
                int count = 0;
                foreach (FieldObj proxy in m_fields)
                    count += proxy.RequiredMemorySpace;
                return count;
            }
        }
        public uint[] MemoryMap
        {
            // The result is the per-field maps joined in field order; with no fields it stays
            // null.
            get
            { // array copy
                uint[] aMemoryMap = null;
                foreach (FieldObj proxy in m_fields)
                {
                    aMemoryMap = DirHelper.MergeArrays(aMemoryMap, proxy.MemoryMap);
                }
                return aMemoryMap;
            }
            set
            {
                // the object proxy record the memory-mapped array but actually it has no right to modify it. It should be equally verified by verifymemorymap() interface
            }
        }
        public bool VerifyMemoryMap(uint[] newMemoryMaping)
        {
            return false;
        }

	    // If the value is greater than 255(0xFF), it denotes the condition of reserving successfully. Please use the same enumeration table in delegate of notification
	    // Only the methods of NUnitParentDriverObject(s) call this method
        public event DirDriverEventHandler DriverEventHandler;
        internal void FirePropertyChangeEvent(uint propID, object oldValue, object newValue)
        {
            if (DriverEventHandler != null)
            {
                DirEventArgs eventArgs =
                    new DirEventArgs(DirEventArgType.PropertyChanged);
                DriverEventHandler(this, eventArgs);
                // Two notifications are sent for each change: first a generic PropertyChanged
                // event, then one that carries the old and new values. The property id passed in
                // is not forwarded; 0 is sent instead.
                eventArgs = new DirPropertyEventArgs(0, oldValue, newValue);
                DriverEventHandler(this, eventArgs);
            }
        }
        #endregion
        #region IDrvAuthentication Members
        // In custom driver there is no distinction from base objects. Because custom driver is the container  of  other  tds objects. For more complicated application, it may have internal password system later.
        public bool SupportAuthentication(AccessType at)
        {
            // This device combination reports no authentication support for any access type.
            if (m_devObject.DeviceObject.VolumeType == "MiFare" && m_devObject.DeviceObject.ConfigType == "UltraLight")
                return false;
            return at == AccessType.SetReadWrite || at == AccessType.LL_Sectors;
        }
        public bool AllowAccess(AccessType accessType)
        {
            if (accessType == AccessType.LL_Block_ReadWrite || accessType == AccessType.LL_Sector_ReadWrite ||
                accessType == AccessType.LL_Sectors || accessType == AccessType.LL_Sectors_ChangePassWord
                || accessType == AccessType.SetReadWrite)
                return true;
            return false;
        }
        public bool IsAuthenticated(AccessType accessType)
        {
            // All fields must be authenticated; with no fields this returns true.
            foreach (var field in m_fields)
            {
                if (field.IsAuthenticated(accessType) == false)
                    return false;
            }
            return true;
        }
        public bool Authenticate(string userName, byte[] pwd, AccessType at)
        {
            // A null password is rejected before any field is touched; an empty array is passed
            // on.
            if (pwd == null) throw new ArgumentException();
	    // sub drivers must be also passed the notifications by means of Authenticate methods(and IsAuthul methods)
            foreach (var field in m_fields)
            {
                // Authentication stops at the first field that fails, so fields before it stay
                // authenticated.
                if (field.Authenticate(userName, pwd, at) == false)
                    return false;
            }
            return true;
        }
        public void Deauthen(AccessType at)
        {
            foreach (var field in m_fields)
            {
                field.Deauthen(at);
            }
        }
        public AccessStatus AllowChangePassword(AccessType pwdType)
        {
            if (IsAuthenticated(pwdType) == false)
            {
                return AccessStatus.Denied;
            }
            return AccessStatus.Granted;
        }

        public void ChangePassword(byte[] pwd, AccessType at)
        {
            foreach (var field in m_fields)
            {
                field.ChangePassword(pwd, at);
            }
        }
        private readonly static byte[] m_defPassword = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
        public int GetMaxPasswordLength(AccessType at)
        {
            // MiFare and iCLASS use fixed lengths, where the maximum equals the minimum. Other
            // card types accept 0 to 16 bytes.
            switch (TargetCardType)
            {
                case CardType.iCLASS: return 8;
                case CardType.MiFare: return 6;
                default: return 16;
            }
        }
        public int GetMinPasswordLength(AccessType at)
        {
            switch (TargetCardType)
            {
                case CardType.iCLASS: return 8;
                case CardType.MiFare: return 6;
                default: return 0;
            }
        }
        #endregion

        /// <summary>
        /// This searches depth-first for the first device object that is ready for access, starting
        /// at top level when subids is null. 0xFFFFFFFF means none was found. Errors while listing
        /// sub-objects are ignored, but an error from the ready check itself propagates.
        /// </summary>
        public uint GetNextAvailMM(uint[] subids)
        {
            if (subids == null)
                subids = m_devObject.GetSubObjectIDs(uint.MaxValue);
            foreach (uint id in subids)
            {
                // The order matters: a ready parent is returned before any of its children are
                // checked.
                if (m_devObject.GetObject(id, AccessType.SetReadWrite).ReadyAccess())
                    return id;
                // Try to check the sub objects
                try
                {
                    var newIds = m_devObject.GetSubObjectIDs(id);
                    if (newIds != null && newIds.Length > 0)
                    {
                        uint id2 = GetNextAvailMM(newIds);
                        if (id2 != uint.MaxValue) return id2;
                    }
                }
                catch (Exception) { }
            }
            return uint.MaxValue;
        }
    }
    // Some uncommon private operations will be made by fields
    class FieldObj : IDrvLogicalData, IDrvObject, IDrvAuthentication, IDrvMemoryMap
    {
        private CustomAppDriver m_driver;
        private uint mObjID;
        private uint[] mMMP;

        public bool Removed { get; private set; }
        public string mName;
        public Type mDataType = typeof(byte[]);
        private uint mMinSize;
        public FieldObj(CustomAppDriver drv, string fName, uint iField, uint minSize, DirProtectedObject obj)
        {
            mMinSize = minSize;
            m_driver = drv;
            mObjID = iField;
            mName = fName;
            // A new field maps exactly one device object, its own id, until MemoryMap is set. The
            // obj argument is not stored.
            mMMP = new uint[1] { mObjID };
        }

        public uint ID
        {
            get
            {
                return mObjID;
            }
        }
        public void Remove()
        {
            Removed = true;
        }
        public Type ValueType
        {
            get
            {
                return mDataType;
            }
        }
        byte[][] m_dataBuf = null;
        public object Value
        {
            get
            {
                // Reading uses LL_Sectors access, while writing uses SetReadWrite. The byte-array
                // parts of all mapped objects are joined in map order, then converted to
                // mDataType; parts of any other type are skipped.
                var pObjs = InitPObjs(AccessType.LL_Sectors);
                if (pObjs == null || pObjs.Length == 0) throw new DirExceptionInvalidMemoryMap();

                byte[] rawData = new byte[0];
                for (int i = 0; i < pObjs.Length ; i++)
                {
                    object value = pObjs[i].Value;
                    if (value is byte[])
                        rawData = DirHelper.MergeArrays(rawData, (byte[])value);
                }
                return DirDataConverter.ConvertType(rawData, mDataType);
            }
            set
            {
                var pObjs = InitPObjs(AccessType.SetReadWrite);
                if (pObjs == null || pObjs.Length == 0) throw new DirExceptionInvalidMemoryMap();
                
                // VerifyValue fills m_dataBuf for this write, so it must come before the loop that
                // reads m_dataBuf.
                if (VerifyValue(value) == false) throw new DirExceptionDataTooLong();
                for (int i = 0; i < pObjs.Length; i++)
                {
                    // Only byte-array objects that received a non-empty chunk are written; other
                    // objects keep their content.
                    if (m_dataBuf[i] != null && m_dataBuf[i].Length > 0
                        && pObjs[i].DataType == typeof(byte[]))
                    {
                        pObjs[i].Value = m_dataBuf[i];
                    }
                }
            }
        }

        public bool VerifyValue(object value)
        {
            var pObjs = InitPObjs(AccessType.SetReadWrite);

            // The value is converted to bytes and split across the mapped objects in map order,
            // filling each byte-array object up to its Capacity. Example: a 20-byte value over two
            // objects of capacity 16 gives chunks of 16 and 4 bytes.
            byte[] nv = (byte[])m_driver.DataConverter.ChangeType(value, typeof(byte[]));
            int nvLen = nv.Length;
            int nvOffset = 0;

            // m_dataBuf is a side effect that the Value setter relies on: VerifyValue must run
            // first in the same call so the setter writes the chunks prepared here. On failure it
            // is set back to null.
            m_dataBuf = new byte[pObjs.Length][];
            for (int i = 0; i < pObjs.Length; i++)
            {
                DirProtectedObject pObj = pObjs[i];
                if (pObj.ReadyAccess() == false) return false;
                if (pObj.DataType == typeof(byte[]))
                {
                    int capacity = pObj.Capacity;
                    if (capacity > 0)
                    {
                        int copyLen = Math.Min(nvLen - nvOffset, capacity);
                        m_dataBuf[i] = new byte[copyLen];
                        Array.Copy(nv, nvOffset, m_dataBuf[i], 0, copyLen);
                        // The offset advances by the full capacity, not by copyLen, so once the
                        // data runs out the loop ends through the check below rather than by
                        // copying past the end of nv.
                        nvOffset += capacity;
                    }
                    // Returning true as soon as all bytes are placed leaves later entries of
                    // m_dataBuf null; the setter skips null entries, so those objects are not
                    // written.
                    if (nvOffset >= nvLen) return true;
                }
            }
            m_dataBuf = null;
            // Reaching here means the mapped byte-array capacity is smaller than the value, or no
            // byte-array object was mapped; the setter reports this as data too long.
            return false; // but not finished
        }

        private bool SupportAuthentication(int i, AccessType at)
        {
            return InitPObj(i, at).GetDrvAuthenInterface() != null;
        }
        public bool SupportAuthentication(AccessType at)
        {
            return Array.Exists(InitPObjs(at), a => a.GetDrvAuthenInterface() != null);
        }

        public bool AllowAccess(AccessType accessType)
        {
            // It's not clear whether the underlying card structure can allow the opration.
            switch (accessType)
            {
                case AccessType.LL_Block_ReadWrite: return false;
                case AccessType.LL_Sector_ReadWrite: return false;
                case AccessType.LL_Sectors_ChangePassWord: return true;
                case AccessType.LL_Blocks: return true;
                case AccessType.LL_Blocks_ChangePassWord: return true;
                case AccessType.LL_Sectors: return true;
                case AccessType.SetReadWrite: return true;// only a suggestion. Its real implemenation depends on the hardware
               	default: return false;
            }
        }
        public bool IsAuthenticated(AccessType at)
        {
            var pObjs = InitPObjs(at);
            for( int i = 0 ; i < pObjs.Length ; i++ )
            {
                IDrvAuthentication drvAuthen = pObjs[i].GetDrvAuthenInterface();
                if (drvAuthen != null && drvAuthen.IsAuthenticated(at) == false)
                    return false;
            }
            return true;
        }
        public AccessStatus AllowChangePassword(AccessType pwdType)
        {
            if (IsAuthenticated(pwdType) == false)
            {
                return AccessStatus.Denied;
            }
            return AccessStatus.Granted;
        }
        public bool Authenticate(string userName, byte[] pwd, AccessType at)
        {
            var pObjs = InitPObjs(at);
            for (int i = 0; i < pObjs.Length; i++)
            {
                AccessLevel al = pObjs[i].GetAccessLevel();
                // Only objects with this access level take part; objects at other levels are
                // skipped and count as passing.
                if (al == AccessLevel.BasedOnHash_SameKey || al == AccessLevel.BasedOnHash_SameKey)
                {
                    if (pObjs[i].Authenticate(userName, pwd) == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public void Deauthen(AccessType at)
        {
            var pObjs = InitPObjs(at);
            for (int i = 0; i < pObjs.Length; i++)
            {
                AccessLevel al = pObjs[i].GetChangePasswordLevel();
                if (al == AccessLevel.BasedOnHash_SameKey || al == AccessLevel.BasedOnHash_SameKey)
                {
                    pObjs[i].Deauthen();
                }
            }
        }

        public void ChangePassword(byte[] pwd, AccessType at)
        {
            var pObjs = InitPObjs(at);
            for (int i = 0; i < pObjs.Length; i++)
            {
                AccessLevel al = pObjs[i].GetChangePasswordLevel();
                if (al == AccessLevel.BasedOnHash_SameKey || al == AccessLevel.BasedOnHash_SameKey)
                {
                    if (pObjs[i].ReadyChangePassword()) // Allow write directly
                    {
                        pObjs[i].ChangePassword(pwd);
                    }
                    else
                    { // it usually needs to authenticate(original password) and then write.
                        // When the password cannot be written directly, the new password is only
                        // used to authenticate and is not written; a failed attempt throws.
                        bool success = pObjs[i].Authenticate(null, pwd);
                        if (success == false)
                            throw new DirExceptionWrongPassword();
                    }
                }
            }
        }
        public int GetMaxPasswordLength(AccessType at)
        {
            var pObjs = InitPObjs(at);
            int maxLength = 0;
            for (int i = 0; i < pObjs.Length; i++)
            {
                AccessLevel al = pObjs[i].GetAccessLevel();
                if (al == AccessLevel.BasedOnHash_SameKey || al == AccessLevel.BasedOnHash_SameKey)
                {
                    int len = pObjs[i].GetMaxPasswordLength();
                    if (len > maxLength)
                        maxLength = len;
                }
            }
            return maxLength;
        }
        public int GetMinPasswordLength(AccessType at)
        {
            var pObjs = InitPObjs(at);
            // This returns the largest minimum among the qualifying
            // objects, so the result satisfies every object. It is 0 when none qualify.
            int minLength = 0;
            for (int i = 0; i < pObjs.Length; i++)
            {
                AccessLevel al = pObjs[i].GetAccessLevel();
                if (al == AccessLevel.BasedOnHash_SameKey || al == AccessLevel.BasedOnHash_SameKey)
                {
                    int len = pObjs[i].GetMinPasswordLength();
                    if (len > minLength)
                        minLength = len;
                }
            }
            return minLength;
        }
        private DirProtectedObject[] InitPObjs(AccessType at)
        {
            DirProtectedObject[] pObjs = new DirProtectedObject[mMMP.Length];
            for (int i = 0; i < mMMP.Length; i++)
            {
                // Device objects are fetched fresh on every call, in map order, with the requested
                // access type.
                pObjs[i] = m_driver.m_devObject.GetObject(mMMP[i], at);
            }
            return pObjs;
        }

        private DirProtectedObject InitPObj(int i, AccessType at)
        {
            return m_driver.m_devObject.GetObject(mMMP[i], at);
        }
        #region IDrvMemoryMap interface members
        public bool SupportMemoryMap { get { return true; } }
        public int RequiredMemorySpace
        {
            get
            { // It is called before the memory map is setup.
                // This counts only the bytes prepared by the last successful VerifyValue; it is 0
                // before any write.
                int rs = 0;
                if (m_dataBuf != null)
                {
                    foreach (var buf in m_dataBuf)
                        if (buf != null) rs += buf.Length;
                }
                return rs;
                
            }
        }
        public uint[] MemoryMap
        {
            get
            {
                return mMMP;
            }
            set
            {
                // Only byte-array objects add to the capacity total. The first map assigned fixes
                // the minimum size when none was given; after that, a smaller map is rejected.
                uint minSize = 0;
                uint[] newValue = new uint[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    var pobj = m_driver.m_devObject.GetObject(value[i], AccessType.SetReadWrite);
                    // Each id is checked before anything is stored, so an invalid entry leaves the
                    // current map unchanged.
                    if (pobj.ValidMemMap() == false) throw new DirExceptionInvalidMemoryMap();
                    newValue[i] = value[i];
                    if (pobj.DataType == typeof(byte[]))
                        minSize += (uint)pobj.Capacity;
                }
                if (mMinSize == 0) mMinSize = minSize;
                else if (minSize < mMinSize) throw new DirExceptionInvalidMemoryMap();
                mMMP = newValue;
            }
        }
        public bool VerifyMemoryMap(uint[] newMemoryMaping)
        {
            uint minSize = 0;
            for (int i = 0; i < newMemoryMaping.Length; i++)
            {
                // Objects fetched here are disposed after checking, unlike in the setter.
                using (var pobj = m_driver.m_devObject.GetObject(newMemoryMaping[i], AccessType.SetReadWrite))
                {
                    if (pobj.ValidMemMap() == false) throw new DirExceptionInvalidMemoryMap();
                    if (pobj.DataType == typeof(byte[]))
                        minSize += (uint)pobj.Capacity;
                }
            }
            // Verifying a map can also set mMinSize the first time, so verification has a side
            // effect.
            if (mMinSize == 0) mMinSize = minSize;
            else if (minSize < mMinSize) return false;
            return true;
        }
        #endregion

        internal void Clear()
        {
            foreach (var pobj in InitPObjs(AccessType.SetReadWrite))
                pobj.Unlock();
        }

        internal bool Reserve()
        {
            bool failed = false;
            var pObjs = InitPObjs(AccessType.SetReadWrite);
            foreach (var pobj in pObjs)
            {
                try
                {
                    pobj.Lock();
                    AccessStatus result = pobj.GetAccessStatus();
                    // Lock may succeed without throwing while the card still refuses access, so
                    // the status is checked after each lock.
                    if (result == AccessStatus.Denied || result == AccessStatus.Fail)
                    {
                        failed = true;
                        break;
                    }
                }
                catch
                {
                    failed = true;
                    break;
                }
            }
            if (failed)
            {
                // Every mapped object is unlocked, including ones never locked because the loop
                // stopped early. Unlock errors are swallowed so one failure cannot prevent the
                // rest from being unlocked.
                foreach (var pobj in pObjs)
                {
                    try
                    {
                        pobj.Unlock();
                    }
                    catch { }
                }
            }
            return !failed;
        }
    }
}
