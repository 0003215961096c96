/*
 * Wraps one enumerated value for the org.bn coder, with ASN1EnumItem attributes mapping each C#
 * member to the tag listed in the schema. Callers read and write the member through Value, and a
 * new instance holds unknown, the zero member.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// SOMediaEdgeType ::= ENUMERATED {
    ///   unknown (0),
    ///   desfire (1),
    ///   mifare (2),
    ///   picopass (3),
    ///   mifarePlus (6),
    ///   seos (7)  }
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1Enum (Name = "SOMediaEdgeType")]
    public class SOMediaEdgeType : global::org.bn.coders.IASN1PreparedElement {
        public enum EnumType {
            [global::org.bn.attributes.ASN1EnumItem( Name="unknown", HasTag=  true , Tag=0)]
            unknown = 0,
            
            [global::org.bn.attributes.ASN1EnumItem( Name="desfire", HasTag=  true , Tag=1)]
            desfire = 1,
            
            [global::org.bn.attributes.ASN1EnumItem( Name="mifare", HasTag=  true , Tag=2)]
            mifare = 2,
            
            [global::org.bn.attributes.ASN1EnumItem( Name="picopass", HasTag=  true , Tag=3)]
            picopass = 3,
            
            [global::org.bn.attributes.ASN1EnumItem( Name="mifarePlus", HasTag=  true , Tag=6)]
            mifarePlus = 4,
            
            [global::org.bn.attributes.ASN1EnumItem( Name="seos", HasTag=  true , Tag=7)]
            seos = 5,
        }

        
        
        private SOMediaEdgeType.EnumType val;
        public SOMediaEdgeType.EnumType Value {
            get {
                return val;
            }
            set {
                // The cast changes nothing, and any EnumType value is stored unchecked, including
                // one cast from an integer outside the listed members.
                val = (SOMediaEdgeType.EnumType)value;
            }
        }


        
        public void initWithDefaults()
        {
        }
        
        /// <summary>
        /// Built once per type when the class is initialized and shared by every instance through
        /// PreparedData.
        /// </summary>
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SOMediaEdgeType));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
