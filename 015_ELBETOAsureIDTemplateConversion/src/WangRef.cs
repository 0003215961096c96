/*
 * Reads a length-prefixed data block from a template buffer into length and data.
 */
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// WangRef is used to store some WANG serialized data, it is just a memory block and a size
    /// </summary>
    public class WangRef
    {
        public int length;
        public byte[] data;

        /// <summary>
        /// Returns the number of bytes consumed from offset, which is 4 plus length, not an
        /// absolute offset. When the length is zero or negative, or the block runs past the buffer,
        /// data is not assigned, but the count returned still includes length.
        /// </summary>
        public int FromBuffer(byte[] inByteArray, int offset)
        {
            int localoffset = 0;

            length = ACardDefs.GetBufferData<int>(inByteArray, offset);
            localoffset += 4;
            if (length > 0 && (length + localoffset + offset) <= inByteArray.Length)
            {
                data = new byte[length];
                System.Buffer.BlockCopy(inByteArray, 4 + offset, data, 0, length);
            }
            localoffset += length;

            return localoffset;
        }
    }
}
