using org.bn;
using org.bn.attributes;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
  /*
   * ASN.1 representation of class: CoreResponse
   */
  [ASN1PreparedElement]
  [ASN1BoxedType (Name="CoreResponse")]
  public class CoreResponse : IASN1PreparedElement
  {
    
    /// <summary>
    /// Boxed octet string with no size limit, holding the raw core response bytes.
    /// </summary>
    private byte[] val;
    
    [ASN1OctetString (Name="CoreResponse")]
    public byte[] Value
    {
      get {
        return val;
      }
      
      set {
        this.val = value;
      }
    }

    public CoreResponse ()
    {
    }

    public CoreResponse (byte[] value)
    {
      this.Value = value;
    }

    /// <summary>
    /// Takes only the bit string's byte buffer, so any unused trailing bits are not carried over.
    /// </summary>
    public CoreResponse (BitString value)
    {
      this.Value = value.Value;
    }

    /*
    * IASN1Initializable initialization function
    * Sets default values defined in asn file and initializes choice and sequence initialization
    */
    public void initWithDefaults()
    {
    }

    /*
    * IASN1PreparedElement Interface implementation
    */
    private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(CoreResponse));

    public IASN1PreparedElementData PreparedData
    {
      get {
        return preparedData;
      }
    }
  }
}
