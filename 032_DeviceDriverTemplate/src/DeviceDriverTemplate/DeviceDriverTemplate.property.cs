using System; 
using System.Resources;
using ELBETO.iDirector;
using ELBETO.iDirector.Driver;

namespace DeviceDriverTemplate{
	/// <summary>
	/// this class is used to get/set property in device
	/// </summary>
	internal class DrvProperty : IDrvProperty, IDrvValueRange {
		protected Driver m_driver;
		protected uint m_id;

		/// <summary>
		/// constructor
		/// </summary>
		public DrvProperty(Driver driver, uint id) {m_driver = driver; m_id = id;}

		#region IDrvProperty Members
		/// <summary>
		/// get property type
		/// </summary>
		public Type ValueType {
			// Values are declared as UInt64, but Value passes plain objects through with no
			// conversion, so the real type depends on the driver.
			get { return typeof(UInt64);}
		}

		/// <summary>
		/// property readable state
		/// </summary>
		public bool Readable {
			get { return true; }
		}

		/// <summary>
		/// property writable state
		/// </summary>
		public bool Writable {
			get { return true; }
		}

		/// <summary>
		/// property value
		/// </summary>
		public object Value {
			get { return m_driver.GetPropValue(m_id); }
			// The driver sets the value and raises DriverEventHandler; VerifyValue is not called
			// first, so callers must check the value themselves.
			set { m_driver.SetPropValue(m_id, value); }
		}

		/// <summary>
		/// verify if the value is a appropriate value for this prop
		/// </summary>
		public bool VerifyValue(object value) {
			return m_driver.VerifyPropValue(m_id, value);
		}

		#endregion

		#region IDrvValueRange Members
		/// <summary>
		/// driver property range mode
		/// </summary>
		public DataRangeMode RangeMode { 
			// With RangeMode None, hosts should not read MinValue or MaxValue, which throw, or
			// ListRange, which is null.
			get { return DataRangeMode.None;} 
		}

		public object[] ListRange { 
			get { return null;} 
		}

		/// <summary>
		/// not supported
		/// </summary>
		public object MinValue {
			get { throw new DirExceptionFunctionNotSupported(); } 
		}

		/// <summary>
		/// not supported
		/// </summary>
		public object MaxValue {
			get { throw new DirExceptionFunctionNotSupported(); } 
		}
		#endregion
	}
}
