/*
 * Wraps one of six enumerated key roles for the org.bn coder, and each C# member has the same
 * number as its tag, from 0 to 5. Callers get and set the member through Value, and a new instance
 * holds endUser, the zero member.
 */
#pragma warning disable 1591

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
    /// <summary>
    /// Generated from:
    /// ScKeyRole ::= ENUMERATED {
    ///   endUser (0),
    ///   endUserAdmin (1),
    ///   oemUser (2),
    ///   oemAdmin (3),
    ///   elbetoUser (4),
    ///   elbetoAdmin (5)  }
    /// </summary>
    [global::org.bn.attributes.ASN1PreparedElement]
    [global::org.bn.attributes.ASN1Enum (Name = "ScKeyRole")]
    public class ScKeyRole : global::org.bn.coders.IASN1PreparedElement {
        public enum EnumType {
            [global::org.bn.attributes.ASN1EnumItem( Name="endUser", HasTag=  true , Tag=0)]
            endUser = 0,
            
            [global::org.bn.attributes.ASN1EnumItem( Name="endUserAdmin", HasTag=  true , Tag=1)]
            endUserAdmin = 1,
            
            [global::org.bn.attributes.ASN1EnumItem( Name="oemUser", HasTag=  true , Tag=2)]
            oemUser = 2,
            
            [global::org.bn.attributes.ASN1EnumItem( Name="oemAdmin", HasTag=  true , Tag=3)]
            oemAdmin = 3,
            
            [global::org.bn.attributes.ASN1EnumItem( Name="elbetoUser", HasTag=  true , Tag=4)]
            elbetoUser = 4,
            
            [global::org.bn.attributes.ASN1EnumItem( Name="elbetoAdmin", HasTag=  true , Tag=5)]
            elbetoAdmin = 5,
        }

        
        
        private ScKeyRole.EnumType val;
        public ScKeyRole.EnumType Value {
            get {
                return val;
            }
            set {
                // The cast changes nothing, and any EnumType value is stored unchecked, so
                // (ScKeyRole.EnumType)9 is kept as is even though no member has that number.
                val = (ScKeyRole.EnumType)value;
            }
        }


        
        public void initWithDefaults()
        {
        }
        
        /// <summary>
        /// Built once per type when the class is initialized and shared by every instance through
        /// PreparedData.
        /// </summary>
        private static global::org.bn.coders.IASN1PreparedElementData preparedData = global::org.bn.CoderFactory.getInstance().newPreparedElementData(typeof(ScKeyRole));
        public global::org.bn.coders.IASN1PreparedElementData PreparedData
        {
            get {
                return preparedData;
            }
        }
    }
}
#pragma warning restore 1591
