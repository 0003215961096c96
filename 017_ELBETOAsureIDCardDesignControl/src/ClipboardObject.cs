using System;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// One design object on the clipboard or in a drag: its template object as XML, the design
    /// object's type name, the runtime ID of the template it came from and its data-field
    /// properties (a string, or a list of strings for a compound field).
    /// </summary>
    [Serializable]
    internal class ClipboardObject
    {
        internal ClipboardObject(ClipboardOperation operation, string serializedObject, string designObjectType, uint templateID, object extraInfo)
        {
            Operation = operation;
            SerializedObject = serializedObject;
            DesignObjectType = designObjectType;
            TemplateID = templateID;
            ExtraInfo = extraInfo;
        }

        internal ClipboardOperation Operation { get; private set; }
        internal string SerializedObject { get; private set; }
        internal string DesignObjectType { get; private set; }
        internal uint TemplateID { get; private set; }
        internal object ExtraInfo { get; private set; }
    }

    /// <summary>
    /// A clipboard object read back, with its template object deserialized, ready to paste.
    /// </summary>
    internal class PasteObject
    {
        internal PasteObject(ClipboardOperation operation, ELBETO.AsureID.Template.Objects.TemplateObjectVisualBase templateObject, string designObjectType, uint templateID, object extraInfo)
        {
            Operation = operation;
            TemplateObject = templateObject;
            DesignObjectType = designObjectType;
            TemplateID = templateID;
            ExtraInfo = extraInfo;
        }

        internal ClipboardOperation Operation { get; set; }
        internal ELBETO.AsureID.Template.Objects.TemplateObjectVisualBase TemplateObject { get; private set; }
        internal string DesignObjectType { get; private set; }
        internal uint TemplateID { get; private set; }
        internal object ExtraInfo { get; private set; }
    }
}
