// Stand-in for DevExpress (not the real library): DevExpress.XtraEditors.ButtonPanel (the code imports the namespace).
using System;

namespace DevExpress.XtraEditors.ButtonPanel
{
    /// <summary>A button of a panel header.</summary>
    public interface IBaseButton
    {
        string Caption { get; set; }
        bool Visible { get; set; }
    }

    public class BaseButtonEventArgs : EventArgs
    {
        public BaseButtonEventArgs(IBaseButton button)
        {
            Button = button;
        }

        public IBaseButton Button { get; private set; }
    }
}
