using ELBETO.AsureID.Common;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Tag of an application node in the technology trees: the application's ID, its image and
    /// the technology object that owns it.
    /// </summary>
    public class ApplicationTagInfo : BaseApplicationTagInfo, ITechnologyInfoContainer
    {
        public ApplicationTagInfo(uint appID, int imageIndex, IDesignObjectTechnology designTechnology)
            : base(appID, imageIndex)
        {
            DesignTechnology = designTechnology;
        }

        public IDesignObjectTechnology DesignTechnology { get; set; }
    }

    /// <summary>
    /// Tag of an application field node: the field's ID and the name of the data field linked
    /// to it (empty when none).
    /// </summary>
    public class FieldTagInfo : ApplicationTagInfo
    {
        public FieldTagInfo(IDesignObjectTechnology designTechnology, uint appID, uint fieldID, string dataFieldName, int imageIndex)
            : base(appID, imageIndex, designTechnology)
        {
            FieldID = fieldID;
            DataFieldName = dataFieldName;
        }

        public uint FieldID { get; set; }
        public string DataFieldName { get; set; }
    }

    /// <summary>
    /// Tag of the node under a field that shows (and is double-clicked to change) its data link.
    /// </summary>
    public class FieldLinkTagInfo : FieldTagInfo
    {
        public FieldLinkTagInfo(IDesignObjectTechnology designTechnology, uint appID, uint fieldID, string dataFieldName, int imageIndex)
            : base(designTechnology, appID, fieldID, dataFieldName, imageIndex)
        {
        }
    }
}
