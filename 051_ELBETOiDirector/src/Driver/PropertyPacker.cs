using System;
using System.Collections.Generic;
using System.Text;

namespace ELBETO.iDirector.Driver
{
    /// <summary>
    /// Packs driver settings into one byte array and reads them back: for each entry its id (4 bytes,
    /// big-endian), its length (2 bytes, big-endian) and its bytes (text as ASCII).
    /// </summary>
    public class PropertyPacker
    {
        private List<byte> m_data = new List<byte>();
        private int m_pos;

        public PropertyPacker()
        {
        }

        public PropertyPacker(byte[] data)
        {
            m_data.AddRange(data);
        }

        public byte[] Data
        {
            get { return m_data.ToArray(); }
        }

        public void Put(uint id, byte[] value)
        {
            m_data.AddRange(new[] { (byte)(id >> 24), (byte)(id >> 16), (byte)(id >> 8), (byte)id, (byte)(value.Length >> 8), (byte)value.Length });
            m_data.AddRange(value);
        }

        public void Put(uint id, string value)
        {
            Put(id, Encoding.ASCII.GetBytes(value));
        }

        /// <summary>
        /// The next entry; false at the end of the data.
        /// </summary>
        public bool Get(out uint id, out byte[] value)
        {
            id = 0;
            value = null;
            if (m_pos + 6 > m_data.Count)
                return false;
            id = (uint)(m_data[m_pos] << 24 | m_data[m_pos + 1] << 16 | m_data[m_pos + 2] << 8 | m_data[m_pos + 3]);
            int len = m_data[m_pos + 4] << 8 | m_data[m_pos + 5];
            if (m_pos + 6 + len > m_data.Count)
                throw new DirExceptionInvalidConfigParam();
            value = m_data.GetRange(m_pos + 6, len).ToArray();
            m_pos += 6 + len;
            return true;
        }
    }
}
