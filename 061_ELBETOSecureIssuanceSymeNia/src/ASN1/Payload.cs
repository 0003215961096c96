/*
 * Represents the top-level ASN.1 choice of a message body: a SAM command, an HF command, a core
 * command, a response or an error response, with schema tags 0, 1, 5, 29 and 30. Each alternative
 * keeps a value field and a selected flag. Every property setter goes through its select method,
 * which raises its own flag and lowers the other four. A fresh instance has no flag set.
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
	[ASN1Choice (Name = "Payload")]
	public class Payload : IASN1PreparedElement
	{
		
		/// <summary>
		/// A new selection clears only the flags, not the value fields. After selectHfCommand and
		/// then selectSamCommand, HfCommand still returns the old object while isHfCommandSelected
		/// is false, so test the flag before reading a getter.
		/// </summary>
		private SAMCommand samCommand_;
		private bool samCommand_selected;
		
		private HFCommand hfCommand_;
		private bool hfCommand_selected;
		
		private CoreCommand coreCommand_;
		private bool coreCommand_selected;
		
		private Response response_;
		private bool response_selected;
		
		private ErrorResponse errorResponse_;
		private bool errorResponse_selected;
	
		[ASN1Element(Name = "samCommand", IsOptional =  false, HasTag =  true, Tag = 0, HasDefaultValue =  false)]
		public	SAMCommand SamCommand{
			get {return this.samCommand_;}
			set {selectSamCommand (value);}
		}
		
		[ASN1Element(Name = "hfCommand", IsOptional =  false, HasTag =  true, Tag = 1, HasDefaultValue =  false)]
		public	HFCommand HfCommand{
			get {return this.hfCommand_;}
			set {selectHfCommand (value);}
		}
		
		[ASN1Element(Name = "coreCommand", IsOptional =  false, HasTag =  true, Tag = 5, HasDefaultValue =  false)]
		public	CoreCommand CoreCommand{
			get {return this.coreCommand_;}
			set {selectCoreCommand (value);}
		}
		
		/// <summary>
		/// The tags jump from 5 to 29 and 30; they come from the attributes, not from the order of
		/// the fields.
		/// </summary>
		[ASN1Element(Name = "response", IsOptional =  false, HasTag =  true, Tag = 29, HasDefaultValue =  false)]
		public	Response Response{
			get {return this.response_;}
			set {selectResponse (value);}
		}
		
		[ASN1Element(Name = "errorResponse", IsOptional =  false, HasTag =  true, Tag = 30, HasDefaultValue =  false)]
		public	ErrorResponse ErrorResponse{
			get {return this.errorResponse_;}
			set {selectErrorResponse (value);}
		}

		public bool isSamCommandSelected () {
			return this.samCommand_selected;
		}
		
		/// <summary>
		/// If an alternative is added, it needs its own flag, and that flag must be cleared in
		/// every select method here; otherwise two flags could be true at once.
		/// </summary>
		public void selectSamCommand (SAMCommand val) {
			this.samCommand_ = val;
			this.samCommand_selected = true;
			this.hfCommand_selected = false;
			this.coreCommand_selected = false;
			this.response_selected = false;
			this.errorResponse_selected = false;
		}
		
		public bool isHfCommandSelected () {
			return this.hfCommand_selected;
		}
		
		/// <summary>
		/// Selecting null still raises the flag, so a selected branch can hold no value.
		/// </summary>
		public void selectHfCommand (HFCommand val) {
			this.hfCommand_ = val;
			this.hfCommand_selected = true;
			this.samCommand_selected = false;
			this.coreCommand_selected = false;
			this.response_selected = false;
			this.errorResponse_selected = false;
		}
		
		public bool isCoreCommandSelected () {
			return this.coreCommand_selected;
		}
		
		public void selectCoreCommand (CoreCommand val) {
			this.coreCommand_ = val;
			this.coreCommand_selected = true;
			this.samCommand_selected = false;
			this.hfCommand_selected = false;
			this.response_selected = false;
			this.errorResponse_selected = false;
		}
		
		public bool isResponseSelected () {
			return this.response_selected;
		}
		
		public void selectResponse (Response val) {
			this.response_ = val;
			this.response_selected = true;
			this.samCommand_selected = false;
			this.hfCommand_selected = false;
			this.coreCommand_selected = false;
			this.errorResponse_selected = false;
		}
		
		public bool isErrorResponseSelected () {
			return this.errorResponse_selected;
		}
		
		public void selectErrorResponse (ErrorResponse val) {
			this.errorResponse_ = val;
			this.errorResponse_selected = true;
			this.samCommand_selected = false;
			this.hfCommand_selected = false;
			this.coreCommand_selected = false;
			this.response_selected = false;
		}
		
		public void initWithDefaults()
		{
		}
		
		private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(Payload));
		public IASN1PreparedElementData PreparedData
		{
			get { return preparedData; }
		}
	}

}
