/*
 * Maps the CardInfo ASN.1 SEQUENCE onto a class that the org.bn coders read through its
 * attributes. Protocol (tag 0) and Csn (tag 1) are mandatory, and AtsOrAtqbOrAtr, Sak, Cid, Fwi,
 * DoTcl and Fsd are optional with tags 2, 3, 4, 5, 7 and 8. Each optional property has a private
 * flag that only its setter sets, and the matching is...Present method reports it. Flags start
 * false and nothing in the class clears them, so a hand-built instance shows an optional field
 * only after its setter has run once.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
  /*
   * ASN.1 representation of class: CardInfo
   */
  [ASN1PreparedElement]
  [ASN1Sequence (Name="CardInfo", IsSet=false)]
  public class CardInfo : IASN1PreparedElement
  {

    private Protocol protocol_;
    private byte[] csn_;
    private byte[] atsOrAtqbOrAtr_;
    /// <summary>
    /// Stays false until the AtsOrAtqbOrAtr setter runs; the other *_present flags below follow the
    /// same pattern.
    /// </summary>
    private bool atsOrAtqbOrAtr_present = false;
    private byte[] sak_;
    private bool sak_present = false;
    private byte[] cid_;
    private bool cid_present = false;
    private byte[] fwi_;
    private bool fwi_present = false;
    private bool doTcl_;
    private bool doTcl_present = false;
    private long fsd_;
    private bool fsd_present = false;


    /// <summary>
    /// Mandatory element with context tag 0 and, unlike the optional ones, no presence flag.
    /// </summary>
    [ASN1Element (Name="protocol", IsOptional=false, HasTag=true, Tag=0, HasDefaultValue=false)]
    public Protocol Protocol
    {
      get {
        return protocol_;
      }
      
      set {
        protocol_ = value;
      }
    }

    /// <summary>
    /// Csn has no presence flag either and reads null until it is assigned.
    /// </summary>
    [ASN1OctetString (Name="")]
    [ASN1Element (Name="csn", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
    public byte[] Csn
    {
      get {
        return csn_;
      }
      
      set {
        csn_ = value;
      }
    }

    [ASN1OctetString (Name="")]
    [ASN1Element (Name="atsOrAtqbOrAtr", IsOptional=true, HasTag=true, Tag=2, HasDefaultValue=false)]
    public byte[] AtsOrAtqbOrAtr
    {
      get {
        return atsOrAtqbOrAtr_;
      }
      
      set {
        atsOrAtqbOrAtr_ = value;
        // Assigning marks the field present even when the value is null, and a later assignment
        // cannot unmark it.
        atsOrAtqbOrAtr_present = true;
      }
    }

    /// <summary>
    /// The size constraint allows at most one octet; Cid and Fwi carry the same limit, while Csn
    /// and AtsOrAtqbOrAtr have none.
    /// </summary>
    [ASN1OctetString (Name="")]
    [ASN1SizeConstraint (Max=1)]
    [ASN1Element (Name="sak", IsOptional=true, HasTag=true, Tag=3, HasDefaultValue=false)]
    public byte[] Sak
    {
      get {
        return sak_;
      }
      
      set {
        sak_ = value;
        sak_present = true;
      }
    }

    [ASN1OctetString (Name="")]
    [ASN1SizeConstraint (Max=1)]
    [ASN1Element (Name="cid", IsOptional=true, HasTag=true, Tag=4, HasDefaultValue=false)]
    public byte[] Cid
    {
      get {
        return cid_;
      }
      
      set {
        cid_ = value;
        cid_present = true;
      }
    }

    [ASN1OctetString (Name="")]
    [ASN1SizeConstraint (Max=1)]
    [ASN1Element (Name="fwi", IsOptional=true, HasTag=true, Tag=5, HasDefaultValue=false)]
    public byte[] Fwi
    {
      get {
        return fwi_;
      }
      
      set {
        fwi_ = value;
        fwi_present = true;
      }
    }

    /// <summary>
    /// Tag 6 is skipped between Fwi and DoTcl. Because bool defaults to false, DoTcl reads false
    /// both when unset and when set to false; only isDoTclPresent tells the two apart.
    /// </summary>
    [ASN1Boolean (Name="")]
    [ASN1Element (Name="doTcl", IsOptional=true, HasTag=true, Tag=7, HasDefaultValue=false)]
    public bool DoTcl
    {
      get {
        return doTcl_;
      }
      
      set {
        doTcl_ = value;
        doTcl_present = true;
      }
    }

    [ASN1Integer (Name="")]
    [ASN1Element (Name="fsd", IsOptional=true, HasTag=true, Tag=8, HasDefaultValue=false)]
    public long Fsd
    {
      get {
        return fsd_;
      }
      
      set {
        fsd_ = value;
        fsd_present = true;
      }
    }
    public bool isAtsOrAtqbOrAtrPresent()
    {
      return this.atsOrAtqbOrAtr_present;
    }

    public bool isSakPresent()
    {
      return this.sak_present;
    }

    public bool isCidPresent()
    {
      return this.cid_present;
    }

    public bool isFwiPresent()
    {
      return this.fwi_present;
    }

    public bool isDoTclPresent()
    {
      return this.doTcl_present;
    }

    public bool isFsdPresent()
    {
      return this.fsd_present;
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

    private static IASN1PreparedElementData preparedData = CoderFactory.getInstance ().newPreparedElementData (typeof(CardInfo));

    /// <summary>
    /// Returns the single static descriptor, built from this type's attributes when the class is
    /// first initialized and shared by every instance.
    /// </summary>
    public IASN1PreparedElementData PreparedData
    {
      get {
        return preparedData;
      }
    }
  }
}
