using System;

namespace ELBETO.iDirector.Driver
{
    /// <summary>
    /// What every driver DLL offers the iDirector core: a tree of objects under the driver root
    /// (<see cref="DirRootObject.DriverRootObjectID"/>).
    /// </summary>
    public interface IDriver
    {
        string Name { get; }
        string Description { get; }
        void Open();
        void Close();
        void Flush();
        uint GetParentObjectID(uint id);
        uint[] GetSubObjectIDs(uint id);
        IDrvObject GetObject(uint id);
        bool IsRequired(uint id);
        string GetObjectName(uint id);
        string GetObjectDescription(uint id);
        void AddObject(uint curId, ref uint id, ref string objName, ObjectType objType, object customParam);
        void RemoveObject(uint id);
    }

    /// <summary>
    /// A reader (device) driver: its ports and the card (volume) in front of it.
    /// </summary>
    public interface IDeviceDriver : IDriver
    {
        string[] SupportedPorts { get; }
        void GetVolumeSerialNumber(out byte[] sn, bool bForceRead);
        void OnLoad(DirRegDevice drvReg, string portName, IDeviceDriver defVol, DirDriverObject This);
    }

    /// <summary>
    /// An application driver: fields laid over the memory of a device's card.
    /// </summary>
    public interface IApplicationDriver : IDriver, IDrvMemoryMap, IDrvNotif
    {
        bool OnLoad(DirRegApplication drvReg, uint devDrvID, DirProtectedDevice devObj, DirApplicationObject This);
        bool Reserve(bool bAutoMapMemory);
        bool Clear();
        bool Find(ref int refNum);
        bool Exist { get; }
    }

    /// <summary>
    /// Optional entry of a driver DLL that makes its drivers itself (ids as in the registry).
    /// </summary>
    public interface IDriverLoader
    {
        IDeviceDriver LoadDeviceDriver(string volumeType, uint devid);
        IApplicationDriver LoadApplicationDriver(string volumeType, uint deviceName, uint appName);
    }

    public interface IApplication
    {
    }

    public interface IDrvObject
    {
        bool AllowAccess(AccessType accType);
    }

    public interface IDrvMemorySpace : IDrvObject
    {
        int Capacity { get; set; }
        void GetCapacityRange(out int minSize, out int maxSize);
        byte[] BinaryData { get; set; }
        bool ValidMemBlock();
    }

    public interface IDrvLogicalData : IDrvObject
    {
        Type ValueType { get; }
        object Value { get; set; }
        bool VerifyValue(object value);
        void Remove();
    }

    public interface IDrvMemoryMap
    {
        bool SupportMemoryMap { get; }
        int RequiredMemorySpace { get; }
        uint[] MemoryMap { get; set; }
        bool VerifyMemoryMap(uint[] newMemoryMaping);
    }

    public interface IDrvAuthentication
    {
        bool SupportAuthentication(AccessType at);
        bool IsAuthenticated(AccessType at);
        bool Authenticate(string userName, byte[] pwd, AccessType at);
        void Deauthen(AccessType at);
        AccessStatus AllowChangePassword(AccessType pwdType);
        void ChangePassword(byte[] pwd, AccessType at);
        int GetMaxPasswordLength(AccessType at);
        int GetMinPasswordLength(AccessType at);
    }

    /// <summary>
    /// Objects whose access is granted by another object (a key): its id.
    /// </summary>
    public interface IDrvAuthentication2K
    {
        bool GetKeyAuthenObject(AccessType at, out uint authHandlerObj);
    }

    /// <summary>
    /// Objects whose access is granted by another object: that object itself.
    /// </summary>
    public interface IDrvAuthentication3
    {
        bool GetAuthenObject(AccessType at, out IDrvAuthentication authObj);
    }

    public interface IDrvProperty
    {
        Type ValueType { get; }
        bool Readable { get; }
        bool Writable { get; }
        object Value { get; set; }
        bool VerifyValue(object value);
    }

    public interface IDrvValueRange
    {
        DataRangeMode RangeMode { get; }
        object[] ListRange { get; }
        object MinValue { get; }
        object MaxValue { get; }
    }

    public interface IDrvPropertyContainer
    {
        ushort[] GetPropertyIDs();
        string GetPropertyName(ushort id);
        string GetPropertyDescription(ushort id);
        IDrvProperty GetProperty(ushort propID);
    }

    public interface IDrvNotif
    {
        event DirDriverEventHandler DriverEventHandler;
    }

    public interface IDrvConfig
    {
        bool SupportConfig { get; }
        IDrvAuthentication GetConfigAuthenticator(out AccessType useAccessType);
        bool ConfigRequirementLevel { get; }
        string[] SupportedConfigTypes { get; }
        string ConfigType { get; }
        object ConfigParam { get; }
        string ConfigTypeName { get; }
        string ConfigTypeDescription { get; }
        string ConfigParamName { get; }
        string ConfigParamDescription { get; }
        CompatibleLevel GetCompatibleLevel(string targetConfigType, object targetParam);
        bool DoConfig(string newConfigType, object configParams);
    }
}
