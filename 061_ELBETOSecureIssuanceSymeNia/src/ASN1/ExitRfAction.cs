/*
 * Wraps one three-member ASN.1 enumerated value for the BinaryNotes coder, which maps members to
 * schema tags through the EnumType attributes; here the C# values and the tags match, 0 to 2.
 * Coder metadata is built once per type in a static field and shared by every instance, and an
 * unassigned Value holds none because the field defaults to 0.
 */
using org.bn;
using org.bn.attributes;
using org.bn.attributes.constraints;
using org.bn.coders;
using org.bn.types;

namespace ELBETO.SecureIssuance.SymeNia.ASN1
{
	// Schema: Enumerated 
	[ASN1PreparedElement]
	[ASN1Enum (Name = "ExitRfAction")]
	public class ExitRfAction : IASN1PreparedElement
	{
		
		public enum EnumType
		{
			[ASN1EnumItem (Name = "none", HasTag = true, Tag = 0)]
			none = 0,
			
			[ASN1EnumItem (Name = "haltMedia", HasTag = true, Tag = 1)]
			haltMedia = 1,
			
			[ASN1EnumItem (Name = "turnRfFieldOff", HasTag = true, Tag = 2)]
			turnRfFieldOff = 2
		}
		
		private EnumType val;
		
		public EnumType Value{ 
			get { return this.val;}
			set { this.val = value;}
		}

		public void initWithDefaults()
		{
		}
		
		private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(ExitRfAction));
		public IASN1PreparedElementData PreparedData
		{
			get { return preparedData; }
		}
	}

}
