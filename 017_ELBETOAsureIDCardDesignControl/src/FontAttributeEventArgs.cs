/*
 * Event data that carries one FontAttribute, set by the constructor and exposed as a public field.
 */
using System;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class FontAttributeEventArgs : EventArgs
    {
        public FontAttribute Attribute;

        public FontAttributeEventArgs(FontAttribute attribute)
        {
            Attribute = attribute;
        }
    }
}
