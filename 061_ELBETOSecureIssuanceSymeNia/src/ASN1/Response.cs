/*
 * Represents the ASN.1 choice of a successful response: an HF command response, a core response,
 * or one of two SAM response kinds, tagged 0, 2, 10 and 19. Each alternative pairs a value with a
 * selected flag, and property setters route through the select methods. Each select method raises
 * its own flag and lowers the other three, so at most one flag is true, and a fresh instance has
 * none.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
	// Schema: Choice 
	[ASN1PreparedElement]
	[ASN1Choice (Name = "Response")]
	public class Response : IASN1PreparedElement
	{
		
		/// <summary>
		/// A new selection clears only the flags, so an earlier alternative's object stays
		/// reachable through its getter; test is...Selected before reading.
		/// </summary>
		private HFCommandResponse hfResponse_;
		private bool hfResponse_selected;
		
		private CoreResponse coreResponse_;
		private bool coreResponse_selected;
		
		private SamResponse samResponse_;
		private bool samResponse_selected;
		
		/// <summary>
		/// SamResponse and SamResponse2 are distinct types with distinct tags, 10 and 19, so
		/// choosing one clears the other like any other branch.
		/// </summary>
		private SamResponse2 samResponse2_;
		private bool samResponse2_selected;
	
		[ASN1Element(Name = "hfResponse", IsOptional =  false, HasTag =  true, Tag = 0, HasDefaultValue =  false)]
		public	HFCommandResponse HfResponse{
			get {return this.hfResponse_;}
			set {selectHfResponse (value);}
		}
		
		[ASN1Element(Name = "coreResponse", IsOptional =  false, HasTag =  true, Tag = 2, HasDefaultValue =  false)]
		public	CoreResponse CoreResponse{
			get {return this.coreResponse_;}
			set {selectCoreResponse (value);}
		}
		
		[ASN1Element(Name = "samResponse", IsOptional =  false, HasTag =  true, Tag = 10, HasDefaultValue =  false)]
		public	SamResponse SamResponse{
			get {return this.samResponse_;}
			set {selectSamResponse (value);}
		}
		
		[ASN1Element(Name = "samResponse2", IsOptional =  false, HasTag =  true, Tag = 19, HasDefaultValue =  false)]
		public	SamResponse2 SamResponse2{
			get {return this.samResponse2_;}
			set {selectSamResponse2 (value);}
		}

		public bool isHfResponseSelected () {
			return this.hfResponse_selected;
		}
		
		/// <summary>
		/// Selecting null still raises the flag.
		/// </summary>
		public void selectHfResponse (HFCommandResponse val) {
			this.hfResponse_ = val;
			this.hfResponse_selected = true;
			this.coreResponse_selected = false;
			this.samResponse_selected = false;
			this.samResponse2_selected = false;
		}
		
		public bool isCoreResponseSelected () {
			return this.coreResponse_selected;
		}
		
		public void selectCoreResponse (CoreResponse val) {
			this.coreResponse_ = val;
			this.coreResponse_selected = true;
			this.hfResponse_selected = false;
			this.samResponse_selected = false;
			this.samResponse2_selected = false;
		}
		
		public bool isSamResponseSelected () {
			return this.samResponse_selected;
		}
		
		public void selectSamResponse (SamResponse val) {
			this.samResponse_ = val;
			this.samResponse_selected = true;
			this.hfResponse_selected = false;
			this.coreResponse_selected = false;
			this.samResponse2_selected = false;
		}
		
		public bool isSamResponse2Selected () {
			return this.samResponse2_selected;
		}
		
		/// <summary>
		/// If an alternative is added, it must be cleared here and in every other select method to
		/// keep only one flag true.
		/// </summary>
		public void selectSamResponse2 (SamResponse2 val) {
			this.samResponse2_ = val;
			this.samResponse2_selected = true;
			this.hfResponse_selected = false;
			this.coreResponse_selected = false;
			this.samResponse_selected = false;
		}
		
		public void initWithDefaults()
		{
		}
		
		private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(Response));
		public IASN1PreparedElementData PreparedData
		{
			get { return preparedData; }
		}
	}

}
