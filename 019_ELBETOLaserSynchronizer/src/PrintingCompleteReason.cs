/*
 * OK is an alias for PrinterCountIncrease at zero, so EngraverReadyForCard is 1.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum PrintingCompleteReason : int
    {
        PrinterCountIncrease = 0,
        OK = PrinterCountIncrease,
        EngraverReadyForCard
    }
}
