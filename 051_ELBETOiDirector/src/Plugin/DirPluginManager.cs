/*
 * Edits a DirReg registry of volumes, devices and applications and writes it back to disk.
 * LoadDirReg must run before the lookup and Add methods, because they read m_reg, and it loads
 * only once. Each Add method checks that the volume exists, rejects a name that is already
 * present, takes the next ID from m_reg.m_maxid and appends the node to m_reg.Nodes.
 */
using System.Collections.Generic;
using System.IO;

namespace ELBETO.iDirector.Plugin
{
    public class DirPluginManager
    {
        DirReg m_reg;

        public void LoadDirReg()
        {
            if (m_reg == null)
            {
                m_reg = new DirReg(true);
            }
        }

        public string[] GetSupportedCategories()
        {
            return m_reg.EnumCategoryName();
        }

        public string[] GetSupportedVolumeTypes(string category)
        {
            return m_reg.EnumVolumeNames(category);
        }

        public uint AddDeviceDriver(string volName, string devName, string uri, string iconfile, Dictionary<uint, byte[]>keys)
        {
            DirRegVolume vol = m_reg.FindVolumeNode(volName);
            if (vol == null)
                throw new DirExceptionVolumeNotRegistered(volName);

            // The first device added to a volume becomes its default.
            bool bDefault = (m_reg.FindDefaultDevice(volName) == null);

            DirRegDevice dev = m_reg.FindDevice(volName, devName);
            if (dev != null)
                throw new DirExceptionDeviceNotRegistered(devName);

            // m_maxid++ hands out the current value and then advances it, so with 5 the device
            // gets ID 5 and the next node gets 6.
            dev = new DirRegDevice(vol, m_reg.m_maxid++, devName, UriType.Any, uri, bDefault, keys, iconfile);
            m_reg.Nodes.Add(dev);

            return dev.ID;
        }

        public uint AddApplicationDriver(string volName, string devName, string appName, string uri, string iconfile, Dictionary<uint, byte[]> keys)
        {
            DirRegVolume vol = m_reg.FindVolumeNode(volName);
            if (vol == null)
                throw new DirExceptionVolumeNotRegistered(volName);

            DirRegApplication app = m_reg.FindApplication(volName, appName);
            if (app != null)
                throw new DirExceptionApplicationNotRegistered(appName);

            app = new DirRegApplication(m_reg.m_maxid++, appName, UriType.Any, uri, keys, iconfile);
            app.SupportedVolumes.Add(vol);

            m_reg.Nodes.Add(app);

            return app.ID;
        }

        public void Backup(string surfix, bool overwrite)
        {
            string file = DirReg.GetDirRegFile(true);
            // The copy's name is the registry path with surfix appended, and with overwrite false
            // an existing copy makes File.Copy throw.
            File.Copy(file, file + surfix, overwrite);
        }

        public void Save()
        {
            int option = 1;

            // The registry goes to a temporary file first, so the live file is replaced only after
            // saving succeeds.
            string old = Path.GetTempFileName();
            string file = DirReg.GetDirRegFile(option==1);

            if (option == 1)
            {
                m_reg.SaveEnc(old);
            }
            else
            {
                m_reg.SaveXML(old);
            }

            // The current file is kept as .bak before it is overwritten, and if it does not exist
            // File.Copy throws and nothing is replaced.
            File.Copy(file, file + ".bak", true);
            File.Copy(old, file, true);
        }

        public void EncryptDirRegFile()
        {
            DirReg.EncryptRegFile();
        }
    }
}
