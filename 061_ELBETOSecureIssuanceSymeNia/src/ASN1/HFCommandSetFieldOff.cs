/*
 * Defines an ASN.1 NULL type with no fields, used as the field-off alternative of HFCommand, where
 * being selected is the whole command. Its metadata is built once per type.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
	[ASN1PreparedElement]
	[ASN1Null (Name = "HFCommandSetFieldOff")]
	public class HFCommandSetFieldOff : IASN1PreparedElement {
	
	    public void initWithDefaults()
	    {
	    }
	
	    private static IASN1PreparedElementData	preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(HFCommandSetFieldOff));
	    public IASN1PreparedElementData PreparedData
	    {
	        get { return preparedData; }
	    }
	}

}
