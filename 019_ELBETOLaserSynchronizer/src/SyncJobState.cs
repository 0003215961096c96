/*
 * Job states are numbered implicitly, so adding a member shifts every value after it: New is 0,
 * Complete 22 and Cancelled 23.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum SyncJobState : int
    {
        New = 0,
        /// <summary>
        /// Each encoding technology has a docking state followed by its encoding state.
        /// </summary>
        DockingProx,
        EncodingProx,
        DockingiClass,
        EncodingiClass,
        DockingMifare,
        EncodingMifare,
        DockingContact,
        EncodingContact,
        DockingBarcode,
        ReadingBarcode,
        ReadyToPrint,
        Printing,
        LaserDock,
        LaserEngraving,
        LaserComplete,
        LaserEject,
        Laminating,
        LaserWriterDock, 
        LaserWriterEngraving, 
        LaserWriterComplete, 
        LaserWriterEject, 
        Complete, 
        Cancelled
    }
}
