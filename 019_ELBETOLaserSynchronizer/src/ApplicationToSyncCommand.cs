namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// Command to sync service, motion is complete
    /// </summary>
    public enum ApplicationToSyncCommand : int
    {
        /// <summary>
        /// Causes the service to move to the Barcode station
        /// </summary>
        EncodingComplete = 0,

        /// <summary>
        /// Causes service to begin the printing coordination process
        /// </summary>
        BarcodeComplete = 1,

        /// <summary>
        /// Causes the service to move to Laser if required
        /// </summary>
        PrintJobSent = 2,

        /// <summary>
        /// Causes the service to move to the LaserWriter if required
        /// </summary>
        LaserComplete = 3,

        /// <summary>
        /// Causes the service to eject the card if required
        /// </summary>
        LaserWriterComplete = 4,
        // Names the printing path (060) uses.
        PrintCompleted = PrintJobSent,
        Cancel = 5,
        Abort = 6,
        // Names the SDK (039) uses: the design is with the printer; encoding is done, go on.
        EndPrint = PrintJobSent,
        ContinuePrint = EncodingComplete,
        // Names the work-order encoder (054) uses.
        CardDockingComplete = 7,
        EjectCard = 8,
        TakeCardsOut = 9,
        ReturnCards = 10,
    }
}
