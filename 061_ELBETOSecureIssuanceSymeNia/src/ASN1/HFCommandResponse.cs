/*
 * Models the ASN.1 choice of an HF reply, either received data (tag 0) or a bare acknowledgment
 * (tag 2), for the BinaryNotes coder. Each alternative pairs a value with a selected flag.
 * Property setters call the select methods, and each select method raises its own flag and lowers
 * the other, so at most one is true. A new instance has none selected.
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
	[ASN1Choice (Name = "HFCommandResponse")]
	public class HFCommandResponse : IASN1PreparedElement
	{
		
		/// <summary>
		/// A new selection lowers the other flag but leaves the other value field in place, so a
		/// stale object stays reachable through its getter. Selecting null still raises the flag.
		/// </summary>
		private HFCommandResponseRx hfCommandResponseRx_;
		private bool hfCommandResponseRx_selected;
		private HFCommandResponseAck hfCommandResponseAck_;
		private bool hfCommandResponseAck_selected;
	
		[ASN1Element(Name = "hfCommandResponseRx", IsOptional =  false, HasTag =  true, Tag = 0, HasDefaultValue =  false)]
		 public	HFCommandResponseRx HfCommandResponseRx{
			get {return this.hfCommandResponseRx_;}
			set {selectHfCommandResponseRx (value);}
		}
		
		[ASN1Element(Name = "hfCommandResponseAck", IsOptional =  false, HasTag =  true, Tag = 2, HasDefaultValue =  false)]
		public	HFCommandResponseAck HfCommandResponseAck{
			get {return this.hfCommandResponseAck_;}
			set {selectHfCommandResponseAck (value);}
		}

		public bool isHfCommandResponseRxSelected () {
			return this.hfCommandResponseRx_selected;
		}
		
		public void selectHfCommandResponseRx (HFCommandResponseRx val) {
			this.hfCommandResponseRx_ = val;
			this.hfCommandResponseRx_selected = true;
			this.hfCommandResponseAck_selected = false;
		}
		
		public bool isHfCommandResponseAckSelected () {
			return this.hfCommandResponseAck_selected;
		}
		
		public void selectHfCommandResponseAck (HFCommandResponseAck val) {
			this.hfCommandResponseAck_ = val;
			this.hfCommandResponseAck_selected = true;
			this.hfCommandResponseRx_selected = false;
		}
		
		public void initWithDefaults()
		{
		}
		
		private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(HFCommandResponse));
		public IASN1PreparedElementData PreparedData
		{
			get { return preparedData; }
		}
	}

}
