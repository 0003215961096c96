using System;
using System.Windows.Forms;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Interface defines the methods that are implemented by a 
    /// cancelable object properties control
    /// </summary>
    public interface ICancelablePropertiesControl : IPropertiesControl
    {
        /// <summary>
        /// Actions to take when the properties dialog is closing
        /// </summary>
        /// <param name="sender">Object executing this event</param>
        /// <param name="e">Arguments for this event</param>
        void PropertiesDialogClosing(object sender, FormClosingEventArgs e);
    }
}
