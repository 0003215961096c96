/*
 * Callback signature for reporting a CommandLineParameter that has just been added.
 */
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    public delegate void CommandLineParamAdded(CommandLineParameter addedParam);
}
