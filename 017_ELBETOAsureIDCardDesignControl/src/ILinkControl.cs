/*
 * Exposes a control's data field properties through a getter only.
 */
namespace ELBETO.AsureID.CardDesign.Control
{
    using System.Runtime.CompilerServices;

    internal interface ILinkControl
    {
        DataFieldProperties DataFieldProps { get; }
    }
}
