// Stand-in for BinaryNotes (org.bn): the coder factory, the prepared element data of a generated class and
// a reflection BER/DER coder on System.Formats.Asn1. Context tags are implicit (as in the IMPLICIT TAGS
// module of part 061) except on a CHOICE, which is always tagged explicitly; an ENUMERATED is sent as the
// Tag of its ASN1EnumItem.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.IO;
using System.Linq;
using System.Reflection;
using org.bn.attributes;
using org.bn.coders;
using org.bn.types;

namespace org.bn
{
    public interface IEncoder
    {
        void encode<T>(T obj, Stream stream);
    }

    public interface IDecoder
    {
        T decode<T>(Stream stream);
    }

    public class CoderFactory
    {
        private static readonly CoderFactory instance = new CoderFactory();

        public static CoderFactory getInstance()
        {
            return instance;
        }

        public IASN1PreparedElementData newPreparedElementData(Type type)
        {
            return new PreparedElementData(type);
        }

        /// <summary>
        /// "BER" or "DER" (a DER encoding is also a valid BER one); PER is not supported.
        /// </summary>
        public IEncoder newEncoder(string encodingSchema)
        {
            return new Asn1Coder(Rules(encodingSchema));
        }

        public IDecoder newDecoder(string encodingSchema)
        {
            return new Asn1Coder(Rules(encodingSchema));
        }

        private static AsnEncodingRules Rules(string encodingSchema)
        {
            switch ((encodingSchema ?? string.Empty).ToUpperInvariant())
            {
                case "BER": return AsnEncodingRules.BER;
                case "DER": return AsnEncodingRules.DER;
                // BinaryNotes' own factory also builds PER coders, but here any name other than
                // BER or DER throws ArgumentException, and a null name is treated as empty.
                default: throw new ArgumentException("Unsupported encoding: " + encodingSchema);
            }
        }
    }

    internal enum Asn1Kind { Sequence, SequenceOf, SetOf, Choice, Enum, Boxed, OctetString, Integer, Boolean, Null, BitString }

    /// <summary>
    /// One component of a SEQUENCE, alternative of a CHOICE, or the Value of a boxed type or ENUMERATED.
    /// </summary>
    internal class PreparedField
    {
        public PropertyInfo Property;
        public ASN1Element Element;
        public Asn1Kind Kind;
        public Type ItemType;
        public Asn1Kind ItemKind;
        public MethodInfo IsPresent;

        public Asn1Tag? Tag
        {
            get { return Element != null && Element.HasTag ? new Asn1Tag(TagClass.ContextSpecific, Element.Tag) : (Asn1Tag?)null; }
        }
    }

    internal class PreparedElementData : IASN1PreparedElementData
    {
        public Type Type { get; private set; }
        public Asn1Kind Kind;
        public List<PreparedField> Fields = new List<PreparedField>();

        public PreparedElementData(Type type)
        {
            Type = type;
            Kind = KindOf(type, type);
            IEnumerable<PropertyInfo> props = type.GetProperties().OrderBy(p => p.MetadataToken);
            if (Kind == Asn1Kind.Sequence || Kind == Asn1Kind.Choice)
                props = props.Where(p => p.IsDefined(typeof(ASN1Element), false));
            else
                props = props.Where(p => p.Name == "Value");
            string presence = Kind == Asn1Kind.Choice ? "Selected" : "Present";
            foreach (PropertyInfo p in props)
            {
                PreparedField f = new PreparedField { Property = p, Element = (ASN1Element)p.GetCustomAttribute(typeof(ASN1Element), false) };
                if (Kind != Asn1Kind.Enum)
                    f.Kind = KindOf(p.PropertyType, p);
                if (f.Kind == Asn1Kind.SequenceOf || f.Kind == Asn1Kind.SetOf)
                {
                    f.ItemType = p.PropertyType.GetGenericArguments()[0];
                    f.ItemKind = KindOf(f.ItemType, f.ItemType.IsClass && f.ItemType != typeof(byte[]) && f.ItemType.IsDefined(typeof(ASN1PreparedElement), false) ? (MemberInfo)f.ItemType : p);
                }
                f.IsPresent = type.GetMethod("is" + p.Name + presence, Type.EmptyTypes);
                Fields.Add(f);
            }
        }

        /// <summary>
        /// The ASN.1 kind of a CLR type, from the type itself or the attributes on the member that holds it.
        /// </summary>
        internal static Asn1Kind KindOf(Type t, MemberInfo attributes)
        {
            if (t == typeof(bool)) return Asn1Kind.Boolean;
            if (t == typeof(long) || t == typeof(int)) return Asn1Kind.Integer;
            if (t == typeof(byte[])) return Asn1Kind.OctetString;
            if (t == typeof(NullObject)) return Asn1Kind.Null;
            if (t == typeof(BitString)) return Asn1Kind.BitString;
            ASN1SequenceOf seqOf = (ASN1SequenceOf)attributes.GetCustomAttribute(typeof(ASN1SequenceOf), false);
            if (seqOf != null && t.IsGenericType) return seqOf.IsSetOf ? Asn1Kind.SetOf : Asn1Kind.SequenceOf;
            if (t.IsDefined(typeof(ASN1Sequence), false)) return Asn1Kind.Sequence;
            if (t.IsDefined(typeof(ASN1Choice), false)) return Asn1Kind.Choice;
            if (t.IsDefined(typeof(ASN1Enum), false)) return Asn1Kind.Enum;
            if (t.IsDefined(typeof(ASN1BoxedType), false)) return Asn1Kind.Boxed;
            throw new NotSupportedException("No ASN.1 type for " + t.FullName);
        }

        internal static PreparedElementData Of(object element)
        {
            return (PreparedElementData)((IASN1PreparedElement)element).PreparedData;
        }
    }

    internal class Asn1Coder : IEncoder, IDecoder
    {
        private readonly AsnEncodingRules rules;

        public Asn1Coder(AsnEncodingRules rules)
        {
            this.rules = rules;
        }

        public void encode<T>(T obj, Stream stream)
        {
            AsnWriter writer = new AsnWriter(rules);
            Write(writer, obj, PreparedElementData.Of(obj).Kind, null, null);
            byte[] bytes = writer.Encode();
            stream.Write(bytes, 0, bytes.Length);
        }

        public T decode<T>(Stream stream)
        {
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            AsnReader reader = new AsnReader(ms.ToArray(), rules);
            T result = (T)Read(reader, typeof(T), PreparedElementData.KindOf(typeof(T), typeof(T)), null, null);
            reader.ThrowIfNotEmpty();
            return result;
        }

        #region Encoding

        private void Write(AsnWriter w, object value, Asn1Kind kind, Asn1Tag? tag, PreparedField field)
        {
            switch (kind)
            {
                case Asn1Kind.Boolean: w.WriteBoolean((bool)value, tag); break;
                case Asn1Kind.Integer: w.WriteInteger(Convert.ToInt64(value), tag); break;
                case Asn1Kind.OctetString: w.WriteOctetString((byte[])value, tag); break;
                case Asn1Kind.Null: w.WriteNull(tag); break;
                case Asn1Kind.BitString:
                    BitString bits = (BitString)value;
                    w.WriteBitString(bits.Value, bits.TrailBitsCnt, tag);
                    break;
                case Asn1Kind.SequenceOf:
                case Asn1Kind.SetOf:
                    if (kind == Asn1Kind.SetOf) w.PushSetOf(tag); else w.PushSequence(tag);
                    foreach (object item in (IEnumerable)value)
                        Write(w, item, field.ItemKind, null, null);
                    if (kind == Asn1Kind.SetOf) w.PopSetOf(tag); else w.PopSequence(tag);
                    break;
                case Asn1Kind.Sequence:
                    w.PushSequence(tag);
                    foreach (PreparedField f in PreparedElementData.Of(value).Fields)
                    {
                        object v = f.Property.GetValue(value);
                        bool present = f.IsPresent != null ? (bool)f.IsPresent.Invoke(value, null) : v != null;
                        if (!present && f.Element.IsOptional)
                            continue;
                        if (v == null)
                            throw new InvalidOperationException("Mandatory element " + f.Element.Name + " of " + value.GetType().Name + " is not set.");
                        WriteField(w, f, v);
                    }
                    w.PopSequence(tag);
                    break;
                case Asn1Kind.Choice:
                    PreparedField selected = PreparedElementData.Of(value).Fields.FirstOrDefault(f => (bool)f.IsPresent.Invoke(value, null));
                    if (selected == null)
                        throw new InvalidOperationException("No alternative of " + value.GetType().Name + " is selected.");
                    if (tag.HasValue) w.PushSequence(tag);
                    WriteField(w, selected, selected.Property.GetValue(value));
                    if (tag.HasValue) w.PopSequence(tag);
                    break;
                case Asn1Kind.Enum:
                    PreparedField enumValue = PreparedElementData.Of(value).Fields[0];
                    object enumItem = enumValue.Property.GetValue(value);
                    FieldInfo member = enumItem.GetType().GetField(enumItem.ToString());
                    long wire = member == null ? Convert.ToInt64(enumItem) : ((ASN1EnumItem)member.GetCustomAttribute(typeof(ASN1EnumItem), false)).Tag;
                    if (tag.HasValue)
                        w.WriteInteger(wire, tag);
                    else
                        w.WriteEncodedValue(new byte[] { 0x0A }.Concat(IntegerContent(wire, true)).ToArray());
                    break;
                case Asn1Kind.Boxed:
                    PreparedField boxed = PreparedElementData.Of(value).Fields[0];
                    Write(w, boxed.Property.GetValue(value), boxed.Kind, tag, boxed);
                    break;
            }
        }

        /// <summary>
        /// A CHOICE has no tag of its own, so its context tag wraps it (explicit); any other type's tag is
        /// replaced by the context tag (implicit).
        /// </summary>
        private void WriteField(AsnWriter w, PreparedField f, object value)
        {
            Write(w, value, f.Kind, f.Tag, f);
        }

        /// <summary>
        /// Length and content octets of a minimal two's complement integer (with the length when asked).
        /// </summary>
        private static IEnumerable<byte> IntegerContent(long value, bool withLength)
        {
            List<byte> bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)value);
                value >>= 8;
            }
            while (!((value == 0 && (bytes[0] & 0x80) == 0) || (value == -1 && (bytes[0] & 0x80) != 0)));
            if (withLength)
                bytes.Insert(0, (byte)bytes.Count);
            return bytes;
        }

        #endregion

        #region Decoding

        private object Read(AsnReader r, Type type, Asn1Kind kind, Asn1Tag? tag, PreparedField field)
        {
            switch (kind)
            {
                case Asn1Kind.Boolean: return r.ReadBoolean(tag);
                case Asn1Kind.Integer:
                    long number;
                    if (!r.TryReadInt64(out number, tag))
                        throw new AsnContentException("Integer out of range.");
                    return Convert.ChangeType(number, type);
                case Asn1Kind.OctetString: return r.ReadOctetString(tag);
                case Asn1Kind.Null:
                    r.ReadNull(tag);
                    return new NullObject();
                case Asn1Kind.BitString:
                    int unused;
                    byte[] bits = r.ReadBitString(out unused, tag);
                    return new BitString(bits, unused);
                case Asn1Kind.SequenceOf:
                case Asn1Kind.SetOf:
                    AsnReader items = kind == Asn1Kind.SetOf ? r.ReadSetOf(tag) : r.ReadSequence(tag);
                    IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(field.ItemType));
                    while (items.HasData)
                        list.Add(Read(items, field.ItemType, field.ItemKind, null, null));
                    return list;
            }

            object obj = Activator.CreateInstance(type);
            PreparedElementData data = PreparedElementData.Of(obj);
            switch (kind)
            {
                case Asn1Kind.Sequence:
                    AsnReader seq = r.ReadSequence(tag);
                    foreach (PreparedField f in data.Fields)
                    {
                        if (seq.HasData && Matches(seq.PeekTag(), f))
                            f.Property.SetValue(obj, ReadField(seq, f));
                        else if (!f.Element.IsOptional)
                            throw new AsnContentException("Mandatory element " + f.Element.Name + " of " + type.Name + " is missing.");
                    }
                    seq.ThrowIfNotEmpty();
                    break;
                case Asn1Kind.Choice:
                    AsnReader inner = tag.HasValue ? r.ReadSequence(tag) : r;
                    Asn1Tag next = inner.PeekTag();
                    PreparedField alternative = data.Fields.FirstOrDefault(f => Matches(next, f));
                    if (alternative == null)
                        throw new AsnContentException("Unknown alternative " + next + " of " + type.Name + ".");
                    // The property setter selects the alternative.
                    alternative.Property.SetValue(obj, ReadField(inner, alternative));
                    if (tag.HasValue) inner.ThrowIfNotEmpty();
                    break;
                case Asn1Kind.Enum:
                    long wire;
                    if (tag.HasValue)
                    {
                        if (!r.TryReadInt64(out wire, tag))
                            throw new AsnContentException("Enumerated value out of range.");
                    }
                    else
                    {
                        wire = 0;
                        byte[] content = r.ReadEnumeratedBytes().ToArray();
                        for (int i = 0; i < content.Length; i++)
                            wire = i == 0 ? (sbyte)content[0] : (wire << 8) | content[i];
                    }
                    PreparedField valueField = data.Fields[0];
                    FieldInfo member = valueField.Property.PropertyType.GetFields(BindingFlags.Public | BindingFlags.Static)
                        .FirstOrDefault(m => { ASN1EnumItem a = (ASN1EnumItem)m.GetCustomAttribute(typeof(ASN1EnumItem), false); return a != null && a.Tag == wire; });
                    if (member == null)
                        throw new AsnContentException("Unknown item " + wire + " of " + type.Name + ".");
                    valueField.Property.SetValue(obj, member.GetValue(null));
                    break;
                case Asn1Kind.Boxed:
                    PreparedField boxed = data.Fields[0];
                    boxed.Property.SetValue(obj, Read(r, boxed.Property.PropertyType, boxed.Kind, tag, boxed));
                    break;
            }
            return obj;
        }

        private object ReadField(AsnReader r, PreparedField f)
        {
            return Read(r, f.Property.PropertyType, f.Kind, f.Tag, f);
        }

        private static bool Matches(Asn1Tag tag, PreparedField f)
        {
            return !f.Tag.HasValue || tag.HasSameClassAndValue(f.Tag.Value);
        }

        #endregion
    }
}
