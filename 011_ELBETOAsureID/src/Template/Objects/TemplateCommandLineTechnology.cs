/*
 * Runs external command-line programs as an encoding technology. Each configured
 * CommandLineEncodingApplication holds an executable path and an ordered list of parameters.
 * Encode builds an argument string from those parameters and the card's data fields, starts the
 * program, waits for it, and judges success by exit code or by a return file. Applications are
 * kept in ActiveApplications under numeric IDs that AddActiveApplication assigns, and the lookup
 * and info methods resolve them through GetApplication. After a successful run,
 * ReadInCommandLineParameters copies values from a read-back file into data fields marked for
 * reading, and per-application retry, skip, abort and prompt settings decide the EncodeResult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Core.Properties;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.UniversalProgrammer.Core;

namespace ELBETO.AsureID.Template.Objects
{
	/// <summary>
	/// Encapsulate the settings to interface with a command-line encoding mechanism.
	/// </summary>
	public class TemplateCommandLineTechnology : SerializableObject, ICloneable, ITemplateTechnology
	{
		#region Constants
		/// <summary>
		/// Read from resources once when the type is initialized; Name and DriverName read the same
		/// resource on each call instead of using this field.
		/// </summary>
		public static string COMMAND_LINE_TECH_NAME = Resources.CommandLineDevice;

		#endregion


		#region Events

		/// <summary>
		/// Excluded from XML serialization, so Save never writes the handler; Encode raises it only
		/// when an application asks to prompt the user and a handler is assigned.
		/// </summary>
		[XmlIgnore]
		public EventHandler<UserPromptBeforeContinueEventArgs> UserPromptBeforeContinueHandler { get; set; }

		[XmlIgnore]
		public LowCreditWarningDelegate LowCreditWarningHandler { get; set; }

		#endregion


		#region Data Members

		List<CommandLineEncodingApplication> _activeApplications = new List<CommandLineEncodingApplication>(1);

		#endregion


		#region Properties

        /// <summary>
        /// Built fresh on every read, with the same flags and icons that GetDeviceInfo uses.
        /// </summary>
        public static TechnologyDeviceInfo CommandLineDeviceInfo
        {
            get
            {
                return new TechnologyDeviceInfo(false, false, true, Resources.CommandLineDevice,
                    Resources.CommandLineDevice, Resources.CommandLine48x48, Resources.CommandLine16x16);
            }
        }

        public List<CommandLineEncodingApplication> ActiveApplications
        {
            get { return _activeApplications; }
			set { _activeApplications = value; }
        }

        /// <summary>
        /// Reports uint.MaxValue, so the count of applications is not limited here.
        /// </summary>
        public uint MaxApplications
        {
            get { return uint.MaxValue; }
        }

        public String Name
		{
            get { return Resources.CommandLineDevice; }
		}

        public String DriverName
		{
			get { return Resources.CommandLineDevice; }
		}

        public TechnologyType TechType
		{
            get { return TechnologyType.CommandLineEncoding; }
		}

        public bool SupportsReadBack
        {
            get { return false; }
        }

        public bool SupportsCardInfo
        {
            get { return false; }
        }

        public bool SupportsCardTracking
        {
            get { return false; }
        }

		/// <summary>
		/// Falls back to HP_Feed when no application has the given ID.
		/// </summary>
		public PrinterDockCommandType GetApplicationPrinterDockCommand(uint appID)
		{
			CommandLineEncodingApplication app = this.GetApplication(appID);

			return app != null ? app.PrintDockCommand : PrinterDockCommandType.HP_Feed;
		}

        public TechnologyDeviceInfo GetDeviceInfo()
        {
			return new TechnologyDeviceInfo(false, false, true, this.Name,
				this.Name, Resources.CommandLine48x48, Resources.CommandLine16x16);
        }

		/// <summary>
		/// Linear search by ID that returns the first match or null; the per-application methods
		/// below all resolve through it.
		/// </summary>
		public CommandLineEncodingApplication GetApplication(uint appID)
		{
			foreach (CommandLineEncodingApplication app in this.ActiveApplications)
			{
				if (app.ID == appID)
				{
					return app;
				}
			}

			return null;
		}

        /// <summary>
        /// Returns one above the highest ID in use, not the lowest gap: IDs 1 and 4 give 5, and an
        /// empty list gives 1, so a removed ID is not reused while a higher one remains.
        /// </summary>
        private uint GetNextAvailableAppID()
        {
            uint nextAppID = 0;

            foreach (CommandLineEncodingApplication app in ActiveApplications)
            {
                if (app.ID > nextAppID)
                {
                    nextAppID = app.ID;
                }
            }

            return nextAppID + 1;
        }

        /// <summary>
        /// Offers a single template application whose ID is the one AddActiveApplication would
        /// assign next.
        /// </summary>
        public List<TechnologyApplicationInfo> GetAvailableApplications()
        {
			return new List<TechnologyApplicationInfo>(new TechnologyApplicationInfo[]
			{ 
				new TechnologyApplicationInfo(this.GetNextAvailableAppID(), Resources.CommandLineApplicationName,
					String.Empty, false, true)
			});
        }

        public IList<uint> ActiveApplicationIDs
        {
            get
            {
				List<uint> results = new List<uint>(this.ActiveApplications.Count);

				foreach (CommandLineEncodingApplication app in this.ActiveApplications)
				{
					results.Add(app.ID);
				}

				return results;
            }
        }

		public TechnologyApplicationInfo GetActiveApplicationInfo(uint appID)
		{
			CommandLineEncodingApplication app = this.GetApplication(appID);

			return app != null ? new TechnologyApplicationInfo(app) : null;
		}

        public List<TechnologyApplicationInfo> GetActiveApplicationInfoObjects()
        {
			List<TechnologyApplicationInfo> results = new List<TechnologyApplicationInfo>(this.ActiveApplications.Count);

			foreach (CommandLineEncodingApplication app in this.ActiveApplications)
			{
				results.Add(new TechnologyApplicationInfo(app));
			}

			return results;
        }

		public CommandLineParameter GetApplicationParameter(uint appID, uint paramID)
		{
			CommandLineEncodingApplication app = this.GetApplication(appID);

			if (app != null)
			{
				foreach (CommandLineParameter param in app.EncodeParams)
				{
					if (param.ID == paramID)
					{
						return param;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Field IDs are the parameter IDs of the application's EncodeParams, so this matches like
		/// GetApplicationParameter and wraps the result.
		/// </summary>
		public TechnologyFieldInfo GetApplicationFieldInfo(uint appID, uint fieldID)
		{
			CommandLineEncodingApplication app = this.GetApplication(appID);

			if (app != null)
			{
				foreach (CommandLineParameter param in app.EncodeParams)
				{
					if (param.ID == fieldID)
					{
						return new TechnologyFieldInfo(param);
					}
				}
			}

			return null;
		}

		/// <summary>
		/// An unknown application yields an empty list, not null.
		/// </summary>
		public List<TechnologyFieldInfo> GetApplicationFieldInfoObjects(uint appID)
		{
			List<TechnologyFieldInfo> results = new List<TechnologyFieldInfo>();
			CommandLineEncodingApplication app = this.GetApplication(appID);

			if (app != null)
			{
				foreach (CommandLineParameter param in app.EncodeParams)
				{
					results.Add(new TechnologyFieldInfo(param));
				}
			}

			return results;
		}

		/// <summary>
		/// Returns the same four types for every application and field; the arguments are not
		/// consulted.
		/// </summary>
		public List<DataFieldType> GetApplicationFieldSupportedDataTypes(uint appID, uint fieldID)
		{
			return new List<DataFieldType>(new DataFieldType[]
			{
				DataFieldType.Text,
				DataFieldType.List,
				DataFieldType.Number64,
				DataFieldType.Date
			});
		}

		/// <summary>
		/// Only data-field-linked parameters can be relinked. Returns false when the application is
		/// missing, no ID matches, or the matching parameter is a plain one.
		/// </summary>
		public bool UpdateLinkedDataField(uint appID, uint fieldID, string dataFieldName, FieldAccess accessType)
		{
			CommandLineEncodingApplication app = this.GetApplication(appID);

			if (app != null)
			{
				foreach (CommandLineParameter param in app.EncodeParams)
				{
					if (param.ID == fieldID && param is CommandLineParameterDataFieldLinked)
					{
						(param as CommandLineParameterDataFieldLinked).LinkedDataFieldName = dataFieldName;

						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Overwrites any ID the caller set before adding the application; the return value is the
		/// assigned ID.
		/// </summary>
		public uint AddActiveApplication(CommandLineEncodingApplication cmdLineApp)
		{
			cmdLineApp.ID = GetNextAvailableAppID();
			ActiveApplications.Add(cmdLineApp);

			return cmdLineApp.ID;
		}

		public void RemoveActiveApplication(uint appID)
		{
			for (int i = 0; i < ActiveApplications.Count; i++)
			{
				if (ActiveApplications[i].ID == appID)
				{
					ActiveApplications.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Returns an empty string when the application, the parameter or its data-field link is
		/// missing.
		/// </summary>
		public string GetDataFieldName(uint appID, uint fieldID)
		{
			CommandLineEncodingApplication app = this.GetApplication(appID);

			if (app != null)
			{
				CommandLineParameter param = null;
				if ((param = app.GetParameter(fieldID)) != null)
				{
					if (param is CommandLineParameterDataFieldLinked)
					{
						return (param as CommandLineParameterDataFieldLinked).LinkedDataFieldName;
					}
				}
			}

			return string.Empty;
		}

        public bool GetCardInfo(TechnologyEncodeInfo encodeInfo, out string descriptiveInfo)
        {
            descriptiveInfo = "Feature not supported for this technology.";

            return false;
        }

        /// <summary>
        /// Processes the requested application IDs in order and stops at the first early return; an
        /// ID with no matching application returns UnkownError at once.
        /// </summary>
        public EncodeResult Encode(TechnologyEncodeInfo encodeInfo, out string errorMessage)
		{
			EncodeResult encodeResult = EncodeResult.Success;
			errorMessage = string.Empty;

			foreach (uint appID in encodeInfo.AppIDs)
			{
				CommandLineEncodingApplication cmdLineApp = GetApplication(appID);

				if (cmdLineApp != null)
				{
					// The loop condition NumRetryAttempts > retryAttempts++ only applies in
					// RetryCurrentRecord mode. With NumRetryAttempts 2, the checks 2>0 and 2>1
					// pass and 2>2 fails, so the command runs at most three times.
					int retryAttempts = 0;

					// The post-feed delay is applied once per application, before the first
					// attempt, and not between retries.
					if (cmdLineApp.PostFeedDelayInMS > 0)
					{
						Thread.Sleep(cmdLineApp.PostFeedDelayInMS);
					}

					// do-while here to handle retrying the command
					do
					{
						// Reset on each attempt so a failed attempt does not carry its result into
						// a retry.
						encodeResult = EncodeResult.Success;
						// A fresh builder per attempt means each retry rebuilds the arguments and
						// re-reads the data fields.
						StringBuilder paramBuilder = new StringBuilder();

						// FIRST, read all the data fields, and create the string to append to the command-line call
						// so that the command line parameters are all ready to go
						foreach (CommandLineParameter param in cmdLineApp.EncodeParams)
						{
							// Linked parameters marked for reading are left out of the argument
							// string; they are filled from the read-back file after the run.
							if (param is CommandLineParameterDataFieldLinked)
							{
								CommandLineParameterDataFieldLinked linkedParam = param as CommandLineParameterDataFieldLinked;

								// only write the data field to the encoder if the access of the field is a write operation
								if (linkedParam.AccessType == FieldAccess.Write)
								{
									// look for the data field
									ITemplateDataContainer dataField = encodeInfo.DataFieldList.FindByName(linkedParam.LinkedDataFieldName);
									// When the data field is missing, the error is only logged,
									// and the parameter is still appended with whatever
									// CommandText it already held.
									if (dataField != null)
									{
										// Uses the field's print-mode draw string, so the value is
										// formatted as it would be printed.
										param.CommandText = dataField.GetDrawString(CardMode.Print);
									}
									else
									{
										Logging.Instance.LogEvent(this, TraceEventType.Error, 
											"Unable to locate data field associated with command-line parameter {0}.", linkedParam.LinkedDataFieldName);
									}

									// Each appended parameter is followed by one space, so the
									// argument string ends with a trailing space.
									paramBuilder.Append(param.GetParamString(cmdLineApp.AddQuotesAroundParameters, cmdLineApp.SpaceBeforeParameterValue));
									paramBuilder.Append(' ');
								}
							}
							else
							{
								paramBuilder.Append(param.GetParamString(cmdLineApp.AddQuotesAroundParameters, cmdLineApp.SpaceBeforeParameterValue));
								paramBuilder.Append(' ');

								// The counter is incremented after its string is appended, so this
								// run uses the current value; each retry attempt increments it
								// again.
								if (param is CommandLineParameterPrintCounter)
								{
									(param as CommandLineParameterPrintCounter).IncrementCounter();
								}
							}
						}

						string strParams = paramBuilder.ToString();

						Logging.Instance.LogEvent(this, TraceEventType.Information, "Executing command-line encoding: {0} {1}",
							cmdLineApp.ExecutablePath, strParams);

						Process process = new Process();

						// With UseShellExecute false, ExecutablePath is started directly as a
						// program rather than through shell file associations, and CreateNoWindow
						// hides its console.
						process.StartInfo = new ProcessStartInfo(cmdLineApp.ExecutablePath, strParams);
						process.StartInfo.UseShellExecute = false;
						process.StartInfo.CreateNoWindow = true;

						try
						{
							process.Start();
						}
						catch (Exception ex)
						{
							// A start failure ends Encode for all remaining applications; the
							// rethrown exception adds the executable path to the message and takes
							// the original's InnerException rather than the original itself.
							Exception newEx = new Exception(ex.Message + " " + cmdLineApp.ExecutablePath, ex.InnerException);
							throw newEx;
						}

						// Timeout is in milliseconds and defaults to 60000 when encodeInfo gives
						// none; WaitForExit returns false when it runs out.
						if (process.WaitForExit(encodeInfo.Timeout != null ? encodeInfo.Timeout.Value : 60000))
						{
							// The command completed within the timeout interval, so we should now see
							// if there is additional processing to do
							if (cmdLineApp.UseExecutableReturnCode)
							{
								// check the return code of the executable
								if (process.ExitCode == cmdLineApp.ExecutableOkReturnCode)
								{
									// the command succeeded
									// look for read back data on the return file
									if (!ReadInCommandLineParameters(cmdLineApp, encodeInfo.DataFieldList, out errorMessage))
									{
										// A successful exit code reads back from ReadFilePath;
										// only the failure branch below reads ReturnFilePath, as
										// text.
										encodeResult = EncodeResult.UnkownError;
									}
								}
								else
								{
									// try to read the failure message from the return file
									errorMessage = !string.IsNullOrEmpty(cmdLineApp.ReturnFilePath) && File.Exists(cmdLineApp.ReturnFilePath) ?
										File.ReadAllText(cmdLineApp.ReturnFilePath, Encoding.ASCII) : string.Empty;

									// The whole return file becomes the error message, or the
									// message stays empty when the path is unset or the file is
									// absent.
									encodeResult = EncodeResult.UnkownError;
								}
							}
							else if (cmdLineApp.ReturnFilePath != null && cmdLineApp.ReturnFilePath.Length > 0)
							{
								// Without exit-code checking, a non-empty ReturnFilePath decides
								// success: text starting "OK 12" passes, while "ERR 3" fails and
								// becomes the error message. When that path is empty as well, any
								// exit within the timeout counts as success.
								string resultFileText = File.ReadAllText(cmdLineApp.ReturnFilePath, Encoding.ASCII);

								if (resultFileText != null &&
									resultFileText.StartsWith("OK"))	// all commands that are acceptable start with OK
								{
									// scan the results in the return file and set data fields accordingly
									if (!ReadInCommandLineParameters(cmdLineApp, encodeInfo.DataFieldList, out errorMessage))
									{
										encodeResult = EncodeResult.UnkownError;
									}
								}
								else
								{
									errorMessage = resultFileText;

									encodeResult = EncodeResult.UnkownError;
								}
							}
						}
						else
						{
							// On timeout the process is killed and the attempt counts as failed,
							// which can trigger a retry.
							process.Kill();
							encodeResult = EncodeResult.UnkownError;
						}
					} while (encodeResult == EncodeResult.UnkownError && cmdLineApp.ErrorHandleMode == CommandLineErrorHandling.RetryCurrentRecord &&
						cmdLineApp.NumRetryAttempts > retryAttempts++);

					// finally check our behaviors on failure and user conditions
					if (cmdLineApp.UserPromptToContinue)
					{
						// The prompt happens only when a handler is assigned; without one, the
						// error-handling switch below decides the outcome alone.
						if (UserPromptBeforeContinueHandler != null)
						{
							// since we are prompting the user, must figure out how to ask him for this card template cancellation
							UserPromptBeforeContinueEventArgs e = new
								UserPromptBeforeContinueEventArgs(encodeResult !=
									EncodeResult.Success ?
								Resources.CommandFailureUserContinuePromptMessage : Resources.CommandSucceededUserContinuePromptMessage,
								Resources.CommandLineUserContinueCaption);

							UserPromptBeforeContinueHandler(this, e);

							// Cancelling ends the whole encode. After a failure, not cancelling
							// skips the record whatever ErrorHandleMode says, and after a success
							// processing moves on to the next application.
							if (e.Cancel)
							{
								return EncodeResult.UserCancel;
							}
							else if (encodeResult == EncodeResult.UnkownError)
							{
								return
									(cmdLineApp.SuppressErrorMessages ? EncodeResult.SkipRecordSuppressMessage :
									EncodeResult.SkipRecord);
							}
						}
					}

					// Reached on failure when no prompt decided the outcome.
					if (encodeResult == EncodeResult.UnkownError)
					{

						// use the fail handling mode
						switch (cmdLineApp.ErrorHandleMode)
						{
							case CommandLineErrorHandling.AbortAll:
							// RetryCurrentRecord only reaches this point once its retries are used
							// up, so it ends the same way as AbortAll.
							case CommandLineErrorHandling.RetryCurrentRecord:
								return
									(cmdLineApp.SuppressErrorMessages ? EncodeResult.UnkownErrorSuppressMessage :
									EncodeResult.UnkownError);

							case CommandLineErrorHandling.SkipCurrentRecord:
								return
									(cmdLineApp.SuppressErrorMessages ? EncodeResult.SkipRecordSuppressMessage :
									EncodeResult.SkipRecord);

							// Any other mode falls through, so processing moves to the next
							// application and the method can still return Success.
							default: break;
						}
					}
				}
				else
				{
					return EncodeResult.UnkownError;
				}
			}

			// Also returned for an empty AppIDs list.
			return EncodeResult.Success;
		}
		public void CancelEncoding() {}
		#endregion


		#region Methods (Private)

		/// <summary>
		/// If any parameters of a process are set to be read from the commandline, then
		/// this method will update the associated data fields in the datafieldlist.
		/// </summary>
		/// <param name="cmdLineApp"></param> The application whose return file contains the properties to read.
		/// <param name="dataFieldList"></param> The datafields associated with the commandline app.
		/// Note that this parameter is an output variable, and that the referenced datafield will 
		/// be modified when read from the commandline return file.
		private bool ReadInCommandLineParameters(CommandLineEncodingApplication cmdLineApp, DataFieldList dataFieldList, out string errorMsg)
		{
			// first check to see if we actually have parameters to retrieve the value of from the return file
			bool bReadFromFile = false;
			errorMsg = string.Empty;
			// This first pass only decides whether any linked parameter is marked Read; with none,
			// the method returns true without touching the file system.
			foreach (CommandLineParameter param in cmdLineApp.EncodeParams)
			{
				if (param is CommandLineParameterDataFieldLinked)
				{
					if ((param as CommandLineParameterDataFieldLinked).AccessType == FieldAccess.Read)
					{
						bReadFromFile = true;
					}
				}
			}

			if (!bReadFromFile)
			{
				return true;
			}

			// A Read parameter with no ReadFilePath is reported through errorMsg, which Encode
			// turns into UnkownError.
			if (string.IsNullOrEmpty(cmdLineApp.ReadFilePath))
			{
				errorMsg = Resources.ReadBackErrorFilePathNotSpecified;
				return false;
			}

			// An empty file leaves all fields unchanged and still returns true.
			string[] arrResultsFromFile = File.ReadAllLines(cmdLineApp.ReadFilePath, Encoding.ASCII);
			if (arrResultsFromFile != null && arrResultsFromFile.Length > 0)
			{
				// if we've retrieved one or more returned values from rea-back operations, then we need to update card data
				DataFieldManager dataFieldManager = null;
				// Records whether any field changed and which manager to ask for a single record
				// update after all parameters are done.
				bool modified = false;
				foreach (CommandLineParameter param in cmdLineApp.EncodeParams)
				{
					if (param is CommandLineParameterDataFieldLinked)
					{
						CommandLineParameterDataFieldLinked cmdLineParamDataField = param as CommandLineParameterDataFieldLinked;
						if (cmdLineParamDataField.AccessType == FieldAccess.Read)
						{
							// Every line starting with the parameter's identifier is applied in
							// file order, so when identifiers repeat, the last matching line wins.
							foreach (string line in arrResultsFromFile)
							{
								if (line.StartsWith(cmdLineParamDataField.ReadFileParamIdentifier))
								{
									// match found, so call set data field with proper values
									ITemplateDataContainer dataField = dataFieldList.FindByName(cmdLineParamDataField.LinkedDataFieldName);
									if (dataField != null)
									{
										// remove the return parameter key identifier from the line
										string newLine = line.Remove(0, cmdLineParamDataField.ReadFileParamIdentifier.Length);

										// set the value
										switch (dataField.FieldType)
										{
											// numerical values must be converted
											case DataFieldType.Number32:
											// Both numeric types parse as ulong. An empty value is
											// skipped, and a parse failure such as "12a" or "-5"
											// is logged and skipped without failing the read.
											case DataFieldType.Number64:
												try
												{
													if (!string.IsNullOrEmpty(newLine))
													{
														dataField.InternalDataField.SetRawValue(dataField.DataFieldManager, ulong.Parse(newLine));
														modified = true;
														dataFieldManager = dataField.DataFieldManager;
													}
												}
												catch (Exception ex)
												{
													Logging.Instance.LogException(this, TraceEventType.Error, ex);
												}
												break;

											default:
												// Any other field type receives the raw text
												// unchanged.
												dataField.InternalDataField.SetRawValue(dataField.DataFieldManager, newLine);
												modified = true;
												dataFieldManager = dataField.DataFieldManager;
												break;

										}
									}
									else
									{
										Logging.Instance.LogEvent(this, TraceEventType.Error, "Unable to locate data field associated with read command-line parameter {0}, return file read param name {1}",
											cmdLineParamDataField.LinkedDataFieldName, cmdLineParamDataField.ReadFileParamIdentifier);
									}
								}
							}
						}
					}
				}

				// Records are updated once, through the manager of the last field written, and
				// only when at least one value was set.
				if (modified && dataFieldManager != null)
				{
					dataFieldManager.CardDatabase.UpdateRecords(false, true, null);
				}
			}

			// Returns true even when some identifiers matched no line or fields were missing;
			// those cases are only logged.
			return true;
		}

		/// <summary>
		/// Save the data to an xml file for later retrieval.
		/// </summary>
		public bool Save(System.Xml.XmlWriter xmlWriter)
		{
			// Serializes this object, leaving out properties marked XmlIgnore, such as the two
			// handlers.
			XmlSerializer serializer = new XmlSerializer(typeof(TemplateCommandLineTechnology));
			serializer.Serialize(xmlWriter, this);

			return true;
		}

		/// <summary>
		/// Not a serial technology, so no engine is actually used.
		/// </summary>
		/// <param name="encoderName"></param>
		/// <returns></returns>
		public string GetEngineID(string encoderName)
		{
			return string.Empty;
		}

		#endregion
		
		public void Dispose(ICard card, bool disposeDataField) { }

		public object Clone()
		{
			return null;
		}
	}
}
