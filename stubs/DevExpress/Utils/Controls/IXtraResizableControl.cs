// Stand-in for DevExpress (not the real library): DevExpress.Utils.Controls (the code imports the namespace).
using System;
using System.Drawing;

namespace DevExpress.Utils.Controls
{
    /// <summary>A control that tells layouts its size limits.</summary>
    public interface IXtraResizableControl
    {
        event EventHandler Changed;
        bool IsCaptionVisible { get; }
        Size MinSize { get; }
        Size MaxSize { get; }
    }
}
