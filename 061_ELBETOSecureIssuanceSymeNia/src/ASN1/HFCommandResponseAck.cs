/*
 * Defines an ASN.1 NULL type with no fields, so it carries meaning only by being present, as the
 * acknowledgment alternative of HFCommandResponse; its metadata is shared statically per type.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
	[ASN1PreparedElement]
	[ASN1Null (Name = "HFCommandResponseAck")]
	public class HFCommandResponseAck : IASN1PreparedElement {
	
	    public void initWithDefaults()
	    {
	    }
	
	    private static IASN1PreparedElementData	preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(HFCommandResponseAck));
	    public IASN1PreparedElementData PreparedData
	    {
	        get { return preparedData; }
	    }
	}

}
