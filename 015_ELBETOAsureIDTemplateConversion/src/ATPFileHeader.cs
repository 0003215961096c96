/*
 * Mirrors the fixed binary header at the start of a template, so it can be marshaled straight from
 * bytes with ACardDefs.GetBufferData<ATPFileHeader>. It also answers version questions about that
 * header. The version int packs the major part in its top byte and the minor part in the next, the
 * same way ACardDefs.MakeVersion builds it. The three comparison methods unpack those two bytes
 * and compare them with the requested pair.
 */
using System.Runtime.InteropServices;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// ATPFileHeader represents our template header data and structure.
    /// </summary>
    public struct ATPFileHeader
    {
        /// <summary>
        /// Packed version: major in bits 24–31 and minor in bits 16–23. The comparisons ignore the
        /// low two bytes.
        /// </summary>
        public int version;
        public int reserved;

        /// <summary>
        /// Each of these strings takes a fixed slot of MAX_ATP_NAME characters in the marshaled
        /// layout, so every field after it sits at a fixed position.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ACardDefs.MAX_ATP_NAME)]
        public string header;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ACardDefs.MAX_ATP_NAME)]
        public string name;

        public int ATPid;
        public int card_type;
        public int width;
        public int height;
        public int orientation;
        public int idKeyField;
        public int idNamingField;
        public int extra_type;
        
        /// <summary>
        /// Fixed-size buffers sit inline like the other fields. They need the project to be
        /// compiled with unsafe code allowed.
        /// </summary>
        public unsafe fixed int criteria[4];
        public int numFields;
        public int offsetFieldTable;
        public SYSTEMTIME time_create;
        public SYSTEMTIME time_modify;
        public SYSTEMTIME time_access;
        public SYSTEMTIME time_DBmodify;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ACardDefs.MAX_ATP_NAME)]
        public string company_create;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ACardDefs.MAX_ATP_NAME)]
        public string user_create;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ACardDefs.MAX_ATP_NAME)]
        public string company_modify;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ACardDefs.MAX_ATP_NAME)]
        public string user_modify;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ACardDefs.MAX_ATP_NAME)]
        public string company_access;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ACardDefs.MAX_ATP_NAME)]
        public string user_access;

        public UUID ATPuuid;
        public char bWiegand;

        public unsafe fixed char _reserver1024[622];

        /// <summary>
        /// For example, with version 0x04020000 (4.2), (4,1) and (3,9) return true and (4,3)
        /// returns false.
        /// </summary>
        public bool IsVersionOrAfter(int major, int minor)
        {
            byte majorVersion = (byte)(this.version >> 24);
            byte minorVersion = (byte)(this.version >> 16);

            if ( majorVersion > major)
            {
                return true;
            }
            else if (majorVersion == major && minorVersion >= minor)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The mirror of IsVersionOrAfter. With version 4.2, (4,2) and (5,0) return true and (4,1)
        /// returns false.
        /// </summary>
        public bool IsVersionOrBefore(int major, int minor)
        { 
            int majorVersion = (byte)(this.version >> 24);
            int minorVersion = (byte)(this.version >> 16);

            if (majorVersion < major)
            {
                return true;
            }
            else if (majorVersion == major && minorVersion <= minor)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Both bytes must match exactly. The build and revision bytes are ignored.
        /// </summary>
        public bool IsVersion(int major, int minor)
        {
            byte majorVersion = (byte)(this.version >> 24);
            int minorVersion = (byte)(this.version >> 16);
            if (majorVersion == major && minorVersion == minor)
            {
                return true;
            }
            return false;
        }
    }
}
