/*
 * Models the ASN.1 choice between transmitting data and switching the field off, for the
 * BinaryNotes coder. Each alternative keeps a value field and a selected flag. Its property setter
 * routes through the matching select method, which raises its own flag and lowers the other, so at
 * most one flag is true. A fresh instance has neither alternative selected.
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
	[ASN1Choice (Name = "HFCommand")]
	public class HFCommand : IASN1PreparedElement
	{
		
		/// <summary>
		/// Selecting one alternative clears only the other alternative's flag, not its value field,
		/// so the getter of an unselected alternative can still return an old object. Check the
		/// matching is...Selected method before reading a getter.
		/// </summary>
		private HFCommandTransmit hfCommandTransmit_;
		private bool hfCommandTransmit_selected;
		private HFCommandSetFieldOff hfCommandSetFieldOff_;
		private bool hfCommandSetFieldOff_selected;
	
		[ASN1Element(Name = "hfCommandTransmit", IsOptional =  false, HasTag =  true, Tag = 1, HasDefaultValue =  false)]
		 public	HFCommandTransmit HfCommandTransmit{
			get {return this.hfCommandTransmit_;}
			set {selectHfCommandTransmit (value);}
		}
		
		[ASN1Element(Name = "hfCommandSetFieldOff", IsOptional =  false, HasTag =  true, Tag = 2, HasDefaultValue =  false)]
		public	HFCommandSetFieldOff HfCommandSetFieldOff{
			get {return this.hfCommandSetFieldOff_;}
			set {selectHfCommandSetFieldOff (value);}
		}

		public bool isHfCommandTransmitSelected () {
			return this.hfCommandTransmit_selected;
		}
		
		public void selectHfCommandTransmit (HFCommandTransmit val) {
			this.hfCommandTransmit_ = val;
			this.hfCommandTransmit_selected = true;
			this.hfCommandSetFieldOff_selected = false;
		}
		
		public bool isHfCommandSetFieldOffSelected () {
			return this.hfCommandSetFieldOff_selected;
		}
		
		public void selectHfCommandSetFieldOff (HFCommandSetFieldOff val) {
			this.hfCommandSetFieldOff_ = val;
			this.hfCommandSetFieldOff_selected = true;
			this.hfCommandTransmit_selected = false;
		}
		
		public void initWithDefaults()
		{
		}
		
		private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(HFCommand));
		public IASN1PreparedElementData PreparedData
		{
			get { return preparedData; }
		}
	}

}
