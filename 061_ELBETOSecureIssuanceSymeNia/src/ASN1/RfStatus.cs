/*
 * Boxes an ASN.1 octet string named RfStatus, limited by its size constraint to at most 2 bytes,
 * and used as the mandatory status in HFCommandResponseRx.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
	[ASN1PreparedElement]
	[ASN1BoxedType (Name = "RfStatus")]
	public class RfStatus : IASN1PreparedElement {
	
		private byte[] val;
	
		[ASN1OctetString(Name="RfStatus")]
		[ASN1SizeConstraint(Max = 2L)]
		public byte[] Value
		{
			get { return this.val; }
			set{ this.val = value; }
		}
	
		public RfStatus()
		{
		}
	
		public RfStatus(byte[] value) {
	        this.Value = value;
	    }
		
		/// <summary>
		/// Only the BitString's Value bytes are kept, and a null BitString throws a
		/// NullReferenceException here.
		/// </summary>
		public RfStatus(BitString value) {
	        this.Value = value.Value;
	    }
		
		public void initWithDefaults()
		{
		}
		
		private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(RfStatus));
		public IASN1PreparedElementData PreparedData
		{
			get { return preparedData; }
		}
	}

}
