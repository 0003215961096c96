using System;
using ELBETO.AsureID.Common.Controls;
using System.Windows.Forms;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Required implementation for the New card template customer control
    /// </summary>
    internal interface INewTemplateControl
    {
        /// <summary>
        /// Fires when the user double-clicks an item in the repository list
        /// </summary>
        event EventHandler ItemDoubleClicked;
        /// <summary>
        /// Fires when the user single clicks an item in the repository list
        /// </summary>
        event EventHandler ItemClicked;
        /// <summary>
        /// Fires when the user toggles the "Show on startup" checkbox
        /// </summary>
        event EventHandler CheckedStateChanged;
        /// <summary>
        /// Gets the card template properties
        /// </summary>
        NewTemplateProperties TemplateProperties { get; }
        /// <summary>
        /// Gets/sets whether the object is displayed
        /// </summary>
        bool Visible { get; set; }
    }
}
