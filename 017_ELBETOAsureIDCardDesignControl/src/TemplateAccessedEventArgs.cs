/*
 * Carries a template's file path and access type to event handlers, as public fields set by the
 * constructor.
 */
namespace ELBETO.AsureID.CardDesign.Control
{
    using System;

    internal class TemplateAccessedEventArgs : EventArgs
    {
        public string FilePath;
        public TemplateAccessType AccessType;

        public TemplateAccessedEventArgs(string filePath, TemplateAccessType accessType)
        {
            this.FilePath = filePath;
            this.AccessType = accessType;
        }
    }
}
