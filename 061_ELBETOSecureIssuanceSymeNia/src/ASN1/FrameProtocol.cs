/*
 * Holds one ASN.1 enumerated frame protocol for the BinaryNotes coder, which reads the EnumType
 * attributes and the static metadata that is built once per type and shared.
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
	[ASN1Enum (Name = "FrameProtocol")]
	public class FrameProtocol : IASN1PreparedElement
	{
		
		/// <summary>
		/// The C# values run 0 to 3, but the schema tags are 0, 2, 4 and 5, so the two numberings
		/// must not be mixed up: pico15693 has value 2 yet tag 4, and tag 2 belongs to iso14443A.
		/// </summary>
		public enum EnumType
		{
			[ASN1EnumItem (Name = "reserved", HasTag = true, Tag = 0)]
			reserved = 0,
			
			[ASN1EnumItem (Name = "iso14443A", HasTag = true, Tag = 2)]
			iso14443A = 1,
			
			[ASN1EnumItem (Name = "pico15693", HasTag = true, Tag = 4)]
			pico15693 = 2,
			
			[ASN1EnumItem (Name = "pico14443B", HasTag = true, Tag = 5)]
			pico14443B = 3
		}
		
		private EnumType val;
		
		public EnumType Value{ 
			get { return this.val;}
			set { this.val = value;}
		}

		public void initWithDefaults()
		{
		}
		
		private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(FrameProtocol));
		public IASN1PreparedElementData PreparedData
		{
			get { return preparedData; }
		}
	}

}
