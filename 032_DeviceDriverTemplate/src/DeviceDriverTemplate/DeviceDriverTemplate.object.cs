using System.Resources;
using ELBETO.iDirector;
using ELBETO.iDirector.Driver;

namespace DeviceDriverTemplate{
	/// <summary>
	/// This class is the type of object that under the driver node
	/// </summary>
	public class DrvObject : IDrvMemorySpace {
		/// <summary>
		/// constructor
		/// </summary>
		public DrvObject(Driver parent, uint id) {
			m_driver = parent;
			m_id = id;
		}

		#region IDrvMemorySpace Members

		/// <summary>
		/// this object's resource manager
		/// </summary>
		protected ResourceManager ResMan { 
			get { return m_driver.m_resMan; }
		}

		/// <summary>
		/// current object capacity
		/// </summary>
		public int Capacity {
			get { return 0;}
			set {}
		}

		/// <summary>
		/// return objects capacity range(in bytes)
		/// </summary>
		public void GetCapacityRange(out int minSize, out int maxSize) {
			// Minimum and maximum are both zero, matching a Capacity that ignores writes.
			minSize = maxSize = 0;
		}

/// <summary>
		/// content of this object
		/// </summary>
		public byte[] BinaryData {
			// No caching: each get reads from the driver and each set writes at once; the get
			// returns null while Read is a stub.
			get { return m_driver.Read(m_id); }
			set { m_driver.Write(m_id, value); }
		}

		/// <summary>
		/// considered this object as a memory block, false for not
		/// </summary>
		public bool ValidMemBlock() {
			return false;
		}

		#endregion
		#region SecState

		/// <summary>
		/// return if current object is authenticated
		/// </summary>
		public bool IsAuthenticated( AccessType accessType ) {
			return m_secState.GetStatus(accessType);
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public bool Authenticate( string userName, byte[] pwd, AccessType at ) {
			// The result is true whatever the user name and password are; the status stored comes
			// from passing null.
			m_secState.SetStatus( null ); 
			return true; 
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public void Deauthen( AccessType at ) {}

		/// <summary>
		/// nothing to do
		/// </summary>
		public bool AllowAccess( AccessType accType ) { return true; }

		/// <summary>
		/// return if object support autentication based on accesstype
		/// </summary>
		public bool SupportAuthentication(AccessType at) { return true; }

		/// <summary>
		/// nothing to do
		/// </summary>
		public AccessStatus AllowChangePassword( AccessType pwdType ) {
			// A caller that is not authenticated for this access type gets FailedAuth; otherwise
			// ValidAuthFailed, so a password change is never allowed.
			if(!IsAuthenticated(pwdType))return  AccessStatus.FailedAuth;
			return AccessStatus.ValidAuthFailed;
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public void ChangePassword( byte[] pwd, AccessType at ) {
			m_secState.SetStatus( null ); 
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public int GetMaxPasswordLength(AccessType at) {
			return 0; 
		}

		/// <summary>
		/// nothing to do
		/// </summary>
		public int GetMinPasswordLength(AccessType at) {
			return 0; 
		}

		#endregion
		protected Driver m_driver;
		uint m_id;
		/// <summary>
		/// Each DrvObject keeps its own status, so authenticating through one wrapper does not
		/// carry over to another wrapper for the same id.
		/// </summary>
		AccessLevelStatus m_secState = new AccessLevelStatus();
	}
}
