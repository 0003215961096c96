// Stand-in for DevExpress (not the real library): mouse arguments with a Handled flag.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>Mouse event arguments a handler can mark handled (wheel events of the stand-in's controls honour it).</summary>
    public class DXMouseEventArgs : HandledMouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }

        public bool IsHMouseWheel { get; set; }

        /// <summary>The same arguments when they already are DX ones, else a copy (whose Handled the caller sets).</summary>
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            return e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        }
    }
}
