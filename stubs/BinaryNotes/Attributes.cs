// Stand-in for BinaryNotes (org.bn): the attributes that describe an ASN.1 type on a generated class.
using System;

namespace org.bn.attributes
{
    /// <summary>Marks a class that carries prepared element data.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ASN1PreparedElement : Attribute { }

    /// <summary>Base of the type attributes: the ASN.1 name.</summary>
    public abstract class ASN1TypeAttribute : Attribute
    {
        public string Name { get; set; }
    }

    /// <summary>The module; IsImplicitTags makes context tags replace the inner tag.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ASN1Module : ASN1TypeAttribute
    {
        public bool IsImplicitTags { get; set; }
    }

    /// <summary>SEQUENCE (or SET when IsSet).</summary>
    public class ASN1Sequence : ASN1TypeAttribute
    {
        public bool IsSet { get; set; }
    }

    /// <summary>SEQUENCE OF (or SET OF when IsSetOf).</summary>
    public class ASN1SequenceOf : ASN1TypeAttribute
    {
        public bool IsSetOf { get; set; }
    }

    public class ASN1Choice : ASN1TypeAttribute { }

    public class ASN1Enum : ASN1TypeAttribute { }

    /// <summary>A type that only renames another: its Value property holds the data.</summary>
    public class ASN1BoxedType : ASN1TypeAttribute { }

    public class ASN1OctetString : ASN1TypeAttribute { }

    public class ASN1Integer : ASN1TypeAttribute { }

    public class ASN1Boolean : ASN1TypeAttribute { }

    public class ASN1Null : ASN1TypeAttribute { }

    public class ASN1BitString : ASN1TypeAttribute { }

    /// <summary>An item of an ENUMERATED; Tag is the value sent on the wire.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ASN1EnumItem : ASN1TypeAttribute
    {
        public bool HasTag { get; set; }
        public int Tag { get; set; }
    }

    /// <summary>A component of a SEQUENCE or an alternative of a CHOICE.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ASN1Element : ASN1TypeAttribute
    {
        public bool IsOptional { get; set; }
        public bool HasTag { get; set; }
        public int Tag { get; set; }
        public bool HasDefaultValue { get; set; }
    }
}

namespace org.bn.attributes.constraints
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ASN1SizeConstraint : Attribute
    {
        public long Max { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ASN1ValueRangeConstraint : Attribute
    {
        public long Min { get; set; }
        public long Max { get; set; }
    }
}
