using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
  /*
   * ASN.1 representation of class: ContentElementTag
   */
  [ASN1PreparedElement]
  [ASN1Enum (Name="ContentElementTag")]
  public class ContentElementTag : IASN1PreparedElement
  {
    /// <summary>
    /// Enum ordinals are 0 and 1, but the encoded tags are 4 and 14; the tags go on the wire, not
    /// the ordinals.
    /// </summary>
    public enum EnumType{
      [ASN1EnumItem (Name="implicitFormatPhysicalAccessBits", HasTag=true, Tag=4)]
      implicitFormatPhysicalAccessBits = 0,

      [ASN1EnumItem (Name="counter", HasTag=true, Tag=14)]
      counter = 1
    }
    
    /// <summary>
    /// Defaults to the first enum member until set.
    /// </summary>
    private EnumType val;
    
    public EnumType Value
    {
      get {
        return val;
      }
      
      set {
        this.val = value;
      }
    }
    
    /*
     * IASN1Initializable initialization function
     * Sets default values defined in asn file and initializes choice and sequence initialization
     */
    public void initWithDefaults ()
    {
    }

    /*
     * IASN1PreparedElement Interface implementation
     */
    private static IASN1PreparedElementData preparedData = CoderFactory.getInstance ().newPreparedElementData (typeof(ContentElementTag));

    public IASN1PreparedElementData PreparedData
    {
      get {
        return preparedData;
      }
    }
  }
}
