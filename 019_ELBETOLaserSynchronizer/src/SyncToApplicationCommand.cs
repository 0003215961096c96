namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// Commands to the application; they pair with ApplicationToSyncCommand replies. Barcode
    /// reading has a Begin and an End step.
    /// </summary>
    public enum SyncToApplicationCommand : int
    {
        EncodeProx = 0,
        EncodeiClass,
        EncodeMifare,
        EncodeContact,
        ReadBarcodeBegin,
        ReadBarcodeEnd,
        Print,
        Laser,
        LaserWriter,
        Complete,
        Cancelled,
        // Names the printing path (060) uses for the requests above.
        RequestPrintData = Print,
        RequestLaserWriterData = LaserWriter,
        PrintCompleted = Complete,
        RequestLaserWriterEncodingData,
        RequestLaserWriterEncodingDataCompletedCard,
        RequestMagData,
        MagCardPrintCompleted,
        JobStateChanged,
        // The card's position reports and the print start the SDK (039) handles.
        ReportPrinterDownPosition,
        ReportPrinterUpPosition,
        ReportDockContact,
        ReportDockContactless,
        ReportPrintBegin,
        // Names the work-order encoder (054) uses.
        PrinterCompleteLeftEmptyHopper,
        PrinterCompleteLeftFullHopper,
        PrinterCompleteNotifyLeftFull,
        DoPrintCompleteNotify,
        PrinterLoadCardFeederWithCards
    }
}
