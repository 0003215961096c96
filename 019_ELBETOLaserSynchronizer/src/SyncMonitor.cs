using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace ELBETO.Laser.Synchronizer {
    /// <summary>
    /// Synchronizer background monitor class
    /// Monitors ongoing jobs to determine if any printer state changes will allow progress
    /// for a job. Advances job state between DesiredState and JobState. Raises events
    /// for each instance of Ecard station issues.
    /// </summary>
	public static class SyncMonitor {
        /// <summary>
        /// Event to pass async print feedback to the host application
        /// </summary>
        public static event EventHandler<SyncCommunicationEventArgs> SyncCommunicationEvent;
		/// <summary>
		/// Event to pass async print job state updates to the host
		/// </summary>
		public static event EventHandler<SyncJobChangeEventArgs> SyncJobChangeEvent;
		/// <summary>
		/// Event to pass async print error notifications to the host
		/// </summary>
		public static event EventHandler<PrinterEventArgs> SyncPrinterErrorEvent;
		/// <summary>
		/// Event to pass aysnc print cancellation notifications to the host
		/// </summary>
		public static event EventHandler<PrinterEventArgs> SyncPrinterCancelEvent;
		/// <summary>
		/// Event to pass async printer status changes to the host
		/// </summary>
		public static event EventHandler<GarderioPrinterStatusEventArgs> SyncPrinterStatusChangedEvent;
        /// <summary>
        /// Event to pass async printer cover status changes to the host
        /// </summary>
        public static event EventHandler<PrinterCoverStatusChangedEventArgs> PrinterCoverStatusChangedEvent;
        /// <summary>
        /// default time interval to send queue monitor pulses between jobs to
        /// check on any state change requests (desired) and caused by a fired event
        /// </summary>
        private const int MONITOR_INTERVAL = 1000;
        /// <summary>
        /// Synchronizer job id counter 
        /// </summary>
        private static int _jobIdCounter = 0;
        /// <summary>
        /// Job ID Counter Lock Object
        /// </summary>
        private static object _jobIdCounterLock = new object();
		/// <summary>
		/// Queue handler wait handle, pulsed for changes to desired or art fired event
		/// </summary>
		private static EventWaitHandle _wh = new AutoResetEvent(false);
        private static SyncJobCollection _syncJobCollection;
        private static PrinterMonitorCollection _printerMonitorCollection;
        private static Thread _monitorThread;
		private static object _lockJobCollection = new object();
		/// <summary>
		/// Read by RemoveJob; when set, every printer monitor is stopped once the last job leaves.
		/// </summary>
		private static bool _closePrinterMonitorWhenIdle = false;
        private static bool _running = false;
		private static object _startStopLock = new object();
        public class PrinterInputHopperConfigCollection {
            protected Dictionary<string, PrinterInputHopperLocation> _dic = new Dictionary<string, PrinterInputHopperLocation>();
            public PrinterInputHopperConfigCollection() { }
            public PrinterInputHopperLocation this[string PrinterName] {
                get {
                    if(_dic.ContainsKey(PrinterName)) {
                        return _dic[PrinterName];
                    }
                    else {
                        // Printers never configured fall back to FirstAvailable; a read does not
                        // add an entry.
                        return PrinterInputHopperLocation.FirstAvailable;
                    }
                }
                set {
                    if(_dic.ContainsKey(PrinterName)) {
                        _dic[PrinterName] = value;
                    }
                    else {
                        _dic.Add(PrinterName, value);
                    }
                }
            }
        }
        private static PrinterInputHopperConfigCollection _printerInputHopperConfig = new PrinterInputHopperConfigCollection();
		/// <summary>
		/// A list of the last n jobs that have been cancelled. This list provides a record
		/// of what job id's and path have been cancelled for the case of client triggered 
		/// cancels that could be a duplicate, as well as acting as a record to aid in 
		/// user recovery of jobs that have been cancelled by design or circumstances that
		/// could not have been anticipated
		/// </summary>
        private static LinkedList<SyncJob> _cancelledJobs;
        /// <summary>
        /// Read only check for running state
        /// </summary>
        public static bool Running { get { return _running; } }
        /// <summary>
		/// Read only check for jobs still in process
        /// </summary>
        public static bool ProcessingJobs { get { return (_syncJobCollection != null && _syncJobCollection.Count > 0); } }
		/// <summary>
		/// Read/Write property to set the monitor object to close/destroy
		/// the printer monitor object when the host application has all jobs
		/// set as complete
		/// </summary>
        public static bool ClosePrinterMonitorWhenIdle {
			get { return _closePrinterMonitorWhenIdle; }
			set { _closePrinterMonitorWhenIdle = value; }
		}
		/// <summary>
		/// Read only property for getting the hopper location configuration
		/// for each printer by name
		/// </summary>
		public static PrinterInputHopperConfigCollection PrinterInputHopperSelection {
            get { return _printerInputHopperConfig; }
		}
        /// <summary>
        /// Initialize the synchronizer class and start background monitoring thread
        /// </summary>
        public static void Initialize() {
            // The _running check sits outside the lock, so two threads calling at once could both
            // pass it.
            if(!_running) {
                lock(_startStopLock) {
                    Logging.Log("Synchronizer Starting Up...");
                    _running = true;
                    _syncJobCollection = new SyncJobCollection();
                    _printerMonitorCollection = new PrinterMonitorCollection();
                    _cancelledJobs = new LinkedList<SyncJob>();
                    _monitorThread = new Thread(new ThreadStart(MonitorJobs)) {
                        Name = "Monitor Jobs"
                    };
                    _monitorThread.Start();
                }
            }
        }
        /// <summary>
        /// Shutdown the synchronizer background jobs, disconnect from printers
        /// </summary>
        public static void Shutdown() {
            if(_running) {
                lock(_startStopLock) {
                    _running = false;
                    Logging.Log("Synchronizer Shutting Down...");
                    foreach(IPrinterMonitor pMonitor in _printerMonitorCollection) {
                        pMonitor.StopMonitoring();
                    }
                    // Waits up to 2 s for the loop, which leaves within one MONITOR_INTERVAL wait
                    // after _running is cleared.
                    _monitorThread.Join(2000);
                    Logging.Log("Synchronizer Shutdown Complete");
                }
            }
        }
        /// <summary>
		/// Set up a job using the specified Printer name (use Printer's Document properties PrinterName) and jobtype. The function will 
		/// start monitoring the printer for connection and status events 
		/// </summary>
		/// <param name="PrinterName">System printer name, use PrinterSettings("printer name").PrinterName to ensure proper case</param>
		/// <param name="JobType">Single component of the SyncJobType, indicating what service will be needd</param>
		/// <returns>Assigned job id</returns>
        public static int BeginJob(string PrinterName, SyncJobType JobType) {
			SyncJob job = new SyncJob {
				SyncJobId = GetNewJobId(),
				PrinterName = PrinterName,
				JobType = JobType
			};

			Logging.Log("New Job: {0}   Printer: {1}   Type: {2}", job.SyncJobId, PrinterName, JobType);
			lock(_lockJobCollection) {
                _syncJobCollection.Add(job);
			}
			BeginPrinterMonitoring(job.PrinterName);
			IPrinterMonitor printerMonitor = _printerMonitorCollection.GetPrinterMonitor(job.PrinterName);
			// For jobs without the Laser flag, waits up to 20 polls of 100 ms (about 2 s) for the
			// monitor to report whether an engraver is fitted.
			if((JobType & SyncJobType.Laser) != SyncJobType.Laser) {
				//not appling laser in thos job
				int counter = 0;
				while(counter < 20) {
					counter++;
					if(printerMonitor.EngraverAttached == EngraverAttachedPhysicalState.Unknown) {
						//still pending, we can wait a bit
						Thread.Sleep(100);
						Logging.Log("Engraver Attached Unknown. {0} Attempt(s)", counter);
					}
					else {
						//definitive answer, so we exit the loop
						if(printerMonitor.EngraverAttached == EngraverAttachedPhysicalState.None) {
							Logging.Log("No Engraver Attached for Printer: {0}", printerMonitor.PrinterName);
							break;
						}
						else if(printerMonitor.EngraverAttached == EngraverAttachedPhysicalState.Attached) {
							Logging.Log("Laser Engraver Attached for Printer: {0}", printerMonitor.PrinterName);
							// With an engraver fitted the card must still travel through the laser
							// stations, so Laser is added and the job is marked as pass-through.
							job.JobType = job.JobType | SyncJobType.Laser;
							job.LaserPassThrough = true;
							break;
						}
					}
				}
			}
			// mylock is local and new for each call, so no other thread shares it; the 10 ms sleep
			// in the worker is the only delay before the first advance.
			object mylock = new object();
            lock(mylock) {
				// The first advance runs on a pool thread, so the job id is returned to the caller
				// before the job leaves New.
				ThreadPool.QueueUserWorkItem((obj) => {
					lock(mylock) {
						//allow queued up jobs to pile up before advancing
						//this should only really apply when instancing jobs
						//in a tight loop
						Thread.Sleep(10);
						AdvanceJobState(job);
					}
				});
                return job.SyncJobId;

			}
		}
        /// <summary>
        /// Begin Monitoring a printer by name, creating the IPrinterMonitor object and also
        /// attaching events for status and print messages. This is done automatically
        /// on start of a job, but can also be done independently to monitor printer
        /// statuses for non-synchronizer job purposes
        /// </summary>
        /// <param name="PrinterName">System printer name, use PrinterSettings("printer name").PrinterName to ensure proper case</param>
        public static void BeginPrinterMonitoring(string PrinterName) {
			//safe remove/add or create new
			if(!_printerMonitorCollection.Contains(PrinterName)) {
				// Handlers are attached before StartMonitoring so no event raised on start is
				// lost; the monitor is added to the collection only after it has started.
				IPrinterMonitor pMonitor = CreatePrinterMonitor(PrinterName);
				pMonitor.PrintingComplete += pMonitor_PrintingComplete;
				pMonitor.LamReadyForLaserEject += pMonitor_LamReadyForLaserEject;
				pMonitor.LaminationComplete += pMonitor_LaminationComplete;
				pMonitor.PrinterStatusChanged += pMonitor_PrinterStatusChanged;
				pMonitor.PrintingErrorEvent += pMonitor_PrintingErrorEvent;
				pMonitor.PrintingCancelEvent += pMonitor_PrintingCancelEvent;
                pMonitor.ReconnectSocketTimeout += pMonitor_ReconnectSocketTimeout;
                pMonitor.CoverStatusChangedEvent += pMonitor_CoverStatusChangedEvent;
                pMonitor.StartMonitoring();
				_printerMonitorCollection.Add(pMonitor);
			}
			else {
				// get the existing printer monitor and start monitoring again
				// does nothing if already monitoring
				_printerMonitorCollection.GetPrinterMonitor(PrinterName).StartMonitoring();
			}
        }
        /// <summary>
        /// Set laser writer to switch the image to be applied to the front or back of the card
        /// </summary>
        /// <param name="PrinterName"></param>
        /// <param name="Side"></param>
        public static void SetLaserWriterSideAtPrinter(string PrinterName, LaserWriterSide Side) {
            IPrinterMonitor pMonitor = _printerMonitorCollection.GetPrinterMonitor(PrinterName);
            if(pMonitor == null) {
                Logging.Log("Unable to find IPrintMonitor for {0} to set laser writer side, falling back to IPrinterController", PrinterName);
                PrinterController pController = PrinterController.GetPrinterController(PrinterName);
                pController.SetLaserWriterSideToWrite(Side == LaserWriterSide.Back);
            }
            else {
                pMonitor.SetLaserWriterSideToWrite(Side == LaserWriterSide.Back);
            }
        }
        /// <summary>
		/// Issue a command from a host application to respond to any communication events that
		/// require a request or response for an advancement in job activity
		/// </summary>
		/// <param name="JobId">The specific Job ID to associate this command with</param>
		/// <param name="Command">The response or issuance of a job event type command</param>
        public static void IssueSyncCommand(int JobId, ApplicationToSyncCommand Command) {
			IssueSyncCommand(JobId, Command, null);
		}
        /// <summary>
		/// Issue a command from a host application to respond to any communication events that
		/// require a request or response for an advancement in job activity
		/// </summary>
		/// <param name="JobId">The specific Job ID to associate this command with</param>
		/// <param name="Command">The response or issuance of a job event type command</param>
		/// <param name="param">Optional parameter object that varies by each individual command type</param>
        public static void IssueSyncCommand(int JobId, ApplicationToSyncCommand Command, object param) {
			Logging.Log("Sync Command {0} received for Job: {1}", Command, JobId);
			// GetSyncJob may return nothing for an unknown or already removed id; the switch reads
			// job.JobState without a null test.
			SyncJob job = _syncJobCollection.GetSyncJob(JobId);
			switch(Command) {
				case ApplicationToSyncCommand.EncodingComplete:
					//finishing encoding event when state is honored as encoding is a valid state
					if(  job.JobState == SyncJobState.EncodingContact ||
						job.JobState == SyncJobState.EncodingiClass ||
						job.JobState == SyncJobState.EncodingMifare ||
						job.JobState == SyncJobState.EncodingProx
					  ) {
						AdvanceJobState(JobId);
					}
					break;
				case ApplicationToSyncCommand.BarcodeComplete:
					//barcode event is only valid in the state of reading
					if(job.JobState == SyncJobState.ReadingBarcode) {
						//param should be a bool state of the barcode read with a bool return, if not true, the job is cancelled and ecard rejected
						bool continueJob = true;
						try {
							// A param that is not a bool leaves continueJob true, so a bad or
							// missing param lets the job continue rather than cancelling it.
							continueJob = (bool)param;
						}
						catch {
							Logging.Log("Error casting Barcode Complete Param");
						}
						if(continueJob) {
							AdvanceJobState(JobId);
						}
						else {
							JobCancelledReason reason = JobCancelledReason.BarcodeFailure;
							IPrinterMonitor pMon = _printerMonitorCollection.GetPrinterMonitor(job.PrinterName);
							// The card is rejected at the printer before the job is marked for
							// cancel, so the later cancel pass finds it in ReadingBarcode and
							// issues no further e-card action.
							pMon.RejectEcard();
							SetJobToCancel(job, reason);
						}
					}
					break;
				case ApplicationToSyncCommand.PrintJobSent:
					//job has been sent to the printer as it is ready for this command
					if(job.JobState == SyncJobState.ReadyToPrint) {
						AdvanceJobState(JobId);
					}
					break;
				default:
					break;
			}
		}
        /// <summary>
		/// Cancel all jobs currently attached to a printer, by an outside command from the
        /// host application or a change in premise for a currently monitored printer
        /// such as disconnected or an error set cancel all jobs on that printer
		/// </summary>
		/// <param name="PrinterName">System printer name, use PrinterSettings("printer name").PrinterName to ensure proper case</param>
        public static void CancelAllJobsAtPrinter(string PrinterName) {
			lock(_lockJobCollection) {
				foreach(SyncJob job in _syncJobCollection) {
					if(job.PrinterName == PrinterName) {
						SetJobToCancel(job, JobCancelledReason.User);
					}
				}
			}
		}
        /// <summary>
		/// Set one job to cancel by referencing the correct job Id
		/// </summary>
		/// <param name="JobId">The specific Job ID to cancel to set to a cancel desired state for</param>
        public static void CancelJob(int JobId) {
			lock(_lockJobCollection) {
				SyncJob job;
				if((job = _syncJobCollection.GetSyncJob(JobId)) != null) {
					//this should be tracked by remaining in the cancelled jobs list for a short period of time as to not 
					//break any apps that produce a workflow that intiates 2 cancel requests 
					//for the same job from two diffierent locatoins
					SetJobToCancel(job, JobCancelledReason.User);
				}
				else {
					// The id is no longer active, so this is treated as a repeat cancel and looked
					// up in the recent cancelled list.
					CancelJobAgain(JobId);
				}
			}
        }
        /// <summary>
		/// Send reset command to printer, for example if LCD is displaying and error and 
		/// an application wants to restart a printer without restarting hardware
		/// </summary>
		/// <param name="PrinterName">System printer name, use PrinterSettings("printer name").PrinterName to ensure proper case</param>
        public static void ResetPrinter(string PrinterName) {
			IPrinterMonitor pMonitor = _printerMonitorCollection.GetPrinterMonitor(PrinterName);
			if(pMonitor == null) {
				Logging.Log("Unable to find IPrintMonitor for {0} to send down a reset/cancel all, falling back to IPrinterController", PrinterName);
				PrinterController pController = PrinterController.GetPrinterController(PrinterName);
				pController.CancelAll();
			}
			else {
				pMonitor.SendCancelAllToPrinter();
			}
		}
        /// <summary>
        /// Send resume command to printer, allows resuming communication after hitting 
        /// pause button on card path or switching to another communication channel
        /// </summary>
        /// <param name="PrinterName">System printer name, use PrinterSettings("printer name").PrinterName to ensure proper case</param>
		public static void ResumeAtPrinter(string PrinterName) {
			IPrinterMonitor pMonitor = _printerMonitorCollection.GetPrinterMonitor(PrinterName);
			if(pMonitor == null) {
				Logging.Log("Unable to find IPrintMonitor for {0} to send down a Resume All, falling back to IPrinterController", PrinterName);
				PrinterController pController = PrinterController.GetPrinterController(PrinterName);
				pController.ResumeAllJobs();
			}
			else {
				pMonitor.ResumeAllJobs();
			}
		}
        /// <summary>
		/// Set the full path file name of the log file and begin immediately saving
		/// all subsequent log output
		/// </summary>
		/// <param name="FullFilePath">Full file path of log file to use and open for writing</param>
        public static void SetLogFileLocation(string FullFilePath) {
			Logging.LogFileLocation = FullFilePath;
		}
        /// <summary>
		/// Clear the log file if it exists
		/// </summary>
        public static void ClearLogFile() {
			Logging.ClearLogFile();
		}
        /// <summary>
		/// Trim the current log file
		/// </summary>
        public static void TrimLogFile() {
			Logging.TrimLogFile();
		}
        /// <summary>
		/// Clear a specific reject hopper counter on a specified printer
		/// </summary>
		/// <param name="PrinterName">System printer name, use PrinterSettings("printer name").PrinterName to ensure proper case</param>
		/// <param name="RejectHopper">Specific reject hopper to reset counter for </param>
        public static void ClearRejectHopperCounterAtPrinter(string PrinterName, PrinterRejectHopperLocation RejectHopper) {
			IPrinterMonitor pMonitor = _printerMonitorCollection.GetPrinterMonitor(PrinterName);
			if(pMonitor == null) {
				Logging.Log("Unable to find IPrintMonitor for {0} to send down Clear Reject Hopper, falling back to IPrinterController", PrinterName);
				PrinterController pController = PrinterController.GetPrinterController(PrinterName);
				pController.ClearRejectHopperCount(RejectHopper);
			}
			else {
				pMonitor.ClearRejectHopper(RejectHopper);
			}
		}
		/// <summary>
		/// Request status status update from printer event
		/// </summary>
		/// <param name="PrinterName">System printer name, use PrinterSettings("printer name").PrinterName to ensure proper case</param>
		public static void RequestPrinterStatus(string PrinterName) {
			IPrinterMonitor iMonitor = _printerMonitorCollection.GetPrinterMonitor(PrinterName);
			if(iMonitor == null) {
				//printer is not currently monitored create a monitor, having created a monitor the status will be updated shortly and the user can requery with out a status request
				//this is good to be able to request status on printers without a job in process
				BeginPrinterMonitoring(PrinterName);
			}
			else {
				// An existing monitor is asked to refresh; without a monitor, one is created and
				// its first status report arrives later as an event.
				iMonitor.RequestPrinterStatus(false);
			}
		}
        /// <summary>
        /// Generates job id used to track a job
        /// </summary>
        /// <returns></returns>
		private static int GetNewJobId() {
			int jid;
			lock(_jobIdCounterLock) {
				// Post-increment: ids start at 0 and rise by one per job; ordering by id is what
				// IsJobNextInLine depends on.
				jid = _jobIdCounter++;
			}
			return jid;
		}
        /// <summary>
        /// Remove job from the queue
        /// </summary>
        /// <param name="Job"></param>
        private static void RemoveJob(SyncJob Job) {
			_syncJobCollection.Remove(Job);

			// Monitors are torn down only when the last job leaves and the flag is set; the loop
			// removes the first entry each time so it never enumerates while removing.
			if(_syncJobCollection.Count == 0 && _closePrinterMonitorWhenIdle) {
				while(_printerMonitorCollection.Count > 0) {
					IPrinterMonitor pm = _printerMonitorCollection.First();
					pm.StopMonitoring();
					_printerMonitorCollection.Remove(pm);
				}
			}
        }
        /// <summary>
        /// Background thread main loop that examines the job state and current desired state 
        /// with the printer event state to call advancement of states between desired and owned
        /// </summary>
        private static void MonitorJobs() {
			Logging.Log("Monitor Thread Running");
			SyncJob finishedJob = null;
			while(_running) {
                // Wakes at least every MONITOR_INTERVAL ms (1000), or earlier when AdvanceJobState
                // or an event handler sets _wh; AutoResetEvent means several Sets before a wait
                // collapse into one wake.
                _wh.WaitOne(MONITOR_INTERVAL);
				// Runs under _lockJobCollection, like the removal in OnSyncCommunicationEvent.
				if(finishedJob != null) {
					lock(_lockJobCollection) {
						RemoveJob(finishedJob);
					}
					finishedJob = null;
				}
				lock(_lockJobCollection) {
					foreach(SyncJob job in _syncJobCollection) {
						// Only jobs whose desired state differs from their current state are
						// examined here, as the note below explains.
						if(job.WaitingOnResource) {
							//if we arent waiting on a resource no point in even trying, everything else
							//is handled by progressing the job state after each instance of something
							//happening/changing as advancement of the job is 100% event driven
							IPrinterMonitor iMonitor = _printerMonitorCollection.GetPrinterMonitor(job.PrinterName);
							switch(job.DesiredState) {
								case SyncJobState.DockingProx:
									// Docking starts only when the printer reports ready and no
									// other job on this printer holds the encoder; the state is
									// taken before docking so EncoderStationAvailable sees it as
									// occupied.
									if(iMonitor.ReadyToEncode && EncoderStationAvailable(job)) {
										ReachedDesiredJobState(job);
										iMonitor.DockProx(_printerInputHopperConfig[job.PrinterName]);
										AdvanceJobState(job);
									}
									break;
								case SyncJobState.EncodingProx:
									if(iMonitor.Encoding) {
										OnSyncCommunicationEvent(job, SyncToApplicationCommand.EncodeProx);
										ReachedDesiredJobState(job);
									}
									break;
								case SyncJobState.DockingiClass:
									if(iMonitor.ReadyToEncode && EncoderStationAvailable(job)) {
										ReachedDesiredJobState(job);
										iMonitor.DockiClass(_printerInputHopperConfig[job.PrinterName]);
										AdvanceJobState(job);
									}
									break;
								case SyncJobState.EncodingiClass:
									if(iMonitor.Encoding) {
										OnSyncCommunicationEvent(job, SyncToApplicationCommand.EncodeiClass);
										ReachedDesiredJobState(job);
									}
									break;
								case SyncJobState.DockingMifare:
									if(iMonitor.ReadyToEncode && EncoderStationAvailable(job)) {
										ReachedDesiredJobState(job);
										iMonitor.DockMifare(_printerInputHopperConfig[job.PrinterName]);
										AdvanceJobState(job);
									}
									break;
								case SyncJobState.EncodingMifare:
									if(iMonitor.Encoding) {
										OnSyncCommunicationEvent(job, SyncToApplicationCommand.EncodeMifare);
										ReachedDesiredJobState(job);
									}
									break;
								case SyncJobState.DockingContact:
									if(iMonitor.ReadyToEncode && EncoderStationAvailable(job)) {
										ReachedDesiredJobState(job);
										iMonitor.DockContact(_printerInputHopperConfig[job.PrinterName]);
										AdvanceJobState(job);
									}
									break;
								case SyncJobState.EncodingContact:
									if(iMonitor.Encoding) {
										OnSyncCommunicationEvent(job, SyncToApplicationCommand.EncodeContact);
										ReachedDesiredJobState(job);
									}
									break;
								case SyncJobState.DockingBarcode:
									// Barcode docking has no readiness check and advances straight
									// into ReadingBarcode; the host then answers with
									// IssueSyncCommand BarcodeComplete.
									iMonitor.DockBarcode();
									ReachedDesiredJobState(job);
									OnSyncCommunicationEvent(job, SyncToApplicationCommand.ReadBarcodeBegin);
									AdvanceJobState(job);
									break;
								case SyncJobState.ReadingBarcode:
									ReachedDesiredJobState(job);
									OnSyncCommunicationEvent(job, SyncToApplicationCommand.ReadBarcodeEnd);
									break;
								case SyncJobState.ReadyToPrint:
									// Three gates: printer ready, oldest waiting job first, and no
									// job on this printer already Printing.
									if(iMonitor.ReadyToPrint && IsJobNextInLine(job) && PrinterStationAvailble(job)) {
										//set busy flag here because ready to print on the printer does not go false until
										//verified completed with a manual request, this method prevents jobs from doing this
										//at the same time
										iMonitor.SetPrintBusyFlag();
										ReachedDesiredJobState(job);
										OnSyncCommunicationEvent(job, SyncToApplicationCommand.Print);
										//do not advance state here
										//wait for sync job command
									}
									break;
								case SyncJobState.Printing:
									ReachedDesiredJobState(job);
									break;
								case SyncJobState.Laminating:
									ReachedDesiredJobState(job);
									//laminator module does not send event to signifiy complete
									break;
								case SyncJobState.Complete:
									ReachedDesiredJobState(job);
									OnSyncCommunicationEvent(job, SyncToApplicationCommand.Complete);
									// Removal is deferred to the start of the next loop pass
									// because the collection is being enumerated here; removing
									// now would invalidate the foreach.
									finishedJob = job;
									break;
								case SyncJobState.Cancelled:
									// A cancel with no recorded reason is reported as Unknown
									// rather than None.
									if(job.CancelledReason == JobCancelledReason.None) {
										job.CancelledReason = JobCancelledReason.Unknown;
									}
									Logging.Log("Job: {0} Cancelling by Reason: {1}", job.SyncJobId.ToString(), job.CancelledReason.ToString());
									// Runs before ReachedDesiredJobState so CancelJobInternal
									// still sees the station state the job was in, not Cancelled.
									CancelJobInternal(job);
									ReachedDesiredJobState(job);
									OnSyncCommunicationEvent(job, SyncToApplicationCommand.Cancelled);
									break;
								default:
									break;
							}
						}
						//stopgap to ensure jobs get removed from lists
						if(job.JobState == SyncJobState.Complete && finishedJob == null) {
							finishedJob = job;
						}
					}
				}
			}
			Logging.Log("Monitor Thread Exiting");
		}
        /// <summary>
        /// Special check to set the LaserToLaser job setting
        /// </summary>
        /// <param name="Job"></param>
        /// <param name="Monitor"></param>
        private static void LaserToLaserCheck(SyncJob Job, IPrinterMonitor Monitor) {
			// Needs all three: the printer reports LaserToLaser and the job has both the Laser and
			// LaserWriter flags.
			Job.LaserToLaser = (  Monitor.LaserToLaser && 
								(Job.JobType & SyncJobType.Laser) == SyncJobType.Laser && 
								(Job.JobType & SyncJobType.LaserWriter) == SyncJobType.LaserWriter
								);
			if(Job.LaserToLaser)
				Logging.Log("Job {0} set to LaserToLaser", Job.SyncJobId);
		}
        /// <summary>
        /// Check what the next job in line is processing in the queue for a given job on a
        /// specific printer
        /// </summary>
        /// <param name="Job"></param>
        /// <returns></returns>
        private static bool IsJobNextInLine(SyncJob Job) {
			foreach(SyncJob j in _syncJobCollection) {
				if(j.SyncJobId == Job.SyncJobId) {
					return true;
				}
				else if(j.SyncJobId < Job.SyncJobId && j.JobState == Job.JobState && j.DesiredState == Job.DesiredState && j.PrinterName == Job.PrinterName) {
					return false;
				}
			}
			// A job not found in the collection is treated as next in line.
			return true;
		}
        /// <summary>
		/// Check that the Ecard station can handle new jobs
		/// </summary>
		/// <param name="Job"></param>
		/// <returns></returns>
        private static bool EncoderStationAvailable(SyncJob Job) {
			foreach(SyncJob sj in _syncJobCollection) {
				//check for match on printer
				if(sj.PrinterName == Job.PrinterName) {
					//first state in enum
					if(sj.JobState > SyncJobState.New) {
						//any state before ready to print still occupies the encoder station
						if(sj.JobState < SyncJobState.ReadyToPrint) {
							//if its in here, we return wait
							return false;
						}
					}
				}
			}
			return true;
		}
        /// <summary>
		/// Check that the laser station is available for new jobs
		/// </summary>
		/// <param name="Job"></param>
		/// <returns></returns>
        private static bool LaserStationAvailable(SyncJob Job) {
			foreach(SyncJob sj in _syncJobCollection) {
				//check for match on printer
				if(sj.JobState == SyncJobState.LaserDock || sj.JobState == SyncJobState.LaserEngraving || sj.JobState == SyncJobState.LaserComplete || sj.JobState == SyncJobState.LaserEject) {
					if(sj.PrinterName == Job.PrinterName) {
						Logging.Log("Laser Unavailable for Job {0} - Job {1} occupying laser in {2} state", Job.SyncJobId, sj.SyncJobId, sj.JobState);
						return false;
					}
				}
			}
			return true;
		}
        /// <summary>
        /// Check the laser writer station for availability for new jobs
        /// </summary>
        /// <param name="Job"></param>
        /// <returns></returns>
        private static bool LaserWriterAvailable(SyncJob Job) {
			foreach(SyncJob sj in _syncJobCollection) {
				//check for match on printer
				if(	sj.JobState == SyncJobState.LaserWriterDock || 
					sj.JobState == SyncJobState.LaserWriterEngraving || 
					sj.JobState == SyncJobState.LaserWriterComplete
					) {
					if(sj.PrinterName == Job.PrinterName) {
						return false;
					}
				}
			}
			return true;
		}
        /// <summary>
        /// Check the printer module for availability on new jobs
        /// </summary>
        /// <param name="Job"></param>
        /// <returns></returns>
        private static bool PrinterStationAvailble(SyncJob Job) {
			foreach(SyncJob sj in _syncJobCollection) {
				//check for match on printer
				if(sj.JobState == SyncJobState.Printing && sj.PrinterName == Job.PrinterName) {
					return false;
				}
			}
			return true;
		}
        /// <summary>
		/// Determine advancement of job desired state level, advancing it to the next highest
		/// desired state that is a required part of the job
		/// </summary>
		/// <param name="Job"></param>
		/// <returns>the determined next desired state from the job's requirements</returns>
        private static SyncJobState DetermineNextJobState(SyncJob Job) {
			bool found = false;
			SyncJobState state = Job.JobState;
			while(!found) {
				// Relies on SyncJobState values being declared in processing order and contiguous,
				// so adding one walks to the next station; reordering the enum changes every job's
				// route.
				state = state + 1;
				switch(state) {
					case SyncJobState.DockingProx:
						if((Job.JobType & SyncJobType.ProxEncoding) == SyncJobType.ProxEncoding) {
							return state;
						}
						break;
					case SyncJobState.EncodingProx:
						if((Job.JobType & SyncJobType.ProxEncoding) == SyncJobType.ProxEncoding) {
							return state;
						}
						break;
					case SyncJobState.DockingiClass:
						if((Job.JobType & SyncJobType.iClassEncoding) == SyncJobType.iClassEncoding) {
							return state;
						}
						break;
					case SyncJobState.EncodingiClass:
						if((Job.JobType & SyncJobType.iClassEncoding) == SyncJobType.iClassEncoding) {
							return state;
						}
						break;
					case SyncJobState.DockingMifare:
						if((Job.JobType & SyncJobType.mifareEncoding) == SyncJobType.mifareEncoding) {
							return state;
						}
						break;
					case SyncJobState.EncodingMifare:
						if((Job.JobType & SyncJobType.mifareEncoding) == SyncJobType.mifareEncoding) {
							return state;
						}
						break;
					case SyncJobState.DockingContact:
						if((Job.JobType & SyncJobType.ContactEncoding) == SyncJobType.ContactEncoding) {
							return state;
						}
						break;
					case SyncJobState.EncodingContact:
						if((Job.JobType & SyncJobType.ContactEncoding) == SyncJobType.ContactEncoding) {
							return state;
						}
						break;
					case SyncJobState.DockingBarcode:
						if((Job.JobType & SyncJobType.Barcode) == SyncJobType.Barcode) {
							return state;
						}
						break;
					case SyncJobState.ReadingBarcode:
						if((Job.JobType & SyncJobType.Barcode) == SyncJobType.Barcode) {
							return state;
						}
						break;
					case SyncJobState.ReadyToPrint:
						if((Job.JobType & SyncJobType.Print) == SyncJobType.Print) {
							return state;
						}
						break;
					case SyncJobState.Printing:
						if((Job.JobType & SyncJobType.Print) == SyncJobType.Print) {
							return state;
						}
						break;
					case SyncJobState.LaserDock:
						if((Job.JobType & SyncJobType.Laser) == SyncJobType.Laser) {
							return state;
						}
						break;
					case SyncJobState.LaserEngraving:
						if((Job.JobType & SyncJobType.Laser) == SyncJobType.Laser) {
							return state;
						}
						break;
					case SyncJobState.LaserComplete:
						if((Job.JobType & SyncJobType.Laser) == SyncJobType.Laser) {
							return state;
						}
						break;
					case SyncJobState.LaserEject:
						// When LaserToLaser is set the eject step is skipped and the card goes
						// straight on toward Laminating or the laser writer.
						if(!Job.LaserToLaser) {
							if((Job.JobType & SyncJobType.Laser) == SyncJobType.Laser) {
								return state;
							}
						}
						break;
					case SyncJobState.Laminating:
						// Lamination is chosen by the printer's hardware rather than by JobType,
						// so a job with no laminate flag still passes through Laminating when a
						// laminator is attached.
						if(_printerMonitorCollection.GetPrinterMonitor(Job.PrinterName).LamAttached) {
							return state;
						}
						break;
					case SyncJobState.LaserWriterDock:
						if((Job.JobType & SyncJobType.LaserWriter) == SyncJobType.LaserWriter) {
							return state;
						}
						break;
					case SyncJobState.LaserWriterEngraving:
						if((Job.JobType & SyncJobType.LaserWriter) == SyncJobType.LaserWriter) {
							return state;
						}
						break;
					case SyncJobState.LaserWriterComplete:
						if((Job.JobType & SyncJobType.LaserWriter) == SyncJobType.LaserWriter) {
							return state;
						}
						break;
					case SyncJobState.LaserWriterEject:
						if((Job.JobType & SyncJobType.LaserWriter) == SyncJobType.LaserWriter) {
							return state;
						}
						break;
					case SyncJobState.Complete:
						return state;
					case SyncJobState.New:
						//do nothing
						break;
					default:
						//shouldnt happen once hits cancel it should return to caller below
						break;
				}
			}
			// Reached only if the loop above runs past every enum value without a match; Complete
			// always returns, so this fires when starting from Complete or a later value such as
			// Cancelled.
			throw new Exception("Could not find Next Job State");
		}
        /// <summary>
        /// Once the desrired state is reached for a given job set it to be owned on the next
        /// pass of the monitor jobs thread
        /// </summary>
        /// <param name="Job"></param>
        private static void ReachedDesiredJobState(SyncJob Job) {
			// Locks on the job so state writes do not interleave with AdvanceJobState on another
			// thread.
			lock(Job) {
				Job.JobState = Job.DesiredState;
				Logging.Log("Job: {0} Reached New State: {1}", Job.SyncJobId.ToString(), Job.JobState.ToString());
				OnSyncJobChangeEvent(Job);
			}
		}
        /// <summary>
		/// Advance the job state on the next loop of the Monitor Job thread by setting the 
		/// Desired state to the next desired state for this job
		/// </summary>
		/// <param name="JobId"></param>
        private static void AdvanceJobState(int JobId) {
			SyncJob Job = _syncJobCollection.GetSyncJob(JobId);
			if(Job == null) {
				// Thrown for an id not in the active collection, for example one already completed
				// or removed.
				throw new System.NullReferenceException("Invalid Job ID, job does not exist");
			}
			AdvanceJobState(Job);
		}
        /// <summary>
        /// Advance the job state on the next loop of the Monitor Job thread by setting the
        /// Desired state to the next desired state for this job
        /// </summary>
        /// <param name="Job"></param>
        private static void AdvanceJobState(SyncJob Job) {
			// The next state is computed from JobState, not DesiredState, so calling this twice
			// before the monitor catches up yields the same target.
			lock(Job) {
				SyncJobState newState = DetermineNextJobState(Job);
				Job.DesiredState = newState;
				Logging.Log("Job: {0} New Desired State: {1}", Job.SyncJobId.ToString(), newState.ToString());
                OnSyncJobChangeEvent(Job);
                //pulse monitor thread to look for line state
                _wh.Set();
			}
		}
        /// <summary>
        /// Set job to cancel with reason
        /// </summary>
        /// <param name="Job"></param>
        /// <param name="Reason"></param>
        private static void SetJobToCancel(SyncJob Job, JobCancelledReason Reason) {
			Job.CancelledReason = Reason;
			// A copy is stored so the record keeps the state at cancel time; the list keeps the 10
			// most recent, newest first.
			_cancelledJobs.AddFirst((SyncJob)Job.Clone());
			if(_cancelledJobs.Count > 10) {
				_cancelledJobs.RemoveLast();
			}
			// Only the desired state changes here; the monitor loop performs the station actions
			// and raises the events.
			Job.DesiredState = SyncJobState.Cancelled;
		}
        /// <summary>
        /// Cancel a job again that was previously cancelled but removed from the queue
        /// </summary>
        /// <param name="JobId"></param>
		private static void CancelJobAgain(int JobId) {
			Logging.Log("Cancel request for job {0} was not found. Possible cancel of a cancel.", JobId.ToString());
			SyncJob job = null;
			foreach(SyncJob j in _cancelledJobs) {
				if(JobId == j.SyncJobId) {
					job = j;
					break;
				}
			}
			if(job != null) {
				IPrinterMonitor printerMonitor = _printerMonitorCollection.GetPrinterMonitor(job.PrinterName);
				// Uses the state saved when the job was first cancelled; only laser writer states
				// get a second cancel at the printer.
				switch(job.JobState) {
					case SyncJobState.LaserWriterDock:
					case SyncJobState.LaserWriterEngraving:
					case SyncJobState.LaserWriterComplete:
					case SyncJobState.LaserWriterEject:
						Logging.Log("Double Cancel - Job {0} failed cancel routine at laser writer, previous {1} state, removing job, async cancelling at printer, assuming user removed physical jam", job.SyncJobId, job.JobState);
						printerMonitor.CancelLaserWriter();
						break;
					default: break;
				}
			}
		}
        /// <summary>
		/// Perform any cancel actions that are required for a particular job to cancel it to the unit
		/// </summary>
		/// <param name="Job"></param>
        private static void CancelJobInternal(SyncJob Job) {
			IPrinterMonitor printerMonitor = _printerMonitorCollection.GetPrinterMonitor(Job.PrinterName);
			switch(Job.JobState) {
				// A card still docking is cancelled, while one already in the encoder is rejected;
				// other states need no action here.
				case SyncJobState.DockingProx:
				case SyncJobState.DockingiClass:
				case SyncJobState.DockingMifare:
				case SyncJobState.DockingContact:
					Logging.Log("Internal Cancel - Job {0} found docking to e-card station, async cancel issued", Job.SyncJobId);
					printerMonitor.CancelEcard();
					break;
				case SyncJobState.EncodingProx:
				case SyncJobState.EncodingiClass:
				case SyncJobState.EncodingMifare:
				case SyncJobState.EncodingContact:
					Logging.Log("Internal Cancel - Job {0} found in e-card station, async reject issued", Job.SyncJobId);
					printerMonitor.RejectEcard();
					break;
			}
		}
        /// <summary>
		/// Given a printer name and error code, attempt to match up any jobs that could fit
		/// the description that the printer has reported, this allows the job -> printer event
		/// relationship to have all values laid out for the developer to assist in identifying
		/// what job is in a specific location.
		/// </summary>
		/// <param name="PrinterName">System printer name, use PrinterSettings("printer name").PrinterName to ensure proper case</param>
		/// <param name="ErrorCode">Printer provided error code from its event stream</param>
		/// <returns>Matching sync job</returns>
        private static SyncJob FindMatchingJobToError(string PrinterName, int ErrorCode) {
			// Each printer error code is mapped to the laser writer state or states a job would be
			// in when it occurs; other codes match no job.
			switch(ErrorCode) {
				case 321:
					return SearchForJob(PrinterName,new SyncJobState[] { SyncJobState.LaserWriterDock, SyncJobState.LaserWriterEject });
				case 323:
				case 328:
					return SearchForJob(PrinterName, SyncJobState.LaserWriterEject);
				case 320:
				case 601:
					return SearchForJob(PrinterName, SyncJobState.LaserWriterDock);
				default:
					break;
			}
			return null;
		}
        /// <summary>
        /// Search for a job in a specific state at a particular printer
        /// </summary>
        /// <param name="PrinterName"></param>
        /// <param name="MatchingState"></param>
        /// <returns></returns>
        private static SyncJob SearchForJob(string PrinterName, SyncJobState MatchingState) {
			return SearchForJob(PrinterName, new SyncJobState[] { MatchingState });
		}
        /// <summary>
        /// Search for a job in a specific state at a given printer
        /// </summary>
        /// <param name="PrinterName"></param>
        /// <param name="MatchingStates"></param>
        /// <returns></returns>
        private static SyncJob SearchForJob(string PrinterName, SyncJobState[] MatchingStates) {
			// Returns the first match in collection order, so with several jobs in matching states
			// only one is reported.
			foreach(SyncJob job in _syncJobCollection) {
				if(job.PrinterName == PrinterName && MatchingStates.Contains(job.JobState)) {
					return job;
				}
			}
			return null;
		}
        /// <summary>
		/// Private factory method for creating printer monitor objects
		/// </summary>
		/// <param name="PrinterName">System printer name, use PrinterSettings("printer name").PrinterName to ensure proper case</param>
		/// <returns>New instance of the printer monitor for the provided printer name</returns>
		private static IPrinterMonitor CreatePrinterMonitor(string PrinterName) {
            return new R3PrinterMonitor(PrinterName);
		}
        /// <summary>
        /// Sync communication event
        /// </summary>
        /// <param name="Job"></param>
        /// <param name="Command"></param>
        private static void OnSyncCommunicationEvent(SyncJob Job, SyncToApplicationCommand Command) {
			ThreadPool.QueueUserWorkItem((obj) => {
				if(SyncCommunicationEvent != null) {
					SyncCommunicationEventArgs e = new SyncCommunicationEventArgs(Job, Command);
					Logging.Log("Job: {0} Sync Command: {1}", Job.SyncJobId, Command);
					SyncCommunicationEvent(null, e);
				}
				if(Command == SyncToApplicationCommand.Cancelled) {
					Logging.Log("Job: {0} completed all Cancelled activities, immediately going to Complete", Job.SyncJobId);
					// Cancelled jobs skip the normal Complete pass of the monitor loop; this
					// worker thread sets both states directly and removes the job itself.
					Job.DesiredState = Job.JobState = SyncJobState.Complete;
					if(SyncCommunicationEvent != null) {
						SyncCommunicationEventArgs e = new SyncCommunicationEventArgs(Job, SyncToApplicationCommand.Complete);
						Logging.Log("Job: {0} Sync Command: {1} via immediate Complete.", Job.SyncJobId, SyncToApplicationCommand.Complete);
						SyncCommunicationEvent(null, e);
					}
					// RemoveJob mutates the collection, so it must hold the same lock the monitor
					// loop holds while enumerating.
					lock(_lockJobCollection) {
						RemoveJob(Job);
					}
				}
			});
		}
        /// <summary>
		/// Callback for the result of the sync communication event
		/// </summary>
		/// <param name="result"></param>
        private static void HandleSyncCommunicationResult(IAsyncResult result) {
			
		}
        /// <summary>
		/// Sync job state change event
		/// </summary>
		/// <param name="job"></param>
        private static void OnSyncJobChangeEvent(SyncJob job) {
            if(SyncJobChangeEvent != null) {
                //use the package to capture the new changes since handle is async
                SyncJobChangeEventArgs e = new SyncJobChangeEventArgs((SyncJob)job.Clone());
                foreach(EventHandler<SyncJobChangeEventArgs> deleg in SyncJobChangeEvent.GetInvocationList()) {
                    //must ignore return results if the client invokes async call
                    deleg.BeginInvoke(null, e, null, null);
                }
            }
        }
		/// <summary>
		/// Event handler for printer status changes
		/// </summary>
		/// <param name="sender">Who sent the event</param>
		/// <param name="e">Event characteristics</param>
		static void pMonitor_PrintingComplete(object sender, PrintingCompleteEventArgs e) {
			IPrinterMonitor pm = (IPrinterMonitor)sender;
			lock(_lockJobCollection) {
				foreach(SyncJob job in _syncJobCollection) {
					if(job.PrinterName == pm.PrinterName && job.JobState == SyncJobState.Printing) {
						// printed complete with an engraver job, need to check for laser ready event for this case
						if((  (job.JobType & SyncJobType.Laser) == SyncJobType.Laser && 
							e.PrintCompleteReason == PrintingCompleteReason.EngraverReadyForCard) || 
							((job.JobType & SyncJobType.Laser) != SyncJobType.Laser  && 
							e.PrintCompleteReason == PrintingCompleteReason.OK)) {
							Logging.Log(string.Format("Job ID {0} Found and Advanced in PrintingComplete Event", job.SyncJobId));
							AdvanceJobState(job);
							_wh.Set();
							return;
						}
					}
				}
			}
		}

		private static void pMonitor_LamReadyForLaserEject(object sender, LamReadyForLaserEjectArgs e) {
			IPrinterMonitor pm = (IPrinterMonitor)sender;
			lock(_lockJobCollection) {
				foreach(SyncJob job in _syncJobCollection) {
					if(job.PrinterName == pm.PrinterName && job.JobState == SyncJobState.LaserComplete) {
						//signal done with laser get card out of laser eject drawer
						job.EjectLaserFlip180 = e.EjectCardFlip180;
						AdvanceJobState(job);
						return;
					}
				}
			}
		}

		private static void pMonitor_LaminationComplete(object sender, EventArgs e) {
			IPrinterMonitor pm = (IPrinterMonitor)sender;
			lock(_lockJobCollection) {
				foreach(SyncJob job in _syncJobCollection) {
					if(job.PrinterName == pm.PrinterName && job.JobState == SyncJobState.Laminating) {
						Logging.Log(string.Format("Job ID {0} Found and Advanced in LaminationComplete Event", job.SyncJobId));
						AdvanceJobState(job);
						return;
					}
				}
			}
		}
		/// <summary>
		/// Event handler for printing errors
		/// </summary>
		/// <param name="sender">who sent the event</param>
		/// <param name="e">the error events packaged characteristics</param>
		static void pMonitor_PrintingErrorEvent(object sender, PrintingErrorEventArgs e) {
			if(SyncPrinterErrorEvent != null) {
				PrinterEventArgs args = new PrinterEventArgs();
				args.PrinterName = ((IPrinterMonitor)sender).PrinterName;
				args.ErrorCode = e.ErrorCode;
				args.Location = e.ErrorLocation;
				SyncJob matchingJob;
				// The error is forwarded only when someone subscribes; the job lookup is done only
				// in that case.
				if((matchingJob = FindMatchingJobToError(args.PrinterName, args.ErrorCode)) != null) {
					args.MatchingJob = (SyncJob)matchingJob.Clone();
					Logging.Log("Matching Job {0} in state {1} found for error {2} on {3}", matchingJob.SyncJobId, matchingJob.JobState, args.ErrorCode, args.PrinterName);
				}
				foreach(EventHandler<PrinterEventArgs> deleg in SyncPrinterErrorEvent.GetInvocationList()) {
					//must ignore return results if the client invokes async call
					deleg.BeginInvoke(null, args, null, null);
				}
			}
		}
		/// <summary>
		/// Event handler for printing cancels
		/// </summary>
		/// <param name="sender">who sent the event</param>
		/// <param name="e">the cancel events packaged characteristics</param>
		static void pMonitor_PrintingCancelEvent(object sender, PrintingCancelEventArgs e) {
			if(SyncPrinterCancelEvent != null) {
				PrinterEventArgs args = new PrinterEventArgs();
				args.PrinterName = ((IPrinterMonitor)sender).PrinterName;
				args.Location = e.CancelLocation;
				foreach(EventHandler<PrinterEventArgs> deleg in SyncPrinterCancelEvent.GetInvocationList()) {
					//must ignore return results if the client invokes async call
					deleg.BeginInvoke(null, args, null, null);
				}
			}
			// Cancel handling runs even when no host handler is attached.
			lock(_lockJobCollection) {
				switch(e.CancelLocation) {
					case PrinterLocation.MagModule:
					case PrinterLocation.Printer:
						//find job that matches that is at a cancelable state for printing
						foreach(SyncJob job in _syncJobCollection) {
							if(job.PrinterName == ((IPrinterMonitor)sender).PrinterName && job.JobState == SyncJobState.Printing) {
								SetJobToCancel(job, JobCancelledReason.Printer);
								break;
							}
						}
						break;
					case PrinterLocation.LaserWriter:
						//find job that matches that is at a cancelable state for printing
						foreach(SyncJob job in _syncJobCollection) {
							if(job.PrinterName == ((IPrinterMonitor)sender).PrinterName) {
								switch(job.JobState) {
									case SyncJobState.LaserWriterDock:
									case SyncJobState.LaserWriterEject:
										SetJobToCancel(job, JobCancelledReason.Printer);
										// Only the first laser writer job in dock or eject is
										// cancelled, then the handler exits.
										return;
									default: break;
								}
							}
						}
						break;
					case PrinterLocation.ECardModule:
					case PrinterLocation.Engraver:
					case PrinterLocation.Laminator:
					default:
						//these are all unaffected at the sync level, largely ecard activity
						//which the sync handles strictly as a background monitoring process
						break;
				}
			}
		}
		/// <summary>
		/// Event handler for printer status change events
		/// </summary>
		/// <param name="sender">who sent the event</param>
		/// <param name="e">the events packaged characteristics</param>
		static void pMonitor_PrinterStatusChanged(object sender, GarderioPrinterStatusEventArgs e) {
			if(SyncPrinterStatusChangedEvent != null) {
				foreach(EventHandler<GarderioPrinterStatusEventArgs> deleg in SyncPrinterStatusChangedEvent.GetInvocationList()) {
					//must ignore return results if the client invokes async call
					deleg.BeginInvoke(null, e, null, null);
				}
			}
		}
        /// <summary>
        /// Printer monitor waits 5min for reestablishment of communication to a printer before electing to not reconnect
        /// however in scenarios when the printer is unattent this can lead to long wait issues for a user attempting to restart reconnect to the printer
        /// reconnectsockettimeout  - event raised by monitor tells synchronizer to either continue waiting, or remove the monitor (or other behavior as defined)
        /// </summary>
        static void pMonitor_ReconnectSocketTimeout(object sender, ReconnectSocketTimeoutArgs e) {
            IPrinterMonitor iMon = sender as IPrinterMonitor;
            // Enumerates without _lockJobCollection.
            foreach(SyncJob job in _syncJobCollection) {
                if(job.PrinterName == iMon.PrinterName) {
                    // While any job is still tied to this printer, the monitor keeps trying to
                    // reconnect.
                    e.ContinueToReconnect = true;
                    return;
                }
            }
            //no job object exists attached to this monitor, so remove the monitor
            _printerMonitorCollection.Remove(iMon);
            e.ContinueToReconnect = false;
        }
        static void pMonitor_CoverStatusChangedEvent(object sender, CoverStatusChangedEventArgs e) {
            if(PrinterCoverStatusChangedEvent != null) {
                PrinterCoverStatusChangedEventArgs ea = new PrinterCoverStatusChangedEventArgs((sender as IPrinterMonitor).PrinterName, e.CoverStatus);
                foreach(EventHandler<PrinterCoverStatusChangedEventArgs> deleg in PrinterCoverStatusChangedEvent.GetInvocationList()) {
                    //must ignore return results if the client invokes async call
                    deleg.BeginInvoke(null, ea, null, null);
                }
            }
        }
	}
}
