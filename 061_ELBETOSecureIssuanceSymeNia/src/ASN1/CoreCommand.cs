/*
 * Maps the CoreCommand ASN.1 CHOICE of four NULL alternatives, tagged 1, 2, 8 and 9, for the
 * org.bn coders. Each property setter routes to its select method. That method stores the value,
 * sets that alternative's flag and clears the other three, so at most one is...Selected method
 * returns true, and a fresh instance has none selected. Callers pick a command with a
 * parameterless select, which supplies a new NullObject. They tell which command arrived by asking
 * the is...Selected methods rather than by testing the getters.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
  /*
   * ASN.1 representation of class: CoreCommand
   */
  [ASN1PreparedElement]
  [ASN1Choice (Name="CoreCommand")]
  public class CoreCommand : IASN1PreparedElement
  {

    /// <summary>
    /// Each alternative pairs a value field with a selected flag; the flag, not the field, says
    /// which alternative is current.
    /// </summary>
    private NullObject coreCommandGetSamFirmware_;
    private bool coreCommandGetSamFirmware_selected = false;

    private NullObject coreCommandReset_;
    private bool coreCommandReset_selected = false;

    private NullObject coreCommandSecureChannelEstablished_;
    private bool coreCommandSecureChannelEstablished_selected = false;

    private NullObject coreCommandSecureChannelTerminated_;
    private bool coreCommandSecureChannelTerminated_selected = false;


    [ASN1Null (Name="coreCommandGetSamFirmware")]
    [ASN1Element (Name="coreCommandGetSamFirmware", IsOptional=false, HasTag=true, Tag=1, HasDefaultValue=false)]
    public NullObject CoreCommandGetSamFirmware
    {
      // Returns the stored field whatever is selected, so after another alternative is chosen this
      // can still return the NullObject it held before.
      get {
        return coreCommandGetSamFirmware_;
      }
      
      set {
        // Goes through the select method so that setting the property also clears the other
        // alternatives' flags.
        selectCoreCommandGetSamFirmware(value);
      }
    }

    [ASN1Null (Name="coreCommandReset")]
    [ASN1Element (Name="coreCommandReset", IsOptional=false, HasTag=true, Tag=2, HasDefaultValue=false)]
    public NullObject CoreCommandReset
    {
      get {
        return coreCommandReset_;
      }
      
      set {
        selectCoreCommandReset(value);
      }
    }

    [ASN1Null (Name="coreCommandSecureChannelEstablished")]
    [ASN1Element (Name="coreCommandSecureChannelEstablished", IsOptional=false, HasTag=true, Tag=8, HasDefaultValue=false)]
    public NullObject CoreCommandSecureChannelEstablished
    {
      get {
        return coreCommandSecureChannelEstablished_;
      }
      
      set {
        selectCoreCommandSecureChannelEstablished(value);
      }
    }

    [ASN1Null (Name="coreCommandSecureChannelTerminated")]
    [ASN1Element (Name="coreCommandSecureChannelTerminated", IsOptional=false, HasTag=true, Tag=9, HasDefaultValue=false)]
    public NullObject CoreCommandSecureChannelTerminated
    {
      get {
        return coreCommandSecureChannelTerminated_;
      }
      
      set {
        selectCoreCommandSecureChannelTerminated(value);
      }
    }

    public bool isCoreCommandGetSamFirmwareSelected ()
    {
      return this.coreCommandGetSamFirmware_selected;
    }

    public void selectCoreCommandGetSamFirmware ()
    {
      // Supplies a fresh NullObject because a NULL alternative carries no content to pass in.
      this.selectCoreCommandGetSamFirmware (new NullObject());
    }

    /// <summary>
    /// Adding a fifth alternative means clearing its flag here and in every other select method,
    /// and clearing all the others in its own select; otherwise two alternatives could both report
    /// selected.
    /// </summary>
    public void selectCoreCommandGetSamFirmware (NullObject val)
    {
      this.coreCommandGetSamFirmware_ = val;
      // Only the other flags are cleared below; their value fields keep whatever they held.
      this.coreCommandGetSamFirmware_selected = true;

      coreCommandReset_selected = false;
      coreCommandSecureChannelEstablished_selected = false;
      coreCommandSecureChannelTerminated_selected = false;
    }
    /// <summary>
    /// Reads the flag only: false on a new instance and after any other alternative has been
    /// selected.
    /// </summary>
    public bool isCoreCommandResetSelected ()
    {
      return this.coreCommandReset_selected;
    }

    public void selectCoreCommandReset ()
    {
      this.selectCoreCommandReset (new NullObject());
    }

    public void selectCoreCommandReset (NullObject val)
    {
      this.coreCommandReset_ = val;
      this.coreCommandReset_selected = true;

      coreCommandGetSamFirmware_selected = false;
      coreCommandSecureChannelEstablished_selected = false;
      coreCommandSecureChannelTerminated_selected = false;
    }
    public bool isCoreCommandSecureChannelEstablishedSelected ()
    {
      return this.coreCommandSecureChannelEstablished_selected;
    }

    public void selectCoreCommandSecureChannelEstablished ()
    {
      this.selectCoreCommandSecureChannelEstablished (new NullObject());
    }

    public void selectCoreCommandSecureChannelEstablished (NullObject val)
    {
      this.coreCommandSecureChannelEstablished_ = val;
      this.coreCommandSecureChannelEstablished_selected = true;

      coreCommandGetSamFirmware_selected = false;
      coreCommandReset_selected = false;
      coreCommandSecureChannelTerminated_selected = false;
    }
    public bool isCoreCommandSecureChannelTerminatedSelected ()
    {
      return this.coreCommandSecureChannelTerminated_selected;
    }

    public void selectCoreCommandSecureChannelTerminated ()
    {
      this.selectCoreCommandSecureChannelTerminated (new NullObject());
    }

    public void selectCoreCommandSecureChannelTerminated (NullObject val)
    {
      this.coreCommandSecureChannelTerminated_ = val;
      this.coreCommandSecureChannelTerminated_selected = true;

      coreCommandGetSamFirmware_selected = false;
      coreCommandReset_selected = false;
      coreCommandSecureChannelEstablished_selected = false;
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
    private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(CoreCommand));

    /// <summary>
    /// Shared static descriptor, built once from this class's attributes.
    /// </summary>
    public IASN1PreparedElementData PreparedData
    {
      get {
        return preparedData;
      }
    }
  }
}
