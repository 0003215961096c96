/*
 * Wraps one of three enumerated card-tracking states for the org.bn coder. Each member's C# value
 * equals its tag, from 0 to 2, and Value reads and writes the member.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// SamResponseTrackCard ::= ENUMERATED {
    ///   noValidCardInfo (0),
    ///   noCardInField (1),
    ///   cardInField (2)  }
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1Enum (Name = "SamResponseTrackCard")]
    public class SamResponseTrackCard : global::org.bn.coders.IASN1PreparedElement {
        public enum EnumType {
            [global::org.bn.attributes.ASN1EnumItem( Name="noValidCardInfo", HasTag=  true , Tag=0)]
            noValidCardInfo = 0,
            
            [global::org.bn.attributes.ASN1EnumItem( Name="noCardInField", HasTag=  true , Tag=1)]
            noCardInField = 1,
            
            [global::org.bn.attributes.ASN1EnumItem( Name="cardInField", HasTag=  true , Tag=2)]
            cardInField = 2,
        }

        
        
        /// <summary>
        /// Holds noValidCardInfo, the zero member, until something is assigned.
        /// </summary>
        private SamResponseTrackCard.EnumType val;
        public SamResponseTrackCard.EnumType Value {
            get {
                return val;
            }
            set {
                // The cast changes nothing, and any EnumType value is stored unchecked, including
                // one cast from an integer such as 7.
                val = (SamResponseTrackCard.EnumType)value;
            }
        }


        
        public void initWithDefaults()
        {
        }
        
        /// <summary>
        /// Built once per type and shared by every instance through PreparedData.
        /// </summary>
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(SamResponseTrackCard));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
