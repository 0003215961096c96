/*
 * Maps the ErrorCode ASN.1 ENUMERATED of 22 error kinds to a wrapper class whose Value holds one
 * member; ErrorResponse uses it as its mandatory errorCode element.
 */
using org.bn;
using org.bn.attributes;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
  /*
   * ASN.1 representation of class: ErrorCode
   */
  [ASN1PreparedElement]
  [ASN1Enum (Name="ErrorCode")]
  public class ErrorCode : IASN1PreparedElement
  {
    /// <summary>
    /// The C# values run from 0 to 21 without gaps, but the Tag numbers skip values such as 2, 7
    /// and 9 to 12, so value and Tag agree only for the first two members. For example,
    /// erNotSupported is 2 in C# but carries Tag 3, while casting 3 to EnumType gives
    /// erTlvNotFound, whose Tag is 4. A number taken from a Tag therefore has to be mapped through
    /// the attributes, not cast.
    /// </summary>
    public enum EnumType{
      [ASN1EnumItem (Name="erCommunicationError", HasTag=true, Tag=0)]
      erCommunicationError = 0,

      [ASN1EnumItem (Name="erCardNotFound", HasTag=true, Tag=1)]
      erCardNotFound = 1,

      /// <summary>
      /// This is the first member where value and Tag part ways, and every later member also has a
      /// Tag above its C# value.
      /// </summary>
      [ASN1EnumItem (Name="erNotSupported", HasTag=true, Tag=3)]
      erNotSupported = 2,

      [ASN1EnumItem (Name="erTlvNotFound", HasTag=true, Tag=4)]
      erTlvNotFound = 3,

      [ASN1EnumItem (Name="erTlvMalformed", HasTag=true, Tag=5)]
      erTlvMalformed = 4,
      
      [ASN1EnumItem (Name="erIso7816Exception", HasTag=true, Tag=6)]
      erIso7816Exception = 5,

      [ASN1EnumItem (Name="erOutOfVolatileMemory", HasTag=true, Tag=8)]
      erOutOfVolatileMemory = 6,
      
      [ASN1EnumItem (Name="erOutOfPersistentMemory", HasTag=true, Tag=13)]
      erOutOfPersistentMemory = 7,
      
      [ASN1EnumItem (Name="erStoreFull", HasTag=true, Tag=16)]
      erStoreFull = 8,
      
      [ASN1EnumItem (Name="erInvalidStoreOperation", HasTag=true, Tag=17)]
      erInvalidStoreOperation = 9,
      
      [ASN1EnumItem (Name="erStoreAccessLocked", HasTag=true, Tag=18)]
      erStoreAccessLocked = 10,
      
      [ASN1EnumItem (Name="erSnmpInvalidEngineId", HasTag=true, Tag=21)]
      erSnmpInvalidEngineId = 11,
      
      [ASN1EnumItem (Name="erSnmpInvalidMessageSecurityFlags", HasTag=true, Tag=22)]
      erSnmpInvalidMessageSecurityFlags = 12,
      
      [ASN1EnumItem (Name="erSnmpInvalidMessageVersion", HasTag=true, Tag=23)]
      erSnmpInvalidMessageVersion = 13,
      
      [ASN1EnumItem (Name="erSnmpInsufficientBuffer", HasTag=true, Tag=24)]
      erSnmpInsufficientBuffer = 14,
      
      [ASN1EnumItem (Name="erSnmpInvalidMessageAuthentication", HasTag=true, Tag=25)]
      erSnmpInvalidMessageAuthentication = 15,
      
      [ASN1EnumItem (Name="erSnmpInvalidUsername", HasTag=true, Tag=28)]
      erSnmpInvalidUsername = 16,
      
      [ASN1EnumItem (Name="erSnmpInvalidMessage", HasTag=true, Tag=29)]
      erSnmpInvalidMessage = 17,
      
      [ASN1EnumItem (Name="erSnmpInvalidSecurityModel", HasTag=true, Tag=30)]
      erSnmpInvalidSecurityModel = 18,
      
      [ASN1EnumItem (Name="erApplicationException", HasTag=true, Tag=31)]
      erApplicationException = 19,
      
      [ASN1EnumItem (Name="erSIOError", HasTag=true, Tag=34)]
      erSIOError = 20, 
      
      /// <summary>
      /// Last member, with C# value 21 and Tag 60. A new member needs both a C# value and a Tag,
      /// and the two need not match.
      /// </summary>
      [ASN1EnumItem (Name="erArtemisException", HasTag=true, Tag=60)]
      erArtemisException = 21
    }
    
    /// <summary>
    /// An unset instance reads erCommunicationError, the member with value 0.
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
    private static IASN1PreparedElementData preparedData = CoderFactory.getInstance ().newPreparedElementData (typeof(ErrorCode));

    public IASN1PreparedElementData PreparedData
    {
      get {
        return preparedData;
      }
    }
  }
}
