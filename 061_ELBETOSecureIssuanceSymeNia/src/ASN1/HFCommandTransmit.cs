/*
 * Describes the ASN.1 sequence used as the transmit alternative of HFCommand: a mandatory data
 * octet string plus five optional settings for protocol, timeout, outgoing and incoming data rate,
 * and data format. Each optional field pairs a value with a present flag that its setter raises
 * and nothing lowers, so once a field is set it stays marked present for the life of the instance.
 * Data has no flag and is stored as given.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
	[ASN1PreparedElement]
	[ASN1Sequence (Name = "HFCommandTransmit", IsSet = false)]
	public class HFCommandTransmit : IASN1PreparedElement {
	
	    /// <summary>
	    /// This field is mandatory and has no present flag. It stays null until Data is assigned,
	    /// and the array reference is kept rather than copied.
	    /// </summary>
	    private byte[] data_;
	
		private Protocol protocol_;
	    private bool protocol_present;
	
		/// <summary>
		/// Because a long defaults to 0, isTimeOutPresent is the only way to tell an unset timeout
		/// from one set to 0; assigning 0 still marks the timeout as present.
		/// </summary>
		private long timeOut_;
	    private bool timeOut_present;
	
		/// <summary>
		/// DataRateOut and DataRateIn share the DataRate type but keep separate values and flags,
		/// so setting one leaves the other absent.
		/// </summary>
		private DataRate dataRateOut_;
	    private bool dataRateOut_present;
	
		private DataRate dataRateIn_;
	    private bool dataRateIn_present;
	
		private DataFormat dataFormat_;
	    private bool dataFormat_present;
	
	    [ASN1OctetString(Name = "")]
		  [ASN1Element(Name = "data", IsOptional =  false, HasTag =  true, Tag = 0, HasDefaultValue =  false)]
		public byte[] Data{
			get { return this.data_;}
			set { this.data_ = value;}
		}
		
		[ASN1Element(Name = "protocol", IsOptional =  true, HasTag =  true, Tag = 1, HasDefaultValue =  false)]
		 public	Protocol Protocol{
			get {return this.protocol_;}
			set {this.protocol_ = value; this.protocol_present = true;}
		}
		
		[ASN1Integer(Name="")]
		[ASN1Element(Name = "timeOut", IsOptional =  true, HasTag =  true, Tag = 2, HasDefaultValue =  false)]
		public long TimeOut{
			get {return this.timeOut_;}
			set {this.timeOut_ = value; this.timeOut_present = true;}
		}
		
		[ASN1Element(Name = "dataRateOut", IsOptional =  true, HasTag =  true, Tag = 3, HasDefaultValue =  false)]
		 public	DataRate DataRateOut{
			get {return this.dataRateOut_;}
			set {this.dataRateOut_ = value; this.dataRateOut_present = true;}
		}
		
		[ASN1Element(Name = "dataRateIn", IsOptional =  true, HasTag =  true, Tag = 4, HasDefaultValue =  false)]
		 public	DataRate DataRateIn{
			get {return this.dataRateIn_;}
			set {this.dataRateIn_ = value; this.dataRateIn_present = true;}
		}
		
		[ASN1Element(Name = "dataFormat", IsOptional =  true, HasTag =  true, Tag = 5, HasDefaultValue =  false)]
		 public	DataFormat DataFormat{
			get {return this.dataFormat_;}
			set {this.dataFormat_ = value; this.dataFormat_present = true;}
		}
	
	    public bool isProtocolPresent() {
	        return this.protocol_present;
	    }
		
	    public bool isTimeOutPresent() {
	        return this.timeOut_present;
	    }
		
	    public bool isDataRateOutPresent() {
	        return this.dataRateOut_present;
	    }
		
	    public bool isDataRateInPresent() {
	        return this.dataRateIn_present;
	    }
		
	    public bool isDataFormatPresent() {
	        return this.dataFormat_present;
	    }
	
	    public void initWithDefaults()
	    {
	    }
	
	    private static IASN1PreparedElementData	preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(HFCommandTransmit));
	    public IASN1PreparedElementData PreparedData
	    {
	        get { return preparedData; }
	    }
	}

}
