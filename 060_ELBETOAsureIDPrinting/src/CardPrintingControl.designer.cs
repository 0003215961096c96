namespace ELBETO.AsureID.Printing
{
    internal class CardPrintingControl
    {
        public CardPrintingControl()
        {
        }
    }
}
