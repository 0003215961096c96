/*
 * Defines the ASN.1 sequence of scan settings: a mandatory FrameProtocolList and an optional ISO
 * 14443A cascade level limit. The optional limit pairs a value with a present flag that only its
 * setter raises, so a fresh instance carries no limit.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
	[ASN1PreparedElement]
	[ASN1Sequence (Name = "HFScanParameters", IsSet = false)]
	public class HFScanParameters : IASN1PreparedElement {
	
	    /// <summary>
	    /// This field is mandatory and tagged 0, yet it starts null because initWithDefaults
	    /// assigns nothing; set it before the instance is used.
	    /// </summary>
	    private FrameProtocolList frameProtocolList_;

		/// <summary>
		/// Setting the limit, even to an object holding all, marks it as present.
		/// </summary>
		private Iso14443ACascadeLevel iso14443ACascadeLevelLimit_;
	    private bool iso14443ACascadeLevelLimit_present;
	
	    [ASN1Element(Name = "frameProtocolList", IsOptional =  false, HasTag =  true, Tag = 0, HasDefaultValue =  false)]
	    public	FrameProtocolList FrameProtocolList{
	        get { return this.frameProtocolList_;}
	        set { this.frameProtocolList_ = value;}
	    }
		
	    [ASN1Element(Name = "iso14443ACascadeLevelLimit", IsOptional =  true, HasTag =  true, Tag = 1, HasDefaultValue =  false)]
	    public	Iso14443ACascadeLevel Iso14443ACascadeLevelLimit{
	        get {return this.iso14443ACascadeLevelLimit_;}
	        set {this.iso14443ACascadeLevelLimit_ = value; this.iso14443ACascadeLevelLimit_present = true;}
	    }
	
	    public bool isIso14443ACascadeLevelLimitPresent() {
	        return this.iso14443ACascadeLevelLimit_present;
	    }
	
	    public void initWithDefaults()
	    {
	    }
	
	    private static IASN1PreparedElementData	preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(HFScanParameters));
	    public IASN1PreparedElementData PreparedData
	    {
	        get { return preparedData; }
	    }
	}

}
