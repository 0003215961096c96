/*
 * Loads, queries and saves an in-memory registry of volumes, categories, devices and applications
 * held in one flat Nodes list. Loading checks the license first, then decrypts the registry file
 * and parses its XML in two passes: pass 1 creates the nodes and pass 2 links references to nodes
 * already created. The Find and Enum methods filter Nodes by type, volume support, application
 * support and the default, generic or special flags, and return the first match or all matches.
 * Saving writes the volumes with their devices and applications, then a settings element, and can
 * encrypt the result with the same derived key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace ELBETO.iDirector;

/// <summary>
/// Registry of directory nodes; every lookup scans Nodes in insertion order, so when several nodes
/// match, the one added first wins.
/// </summary>
internal class DirReg
{
	/// <summary>
	/// Highest device or application ID seen while writing; WriteSettings emits it plus one as
	/// nextID.
	/// </summary>
	internal uint m_maxid;
	private const string m_encKeyPt1 = "ENC_KEY_PART_ONE";
	private const string m_encKeyPt2 = "KEY2";

	/// <summary>
	/// Flat list of all node kinds; parent and child links live on the nodes themselves, not in
	/// this list.
	/// </summary>
	public List<DirRegBase> Nodes = new List<DirRegBase>();
	/// <summary>
	/// The license check always runs first, even when bLoad is false. Any failure, including a
	/// license failure, is rethrown wrapped in DirExceptionFailedLoadingDirRegistry.
	/// </summary>
	public DirReg(bool bLoad)
	{
		try
		{
			CheckForValidLicense();
			if (bLoad)
				LoadEnc(GetDirRegFile(true));
		}
		catch (Exception ex) { throw new DirExceptionFailedLoadingDirRegistry(ex); }
	}

	/// <summary>
	/// Returns true or throws, never false. An unexpired license passes only at level 4 or 6. When
	/// the license can't be parsed or is expired, a trial passes while install date plus trial days
	/// has not passed. For example, 30 trial days and an install 10 days ago pass. Missing trial
	/// data leaves DateTime.MinValue and 0 days, which fails.
	/// </summary>
	internal static bool CheckForValidLicense()
	{
		int licenseLevel = 0;
		try
		{
			string licenseString = GetLicenseString();
			if (!GetLicenseLevel(licenseString, out licenseLevel))
			{
				GetTrialLicenseInfo(out licenseString, out int trialDays, out DateTime installDate);

				if (installDate.AddDays(trialDays) >= DateTime.Now)
					return true;
			}
		}
		catch { }

		// Errors in the try block are swallowed, so reaching here with level 0 means no valid
		// license or trial, and the check throws.
		if (licenseLevel == 4 ||
			licenseLevel == 6)
			return true;

		throw new DirExceptionLicenseCheckFailure();
	}

	// Enumeration
	public DirRegCategory[] EnumCategories()
	{
		return Nodes.Where(n => n is DirRegCategory).Select(n => n as DirRegCategory).ToArray();
	}
	public string[] EnumCategoryName()
	{
		return Nodes.Where(n => n is DirRegCategory).Select(n => n.Name).ToArray();
	}
	/// <summary>
	/// An empty category means no filter, so every volume name is returned.
	/// </summary>
	public string[] EnumVolumeNames(string category)
	{
		if (string.IsNullOrEmpty(category))
			return EnumVolumeNames();

		return Nodes.Where(n => n is DirRegVolume && DirHelper.EqualString(((DirRegVolume)n).Category.Name, category)).Select(n => n.Name).ToArray();
	}
	public string[] EnumVolumeNames()
	{
		return Nodes.Where(n => n is DirRegVolume).Select(n => n.Name).ToArray();
	}
	/// <summary>
	/// Devices and applications are both treated as DirRegDriver here, so volume support is checked
	/// on the shared base.
	/// </summary>
	public string[] EnumNonDefaultGenericDeviceNames(string volumeType)
	{
		return Nodes.Where(a => a is DirRegDevice && ((DirRegDevice)a).IsGeneric && !((DirRegDevice)a).IsDefault &&
			((DirRegDriver)(DirRegDevice)a).SupportVolumeType(volumeType)).Select(a => a.Name).ToArray();
	}
	/// <summary>
	/// An empty appName drops the application filter and falls back to the volume-only overload.
	/// </summary>
	public string[] EnumSpecialDeviceNames(string volumeType, string appName)
	{
		if (string.IsNullOrEmpty(appName))
			return EnumSpecialDeviceNames(volumeType);

		return Nodes.Where(a => a is DirRegDevice && ((DirRegDevice)a).IsSpecial &&
			((DirRegDriver)(DirRegDevice)a).SupportVolumeType(volumeType) &&
			((DirRegDevice)a).SupportApplication(appName)).Select(a => a.Name).ToArray();
	}
	public string[] EnumSpecialDeviceNames(string volumeType)
	{
		return Nodes.Where(a => a is DirRegDevice && ((DirRegDevice)a).IsSpecial &&
			((DirRegDriver)(DirRegDevice)a).SupportVolumeType(volumeType)).Select(a => a.Name).ToArray();
	}
	public string[] EnumAllApplicationNames(string volumeType)
	{
		return Nodes.Where(a => a is DirRegApplication &&
			((DirRegDriver)(DirRegApplication)a).SupportVolumeType(volumeType)).Select(a => a.Name).ToArray();
	}
	public uint[] EnumAllApplicationIDs(string volumeType)
	{
		return Nodes.Where(a => a is DirRegApplication &&
			((DirRegDriver)(DirRegApplication)a).SupportVolumeType(volumeType)).Select(a => a.ID).ToArray();
	}
	public string[] EnumGenericApplicationNames(string volumeType)
	{
		return Nodes.Where(a => a is DirRegApplication && ((DirRegApplication)a).IsGeneric &&
			((DirRegDriver)(DirRegApplication)a).SupportVolumeType(volumeType)).Select(a => a.Name).ToArray();
	}
	public uint[] EnumGenericApplicationIDs(string volumeType)
	{
		return Nodes.Where(a => a is DirRegApplication && ((DirRegApplication)a).IsGeneric &&
			((DirRegDriver)(DirRegApplication)a).SupportVolumeType(volumeType)).Select(a => a.ID).ToArray();
	}
	/// <summary>
	/// Lists applications usable with a device. No device name gives every application for the
	/// volume; an unknown device throws. A special device gives its own list; any other device
	/// gives the volume's generic applications.
	/// </summary>
	public string[] EnumApplicationNames(string volumeType, string devName)
	{
		if (string.IsNullOrEmpty(devName))
			return EnumAllApplicationNames(volumeType);

		DirRegDevice dev = FindDevice(volumeType, devName);

		if (dev == null)
			throw new DirExceptionDeviceNotRegistered(devName);

		if (dev.IsSpecial)
			return dev.EnumSupportedApplicationNames();

		return EnumGenericApplicationNames(volumeType);
	}

	// Node Searching
	public DirRegCategory FindCategory(string name)
	{
		// Count() followed by ElementAt(0) runs the query twice and returns the first match in
		// Nodes order, or null.
		IEnumerable<DirRegCategory> v = Nodes.Where(n => n is DirRegCategory && DirHelper.EqualString(name, n.Name)).Select(n => n as DirRegCategory);

		if (v.Count() != 0)
			return v.ElementAt(0);

		return null;
	}
	public DirRegVolume FindVolumeNode(string name)
	{
		IEnumerable<DirRegVolume> v = Nodes.Where(n => n is DirRegVolume && DirHelper.EqualString(name, n.Name)).Select(n => n as DirRegVolume);

		if (v.Count() != 0)
			return v.ElementAt(0);

		return null;
	}
	internal DirRegDriver FindDriverNode(uint drvId)
	{
		IEnumerable<DirRegDriver> v = Nodes.Where(n => n is DirRegDriver && n.ID == drvId).Select(n => n as DirRegDriver);

		if (v.Count() != 0)
			return v.ElementAt(0);

		return null;
	}
	internal DirRegDriver FindDriverNode(string drvName)
	{
		IEnumerable<DirRegDriver> v = Nodes.Where(n => n is DirRegDriver && DirHelper.EqualString(n.Name, drvName)).Select(n => n as DirRegDriver);

		if (v.Count() != 0)
			return v.ElementAt(0);

		return null;
	}
	internal DirRegDevice FindDefaultDevice(string volName)
	{
		IEnumerable<DirRegDevice> v = Nodes.Where(a =>
			a is DirRegDevice && ((DirRegDevice)a).IsDefault &&
			((DirRegDriver)(DirRegDevice)a).SupportVolumeType(volName)).Select(a => a as DirRegDevice);

		if (v.Count() != 0)
			return v.ElementAt(0);

		return null;
	}
	/// <summary>
	/// With an application name, the device must be default, generic, support the volume and
	/// support that application. Without one, only the default flag and the volume are checked.
	/// </summary>
	internal DirRegDevice FindDefaultDevice(string volName, string appName)
	{
		if (string.IsNullOrEmpty(appName))
			return FindDefaultDevice(volName);

		IEnumerable<DirRegDevice> v = Nodes.Where(a =>
			a is DirRegDevice &&
			((DirRegDevice)a).IsDefault &&
			((DirRegDevice)a).IsGeneric &&
			((DirRegDriver)(DirRegDevice)a).SupportVolumeType(volName) &&
			((DirRegDevice)a).SupportApplication(appName)).Select(a => a as DirRegDevice);

		if (v.Count() != 0)
			return v.ElementAt(0);
		return null;
	}
	internal DirRegDevice FindSpecialDevice(string volName, string appName)
	{
		IEnumerable<DirRegDevice> v = Nodes.Where(a =>
			a is DirRegDevice &&
			((DirRegDevice)a).IsSpecial &&
			((DirRegDevice)a).SupportApplication(appName) &&
			((DirRegDriver)(DirRegDevice)a).SupportVolumeType(volName)).Select(a => a as DirRegDevice);

		if (v.Count() != 0)
			return v.ElementAt(0);

		return null;
	}
	/// <summary>
	/// Prefers a special device tied to the application, then falls back to the default-device
	/// rules.
	/// </summary>
	internal DirRegDevice FindSpecialOrDefaultDevice(string volName, string appName)
	{
		DirRegDevice node = FindSpecialDevice(volName, appName);

		if (node == null)
			node = FindDefaultDevice(volName, appName);

		return node;
	}
	/// <summary>
	/// A null or empty devName returns the volume's default device. Otherwise the name match uses
	/// ==, which is exact and case-sensitive, unlike the EqualString lookups.
	/// </summary>
	internal DirRegDevice FindDevice(string volName, string devName)
	{
		if (string.IsNullOrEmpty(devName))
			return FindDefaultDevice(volName);

		IEnumerable<DirRegDevice> v = Nodes.Where(a =>
			a is DirRegDevice && ((DirRegBase)(DirRegDevice)a).Name == devName &&
			((DirRegDriver)(DirRegDevice)a).SupportVolumeType(volName)).Select(a => a as DirRegDevice);

		if (v.Count() != 0)
			return v.ElementAt(0);

		return null;
	}
	internal DirRegDevice FindDevice(string volName, uint devId)
	{
		IEnumerable<DirRegDevice> v = Nodes.Where(a =>
			 a is DirRegDevice && ((DirRegBase)(DirRegDevice)a).ID == devId &&
			((DirRegDriver)(DirRegDevice)a).SupportVolumeType(volName)).Select(a => a as DirRegDevice);

		if (v.Count() != 0)
			return v.ElementAt(0);

		return null;
	}
	internal DirRegDevice FindDevice(uint devId)
	{
		IEnumerable<DirRegDevice> v = Nodes.Where(a =>
			 a is DirRegDevice && ((DirRegBase)(DirRegDevice)a).ID == devId).Select(a => a as DirRegDevice);

		if (v.Count() != 0)
			return v.ElementAt(0);

		return null;
	}
	internal DirRegApplication FindApplication(string volName, string appName)
	{
		IEnumerable<DirRegApplication> v = Nodes.Where(a => a is DirRegApplication && ((DirRegBase)(DirRegApplication)a).Name == appName && ((DirRegDriver)(DirRegApplication)a).SupportVolumeType(volName)).Select(a => a as DirRegApplication);

		if (v.Count() != 0)
			return v.ElementAt(0);

		return null;
	}
	internal DirRegApplication FindApplication(uint id)
	{
		IEnumerable<DirRegApplication> v = Nodes.Where(a => a is DirRegApplication && ((DirRegBase)(DirRegApplication)a).ID == id).Select(a => a as DirRegApplication);

		if (v.Count() != 0)
			return v.ElementAt(0);

		return null;
	}


	/// <summary>
	/// Pass 1 for a Device element. Reference nodes are skipped together with their whole subtree;
	/// pass 2 handles them. An application given as parentApp is recorded as supported by the new
	/// device.
	/// </summary>
	private void R1ProcessDeviceNode(DirRegVolume parent, DirRegApplication parentApp, RegNode drv)
	{
		if (drv.IsRef)
			return;

		DirRegDevice dev = new DirRegDevice(parent, drv.ID, drv.m_name, drv.m_uriType, drv.m_uri, drv.m_bDefault, drv.Keys, drv.IconFile);

		if (parentApp != null)
			dev.SupportedApplications.Add(parentApp);

		Nodes.Add(dev);

		// process the children
		foreach (RegNode node in drv.m_children)
		{
			// Devices may nest only Application elements; anything else aborts the load.
			if (node.m_type == NodeType.Application)
				R1ProcessAppNode(parent, dev, node);
			else
				throw new DirExceptionFailedLoadingDirRegistry();
		}
	}
	/// <summary>
	/// Pass 1 for an Application element. The enclosing volume and any enclosing device become
	/// supported by the new application. Its children may only be devices, which recurse back with
	/// this application as their parent.
	/// </summary>
	private void R1ProcessAppNode(DirRegVolume vol, DirRegDevice dev, RegNode drv)
	{
		if (drv.IsRef)
			return;

		DirRegApplication app = new DirRegApplication(drv.ID, drv.m_name, drv.m_uriType, drv.m_uri, drv.Keys, drv.IconFile);

		app.SupportedVolumes.Add(vol);

		if (dev != null)
			app.SupportedDevices.Add(dev);

		Nodes.Add(app);

		// process the children
		foreach (RegNode node in drv.m_children)
		{
			if (node.m_type == NodeType.Device)
				R1ProcessDeviceNode(vol, app, node);
			else
				throw new DirExceptionFailedLoadingDirRegistry();
		}
	}
	/// <summary>
	/// Pass 2 for a Device element. The node must already exist from pass 1 under the same ID,
	/// otherwise the load fails. Parent links are added only for reference nodes, so non-reference
	/// nodes already linked in pass 1 don't get duplicates.
	/// </summary>
	private void R2ProcessDeviceNode(DirRegVolume parent, DirRegApplication parentApp, RegNode drv)
	{
		DirRegDevice dev = FindDevice(drv.ID);

		if (dev == null)
			throw new DirExceptionFailedLoadingDirRegistry();

		if (parentApp != null && drv.IsRef)
			dev.SupportedApplications.Add(parentApp);

		// process the children
		foreach (RegNode node in drv.m_children)
		{
			if (node.m_type == NodeType.Application)
				R2ProcessAppNode(parent, dev, node);
			else
				throw new DirExceptionFailedLoadingDirRegistry();
		}
	}
	/// <summary>
	/// Pass 2 for an Application element. A reference node adds the enclosing device, and adds the
	/// volume only when the application does not already support a volume of that name.
	/// </summary>
	private void R2ProcessAppNode(DirRegVolume vol, DirRegDevice dev, RegNode drv)
	{
		DirRegApplication app = FindApplication(drv.ID);

		if (drv.IsRef)
		{
			if (dev != null)
				app.SupportedDevices.Add(dev);

			if (vol != null && !app.SupportVolumeType(vol.Name))
				app.SupportedVolumes.Add(vol);
		}

		// process the children
		foreach (RegNode node in drv.m_children)
		{
			if (node.m_type == NodeType.Device)
				R2ProcessDeviceNode(vol, app, node);
			else
				throw new DirExceptionFailedLoadingDirRegistry();
		}
	}

	/// <summary>
	/// Parses the document in a fixed order: it skips to the Dir element, then to Volumes, then
	/// reads each Volume element as a subtree into a RegNode tree. The nodes are built only after
	/// all volumes have been read.
	/// </summary>
	public void FromXML(XmlTextReader reader)
	{
		reader.WhitespaceHandling = WhitespaceHandling.None;
		reader.XmlResolver = null;

		List<RegNode> rds = new List<RegNode>();
		bool read = true;
		bool dirFound = false;
		bool volumesFound = false;

		// Reading stops early once ReadNextNode reports false for a volume.
		while (read && reader.Read())
		{
			reader.MoveToContent();

			if (reader.NodeType == XmlNodeType.Element)
			{
				if (!dirFound)
				{
					if (reader.Name == "Dir")
						dirFound = true;
				}
				else if (!volumesFound)
				{
					if (reader.Name == "Volumes")
						volumesFound = true;
				}
				else if (reader.Name == NodeType.Volume.ToString())
				{
					// read in all the top level 'Volumes'.
					XmlReader sub = reader.ReadSubtree();
					read = ReadNextNode(sub, out RegNode rd);
					rds.Add(rd);
				}
			}
		}

		// pass 1 - build volumes and device nodes within the volumes
		foreach (RegNode rd in rds)
		{
			// Only Volume elements may appear at the top level.
			if (rd.m_type != NodeType.Volume)
				throw new DirExceptionFailedLoadingDirRegistry();

			// Volumes with the same category name share one category node, which NewCategory
			// creates on first use.
			DirRegVolume vol = new DirRegVolume(NewCategory(rd.m_category), rd.m_name, rd.IconFile);

			Nodes.Add(vol);

			// process the children
			foreach (RegNode node in rd.m_children)
			{
				if (node.m_type == NodeType.Device)
					R1ProcessDeviceNode(vol, null, node);
				else if (node.m_type == NodeType.Application)
					R1ProcessAppNode(vol, null, node);
				else
					throw new DirExceptionFailedLoadingDirRegistry();
			}
		}

		// pass 2 - for each volume with common devices append the volume to the device's supported volume.
		foreach (RegNode rd in rds)
		{
			// Pass 2 must follow pass 1, because references are resolved by ID against nodes that
			// pass 1 created, including those under later volumes. Pass 2 also visits the children
			// of reference nodes, which pass 1 skipped.
			DirRegVolume vol = FindVolumeNode(rd.m_name);

			foreach (RegNode node in rd.m_children)
			{
				if (node.m_type == NodeType.Device)
					R2ProcessDeviceNode(vol, null, node);
				else if (node.m_type == NodeType.Application)
					R2ProcessAppNode(vol, null, node);
			}
		}
	}
	private void LoadXML()
	{
		XmlTextReader reader = new XmlTextReader(GetDirRegFile(false));

		FromXML(reader);

		reader.Close();
	}
	/// <summary>
	/// Reads the whole encrypted file and decrypts it in memory with the derived key. The flag is
	/// false here and true in SaveEnc and EncryptRegFile, the paths that produce the file.
	/// </summary>
	private void LoadEnc(string filename)
	{
		FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
		byte[] enc = new byte[fs.Length];

		fs.Read(enc, 0, enc.Length);
		fs.Close();

		XmlTextReader reader = new XmlTextReader(new MemoryStream(DirCrypto.DoCrypto(GetEncKey(), enc, enc.Length, DirCryptography.DES3, false)));
		FromXML(reader);
	}
	/// <summary>
	/// Builds the key from ASCII bytes of the first part, overwriting bytes at positions 1, 2, 3,
	/// 5, 8, 13 and so on with successive UTF-16 bytes of the second part. Each position is the sum
	/// of the previous two, and overwriting stops when the second part runs out. The key is
	/// therefore as long as the first part.
	/// </summary>
	private static byte[] GetEncKey()
	{
		List<byte> key = new List<byte>();
		byte[] p1 = System.Text.Encoding.ASCII.GetBytes(m_encKeyPt1);
		byte[] p2 = System.Text.Encoding.Unicode.GetBytes(m_encKeyPt2);
		int p1pos = 1;
		int p1prepos = 0;
		int p2pos = 0;

		for (int i = 0; i < p1.Length; i++)
		{
			// Position 1 is followed by 1+1=2, then 2+1=3, then 3+2=5, because p1prepos takes the
			// old p1pos before p1pos moves to i.
			if (i == p1pos + p1prepos && p2pos < p2.Length)
			{
				p1prepos = p1pos;
				p1pos = i;

				key.Add(p2[p2pos++]);
			}
			else if (i >= p1.Length)
				break;
			else
				key.Add(p1[i]);
		}

		return key.ToArray();
	}
	/// <summary>
	/// WriteSettings must run after WriteVolumes, because m_maxid is raised while devices and
	/// applications are written.
	/// </summary>
	internal void ToXML(XmlTextWriter writer)
	{
		writer.WriteStartDocument();
		writer.WriteStartElement("Dir");
		WriteVolumes(writer);
		WriteSettings(writer);
		writer.WriteEndElement();
	}

	internal void SaveXML(string filename)
	{
		XmlTextWriter writer = new XmlTextWriter(filename, System.Text.Encoding.ASCII);

		ToXML(writer);
		writer.Close();
	}

	/// <summary>
	/// Serialises to memory, flushes so the buffer holds the whole document, and applies the same
	/// length adjustment and encryption as EncryptRegFile. Either file can then be loaded by
	/// LoadEnc.
	/// </summary>
	internal void SaveEnc(string filename)
	{
		MemoryStream ms = new MemoryStream();
		XmlTextWriter writer = new XmlTextWriter(ms, System.Text.Encoding.ASCII);

		ToXML(writer);
		writer.Flush();

		// The bytes pass through DirHelper.EnsureArrayLengthMulti with 16, -1 and 32 before
		// encryption.
		byte[] props = DirHelper.EnsureArrayLengthMulti(ms.ToArray(), 16, -1, 32);
		byte[] enc = DirCrypto.DoCrypto(GetEncKey(), props, props.Length, DirCryptography.DES3, true);

		FileStream fs = new FileStream(filename, FileMode.Create);

		fs.Write(enc, 0, enc.Length);
		fs.Close();
	}
	/// <summary>
	/// Encrypts the plain registry file byte for byte into the encrypted file name without parsing
	/// it, so malformed XML only shows up on the next load.
	/// </summary>
	internal static void EncryptRegFile()
	{
		FileStream fs = new FileStream(GetDirRegFile(false), FileMode.Open, FileAccess.Read);
		byte[] prop = new byte[fs.Length];

		fs.Read(prop, 0, prop.Length);
		fs.Close();

		byte[] props = DirHelper.EnsureArrayLengthMulti(prop, 16, -1, 32);
		byte[] enc = DirCrypto.DoCrypto(GetEncKey(), props, props.Length, DirCryptography.DES3, true);

		FileStream fse = new FileStream(GetDirRegFile(true), FileMode.Create);

		fse.Write(enc, 0, enc.Length);
		fse.Close();
	}

	private void WriteSettings(XmlTextWriter writer)
	{
		writer.WriteStartElement("settings");
		writer.WriteStartElement("reg");
		// With m_maxid 41, nextID is written as 42.
		writer.WriteAttributeString("nextID", (m_maxid + 1).ToString());
		writer.WriteEndElement();
		writer.WriteEndElement();
	}
	/// <summary>
	/// Clears every Written flag first, so each driver's full details are written once per save.
	/// Later appearances under other volumes or parents write a short element.
	/// </summary>
	private void WriteVolumes(XmlTextWriter writer)
	{
		var vols = Nodes.Where(a => a is DirRegVolume).Select(a => a as DirRegVolume);

		foreach (DirRegBase node in Nodes)
			node.Written = false;

		writer.WriteStartElement("Volumes");
		foreach (DirRegVolume vol in vols)
		{
			WriteVolume(writer, vol);
		}
		writer.WriteEndElement();
	}
	private void WriteVolume(XmlTextWriter writer, DirRegVolume vol)
	{
		writer.WriteStartElement("Volume");

		writer.WriteAttributeString("name", vol.Name);
		writer.WriteAttributeString("category", vol.Category.Name);
		writer.WriteAttributeString("iconfile", vol.IconFile);

		// A driver that supports several volumes appears under each of them, in full only the
		// first time.
		var devs = Nodes.Where(a => a is DirRegDriver && ((DirRegDriver)a).SupportVolumeType(vol.Name)).Select(a => a as DirRegDriver);

		foreach (DirRegDriver drv in devs)
		{
			if (drv is DirRegDevice)
				WriteDevice(writer, (DirRegDevice)drv, true);
			else
				WriteApplication(writer, (DirRegApplication)drv, true);
		}
		writer.WriteEndElement();
	}
	/// <summary>
	/// Always writes the id and raises m_maxid. Name, flags, URI, icon, keys and the nested
	/// application list are written only on the first full write. Nested applications are written
	/// with bWriteSub false, so they carry only id and name.
	/// </summary>
	private void WriteDevice(XmlTextWriter writer, DirRegDevice dev, bool bWriteSub)
	{
		writer.WriteStartElement("Device");
		writer.WriteAttributeString("id", dev.ID.ToString());

		if (dev.ID > m_maxid)
			m_maxid = dev.ID;

		if (bWriteSub && !dev.Written)
		{
			writer.WriteAttributeString("name", dev.Name);
			// The default attribute is written only when true, as "True"; ReadNextNode compares it
			// case-insensitively, so it reads back as true.
			if (dev.IsDefault)
				writer.WriteAttributeString("default", dev.IsDefault.ToString());

			writer.WriteAttributeString("uri", dev.Uri);
			writer.WriteAttributeString("uriType", dev.UriType.ToString());

			if (!string.IsNullOrEmpty(dev.IconFile))
				writer.WriteAttributeString("iconfile", dev.IconFile);

			if (dev.RegData != null && dev.RegData.Count > 0)
				WriteKeys(writer, dev);

			if (bWriteSub)
				foreach (DirRegApplication app in dev.SupportedApplications)
				{
					WriteApplication(writer, app, false);
				}

			dev.Written = true;
		}
		writer.WriteEndElement();
	}
	/// <summary>
	/// Like WriteDevice, except the name is always written, so short application elements carry
	/// both id and name.
	/// </summary>
	private void WriteApplication(XmlTextWriter writer, DirRegApplication dev, bool bWriteSub)
	{
		writer.WriteStartElement("Application");
		writer.WriteAttributeString("id", dev.ID.ToString());
		writer.WriteAttributeString("name", dev.Name);

		if (dev.ID > m_maxid)
			m_maxid = dev.ID;

		if (bWriteSub && !dev.Written)
		{
			writer.WriteAttributeString("uri", dev.Uri);
			writer.WriteAttributeString("uriType", dev.UriType.ToString());

			if (!string.IsNullOrEmpty(dev.IconFile))
				writer.WriteAttributeString("iconfile", dev.IconFile);

			if (dev.RegData != null && dev.RegData.Count > 0)
				WriteKeys(writer, dev);

			if (bWriteSub)
				foreach (DirRegDevice app in dev.SupportedDevices)
				{
					WriteDevice(writer, app, false);
				}

			dev.Written = true;
		}
		writer.WriteEndElement();
	}
	/// <summary>
	/// Each key is written as its numeric id plus DirHelper.BinaryToHexString of its bytes, which
	/// ReadKeys parses back.
	/// </summary>
	private void WriteKeys(XmlTextWriter writer, DirRegDriver drv)
	{
		writer.WriteStartElement("keys");
		foreach (KeyValuePair<uint, byte[]> kp in drv.RegData)
		{
			writer.WriteStartElement("key");
			writer.WriteAttributeString("id", kp.Key.ToString());
			writer.WriteAttributeString("bytes", DirHelper.BinaryToHexString(kp.Value));
			writer.WriteEndElement();
		}
		writer.WriteEndElement();

	}
	/// <summary>
	/// Find-or-create keeps category names unique in Nodes.
	/// </summary>
	private DirRegCategory NewCategory(string catName)
	{
		DirRegCategory cat = FindCategory(catName);

		if (cat == null)
		{
			cat = new DirRegCategory(catName);
			Nodes.Add(cat);
		}

		return cat;
	}
	/// <summary>
	/// Reads key elements until the first end element. A key written with a closing tag rather than
	/// as an empty element would end the list there. A missing id or bytes throws, and a repeated
	/// id throws from Dictionary.Add.
	/// </summary>
	internal bool ReadKeys(XmlReader reader, out Dictionary<uint, byte[]> keys)
	{
		// The subtree reader starts before the keys element, so this first Read moves onto it.
		reader.Read(); // read the keys node
		reader.MoveToContent();

		keys = new Dictionary<uint, byte[]>();

		while (reader.Read())
		{
			reader.MoveToContent();

			if (reader.NodeType == XmlNodeType.Element)
			{
				if (reader.Name == "key")
				{
					string id = null;
					string bytes = null;

					for (int i = 0; i < reader.AttributeCount; i++)
					{
						reader.MoveToAttribute(i);

						if (reader.Name == "id")
						{
							id = reader.Value;
						}
						else if (reader.Name == "bytes")
						{
							bytes = reader.Value;
						}
					}

					if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(bytes))
						throw new DirExceptionFailedLoadingDirRegistry();

					// Throws if the id is not a decimal number that fits a uint.
					uint rid = Convert.ToUInt32(id);

					// Expects two hex digits per byte with one separator between them. For
					// example, "0A-1B-2C" has length 8, so (8+1)/3 = 3 bytes, read from offsets 0,
					// 3 and 6.
					int bytecnt = (bytes.Length + 1) / 3;
					byte[] data = new byte[bytecnt];

					for (int i = 0; i < bytecnt; i++)
						data[i] = Convert.ToByte(bytes.Substring(i * 3, 2), 16);

					keys.Add(rid, data);
				}
			}
			else if (reader.NodeType == XmlNodeType.EndElement)
				break;
		}

		return true;
	}
	/// <summary>
	/// Reads one Volume, Device or Application element and its children into a RegNode, recursing
	/// for nested nodes and handing keys to ReadKeys. Only a Volume returns true, on reaching an
	/// end element. Device and Application nodes read to the end of their subtree and return false,
	/// which their callers ignore.
	/// </summary>
	internal bool ReadNextNode(XmlReader reader, out RegNode rd)
	{
		reader.Read();
		reader.MoveToContent();

		rd = new RegNode();

		// An element with any other name leaves m_type at its default.
		if (reader.Name == NodeType.Volume.ToString())
			rd.m_type = NodeType.Volume;
		else if (reader.Name == NodeType.Device.ToString())
			rd.m_type = NodeType.Device;
		else if (reader.Name == NodeType.Application.ToString())
			rd.m_type = NodeType.Application;

		for (int i = 0; i < reader.AttributeCount; i++)
		{
			reader.MoveToAttribute(i);

			if (reader.Name == "id")
			{
				// Sets the top bit on every loaded ID, so "5" becomes 0x80000005; lookups in pass
				// 2 use these values.
				rd.ID = Convert.ToUInt32(reader.Value) | 0x80000000u;
			}
			else if (reader.Name == "name")
			{
				rd.m_name = reader.Value;
			}
			else if (reader.Name == "uri")
			{
				rd.m_uri = reader.Value;
			}
			else if (reader.Name == "uriType")
			{
				// Matched case-insensitively against the UriType names; an unknown value aborts
				// the load.
				if (string.Compare(reader.Value, UriType.ENC14425.ToString(), true) == 0)
					rd.m_uriType = UriType.ENC14425;
				else if (string.Compare(reader.Value, UriType.ENC14443.ToString(), true) == 0)
					rd.m_uriType = UriType.ENC14443;
				else if (string.Compare(reader.Value, UriType.ENC7811.ToString(), true) == 0)
					rd.m_uriType = UriType.ENC7811;
				else if (string.Compare(reader.Value, UriType.VC.ToString(), true) == 0)
					rd.m_uriType = UriType.VC;
				else if (string.Compare(reader.Value, UriType.Any.ToString(), true) == 0)
					rd.m_uriType = UriType.Any;
				else
					throw new DirExceptionFailedLoadingDirRegistry();
			}
			else if (reader.Name == "default")
			{
				rd.m_bDefault = string.Compare(reader.Value, "true", true) == 0;
			}
			else if (reader.Name == "category")
			{
				rd.m_category = reader.Value;
			}
			else if (reader.Name == "special")
			{
				// Unlike default, this comparison is case-sensitive, so "True" reads as false.
				rd.Special = reader.Value == "true";
			}
			else if (reader.Name == "iconfile")
			{
				rd.IconFile = reader.Value;
			}
		}

		while (reader.Read())
		{
			reader.MoveToContent();

			if (reader.NodeType == XmlNodeType.Element)
			{
				// ReadSubtree does not move the reader, so reader.Name below is still the child
				// element's name.
				XmlReader sub = reader.ReadSubtree();

				if (reader.Name == "keys")
				{
					ReadKeys(sub, out rd.Keys);
				}
				else
				{
					ReadNextNode(sub, out RegNode child);

					child.m_parent = rd;
					rd.m_children.Add(child);
				}
			}
			else if (reader.NodeType == XmlNodeType.EndElement && rd.m_type == NodeType.Volume)
			{
				// For a Volume, the first end element reached after reading the children ends the
				// read.
				return true;
			}
		}

		return false;
	}


	/// <summary>
	/// Swaps the core assembly's file name in its location for a subfolder name. If the location
	/// does not contain that name, it is returned unchanged.
	/// </summary>
	internal static string GetDirBaseDir()
	{
		string dir = Assembly.GetAssembly(typeof(DirRootObject)).Location;

		return dir.Replace("ELBETO.AsureID.Core.dll", "iDirector.Net\\");
	}
	internal static string GetDriverFullPath(string dllName)
	{
		return GetDirBaseDir() + dllName;
	}
	/// <summary>
	/// Chooses between the encrypted and the plain registry file in the same folder.
	/// </summary>
	internal static string GetDirRegFile(bool bEnc)
	{
		return GetDirBaseDir() + (bEnc ? "DirReg.exml" : "DirReg.xml");
	}

	#region "Licensing Stuff"
	/// <summary>
	/// Fixed path under the common application data folder; only the first line of the file is
	/// used.
	/// </summary>
	private static string LICENSE_FILE_PATH = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\ELBETO Global\Asure ID\AsureID.lic";

	/// <summary>
	/// Returns the first line, or an empty string when the file is missing, unreadable or its first
	/// line is empty.
	/// </summary>
	private static string GetLicenseString()
	{
		try
		{
			string licenseString;

			using (StreamReader licenseFile = new StreamReader(LICENSE_FILE_PATH))
				licenseString = licenseFile.ReadLine();

			if (!string.IsNullOrEmpty(licenseString))
				return licenseString;
		}
		catch { }

		return string.Empty;
	}
	/// <summary>
	/// Reports false, with level 0, when the license is expired or parsing throws; the level is set
	/// only for an unexpired license.
	/// </summary>
	private static bool GetLicenseLevel(string licenseString, out int licenseLevel)
	{
		licenseLevel = 0;
		try
		{
			int mLicenseLevel;
			bool mExpired;
			int mDuration;
			bool mTrial;
			string mExpDate;

			AsureID.License.LicenseProxy.Instance.ParseLicenseFile(licenseString, out mLicenseLevel, out mExpired, out mDuration, out mTrial, out mExpDate);
			if (!mExpired)
				licenseLevel = mLicenseLevel;

			return !mExpired;
		}
		catch { }
		return false;
	}
	/// <summary>
	/// Fills the outputs from the License, TrialDays and InstallDate elements of the settings file,
	/// each decoded with KeyEncoder.Decode. Any failure leaves the defaults set at the top.
	/// </summary>
	private static void GetTrialLicenseInfo(out string licenseString, out int trialDays, out DateTime installDate)
	{
		installDate = DateTime.MinValue;
		licenseString = string.Empty;
		trialDays = 0;

		try
		{
			string settingsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\ELBETO Global\Asure ID\Settings.xml";

			using (XmlReader reader = XmlReader.Create(new StreamReader(settingsFilePath), new XmlReaderSettings { CloseInput = true }))
			{
				while (reader.Read())
				{
					string name = reader.Name;
					if (name is "License")
					{
						string licenseString2 = reader.ReadElementContentAsString().Trim();
						if (!string.IsNullOrEmpty(licenseString2))
						{
							try
							{
								licenseString = AsureID.License.KeyEncoder.Decode(licenseString2);
							}
							catch { }
						}
						continue;
					}
					if (name is "TrialDays")
					{
						int.TryParse(AsureID.License.KeyEncoder.Decode(reader.ReadElementContentAsString()), out trialDays); continue;
					}
					if (name is "InstallDate")
					{
						try
						{
							string text = AsureID.License.KeyEncoder.Decode(reader.ReadElementContentAsString());
							// InstallDate is accepted either as a DateTime.ToBinary value or as
							// date text, parsed first in en-US format and then in the current
							// culture.
							if (long.TryParse(text, out long dateData))
							{
								installDate = DateTime.FromBinary(dateData);
							}
							else
							{
								try
								{
									installDate = DateTime.Parse(text, System.Globalization.CultureInfo.GetCultureInfo("en-US").DateTimeFormat);
								}
								catch
								{
									installDate = DateTime.Parse(text);
								}
							}
						}
						catch { }
					}
				}
			}
		}
		catch { }
	}
	#endregion
}
