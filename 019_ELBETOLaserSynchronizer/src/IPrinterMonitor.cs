/*
 * Watches a printer and can also drive it. StartMonitoring and StopMonitoring each return a
 * success flag. Read-only properties expose readiness, busy state and attachment state. Events
 * announce completions, errors, cancels, cover and materials changes, and each laser-writer step.
 * Docking, cancel, reject and laser-writer commands are issued through the same interface, so one
 * object both observes and commands the printer.
 */
using System;

namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// It is declared without an access modifier, so the interface is internal to this assembly,
    /// unlike the public IPrinterController.
    /// </summary>
    interface IPrinterMonitor
    {
        bool StartMonitoring();

        bool StopMonitoring();

        string PrinterName { get; }

        bool ReadyToEncode { get;}

        bool Encoding { get; }

        bool ReadyToPrint { get; }

        bool Printing { get; }

        bool ReadyToLaminate { get; }

        bool ReadyToLaserWrite { get; }

        bool LamAttached { get; }

        bool LaserWriterAttached { get; }

        bool  LaserToLaser { get; }

        bool  LaserWriterOccupied { get; }
        
        LaserWriterPowerUpState LaserWriterStateAtPowerUp { get; }
        
        EngraverAttachedPhysicalState EngraverAttached { get; }

        /// <summary>
        /// Completion, status, error, cancel, reconnect, cover and materials events carry typed
        /// arguments. The laser-writer step events use plain EventHandler and carry no data.
        /// </summary>
        event EventHandler<PrintingCompleteEventArgs> PrintingComplete;

        event EventHandler LaserDockComplete;

        event EventHandler<LamReadyForLaserEjectArgs> LamReadyForLaserEject;

        event EventHandler LaminationComplete;

        event EventHandler<GarderioPrinterStatusEventArgs> PrinterStatusChanged;

        event EventHandler<PrintingErrorEventArgs> PrintingErrorEvent;

        event EventHandler<PrintingCancelEventArgs> PrintingCancelEvent;

        event EventHandler ReadyForLaserWriter;

        event EventHandler ReadyForLaserWriterDockingComplete;

        event EventHandler EjectFromLaserWriter;

        event EventHandler PossibleCardInLaserWriter;

        event EventHandler LaserWriterPowerUp;

        event EventHandler LaserWriterKickBackError;

        event EventHandler EjectFromLaserWriterAndHold;

        event EventHandler CardHoldingOnLwShuttle;

        event EventHandler LaserWriterReturnToIdle;

        event EventHandler<ReconnectSocketTimeoutArgs> ReconnectSocketTimeout;

        event EventHandler<CoverStatusChangedEventArgs> CoverStatusChangedEvent;

        event EventHandler<MaterialsInfoEventArgs> MaterialsInfoEvent;

        /// <summary>
        /// The docking methods return nothing, so their outcome is not reported through the return
        /// value.
        /// </summary>
        void DockProx(PrinterInputHopperLocation Hopper);

        void DockiClass(PrinterInputHopperLocation Hopper);

        void DockMifare(PrinterInputHopperLocation Hopper);

        void DockContact(PrinterInputHopperLocation Hopper);

        /// <summary>
        /// Unlike the four encoding docks, barcode docking takes no input hopper.
        /// </summary>
        void DockBarcode();

        void SendCancelAllToPrinter();

        void SetEncodeBusyFlag();

        void SetPrintBusyFlag();

        void SendEjectToLaser();

        void SendLaserComplete();

        void ErrorAtLaserEngraver();

        /// <summary>
        /// These three laser-writer sends return a bool, unlike the void commands around them.
        /// </summary>
        bool SendEjectToLaserWriter();

        bool SendStopLaserWriterFeedRoller();
        
        bool SendLaserWriterComplete();

        void RequestPrinterStatus(bool ForceUpdate);

        void SetLaserWriterSideToWrite(bool BackSide);

        void ClearRejectHopper(PrinterRejectHopperLocation RejectHopper);

        void CancelEcard();

        void RejectEcard();

        void CancelLaserWriter();

        void RejectLaserWriter();

        void EjectFromLaserWriterAndHoldCmd();

        void DisableCancelAbility();

        void ResumeAllJobs();

        void ResetLaserWriterPowerUpState();
    }
}
