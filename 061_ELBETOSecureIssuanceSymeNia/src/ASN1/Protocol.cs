/*
 * Boxes an ASN.1 octet string named Protocol for the BinaryNotes coder, limited by its size
 * constraint to at most 2 bytes.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
	[ASN1PreparedElement]
	[ASN1BoxedType (Name = "Protocol")]
	public class Protocol : IASN1PreparedElement {
	
		private byte[] val;
	
		/// <summary>
		/// The limit of 2 exists only in the attribute: neither the setter nor the constructors
		/// check the length, so a 3-byte array is accepted here.
		/// </summary>
		[ASN1OctetString(Name="Protocol")]
		[ASN1SizeConstraint(Max = 2L)]
		public byte[] Value
		{
			get { return this.val; }
			set{ this.val = value; }
		}
	
		public Protocol()
		{
		}
	
		public Protocol(byte[] value) {
	        this.Value = value;
	    }
		
		public Protocol(BitString value) {
	        this.Value = value.Value;
	    }
		
		public void initWithDefaults()
		{
		}
		
		private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(Protocol));
		public IASN1PreparedElementData PreparedData
		{
			get { return preparedData; }
		}
	
	}

}
