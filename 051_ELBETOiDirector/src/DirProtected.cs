using ELBETO.iDirector.Driver;

namespace ELBETO.iDirector
{
    /// <summary>
    /// A device object as an application driver gets it: opened for one kind of access, which the
    /// calls without an access type use.
    /// </summary>
    public class DirProtectedObject : DirObject
    {
        internal DirProtectedObject(DirDriverObject owner, uint id, AccessType at) : base(owner, id, at)
        {
        }

        public bool Locked { get; private set; }
        public AccessLevel GetChangePasswordLevel() { return GetChangePasswordLevel(m_access); }
        public bool ReadyChangePassword() { return ReadyChangePassword(m_access); }
        public void ChangePassword(byte[] pwd) { ChangePassword(pwd, m_access); }
        public int GetMaxPasswordLength() { return GetMaxPasswordLength(m_access); }
        public int GetMinPasswordLength() { return GetMinPasswordLength(m_access); }
        public IDrvAuthentication GetDrvAuthenInterface() { return DrvObject as IDrvAuthentication; }
        public bool ValidMemMap() { return (DrvObject as IDrvMemorySpace)?.ValidMemBlock() ?? false; }

        /// <summary>
        /// Reserves the object for the application until <see cref="Unlock"/>; access is checked
        /// when locking.
        /// </summary>
        public void Lock()
        {
            if (GetAccessStatus() == AccessStatus.Denied)
                throw new DirExceptionAccessDenied();
            Locked = true;
        }

        public void Unlock()
        {
            Locked = false;
        }
    }

    /// <summary>
    /// A driver's objects handed to an application driver as protected objects.
    /// </summary>
    public class DirProtectedDriver
    {
        protected DirDriverObject m_drvObject;

        internal DirProtectedDriver(DirDriverObject drvObject)
        {
            m_drvObject = drvObject;
        }

        public DirProtectedObject GetObject(uint id, AccessType at)
        {
            if (m_drvObject.m_driver.GetObject(id) == null)
                throw new DirExceptionObjectNotFound();
            return new DirProtectedObject(m_drvObject, id, at);
        }

        public uint[] GetSubObjectIDs(uint id)
        {
            return m_drvObject.m_driver.GetSubObjectIDs(id);
        }

        public DirProtectedObject AddObject(uint parentId, uint id, string name, ObjectType objType, object customParam)
        {
            m_drvObject.m_driver.AddObject(parentId, ref id, ref name, objType, customParam);
            return GetObject(id, AccessType.SetReadWrite);
        }
    }

    /// <summary>
    /// The device an application driver runs on.
    /// </summary>
    public class DirProtectedDevice : DirProtectedDriver
    {
        internal DirProtectedDevice(DirDeviceObject device) : base(device) { }

        public DirDeviceObject DeviceObject { get { return (DirDeviceObject)m_drvObject; } }
    }
}
