/*
 * Walks a Leonardo laser card transport through feeding a card to the vision station, with all
 * state kept in static fields. DockCardToVisionStation shows a printer-selection dialog and a
 * cancellable progress dialog on the caller's UI thread. It also starts a background thread that
 * asks the printer to dock the card and polls the job status once a second. Two volatile flags
 * carry the outcome between threads: one records that the card is docked, the other that the user
 * cancelled. Cancel and Eject later clear the docked flag, and Eject also tells the printer the
 * photo step is done.
 */
using System;
using System.Diagnostics;
using System.Threading;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Common.Controls.Laser;
using ELBETO.AsureID.Common.Properties;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Printing.Leonardo;

namespace ELBETO.AsureID.Common
{
  public static class LaserCardTransportManager
  {
    /// <summary>
    /// Job status values polled by the worker: the first ends the wait as a failure, the second as
    /// success.
    /// </summary>
    private const int JobStatusCancelled = 10;
    private const int JobStatusCardDockedInLaserModule = 44;

    // This variable is set by the thread that does the laser card print/feed. 
    // Read by any thread trying to determine if the card is in position for vision operations.
    private static volatile bool _cardDockedInLaser = false;

    // This variable is set by the thread that does the laser card print/feed operation.
    // It is set to TRUE if the laser card print/feed operation has been cancelled by the user
    // and checked periodically inside the time consuming operation. The thread will end and
    // return giving the main thread a chance to do a cleanup.
    private static volatile bool _cancelCardFeed = false;

    /// <summary>
    /// Null while the selection dialog is open or after it closes without OK, the chosen printer
    /// afterwards, and set to empty by the worker when docking fails.
    /// </summary>
    private static string _printerName = string.Empty;
    /// <summary>
    /// The worker closes this dialog through Invoke to end the modal wait. The using block disposes
    /// it, but the field keeps the reference, so the worker checks IsDisposed before touching it.
    /// </summary>
    private static ProgressBarForm _progressBar;

    /// <summary>
    /// Printer name of laser card transport system. Returns empty string if not
    /// currently involved in processing a card.
    /// </summary>
    public static string PrinterName
    {
      get { return _printerName; }
    }

    /// <summary>
    /// Gets an indication of whether the card is ready to be processed by the vision system.
    /// </summary>
    public static bool CardDockedInLaser
    {
      get { return _cardDockedInLaser; }
    }

    /// <summary>
    /// Indicates whether a Leonardo Laser card transport is currently processing a card.
    /// </summary>
    public static bool PrintLaserCardTransportInUse
    {
      get { return PrinterHelper.PrintLaserCardTransportInUse; }
    }

    /// <summary>
    /// The polling loop sees the raised flag on its next pass, within about a second. The printer
    /// itself is not told anything here.
    /// </summary>
    public static void Cancel()
    {
      if (_cardDockedInLaser)
      {
        _cardDockedInLaser = false; // card no longer docked
      }

      _cancelCardFeed = true;
    }

    /// <summary>
    /// Returns false without calling the printer when no card is docked. The flag is cleared before
    /// the call, so it stays cleared even if the printer reports failure.
    /// </summary>
    public static bool Eject()
    {
      if (_cardDockedInLaser)
      {
        _cardDockedInLaser = false; // card no longer docked
        return LeonardoPrinterHelper.IndicatePhotoDone(PrinterName, true);
      }

      return false;
    }

    /// <summary>
    /// Resetting the cancel flag first stops a cancel from an earlier feed from ending this one; a
    /// cancel during this run still counts.
    /// </summary>
    private static void PrintLaserFeedThreadStart()
    {
      _cancelCardFeed = false;

      if (_printerName != null)
      {
        bool result = false;

        try
        {
          // A false result skips polling and goes straight to closing the dialog with an error.
          result = LeonardoPrinterHelper.DockCardToVisionSystem(_printerName);
          if (result)
          {
            int jobStatus;
            do
            {
              // Example: if the third poll returns the cancelled status, result becomes false
              // after about three seconds and the docked flag is never set. The loop ends only on
              // the docked status, the cancelled status, the cancel flag or an exception.
              Thread.Sleep(1000);
              LeonardoPrinterHelper.GetActiveJobStatuses(_printerName, out jobStatus);
              if (jobStatus == JobStatusCancelled || _cancelCardFeed)
              {
                result = false;
                break;
              }
            } while (jobStatus != JobStatusCardDockedInLaserModule);

            if (result)
            {
              _cardDockedInLaser = true; // card docked in laser 
            }
          }
        }
        catch (Exception ex)
        {
          result = false;
          Logging.Instance.LogEvent("LaserCardTransportManager", TraceEventType.Error, "Error Trying to start image capture from laser during vision profile operation.");
          Logging.Instance.LogException("LaserCardTransportManager", TraceEventType.Error, ex);
        }

        // The dialog may already be closed by the user's Cancel; then nothing is marshalled and no
        // message appears.
        if (_progressBar != null && !_progressBar.IsDisposed && _progressBar.IsHandleCreated)
        {
          try
          {
            // Runs on the dialog's UI thread. Closing with OK ends ShowDialog in
            // DockCardToVisionStation, which then computes its return value.
            _progressBar.Invoke((System.Windows.Forms.MethodInvoker)(() =>
            {
              if (!_progressBar.IsDisposed)
              {
                _progressBar.DialogResult = System.Windows.Forms.DialogResult.OK;
                _progressBar.Close();
              }

              // On failure the printer name is cleared, and the error box appears only when the
              // user did not cancel.
              if (!result)
              {
                _printerName = string.Empty;
                if (!_cancelCardFeed)
                {
                  XtraMessageBox.Show("Error feeding card", Resources.Error);
                }
              }
            }));
          }
          catch (Exception ex)
          {
            Logging.Instance.LogException(typeof(LaserCardTransportManager), TraceEventType.Error, ex);
          }
        }
      }
    }

    /// <summary>
    /// Eject the current card out of the media module and feed another card from the media module
    /// into the picking area.
    /// </summary>
    /// <returns>True if the picking area is ready for vision operations; false if an error occurred or the current operation was cancelled by the user.</returns>
    public static bool DockCardToVisionStation(System.Windows.Forms.Control parentControl)
    {
      // An already docked card is reused without selecting a printer or feeding again.
      if (_cardDockedInLaser)
      {
        // already operational
        return true;
      }

      _printerName = null;
      // Invoke runs the dialog on parentControl's UI thread and blocks until it closes, so the
      // caller may be a non-UI thread.
      parentControl.Invoke((System.Windows.Forms.MethodInvoker)(() =>
      {
        using (PrintLaserSelectionForm form = new PrintLaserSelectionForm())
        {
          if (form.ShowDialog(parentControl) == System.Windows.Forms.DialogResult.OK)
          {
            _printerName = form.SelectedPrinter;
          }
        }
      }));

      if (_printerName == null)
      {
        return false;
      }

      // The thread is started only from the progress dialog's Shown event, so the worker's Invoke
      // finds the dialog's window handle already created.
      Thread thread = new Thread(PrintLaserFeedThreadStart);
      thread.IsBackground = true;
      thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
      thread.Name = "Print/Laser Card Feeding Thread";

      parentControl.Invoke((System.Windows.Forms.MethodInvoker)(() =>
      {
        using (_progressBar = new ProgressBarForm())
        {
          _progressBar.AllowCancel = true;
          _progressBar.Text = TemplateResources.FeedingCard;
          _progressBar.StartProgressCycle();
          _progressBar.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
          _progressBar.Shown += (sender, e) => thread.Start();

          // Cancel sets the flag that stops the worker's loop; OK is what the worker sets when it
          // closes the dialog.
          if (_progressBar.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
          {
            _cancelCardFeed = true;
          }
        }
      }));

      // A cancel closes the dialog at once while the worker may still be polling, so this returns
      // false in that case.
      return !_cancelCardFeed && _cardDockedInLaser;
    }
  }
}
