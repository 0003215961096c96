/*
 * Boxes a single octet string named FrameProtocolList so the BinaryNotes coder can treat it as an
 * ASN.1 type of its own; unlike Protocol and RfStatus, it has no size constraint.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
	[ASN1PreparedElement]
	[ASN1BoxedType (Name = "FrameProtocolList")]
	public class FrameProtocolList : IASN1PreparedElement {
	
		/// <summary>
		/// The setter and the constructors store the caller's array reference without copying it,
		/// so later edits to that array change what this instance holds.
		/// </summary>
		private byte[] val;
	
		[ASN1OctetString(Name="FrameProtocolList")]
		public byte[] Value
		{
			get { return this.val; }
			set{ this.val = value; }
		}
	
		public FrameProtocolList()
		{
		}
	
		public FrameProtocolList(byte[] value) {
	        this.Value = value;
	    }
		
		public FrameProtocolList(BitString value) {
	        this.Value = value.Value;
	    }
		
		public void initWithDefaults()
		{
		}
		
		private static	IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(FrameProtocolList));
		public IASN1PreparedElementData PreparedData
		{
			get { return preparedData; }
		}
	
	}

}
