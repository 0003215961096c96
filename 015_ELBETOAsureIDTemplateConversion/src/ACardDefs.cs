/*
 * Shared constants and static helpers that read fixed-size values and length-prefixed blocks out
 * of a raw template byte buffer, scale coordinates, and pack or compare version numbers. The field
 * classes call GetBufferData with a ref offset to walk a buffer field by field. Each read moves
 * the offset forward by the marshaled size of its type. GetWangString reads strings stored as a
 * four-byte length followed by ASCII bytes. Version numbers keep the major part in the top byte
 * and the minor part in the next byte, which is the layout ATPFileHeader reads back.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// ACardDefs contains our definitions for our ATP files and structures
    /// </summary>
    public class ACardDefs
    {
        public const int AFINFO_NAME_MAX = 32;
        public const int MAX_ATP_NAME = 32;
        public const int ATP_HEADER_SIZE = 1024;
        public const string AsureIDHeaderString = "Asure ID template version 4";

        /// <summary>
        /// Multiplier applied to every coordinate by ConvertToNewUnits. The product is truncated
        /// toward zero, so 100 becomes 117 (from 117.1875).
        /// </summary>
        public const double PointUnitConversion = 1.171875;

        public static Point ConvertToNewUnits(Point oldPoint)
        {
            return new Point((int) (oldPoint.X*PointUnitConversion), (int) (oldPoint.Y*PointUnitConversion));
        }
        public static Rectangle ConvertToNewUnits(Rectangle oldRect)
        {
            return new Rectangle((int)(oldRect.X * PointUnitConversion), (int)(oldRect.Y * PointUnitConversion),(int)(oldRect.Width * PointUnitConversion), (int)(oldRect.Height * PointUnitConversion));
        }

        /// <summary>
        /// Reads a T at offset and moves offset forward by Marshal.SizeOf(T), so calls made one
        /// after another read the fields in order. For example, reading an int at 10 leaves offset
        /// at 14. A null buffer returns default(T) and leaves offset where it was.
        /// </summary>
        public static T GetBufferData<T>(byte[] inByteArray, ref int offset)
        {
            int sizeOfData = Marshal.SizeOf(typeof (T));
            
            if (inByteArray == null || (inByteArray.Length + offset) < sizeOfData)
                return default(T);

            T result = GetBufferData<T>(inByteArray, offset);

            offset += sizeOfData;

            return result;
        }
        public static T GetBufferData<T>(byte[] inByteArray, int offset)
        {
            if (inByteArray == null || inByteArray.Length < (offset + Marshal.SizeOf(typeof(T))))
                return default(T);

            int sizeofData = Marshal.SizeOf(typeof (T));
            // The bytes are copied into their own array, so the pinned block starts exactly at the
            // value and the caller's buffer is not the one pinned.
            byte[] partData = new byte[sizeofData];
            System.Buffer.BlockCopy(inByteArray, offset, partData, 0, sizeofData);
            // Pinning stops the garbage collector from moving the array while PtrToStructure reads
            // from its address. The handle is freed right after the read.
            GCHandle handle = GCHandle.Alloc(partData, GCHandleType.Pinned);
            T result = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            handle.Free();

            return result;
        }
        /// <summary>
        /// Reads a four-byte length and then that many ASCII bytes, and moves offset past both.
        /// When the length is zero or negative, only the four length bytes are consumed and an
        /// empty string comes back.
        /// </summary>
        public static string GetWangString(byte[] inByteArray, ref int offset)
        {
            int localoffset = offset;
            string retstr = "";
            System.Text.ASCIIEncoding ascEnc = new System.Text.ASCIIEncoding();
            int size = GetBufferData<int>(inByteArray, localoffset);
            localoffset += 4;
            if (size > 0 && (offset + size) <  inByteArray.Length)
            {
                retstr = ascEnc.GetString(inByteArray, localoffset, size);
                localoffset += size;
            }
            else
            {
                retstr = "";
            }
            offset = localoffset;
            return retstr;
        }
        /// <summary>
        /// Returns a copy of a length-prefixed block, or null when the length is zero or the block
        /// would run past the end of the buffer. The offset is passed by value, so the caller has
        /// to add 4 plus the length itself.
        /// </summary>
        public static byte[] GetWangMemory(byte[] inByteArray, int offset)
        {
            int localOffset = offset;
            int size = GetBufferData<int>(inByteArray, localOffset);
            localOffset += 4;
            if (size == 0)
                return null;
            if (size + localOffset > inByteArray.Length)
                return null;
            byte[] retBytes = new byte[size];
            System.Buffer.BlockCopy(inByteArray, localOffset, retBytes, 0, retBytes.Length);
            return retBytes;
        }

        /// <summary>
        /// Returns true when the requested major.minor equals or is later than the header's
        /// version. For example, version 0x04020000 gives 4.2, so (4,2) and (5,0) return true and
        /// (4,1) returns false.
        /// </summary>
        public static bool CheckVersion(ATPFileHeader header, int major, int minor)
        {
            byte majorVersion = (byte) (header.version>>24);
            byte minorVersion = (byte) (header.version>>16);
            if (major > majorVersion)
                return true;
            if (major == majorVersion && minor >= minorVersion )
                return true;
            return false;
        }

        public static int MakeVersion(int major, int minor)
        {
            return MakeVersion(major, minor, 0, 0);
        }

        public static int MakeVersion(int major, int minor, int build, int revision)
        {
            // Each part is cut down to a byte before it is shifted. So MakeVersion(4, 2) gives
            // 0x04020000, and a part of 256 adds nothing.
            return (byte)major << 24 | (byte)minor << 16 | (byte)build << 8 | (byte)revision;
        }
    }
}
