// Stand-in for DevExpress (not the real library): an SVG image, kept as its text (not drawn).
using System;
using System.IO;
using System.Runtime.Serialization;

namespace DevExpress.Utils.Svg
{
    /// <summary>An SVG document read from a stream or file; the stand-in keeps its bytes and draws nothing.</summary>
    [Serializable]
    public class SvgImage : ISerializable
    {
        public SvgImage() { Data = new byte[0]; }

        public SvgImage(Stream stream)
        {
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                Data = copy.ToArray();
            }
        }

        protected SvgImage(SerializationInfo info, StreamingContext context)
        {
            Data = (byte[])info.GetValue("Data", typeof(byte[])) ?? new byte[0];
        }

        public byte[] Data { get; private set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public static SvgImage FromFile(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return new SvgImage(stream);
            }
        }

        public static SvgImage FromStream(Stream stream)
        {
            return new SvgImage(stream);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Data", Data);
        }
    }
}
