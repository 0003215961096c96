/*
 * Holds one ASN.1 enumerated node identifier for the BinaryNotes coder, with metadata built once
 * per type and shared.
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
	[ASN1Enum (Name = "NodeID")]
	public class NodeID : IASN1PreparedElement
	{
	
	    /// <summary>
	    /// The C# values run 0 to 4, while the schema tags are 0, 1, 10, 20 and 68, so only the
	    /// first two coincide. For example, ipcNodeIdPrimarySam has value 2 but tag 10, and casting
	    /// a number to EnumType picks a member by value, not by tag.
	    /// </summary>
	    public enum EnumType {
	        [ASN1EnumItem (Name = "ipcNodeIdNull", HasTag = true, Tag = 0)]
			ipcNodeIdNull = 0,
			
	        [ASN1EnumItem (Name = "ipcNodeIdRouter", HasTag = true, Tag = 1)]
			ipcNodeIdRouter = 1,
			
	        [ASN1EnumItem (Name = "ipcNodeIdPrimarySam", HasTag = true, Tag = 10)]
			ipcNodeIdPrimarySam = 2,
			
	        [ASN1EnumItem (Name = "ipcNodeIdPrimaryHFInterface", HasTag = true, Tag = 20)]
			ipcNodeIdPrimaryHFInterface = 3,
			
	        [ASN1EnumItem (Name = "ipcNodeIdExternalApplicationA", HasTag = true, Tag = 68)]
			ipcNodeIdExternalApplicationA = 4
	    }

		
		private EnumType val;
		
		 public	EnumType Value{ 
			get { return this.val;}
			set { this.val = value;}
		}

	
	    public void initWithDefaults()
	    {
	    }
		
	    private static IASN1PreparedElementData preparedData = CoderFactory.getInstance().newPreparedElementData(typeof(NodeID));
	    public IASN1PreparedElementData PreparedData
	    {
	        get { return preparedData; }
	    }
	}

}
