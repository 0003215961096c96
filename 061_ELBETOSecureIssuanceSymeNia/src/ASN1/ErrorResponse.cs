/*
 * Maps the ErrorResponse ASN.1 SEQUENCE: a mandatory ErrorCode under tag 0 and optional
 * octet-string data under tag 1. A flag that only the Data setter sets tracks whether the data is
 * present.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
  /*
   * ASN.1 representation of class: ErrorResponse
   */
  [ASN1PreparedElement]
  [ASN1Sequence (Name="ErrorResponse", IsSet=false)]
  public class ErrorResponse : IASN1PreparedElement
  {
    
    private ErrorCode errorCode_;
    private byte[] data_;
    private bool data_present = false;
    
    [ASN1Element (Name="errorCode", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
    public ErrorCode ErrorCode
    {
      get {
        return errorCode_;
      }
      
      set {
        errorCode_ = value;
      }
    }

    [ASN1OctetString (Name="")]
    [ASN1Element (Name="data", IsOptional=true, HasTag=true, Tag=1, HasDefaultValue=false)]
    public byte[] Data
    {
      get {
        return data_;
      }
      
      set {
        data_ = value;
        // Marks the data present even for a null or empty array, and nothing resets the flag.
        data_present = true;
      }
    }
    
    /// <summary>
    /// ErrorCode has no such method and reads null until it is assigned.
    /// </summary>
    public bool isDataPresent ()
    {
      return this.data_present;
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
    private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(ErrorResponse));

    public IASN1PreparedElementData PreparedData
    {
      get {
        return preparedData;
      }
    }
  }
}
