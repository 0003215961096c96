/*
 * Wraps the CoreResponseAcknowledge ASN.1 type as a boxed OCTET STRING for the org.bn coders, with
 * constructors that set the value from a byte array or from a BitString's bytes.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
  /*
   * ASN.1 representation of class: CoreResponseAcknowledge
   */
  [ASN1PreparedElement]
  [ASN1BoxedType (Name="CoreResponseAcknowledge")]
  public class CoreResponseAcknowledge : IASN1PreparedElement
  {
    
    private byte[] val;
    
    /// <summary>
    /// A size constraint of at most zero octets means the only value it allows is an empty octet
    /// string.
    /// </summary>
    [ASN1OctetString (Name="CoreResponseAcknowledge")]
    [ASN1SizeConstraint (Max=0)]
    public byte[] Value
    {
      get {
        return val;
      }
      
      set {
        this.val = value;
      }
    }

    public CoreResponseAcknowledge ()
    {
    }

    public CoreResponseAcknowledge (byte[] value)
    {
      this.Value = value;
    }

    /// <summary>
    /// Reads value.Value, so passing a null BitString throws NullReferenceException.
    /// </summary>
    public CoreResponseAcknowledge (BitString value)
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
    private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(CoreResponseAcknowledge));

    public IASN1PreparedElementData PreparedData
    {
      get {
        return preparedData;
      }
    }
  }
}
