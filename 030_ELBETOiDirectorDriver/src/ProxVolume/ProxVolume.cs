/*
 * Implements a read-only proximity-card volume driver: Loader picks one of three Driver variants
 * from a device id, and Driver reads a card number and serves it as one byte object. The RfidSDK
 * variant reads a tag through the native prox library and rewrites the reader's config around each
 * read. The PCSC variant fetches the ATR and keeps the bytes after its first two, and the Fake
 * variant holds 18 zero bytes. The number lives in m_fmtData and m_dataLen: Open,
 * GetVolumeSerialNumber and ReadSerial fill them, Close clears them, and DrvObject.BinaryData
 * copies them out. OnLoad must run before Open so that m_port names the reader.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;

using Microsoft.Win32;

using ELBETO.iDirector;
using ELBETO.iDirector.Driver;
using System.IO.Ports;
using ELBETO.iDirector.Driver.OKiClassReader;

namespace ELBETO.iDirector.Driver.ProxVolume
{
	public class VolumeDriverPlaceholder
	{
	}

	public class Loader : IDriverLoader
	{
		/// <summary>
		/// Implanent IDriverLoader Members
		/// </summary>
		/// <returns>IDeviceDriver</returns>
		public IDeviceDriver LoadDeviceDriver(string volumeType, uint devid)
		{
			if (DirHelper.EqualString(volumeType, "Prox"))
			{
				// devid is relative to 0x80000001: that value itself selects Fake, +1 ELBETO and
				// +2 Tortenix; any other id or volume type returns null.
				switch (devid - 0x80000001u)
				{
					case 1:
						return new Driver(ProxDriverType.ELBETO);
					case 2:
						return new Driver(ProxDriverType.Tortenix);
					case 0:
						return new Driver(ProxDriverType.Fake);
				}
			}
			return null;
		}

		/// <summary>
		/// No application drivers are offered, so this returns null for every input.
		/// </summary>
		public IApplicationDriver LoadApplicationDriver(string volumeType, uint deviceName, uint appName)
		{
			return null;
		}
	}

	public class Driver : IDeviceDriver
	{
		#region Private
		private DirDriverObject m_L1;

		/// <summary>
		/// Default until OnLoad sets the real port; the RfidSDK variant throws PortNotFound in Open
		/// if the name is not in the listed ports.
		/// </summary>
		private string m_port = "something";
		private ProxDriverType m_drvtype;

		/// <summary>
		/// Card number bytes; the array can be longer than m_dataLen, which counts the valid bytes
		/// that Read and GetVolumeSerialNumber copy.
		/// </summary>
		private byte[] m_fmtData;
		private int m_dataLen;

		/// <summary>
		/// Shared by all Driver instances: the device id from USBConnect and the port list cached
		/// by EnumPcProxPorts.
		/// </summary>
		private static int m_did;
		private static string[] m_ports;

		/// <summary>
		/// Index into m_ports set by Open; -1 makes ReadFmt_elbeto throw PortNotFound.
		/// </summary>
		private short m_elbetoPortIndex = -1;

		internal ResourceManager m_resMan;
		#endregion

		#region Constructors
		public Driver(ProxDriverType dt)
		{
			m_drvtype = dt;
			m_resMan = new ResourceManager("ELBETO.iDirector.Driver.ProxVolume.strings", Assembly.GetAssembly(GetType()));
			// USBConnect runs only while the shared id is still 0, so it happens once per process
			// unless it leaves the id at 0.
			if (m_did == 0)
			{
				RfidSDK.USBConnect(ref m_did);
			}
		}
		#endregion

		#region Delegated functions
		internal byte[] Read(uint objId)
		{
			// objId is not consulted: every object returns a fresh copy of the same m_dataLen
			// bytes.
			byte[] bytes = new byte[m_dataLen];
			Array.Copy(m_fmtData, bytes, m_dataLen);
			return bytes;
		}

		internal void Write(uint objId, byte[] data)
		{
			//Just for if driver license part is in no-license mode.
		}
		internal object GetPropValue(PropID propId)
		{
			// Every property id reads as the same boolean: whether this is a ELBETO driver.
			return (m_drvtype == ProxDriverType.ELBETO);
		}
		internal bool VerifyPropValue(PropID propId, object value)
		{
			// Rejects every value.
			return false;
		}
		#endregion

		#region IDeviceDriver Members

		public string Name
		{
			// The resource key is the prefix plus the enum name, for example "DrvNameFake".
			get { return m_resMan.GetString("DrvName" + m_drvtype.ToString()); }
		}

		public string Description
		{
			get { return m_resMan.GetString("DrvDesc" + m_drvtype.ToString()); }
		}

		public void Open()
		{
			switch (m_drvtype)
			{
				case ProxDriverType.Fake:
					// Fake data is 18 zero bytes and is never read again.
					m_fmtData = new byte[18];
					m_fmtData.Initialize();
					m_dataLen = 18;
					break;
				case ProxDriverType.ELBETO:
				{
					// Ports are listed once and cached in the static field for every instance.
					if (m_ports == null || m_ports.Length == 0)
					{
						m_ports = EnumPcProxPorts();
					}
					short i;
					// When no name matches, the loop leaves i equal to m_ports.Length.
					for (i = 0; i < m_ports.Length; i++)
					{
						if (DirHelper.EqualString(this.m_port, m_ports[i]))
						{
							break;
						}
					}
					if (i >= m_ports.Length)
					{
						m_elbetoPortIndex = -1;
						throw new DirExceptionPortNotFound(m_port);
					}
					m_elbetoPortIndex = i;

					// Reads the tag at once, so Open fails with DeviceTimeOut if no tag answers
					// within the retry window.
					ReadFmt_elbeto(true);
				}
					break;
				case ProxDriverType.Tortenix:
					try
					{
						// Sets the ProxFormat value under the CardMan key to 0 when it is nonzero.
						// Any exception here, including a missing key or a wrapped write failure,
						// is caught by the outer catch, so the read below always runs.
						RegistryKey key = Registry.LocalMachine.OpenSubKey("System").OpenSubKey("CurrentControlSet").OpenSubKey("Control").OpenSubKey("CardMan", true);
						if ((int)key.GetValue("ProxFormat", 0) != 0)
						{
							try
							{
								key.SetValue("ProxFormat", 0);
							}
							catch (System.Security.SecurityException e)
							{
								throw new DirExceptionLowLevelProtocolError(e);
							}
							catch (System.Exception e)
							{
								throw new DirExceptionLowLevelProtocolError(e);
							}
						}
					}
					catch (System.Exception)
					{ }
					ReadFmt_ok();
					break;
			}
		}

		/// <summary>
		/// Reads the active tag ID into 8 bytes of m_fmtData; m_elbetoPortIndex must have been set
		/// by Open.
		/// </summary>
		private void ReadFmt_elbeto(bool bOnOpen)
		{
			if (m_elbetoPortIndex < 0)
			{
				throw new DirExceptionPortNotFound(m_port);
			}
			byte[] tagid = new byte[8];
			// The library acts on one selected device, chosen here by index.
			RfidSDK.SetActDev(m_elbetoPortIndex);

			bool bSavePar = false;
			RfidSDK.tsCfgFlags cfgFlagsOld = new RfidSDK.tsCfgFlags();
			RfidSDK.tsIDBitCnts idBitCntsOld = new RfidSDK.tsIDBitCnts();

			// set not to send fc and parity
			if (RfidSDK.ReadCfg() && RfidSDK.GetFlags(ref cfgFlagsOld) && RfidSDK.GetIDBitCnts(ref idBitCntsOld)
				&& (cfgFlagsOld.bFrcBitCntEx != 0 || cfgFlagsOld.bStripFac != 0 || cfgFlagsOld.bHaltKBSnd != 1
					|| idBitCntsOld.iLeadParityBitCnt != 0 || idBitCntsOld.iTrailParityBitCnt != 0))
			{
				RfidSDK.tsCfgFlags cfgFlagsNew = (RfidSDK.tsCfgFlags)cfgFlagsOld.Clone();
				RfidSDK.tsIDBitCnts idBitCntsNew = (RfidSDK.tsIDBitCnts)idBitCntsOld.Clone();
				cfgFlagsNew.bFrcBitCntEx = 0;
				cfgFlagsNew.bStripFac = 0;
				cfgFlagsNew.bHaltKBSnd = 1;
				idBitCntsNew.iLeadParityBitCnt = 0;
				idBitCntsNew.iTrailParityBitCnt = 0;
				if (RfidSDK.SetFlags(ref cfgFlagsNew) && RfidSDK.SetIDBitCnts(ref idBitCntsNew)
					&& RfidSDK.WriteCfg())
				{
					// bSavePar turns true only when every write succeeded, and it gates the
					// restore below; each config write is followed by a 1 s pause.
					bSavePar = true;
					Thread.Sleep(1000);
				}
			}


            // read id (try 30 times at most)
            int ret = 0;
            // Up to 30 attempts with 200 ms after each failure, about 6 s in all; a nonzero return
            // ends the loop.
            for (int retry = 30; ret == 0 && (retry--) > 0;)
            {
                ret = RfidSDK.GetActiveID(tagid, 8);
                if (ret == 0)
                {
					int err =  RfidSDK.GetLastLibErr();   //clear last error
                    Thread.Sleep(200);
                }
            }

			// The restore comes before the timeout check, so the old config is written back even
			// when no tag was read.
			if (bSavePar 
				&& RfidSDK.SetFlags(ref cfgFlagsOld) && RfidSDK.SetIDBitCnts(ref idBitCntsOld)
					&& RfidSDK.WriteCfg())
			{
				Thread.Sleep(1000);
			}

			if (ret == 0)
			{
				throw new DirExceptionDeviceTimeOut();
			}

			// An existing buffer is reused, and only its first 8 bytes are rewritten.
			if (m_fmtData == null)
			{
				m_fmtData = new byte[8];
			}
			m_dataLen = 8;

			m_fmtData.Initialize();
			// Little Endian format
			for (int index = 0; index < 8; index++)
			{
				// Reverses the byte order: tagid[0] becomes m_fmtData[7].
				m_fmtData[7 - index] = tagid[index];
			}


			// Sets bit number ret, counting from bit 0 of tagid[0]. Example: ret 26 gives bitPos 3
			// and trailBit 2, so bit 2 of m_fmtData[4] is set. The index stays in range for ret
			// from 1 to 63.
			int bitPos = ret / 8;
			int trailBit = ret % 8;

			m_fmtData[7 - bitPos] |= (byte)(1 << trailBit);
		}
		/// <summary>
		/// The using block disposes PCSC, which closes both the card connection and the context.
		/// </summary>
		private void ReadFmt_ok()
		{
			using (PCSC iclass = new PCSC())
			{
				iclass.Connect(m_port);

				byte[] ATR = new byte[100];
				ATR.Initialize();

				CardType ct;
				// GetATR throws for an ATR whose first byte is not 0x3B; the card type it returns
				// is not used here.
				iclass.GetATR(ref ATR, out ct);
				// The second ATR byte gives the length: 0x0F means 15 bytes, copied from ATR[2]
				// through ATR[16].
				m_dataLen = ATR[1];

				// The buffer is replaced only when its length differs.
				if (m_fmtData == null || m_fmtData.Length != m_dataLen)
				{
					m_fmtData = new byte[m_dataLen];
				}

				// first 2 bytes of ATR = type byte + format length byte, need to skip
				Array.Copy(ATR, 2, m_fmtData, 0, Math.Min(m_dataLen, Math.Min(ATR.Length - 2, m_fmtData.Length)));
			}
		}
		public void Close()
		{
			// Clearing the data makes GetVolumeSerialNumber read the card again.
			m_fmtData = null;
			m_dataLen = 0;
		}
		public void Flush()
		{
			//do nothing
		}
		#endregion

		#region Hierarchical Object Functions
		public bool HasSubObject(uint id)
		{
			// Only the root id uint.MaxValue has children, a single object with id 0.
			return (id == uint.MaxValue);
		}

		public uint[] GetSubObjectIDs(uint id)
		{
			if (id == uint.MaxValue)
			{
				return new uint[1] { 0 };
			}
			return null;
		}
		public uint GetParentObjectID(uint id)
		{
			// Every id reports the driver root as its parent.
			return DirRootObject.DriverRootObjectID;
		}
		#endregion

		#region IDrvDevice Members

		public IDrvObject GetObject(uint id)
		{
			// Each call returns a new wrapper over this driver's shared data.
			return new DrvObject(this, id);
		}

		#endregion

		public bool IsRequired(uint id)
		{
			return false;
		}

		public string GetObjectName(uint id)
		{
			// Name and description use the same resource key for every id.
			return m_resMan.GetString("objName0");
		}

		public string GetObjectDescription(uint id)
		{
			return m_resMan.GetString("objName0");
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
		/// Reads again when forced or when nothing is cached, then returns a copy of the valid
		/// bytes. Fake never reads, so it throws DataNotAvailable until Open has run.
		/// </summary>
		public void GetVolumeSerialNumber(out byte[] sn, bool bForceRead)
		{
			if (bForceRead || m_fmtData == null)
			{
				switch (m_drvtype)
				{
					case ProxDriverType.Fake:
						break;
					case ProxDriverType.ELBETO:
						ReadFmt_elbeto(false);
						break;
					case ProxDriverType.Tortenix:
						{
							ReadFmt_ok();
							break;
						}
				}
			}

			if (m_fmtData != null && m_dataLen != 0)
			{
				sn = new byte[m_dataLen];
				Array.Copy(m_fmtData, sn, m_dataLen);
				return;
			}

			throw new DirExceptionDataNotAvailable();
		}
		#region IDeviceDriver Members
		public void OnLoad(DirRegDevice drvReg, string portName, IDeviceDriver defVol, DirDriverObject This)
		{
			m_L1 = This;
			// This is the name that Open and the read methods use as the port or PC/SC reader
			// name.
			m_port = portName;
		}
		#endregion

		/// <summary>
		/// Selects each device in turn and names it. A name longer than 10 chars becomes "USB" plus
		/// the index, so device 2 gives "USB2"; a shorter name loses its last char.
		/// </summary>
		private static string[] EnumPcProxPorts()
		{
			int devCnt = RfidSDK.GetDevCnt();

			string[] ports = new string[devCnt];

			for (short i = 0; i < devCnt; i++)
			{
				StringBuilder devNameBuf = new StringBuilder(256);
				RfidSDK.SetActDev(i);

				RfidSDK.GetDevName(devNameBuf);
				if (devNameBuf.Length > 10)
				{
					devNameBuf.Remove(0, devNameBuf.Length);
					devNameBuf.Append("USB");
					devNameBuf.Append(i.ToString());
				}
				else
				{
					devNameBuf = devNameBuf.Remove(devNameBuf.Length - 1, 1);  // remove last char - its a zero terminator;
				}

				ports[i] = devNameBuf.ToString();
			}
			return ports;
		}

		#region Volume Serial communication support
		/// <summary>
		/// Ports per variant: three fixed names for Fake and the cached list for RfidSDK. For PCSC
		/// it lists all readers, with no card check, and keeps those passing the name filter with
		/// firmware 1..1000.
		/// </summary>
		public string[] SupportedPorts
		{
			get
			{
				string[] activePorts = null;
				switch (this.m_drvtype)
				{
					case ProxDriverType.Fake:
						activePorts = new string[] { "Virtual Prox1", "Virtual Prox2", "Virtual Prox3" };
						break;
					case ProxDriverType.ELBETO:
						if (m_ports == null || m_ports.Length == 0)
						{
							m_ports = EnumPcProxPorts();
						}
						activePorts = m_ports;
						break;
					case ProxDriverType.Tortenix:
						using (PCSC iclass = new PCSC())
						{
							activePorts = iclass.GetActiveReaders(false, 1, 1000);
						}
						break;
				}
				return activePorts;
			}
		}


		/// <summary>
		/// Reads at least 4 bytes from a 9600 baud, 8N1 serial port into an 18-byte m_fmtData;
		/// m_dataLen counts the bytes received.
		/// </summary>
		public void ReadSerial()
		{
			uint timeout;
			using (SerialPort port = new SerialPort(m_port, 9600, Parity.None, 8, StopBits.One))
			{
				port.Open();
				port.ReadTimeout = 1000;
				m_fmtData = new byte[18];
				m_dataLen = 0;
				timeout = UInt32.MaxValue;
				// The counter starts near UInt32.MaxValue and resets to 6 after data arrives. With
				// ReadTimeout at 1000 ms, Read throws TimeoutException when nothing arrives, and
				// that ends the method.
				while (m_dataLen < 4 && (--timeout) != 0)
				{
					int nRead = port.Read(m_fmtData, m_dataLen, 18 - m_dataLen);
					if (nRead > 0)
					{
						m_dataLen += nRead;
						timeout = 6;
						// Pauses 500 ms after each chunk so more bytes can arrive.
						Thread.Sleep(500);
					}
				}
			}
		}
		#endregion

		#region Additional properties
		public ushort[] GetPropertyIDs()
		{
			// Only one property id is offered.
			return new ushort[] { (ushort)PropID.Dummy };
		}

		public string GetPropertyName(ushort id)
		{
			// The property's enum name is the resource key.
			return m_resMan.GetString(((PropID)id).ToString()); ;

		}

		public string GetPropertyDescription(ushort id)
		{
			return m_resMan.GetString("desc_" + ((PropID)id).ToString());
		}

		public IDrvProperty GetProperty(ushort propID)
		{
			return new DrvProperty(this, propID);
		}
		#endregion
	}

	#region Supporting LInformation class
	internal class RfidSDK
	{
		#region Prox API entries


		[DllImport("pcProxAPI.dll")]
		public static extern short GetActiveID(byte[] buf, short sizeOfBuf);

		[DllImport("pcProxAPI.dll")]
		public static extern int GetLastLibErr();

		[DllImport("pcProxAPI.dll")]
		public static extern short GetDevCnt();

		[DllImport("pcProxAPI.dll")]
		public static extern bool SetActDev(short index);

		[DllImport("pcProxAPI.dll")]
		public static extern bool GetDevName(StringBuilder devname);

		[DllImport("pcProxAPI.dll")]
		public static extern bool USBConnect(ref int DID);

		[DllImport("pcProxAPI.dll")]
		public static extern bool GetIDBitCnts(ref tsIDBitCnts idBitCnts);

		[DllImport("pcProxAPI.dll")]
		public static extern bool SetIDBitCnts(ref tsIDBitCnts idBitCnts);

		[DllImport("pcProxAPI.dll")]
		public static extern bool GetFlags(ref tsCfgFlags idBitCnts);

		[DllImport("pcProxAPI.dll")]
		public static extern bool SetFlags(ref tsCfgFlags idBitCnts);

		[DllImport("pcProxAPI.dll")]
		public static extern bool WriteCfg();

		[DllImport("pcProxAPI.dll")]
		public static extern bool ReadCfg();

		/// <summary>
		/// Passed by ref to the native GetFlags and SetFlags, so the field order must match the
		/// native layout.
		/// </summary>
		public struct tsCfgFlags : ICloneable
		{
			public short bFixLenDsp;
			public short bFrcBitCntEx;
			public short bStripFac;
			public short bSndFac;
			public short bUseDelFac2Id;
			public short bNoUseELChar;
			public short bSndOnRx;
			public short bHaltKBSnd;
			/// <summary>
			/// Copies every field, so ReadFmt_elbeto can edit the copy and keep the original for
			/// the restore.
			/// </summary>
			public object Clone()
			{
				return new tsCfgFlags()
				{
					bFixLenDsp = this.bFixLenDsp,
					bFrcBitCntEx = this.bFrcBitCntEx,
					bHaltKBSnd = this.bHaltKBSnd,
					bNoUseELChar = this.bNoUseELChar,
					bSndFac = this.bSndFac,
					bSndOnRx = this.bSndOnRx,
					bStripFac = this.bStripFac,
					bUseDelFac2Id = this.bUseDelFac2Id
				};
			}
		}

		/// <summary>
		/// Eight shorts passed by ref to GetIDBitCnts and SetIDBitCnts; the field order must match
		/// the native layout.
		/// </summary>
		public struct tsIDBitCnts : ICloneable
		{
			public short iLeadParityBitCnt;
			public short iTrailParityBitCnt;
			public short iIDBitCnt;
			public short iTotalBitCnt;
			public short iPad4;
			public short iPad5;
			public short iPad6;
			public short iPad7;
			public object Clone()
			{
				return new tsIDBitCnts()
				{
					iIDBitCnt = this.iIDBitCnt,
					iLeadParityBitCnt = this.iLeadParityBitCnt,
					iTotalBitCnt = this.iTotalBitCnt,
					iTrailParityBitCnt = this.iTrailParityBitCnt,
					iPad4 = this.iPad4,
					iPad5 = this.iPad5,
					iPad6 = this.iPad6,
					iPad7 = this.iPad7
				};
			}
		}
		#endregion
	}

	#endregion
	public class DrvObject : IDrvMemorySpace
	{
		#region Private members
		protected Driver m_driver;
		private uint m_id;
		protected ResourceManager ResMan
		{
			get { return m_driver.m_resMan; }
		}
		private AccessLevelStatus m_secState = new AccessLevelStatus();
		#endregion

		#region Constructors
		public DrvObject(Driver parent, uint id)
		{
			m_driver = parent;
			m_id = id;
		}
		#endregion


		#region IDrvMemorySpace Members
		/// <summary>
		/// No sizing: Capacity reads 0 and ignores writes.
		/// </summary>
		public int Capacity
		{
			get { return 0; }
			set { return; }
		}

		public void GetCapacityRange(out int minSize, out int maxSize)
		{
			minSize = 0;
			maxSize = 0;
		}

		public byte[] BinaryData
		{
			get
			{
				return m_driver.Read(m_id);
			}
			set
			{
				m_driver.Write(m_id, value);
			}
		}

		public bool ValidMemBlock()
		{
			return true;
		}

		/// <summary>
		/// The root id allows Read and Other access; every other id allows Read only.
		/// </summary>
		public bool AllowAccess(AccessType accType)
		{
			if (this.m_id == uint.MaxValue)
			{
				return (accType == AccessType.Other || accType == AccessType.Read);
			}
			return (accType == AccessType.Read);
		}

		#endregion
	}

	/// <summary>
	/// Read-only boolean property whose value and check both come from the Driver.
	/// </summary>
	internal class DrvProperty : IDrvProperty, IDrvValueRange
	{
		#region Private members
		protected Driver m_driver;
		protected PropID m_id;
		#endregion

		#region Constructors
		public DrvProperty(Driver driver, ushort id)
		{
			m_driver = driver;
			m_id = (PropID)id;
		}
		#endregion


		#region IDrvProperty Members

		public Type ValueType
		{
			get { return typeof(bool); }
		}

		public bool Readable
		{
			get { return true; }
		}

		public bool Writable
		{
			get { return false; }
		}

		public object Value
		{
			get
			{
				return m_driver.GetPropValue(m_id);
			}
			// The value is ignored; Writable is false.
			set
			{
			}
		}

		public bool VerifyValue(object value)
		{
			return m_driver.VerifyPropValue(m_id, value);
		}

		public DataRangeMode RangeMode
		{
			get { return DataRangeMode.Unknown; }
		}

		public object[] ListRange
		{
			get { return null; }
		}

		public object MinValue
		{
			// No range is defined, so both bounds throw.
			get { throw new DirExceptionFunctionNotSupported(); }
		}

		public object MaxValue
		{
			get { throw new DirExceptionFunctionNotSupported(); }
		}

		#endregion
	}

}
