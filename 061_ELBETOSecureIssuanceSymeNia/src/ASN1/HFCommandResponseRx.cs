/*
 * Carries the ASN.1 sequence used as the received-data alternative of HFCommandResponse: optional
 * data bytes, a mandatory RfStatus and an optional bit count. Each optional field pairs a value
 * with a present flag that only its setter raises and that nothing clears.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
	[ASN1PreparedElement]
	[ASN1Sequence (Name = "HFCommandResponseRx", IsSet = false)]
	public class HFCommandResponseRx : IASN1PreparedElement {
	
	    /// <summary>
	    /// Setting null still marks the data as present, and the array reference is kept, not
	    /// copied.
	    /// </summary>
	    private byte[] hfResponseRxData_;
	    private bool hfResponseRxData_present;
		
		/// <summary>
		/// This field is mandatory, so it has no present flag; it stays null until it is set.
		/// </summary>
		private RfStatus hfResponseRxRfStatus_;
	  
		/// <summary>
		/// A long defaults to 0, so isHfResponseRxNumBitsPresent is what tells an unset count from
		/// an explicit 0; assigning 0 still marks the count as present.
		/// </summary>
		private long hfResponseRxNumBits_;
	    private bool hfResponseRxNumBits_present;
	
	    [ASN1OctetString(Name = "")]
		  [ASN1Element(Name = "hfResponseRxData", IsOptional =  true, HasTag =  true, Tag = 0, HasDefaultValue =  false)]
		public byte[] HfResponseRxData{
			get { return this.hfResponseRxData_;}
			set { this.hfResponseRxData_ = value; this.hfResponseRxData_present = true;}
		}
		
		[ASN1Element(Name = "hfResponseRxRfStatus", IsOptional =  false, HasTag =  true, Tag = 1, HasDefaultValue =  false)]
		 public	RfStatus HfResponseRxRfStatus{
			get {return this.hfResponseRxRfStatus_;}
			set {this.hfResponseRxRfStatus_ = value;}
		}
		
		[ASN1Integer(Name="")]
		[ASN1Element(Name = "hfResponseRxNumBits", IsOptional =  true, HasTag =  true, Tag = 2, HasDefaultValue =  false)]
		public long HfResponseRxNumBits{
			get {return this.hfResponseRxNumBits_;}
			set {this.hfResponseRxNumBits_ = value; this.hfResponseRxNumBits_present = true;}
		}
	
	    public bool isHfResponseRxDataPresent() {
	        return this.hfResponseRxData_present;
	    }
		
	    public bool isHfResponseRxNumBitsPresent() {
	        return this.hfResponseRxNumBits_present;
	    }
	
	    public void initWithDefaults()
	    {
	    }
	
	    private static IASN1PreparedElementData	preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(HFCommandResponseRx));
	    public IASN1PreparedElementData PreparedData
	    {
	        get { return preparedData; }
	    }
	}

}
