/*
 * Holds one ASN.1 enumerated cascade level limit for the BinaryNotes coder; its metadata is built
 * once per type and shared.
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
	[ASN1Enum (Name = "Iso14443ACascadeLevel")]
	public class Iso14443ACascadeLevel : IASN1PreparedElement
	{
	
	    /// <summary>
	    /// Here the C# values match the schema tags, 0 to 3, with all as 0. An instance whose Value
	    /// is never assigned holds all, because the field defaults to 0.
	    /// </summary>
	    public enum EnumType {
	        [ASN1EnumItem (Name = "all", HasTag = true, Tag = 0)]
			all = 0,
			
	        [ASN1EnumItem (Name = "level1", HasTag = true, Tag = 1)]
			level1 = 1,
			
	        [ASN1EnumItem (Name = "level2", HasTag = true, Tag = 2)]
			level2 = 2,
			
	        [ASN1EnumItem (Name = "level3", HasTag = true, Tag = 3)]
			level3 = 3
	    }

		
		private EnumType val;
		
		 public	EnumType Value{ 
			get { return this.val;}
			set { this.val = value;}
		}
		
	
	    public void initWithDefaults()
	    {
	    }
		
	    private static IASN1PreparedElementData	preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(Iso14443ACascadeLevel));
	    public IASN1PreparedElementData PreparedData
	    {
	        get { return preparedData; }
	    }
	}

}
