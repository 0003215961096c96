using System.Resources;
using ELBETO.iDirector;
using ELBETO.iDirector.Driver;
using System.Reflection;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows;

namespace DeviceDriverTemplate {
	/// <summary>
	/// This class is the driver associated with current device
	/// </summary>
	public class Driver : IDeviceDriver {
		private DirDriverObject m_L1;
		private string m_port = "something";

		/// <summary>
		/// Constructor of Driver
		/// </summary>
		public Driver() {
			// Name, Description and the config strings are looked up through this manager, not
			// through the strings class, so the base name must match the compiled resource or
			// every lookup returns null.
			m_resMan = new ResourceManager("ELBETO.iDirector.Driver.DeviceDriverTemplate.strings", Assembly.GetAssembly(GetType()));
		}

		/// <summary>
		/// Read and Write back DrvObject.BinaryData; the object id is passed straight through and
		/// is not checked here.
		/// </summary>
		internal byte[] Read(uint objId) { return null; }

		internal void Write(uint objId, byte[] data) {}

		internal object GetPropValue(uint propId) { return null; }

		internal bool VerifyPropValue(uint propId, object value) { return true; }

		internal void SetPropValue(uint propId, object newValue) {
			object oldValue = GetPropValue(propId);
			// The comparison is by reference on boxed objects, so two equal boxed values still
			// count as different and raise the event. Because GetPropValue returns null here, any
			// non-null value always raises it.
			if(oldValue != newValue)
			DriverEventHandler(this, new DirPropertyEventArgs(propId, oldValue, newValue));
		}

		#region IDriver Members

		/// <summary>
		/// return driver name
		/// </summary>
		public string Name { 
			// ResourceManager.GetString returns null, not an exception, when the key is missing.
			get { return m_resMan.GetString("DrvName"); }
		}

		/// <summary>
		/// return driver description
		/// </summary>
		public string Description {
			get { return m_resMan.GetString("DrvDesc"); }
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public void Open() { }

		/// <summary>
		/// nothing to do
		/// </summary>
		public void Close() { }

		/// <summary>
		/// nothing to do
		/// </summary>
		public void Flush() { }

		/// <summary>
		/// nothing to do
		/// </summary>
		public bool HasSubObject(uint id) {
			return false;
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public uint[] GetSubObjectIDs(uint id) {
			return new uint[0];
		}

		/// <summary>
		/// return root object id
		/// </summary>
		public uint GetParentObjectID(uint id) {
			// Every object reports the driver root as its parent, which matches HasSubObject
			// returning false: the tree is only one level deep.
			return DirRootObject.DriverRootObjectID;
		}

		/// <summary>
		/// return a DrvObject according to the id
		/// </summary>
		public IDrvObject GetObject(uint id) {
			// A new wrapper is built on each call, so callers must not expect the same instance
			// for the same id, and each one starts with its own fresh security state.
			return new DrvObject(this, id);
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public bool IsRequired(uint id) {
			return false;
		}

		/// <summary>
		/// return object name
		/// </summary>
		public string GetObjectName(uint id) { 
			// Every id gets the same resource key, so all objects share one name and one
			// description.
			return m_resMan.GetString("something");
		}

		/// <summary>
		/// return object description
		/// </summary>
		public string GetObjectDescription(uint id) { 
			return m_resMan.GetString("something");
		}

		/// <summary>
		/// not supported
		/// </summary>
		public void AddObject(uint curId, ref uint id, ref string objName, ObjectType objType, object customParam) {
			throw new DirExceptionFunctionNotSupported();
		}

		/// <summary>
		/// not supported
		/// </summary>
		public void RemoveObject(uint id) {
			throw new DirExceptionFunctionNotSupported();
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public void GetVolumeSerialNumber(out byte[] sn, bool bForceRead) { sn = null; }

		/// <summary>
		/// save parent object and messaging port 
		/// </summary>
		public void OnLoad(DirRegDevice drvReg, string portName, IDeviceDriver defVol, DirDriverObject This) {
			// OnLoad replaces the port given as the field's initial value; until it runs, the port
			// is that initial string.
			m_L1 = This;
			m_port = portName;
		}

		#endregion
		#region IDevice Members

		/// <summary>
		/// return supported ports of current device driver
		/// </summary>
		public string [] SupportedPorts { 
			// Callers get null rather than an empty array, so they must check for null before
			// enumerating.
			get { return null; }
		}

		/// <summary>
		/// configuration is supported
		/// </summary>
		public bool SupportConfig {
			get { return true; }
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public IDrvAuthentication GetConfigAuthenticator(out AccessType useAccessType) {
			useAccessType = AccessType.Normal;
			return null;
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public bool ConfigRequirementLevel {
			get { return false; }
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public string ConfigType { 
			get { return ""; }
			set {}
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public string [] SupportedConfigTypes { 
			get { return null; }
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public object ConfigParam { 
			get { return null; }
		}

		/// <summary>
		/// return config type name
		/// </summary>
		public string ConfigTypeName { 
			get { return m_resMan.GetString("configtypename"); }
		}

		/// <summary>
		/// return config type description
		/// </summary>
		public string ConfigTypeDescription { 
			get { return m_resMan.GetString("configtypedesc"); }
		}

		/// <summary>
		/// return config param name
		/// </summary>
		public string ConfigParamName { 
			get { return m_resMan.GetString("configparamname");}
		}

		/// <summary>
		/// return config param description
		/// </summary>
		public string ConfigParamDescription { 
			get { return m_resMan.GetString("configparamdesc"); }
		}

		/// <summary>
		/// return compatible level against the target config type
		/// </summary>
		public CompatibleLevel GetCompatibleLevel(string targetConfigType, object targetParam) {
			// ConfigType is always the empty string, so only an empty target type yields level 7;
			// null or any other string yields None.
			if(ConfigType != targetConfigType) return CompatibleLevel.CompatibleLevel_None;
			else return CompatibleLevel.CompatibleLevel_7;
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public bool DoConfig(string newConfigType, object configParams) {
			return false;
		}
		
		#endregion
		#region IDrvNotif Members

		/// <summary>
		/// driver event handler
		/// </summary>
		public event DirDriverEventHandler DriverEventHandler;

		#endregion
		#region IDrvPropertyContainer Members
		
		/// <summary>
		/// return all property ids
		/// </summary>
		public ushort [] GetPropertyIDs() {
			// An empty id list keeps the host from calling the property methods below, which all
			// throw.
			return new ushort[0];
		}
		
		/// <summary>
		/// not supported
		/// </summary>
		public string GetPropertyName(ushort id) {
			throw new DirExceptionFunctionNotSupported();
		}

		/// <summary>
		/// not supported
		/// </summary>
		public string GetPropertyDescription(ushort id) {
			throw new DirExceptionFunctionNotSupported();
		}
		
		/// <summary>
		/// not supported
		/// </summary>
		public IDrvProperty GetProperty(ushort propID) {
			throw new DirExceptionFunctionNotSupported();
		}

		/// <summary>
		/// driver resource
		/// </summary>
		internal ResourceManager m_resMan;
		#endregion
	}
}
