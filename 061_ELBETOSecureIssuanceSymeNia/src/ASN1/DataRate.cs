/*
 * Maps the DataRate ASN.1 ENUMERATED to a wrapper class whose Value holds one of five rates, named
 * by their kbps figures from 26 to 848.
 */
using org.bn;
using org.bn.attributes;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
  /*
   * ASN.1 representation of class: DataRate
   */
  [ASN1PreparedElement]
  [ASN1Enum (Name="DataRate")]
  public class DataRate : IASN1PreparedElement
  {
    /// <summary>
    /// Here each member's Tag equals its C# value, from dr26kbps at 0 through dr848kbps at 4,
    /// unlike ErrorCode, where the two diverge.
    /// </summary>
    public enum EnumType{
      [ASN1EnumItem (Name="dr26kbps", HasTag=true, Tag=0)]
      dr26kbps = 0,

      [ASN1EnumItem (Name="dr106kbps", HasTag=true, Tag=1)]
      dr106kbps = 1,

      [ASN1EnumItem (Name="dr212kbps", HasTag=true, Tag=2)]
      dr212kbps = 2,

      [ASN1EnumItem (Name="dr424kbps", HasTag=true, Tag=3)]
      dr424kbps = 3,

      [ASN1EnumItem (Name="dr848kbps", HasTag=true, Tag=4)]
      dr848kbps = 4
    }
    
    /// <summary>
    /// An unset instance reads dr26kbps, the member with value 0.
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
    private static IASN1PreparedElementData preparedData = CoderFactory.getInstance ().newPreparedElementData (typeof(DataRate));

    public IASN1PreparedElementData PreparedData
    {
      get {
        return preparedData;
      }
    }
  }
}
