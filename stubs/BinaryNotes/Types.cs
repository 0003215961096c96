// Stand-in for BinaryNotes (org.bn): the value types and the prepared-element interfaces.
using System;

namespace org.bn.types
{
    /// <summary>The value of an ASN.1 NULL.</summary>
    public class NullObject { }

    /// <summary>A BIT STRING: its bytes and the number of unused bits in the last byte.</summary>
    public class BitString
    {
        public BitString() : this(new byte[0]) { }

        public BitString(byte[] value) : this(value, 0) { }

        public BitString(byte[] value, int trailBitsCnt)
        {
            Value = value;
            TrailBitsCnt = trailBitsCnt;
        }

        public byte[] Value { get; set; }

        public int TrailBitsCnt { get; set; }
    }
}

namespace org.bn.coders
{
    /// <summary>What the coder knows of a generated type (built once per type).</summary>
    public interface IASN1PreparedElementData
    {
        Type Type { get; }
    }

    /// <summary>A generated ASN.1 class.</summary>
    public interface IASN1PreparedElement
    {
        void initWithDefaults();

        IASN1PreparedElementData PreparedData { get; }
    }
}
