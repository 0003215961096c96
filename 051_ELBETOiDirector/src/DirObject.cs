/*
 * Wraps a driver's objects, each named by a uint id, so callers can browse the tree, read and
 * write content, check and obtain access, and manage memory maps. Every member looks the id up
 * again through the owner's driver, so a wrapper holds nothing of the object beyond its owner, id
 * and default access type. Access checks try an application access type as asked, then as the
 * Read/Write types it comes down to, and authentication runs over that same set of types. Objects
 * with children come back as containers that enumerate their children and find them by name.
 * DirProperty separately wraps a driver property and checks values before storing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELBETO.iDirector.Driver;

namespace ELBETO.iDirector
{
    /// <summary>
    /// Access and passwords of an object (an application, a field or a device object).
    /// </summary>
    public interface IDirSecurity
    {
        string Name { get; }
        AccessLevel GetAccessLevel(AccessType at);
        AccessLevel GetChangePasswordLevel(AccessType at);
        bool ReadyAccess(AccessType at);
        bool ReadyChangePassword(AccessType at);
        bool Authenticate(string userName, byte[] pwd, AccessType at);
        bool Authenticate(string userName, string pwd, AccessType at);
        void ChangePassword(byte[] pwd, AccessType at);
        int GetMaxPasswordLength(AccessType at);
        int GetMinPasswordLength(AccessType at);
    }

    /// <summary>
    /// An object whose data sits on device memory it names by object id.
    /// </summary>
    public interface IDirMemoryMap
    {
        string Name { get; }
        bool AllowGetMemoryMap { get; }
        uint[] MemoryMap { get; set; }
    }

    /// <summary>
    /// One object of a driver's tree, as callers see it: the driver's object <see cref="ID"/> under
    /// the driver object that owns it.
    /// </summary>
    public class DirObject : IDirSecurity, IDirMemoryMap, IDisposable
    {
        /// <summary>
        /// The driver object whose driver resolves m_id. A driver object is its own owner, so
        /// Driver always goes through a DirDriverObject.
        /// </summary>
        protected internal DirDriverObject m_owner;
        protected internal uint m_id;
        /// <summary>
        /// The access the calls without an access type ask for.
        /// </summary>
        protected AccessType m_access;

        /// <summary>
        /// A null owner makes the object its own owner, which only works when this instance is a
        /// DirDriverObject; for any other type the cast throws InvalidCastException. The access
        /// type defaults to Read for the overloads that take no access type.
        /// </summary>
        internal DirObject(DirDriverObject owner, uint id, AccessType at = AccessType.Read)
        {
            m_owner = owner ?? (DirDriverObject)this;
            m_id = id;
            m_access = at;
        }

        internal IDriver Driver { get { return m_owner.m_driver; } }
        public DirDriverObject Owner { get { return m_owner; } }
        public virtual uint ID { get { return m_id; } }
        /// <summary>
        /// Name and Description are asked of the driver on every read and never cached, so they
        /// give the driver's current answer.
        /// </summary>
        public virtual string Name { get { return Driver.GetObjectName(m_id); } }
        public virtual string Description { get { return Driver.GetObjectDescription(m_id); } }
        /// <summary>
        /// The driver's object for the id; for the driver root, when the driver gives none, the
        /// driver itself (as NorvoLio's and the Custom driver's roots are).
        /// </summary>
        public IDrvObject DrvObject { get { return Driver.GetObject(m_id) ?? (m_id == DirRootObject.DriverRootObjectID ? Driver as IDrvObject : null); } }
        /// <summary>
        /// A null answer from the driver becomes an empty array, so callers can enumerate without a
        /// null check.
        /// </summary>
        public uint[] SubObjectIDs { get { return Driver.GetSubObjectIDs(m_id) ?? new uint[0]; } }

        public IEnumerable<DirObject> SubObjects
        {
            // The id array is fetched when the property is read, but each wrapper is built lazily
            // during enumeration, and every enumeration builds new wrappers.
            get { return SubObjectIDs.Select(id => GetObject(id)); }
        }

        /// <summary>
        /// The object as the memory map views show it.
        /// </summary>
        public IDirMemoryMap MemoryMapper { get { return this; } }

        /// <summary>
        /// An object with children comes back as a <see cref="DirContainerObject"/>.
        /// </summary>
        public DirObject GetObject(uint id)
        {
            // A child counts as a container only when the driver lists at least one sub-id for it;
            // a null or empty list gives a plain DirObject. The new wrapper shares this object's
            // owner.
            uint[] subs = Driver.GetSubObjectIDs(id);
            return (subs != null && subs.Length > 0) ? new DirContainerObject(m_owner, id) : new DirObject(m_owner, id);
        }

        /// <summary>
        /// The content: the bytes of a memory object or the value of a logical (field) object.
        /// </summary>
        public object Value
        {
            get
            {
                IDrvObject obj = DrvObject;
                // Memory space is tested first, so a driver object of both kinds exposes its bytes
                // rather than its logical value.
                if (obj is IDrvMemorySpace)
                    return ((IDrvMemorySpace)obj).BinaryData;
                if (obj is IDrvLogicalData)
                    return ((IDrvLogicalData)obj).Value;
                throw new DirExceptionDataNotAvailable();
            }
            set
            {
                IDrvObject obj = DrvObject;
                if (obj is IDrvMemorySpace)
                    ((IDrvMemorySpace)obj).BinaryData = (byte[])DirDataConverter.ConvertType(value, typeof(byte[]));
                else if (obj is IDrvLogicalData)
                    ((IDrvLogicalData)obj).Value = value;
                else
                    throw new DirExceptionDataNotWritable();
            }
        }

        public string StringValue
        {
            get
            {
                object value = Value;
                // Byte content goes through the hex helper; anything else goes through
                // Convert.ToString, which gives an empty string for null.
                return value is byte[] ? DirHelper.BinaryToHexString((byte[])value) : Convert.ToString(value);
            }
        }

        public Type DataType
        {
            get
            {
                IDrvObject obj = DrvObject;
                if (obj is IDrvMemorySpace)
                    return typeof(byte[]);
                // Null when the driver object is missing or is neither a memory space nor logical
                // data.
                return (obj as IDrvLogicalData)?.ValueType;
            }
        }

        /// <summary>
        /// Zero for objects that are not memory spaces, including a missing driver object.
        /// </summary>
        public int Capacity { get { return (DrvObject as IDrvMemorySpace)?.Capacity ?? 0; } }

        /// <summary>
        /// Application kinds of access come down to Read and Write on the device's objects.
        /// </summary>
        internal static AccessType[] BasicTypes(AccessType at)
        {
            // Example: ReadWrite gives {Read, Write}, Change gives {Write} and ReadOnly gives
            // {Read}; any type not listed comes back alone and unchanged.
            switch (at)
            {
                case AccessType.ReadWrite:
                case AccessType.SetReadWrite:
                case AccessType.LL_Block_ReadWrite:
                case AccessType.LL_Sector_ReadWrite:
                    return new[] { AccessType.Read, AccessType.Write };
                case AccessType.LL_Sectors:
                case AccessType.LL_Blocks:
                case AccessType.ReadOnly:
                    return new[] { AccessType.Read };
                case AccessType.Change:
                case AccessType.LL_Sectors_ChangePassWord:
                case AccessType.LL_Blocks_ChangePassWord:
                    return new[] { AccessType.Write };
            }
            return new[] { at };
        }

        /// <summary>
        /// The driver's own answer for the access asked, else for the Read/Write it comes down to.
        /// </summary>
        private static bool Allows(IDrvObject obj, AccessType at)
        {
            // Example: for ReadWrite, a driver that rejects ReadWrite itself but allows both Read
            // and Write still allows it; a driver that allows only Read does not.
            return obj.AllowAccess(at) || BasicTypes(at).All(t => obj.AllowAccess(t));
        }

        private static AccessType[] AuthTypes(IDrvObject obj, AccessType at)
        {
            IDrvAuthentication auth = obj as IDrvAuthentication;
            if (auth == null)
                return new AccessType[0];
            // Empty when the object is null or has no authentication. A type the driver supports
            // directly is used alone; otherwise only the basic types it supports are used, so
            // Change with Write supported gives {Write}. Callers rely on an empty result to keep a
            // null auth from being touched.
            return auth.SupportAuthentication(at) ? new[] { at } : BasicTypes(at).Where(t => auth.SupportAuthentication(t)).ToArray();
        }

        public AccessLevel GetAccessLevel(AccessType at)
        {
            IDrvObject obj = DrvObject;
            if (obj == null || !Allows(obj, at))
                return AccessLevel.Denied;
            // Any type that needs authentication makes the level hash-based; with none, the
            // allowed access is free.
            return AuthTypes(obj, at).Length > 0 ? AccessLevel.BasedOnHash_SameKey : AccessLevel.Free;
        }

        public AccessStatus GetAccessStatus(AccessType at)
        {
            IDrvObject obj = DrvObject;
            if (obj == null || !Allows(obj, at))
                return AccessStatus.Denied;
            IDrvAuthentication auth = obj as IDrvAuthentication;
            // All over an empty set is true, so an allowed object without authentication is
            // Granted; otherwise every type must already be authenticated.
            return AuthTypes(obj, at).All(t => auth.IsAuthenticated(t)) ? AccessStatus.Granted : AccessStatus.AuthenNeeded;
        }

        public bool ReadyAccess(AccessType at)
        {
            return GetAccessStatus(at) == AccessStatus.Granted;
        }

        public bool Authenticate(string userName, byte[] pwd, AccessType at)
        {
            IDrvObject obj = DrvObject;
            IDrvAuthentication auth = obj as IDrvAuthentication;
            // The same user name and password go to each type in turn, and All stops at the first
            // failure, so later types are not tried. With no authentication types the result is
            // true.
            return AuthTypes(obj, at).All(t => auth.Authenticate(userName, pwd, t));
        }

        /// <summary>
        /// A password typed as text: its ASCII bytes.
        /// </summary>
        public bool Authenticate(string userName, string pwd, AccessType at)
        {
            return Authenticate(userName, (byte[])DirDataConverter.ConvertType(pwd, typeof(byte[])), at);
        }

        public AccessLevel GetChangePasswordLevel(AccessType at)
        {
            IDrvObject obj = DrvObject;
            IDrvAuthentication auth = obj as IDrvAuthentication;
            if (obj == null || !Allows(obj, at))
                return AccessLevel.Denied;
            // auth is only used inside the lambda, and the lambda only runs when AuthTypes found
            // types, which requires auth to be non-null. The result is Denied unless at least one
            // type allows a password change in some form.
            return AuthTypes(obj, at).Any(t => auth.AllowChangePassword(t) != AccessStatus.Denied) ? AccessLevel.BasedOnHash_SameKey : AccessLevel.Denied;
        }

        public void Deauthen(AccessType at)
        {
            IDrvObject obj = DrvObject;
            // Deauthenticates every type AuthTypes finds; nothing happens when the object has
            // none.
            foreach (AccessType t in AuthTypes(obj, at))
                ((IDrvAuthentication)obj).Deauthen(t);
        }

        public bool ReadyChangePassword(AccessType at)
        {
            IDrvObject obj = DrvObject;
            IDrvAuthentication auth = obj as IDrvAuthentication;
            // True when any of the types would let the password change right now, not merely after
            // further authentication.
            return AuthTypes(obj, at).Any(t => auth.AllowChangePassword(t) == AccessStatus.Granted);
        }

        public void ChangePassword(byte[] pwd, AccessType at)
        {
            IDrvObject obj = DrvObject;
            AccessType[] types = AuthTypes(obj, at);
            // Throws when no type takes authentication; otherwise the first type found receives
            // the new password.
            if (types.Length == 0)
                throw new DirExceptionFunctionNotSupported();
            ((IDrvAuthentication)obj).ChangePassword(pwd, types[0]);
        }

        public int GetMaxPasswordLength(AccessType at)
        {
            IDrvObject obj = DrvObject;
            // The largest maximum among the types, or 0 when none take authentication.
            return AuthTypes(obj, at).Select(t => ((IDrvAuthentication)obj).GetMaxPasswordLength(t)).DefaultIfEmpty(0).Max();
        }

        public int GetMinPasswordLength(AccessType at)
        {
            IDrvObject obj = DrvObject;
            // The largest minimum, so a password of that length meets every type's minimum; 0 when
            // none take authentication.
            return AuthTypes(obj, at).Select(t => ((IDrvAuthentication)obj).GetMinPasswordLength(t)).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// False when the driver object is missing or has no memory map.
        /// </summary>
        public bool AllowGetMemoryMap { get { return (DrvObject as IDrvMemoryMap)?.SupportMemoryMap ?? false; } }

        public uint[] MemoryMap
        {
            // Reading gives null in the same cases where the setter throws.
            get { return (DrvObject as IDrvMemoryMap)?.MemoryMap; }
            set
            {
                IDrvMemoryMap mm = DrvObject as IDrvMemoryMap;
                if (mm == null)
                    throw new DirExceptionMemoryMapNotSupported();
                mm.MemoryMap = value;
            }
        }

        /// <summary>
        /// The device objects the memory map names, on the device the application runs on.
        /// </summary>
        public IEnumerable<DirObject> MemoryMapByObjects
        {
            get
            {
                // An application's map ids are resolved against the device tree it runs on; for
                // any other owner they are resolved against the owner itself. Example: an
                // application object whose map is {5, 9} yields the device's objects 5 and 9.
                DirDriverObject device = (m_owner as DirApplicationObject)?.Device ?? m_owner;
                // A null map yields an empty sequence.
                return (MemoryMap ?? new uint[0]).Select(id => device.GetObject(id));
            }
        }

        /// <summary>
        /// These overloads use the access type fixed at construction, which is Read unless another
        /// was given.
        /// </summary>
        public AccessLevel GetAccessLevel() { return GetAccessLevel(m_access); }
        public AccessStatus GetAccessStatus() { return GetAccessStatus(m_access); }
        public bool ReadyAccess() { return ReadyAccess(m_access); }
        public bool Authenticate(string userName, byte[] pwd) { return Authenticate(userName, pwd, m_access); }
        public bool Authenticate(string userName, string pwd) { return Authenticate(userName, pwd, m_access); }
        public void Deauthen() { Deauthen(m_access); }

        public void Remove()
        {
            // Removes the object by id through the driver; the wrapper itself is left unchanged.
            Driver.RemoveObject(m_id);
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// An object with children (a sector, a folder, the driver root).
    /// </summary>
    public class DirContainerObject : DirObject, IEnumerable<DirObject>
    {
        internal DirContainerObject(DirDriverObject owner, uint id) : base(owner, id) { }

        /// <summary>
        /// The child of that name, with its own children to enumerate.
        /// </summary>
        public DirContainerObject GetObject(string name)
        {
            // Children are compared by name with DirHelper.EqualString, and the first match wins.
            DirObject obj = SubObjects.FirstOrDefault(o => DirHelper.EqualString(o.Name, name));
            if (obj == null)
                throw new DirExceptionObjectNotFound(name);
            // The match is rewrapped as a container even when it has no children; enumerating such
            // a leaf yields nothing, because SubObjectIDs is then empty.
            return new DirContainerObject(m_owner, obj.m_id);
        }

        public IEnumerator<DirObject> GetEnumerator()
        {
            // Each enumeration asks the driver for the current child ids again.
            return SubObjects.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A driver property by its name, with the range its driver gives.
    /// </summary>
    public class DirProperty
    {
        private IDrvProperty m_prop;

        internal DirProperty(ushort id, string name, string description, IDrvProperty prop)
        {
            ID = id;
            Name = name;
            Description = description;
            m_prop = prop;
        }

        public ushort ID { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public Type ValueType { get { return m_prop.ValueType; } }
        public bool Readable { get { return m_prop.Readable; } }
        public bool Writable { get { return m_prop.Writable; } }

        public object Value
        {
            get { return m_prop.Value; }
            set
            {
                // The driver validates the value before it is stored; a rejected value leaves the
                // property unchanged and throws.
                if (!m_prop.VerifyValue(value))
                    throw new DirExceptionInvalidPropertyValue();
                m_prop.Value = value;
            }
        }

        public string StringValue
        {
            get { return Convert.ToString(Value); }
            // Text is converted to the property's value type with Convert.ChangeType under the
            // current culture and then goes through the same validation as Value; text that cannot
            // be converted throws before the driver sees it.
            set { Value = Convert.ChangeType(value, ValueType); }
        }

        /// <summary>
        /// ValueRangeMode is None, and ValueList is null, when the driver property has no range.
        /// </summary>
        public DataRangeMode ValueRangeMode { get { return (m_prop as IDrvValueRange)?.RangeMode ?? DataRangeMode.None; } }
        public object[] ValueList { get { return (m_prop as IDrvValueRange)?.ListRange; } }
    }
}
