using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
  /*
   * ASN.1 representation of class: DataFormat
   */
  [ASN1PreparedElement]
  [ASN1BoxedType (Name="DataFormat")]
  public class DataFormat : IASN1PreparedElement
  {
    
    /// <summary>
    /// Boxed octet string of at most three bytes.
    /// </summary>
    private byte[] val;
    
    [ASN1OctetString (Name="DataFormat")]
    [ASN1SizeConstraint (Max=3)]
    public byte[] Value
    {
      get {
        return val;
      }
      
      set {
        this.val = value;
      }
    }

    public DataFormat ()
    {
    }

    public DataFormat (byte[] value)
    {
      this.Value = value;
    }

    /// <summary>
    /// Takes only the bit string's byte buffer, dropping any unused bit count.
    /// </summary>
    public DataFormat (BitString value)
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
    private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(DataFormat));

    public IASN1PreparedElementData PreparedData
    {
      get {
        return preparedData;
      }
    }
  }
}
