/*
 * Backs a small window that waits until a printer using a given driver appears, then reports the
 * result and closes its parent. A monitoring BackgroundWorker, started in the constructor, polls
 * WMI for a matching Win32_Printer until it finds one or is cancelled through SkipCommand. When it
 * completes, the status text is set from the outcome and a second worker waits one second before
 * closing ParentWindow.
 */
using System;
using System.ComponentModel;
using IxtaTia.Commands;
using System.Management;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using IxtaTia.Properties;

namespace IxtaTia.ViewModels
{
    public class WaitForUbsDeviceViewModel : ViewModelBase
    {
        private ICommand _skipCommand;

        private BackgroundWorker _monitoringWorker;
        /// <summary>
        /// Runs only a one-second delay so the final status stays readable before the parent window
        /// closes.
        /// </summary>
        private BackgroundWorker _closingWorker;

        private string _titleText = Resources.WindowUSBTitle;
        private string _progressText = Resources.Waiting + "...";

        public Window ParentWindow { get; set; }

        public WaitForUbsDeviceViewModel(string bundleName, string printerDriverName)
        {
            _monitoringWorker = new BackgroundWorker();
            _monitoringWorker.WorkerReportsProgress = false;
            _monitoringWorker.WorkerSupportsCancellation = true;

            _monitoringWorker.DoWork += monitorWorkerDoWork;
            _monitoringWorker.RunWorkerCompleted += monitorWorkerCompleted;

            _monitoringWorker.RunWorkerAsync(printerDriverName);

            _closingWorker = new BackgroundWorker();
            _closingWorker.WorkerReportsProgress = false;
            _closingWorker.WorkerSupportsCancellation = false;

            _closingWorker.DoWork += closingWorkerDoWork;
            _closingWorker.RunWorkerCompleted += closingWorkerCompleted;

            TitleText = String.Format(Resources.WindowMainTitle, bundleName);
        }

        public string TitleText
        {
            get
            {
                return _titleText;
            }
            set
            {
                _titleText = value;
                OnPropertyChanged("TitleText");
            }
        }

        public string ProgressText
        {
            get
            {
                return _progressText;
            }
            set
            {
                _progressText = value;
                OnPropertyChanged("ProgressText");
            }
        }

        public ICommand SkipCommand
        {
            get
            {
                // Returns null until ParentWindow is assigned; the first read after that creates
                // the command, which is reused from then on.
                if (_skipCommand == null && ParentWindow != null)
                {
                    _skipCommand = new RelayCommand(p => SkipMonitoring(), null);
                }

                return _skipCommand;
            }
        }

        private void SkipMonitoring()
        {
            ProgressText = Resources.Cancelling + "...";
            // CancelAsync only raises CancellationPending; the loop sees it at the start of its
            // next pass, so stopping can take up to the 500 ms pause plus one query.
            _monitoringWorker.CancelAsync();
        }

        private void CloseParent()
        {
            if (ParentWindow != null)
            {
                ParentWindow.Close();
            }
        }

        private void monitorWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            string query = e.Argument as string;
            // With a null or empty driver name the worker ends at once and sets no result.
            if (String.IsNullOrEmpty(query))
            {
                return;
            }

            // Escapes backslashes and single quotes for the WQL string literal, so a driver name
            // "A\B" becomes "A\\B"; no wildcards are added, so LIKE matches the whole name unless
            // it contains % or _.
            string escapedQuery = query.Replace("\\", "\\\\").Replace("'", "\\'");

            while (true)
            {
                if (_monitoringWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(String.Format("SELECT * FROM Win32_Printer WHERE DriverName LIKE '{0}'", escapedQuery)))
                {
                    using (var objects = searcher.Get())
                    {
                        foreach (ManagementObject m in objects)
                        {
                            // The Name of the first matching printer becomes the worker result and
                            // ends the loop.
                            e.Result = m.Properties["Name"].Value.ToString();
                            return;
                        }
                    }
                }

                Thread.Sleep(500);
            }
        }

        private void monitorWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancellation is checked before errors, so a cancelled run always shows the cancelled
            // text; an exception thrown in the loop, such as a WMI failure, arrives as e.Error.
            if (e.Cancelled)
            {
                ProgressText = Resources.Cancelled + "!";
            }
            else if (e.Error != null)
            {
                ProgressText = e.Error.Message;
            }
            else
            {
                string result = e.Result as string;
                ProgressText = String.Format(Resources.WindowUSBPrinterInstanceFound, result);
            }

            // Every outcome, including cancel and error, leads to the parent closing about a
            // second later.
            _closingWorker.RunWorkerAsync();
        }

        private void closingWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(1000);
        }

        private void closingWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CloseParent();
        }
    }
}
