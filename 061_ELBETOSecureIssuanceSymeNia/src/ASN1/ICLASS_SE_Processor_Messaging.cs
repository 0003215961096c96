/*
 * Carries only module attributes for the coder, and declares this module's tags implicit.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
	[ASN1Module (Name = "ICLASS_SE_Processor_Messaging", IsImplicitTags = true)]
	public class ICLASS_SE_Processor_Messaging
	{
	
	}

}
