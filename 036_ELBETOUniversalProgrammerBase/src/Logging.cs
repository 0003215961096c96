/*
 * Wraps a log4net logger behind a lazily created shared instance. Construction loads the log4net
 * configuration file from the log directory and moves the first file appender's output into that
 * same directory. LogEvent maps trace event types to log4net levels, and LogException always logs
 * at Error. Changing LogFileRootDir rebuilds the shared instance, so later calls use the new
 * directory.
 */
using System;
using System.Diagnostics;

using log4net;
using log4net.Layout;
using log4net.Appender;
using log4net.Core;

namespace ELBETO.UniversalProgrammer.Base
{
	public class Logging
	{
		/// <summary>
		/// Default directory under the common application data folder, ending in a backslash.
		/// </summary>
		private static string _logFileRootDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\" + "Examplecorp\\Asure ID\\";
		public static string LogFileRootDir
		{
			get { return _logFileRootDir; }
			set 
			{ 
				_logFileRootDir = value;
				_instance = new ELBETO.UniversalProgrammer.Base.Logging();
			}
		}

		private static Logging _instance = null;
		public static Logging Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new Logging();
				}
				return _instance;
			}
		}

		private ILog _log = null;

		public Logging()
			: this(ELBETO.UniversalProgrammer.Base.Logging.LogFileRootDir)
		{
		}

		public Logging(string logFilePath)
		{
			// Expects LoggerConfig.log4net in the directory; a backslash is added only when the
			// path lacks one.
			log4net.Config.XmlConfigurator.Configure(new System.IO.FileInfo(logFilePath + (logFilePath.EndsWith("\\") ? "" : "\\") + "LoggerConfig.log4net"));
			_log = LogManager.GetLogger("RollingFileAppender");

			try
			{
				IAppender[] appenders = _log.Logger.Repository.GetAppenders();
				string logName = null;
				foreach (IAppender appender in appenders)
				{
					if (appender is FileAppender)
					{
						FileAppender fAppender = appender as FileAppender;
						logName = System.IO.Path.GetFileName(fAppender.File);
						// Keeps the configured file name but places it in logFilePath;
						// ActivateOptions reopens the appender on the new path.
						fAppender.File = logFilePath + (logFilePath.EndsWith("\\") ? "" : "\\") + logName;
						fAppender.ActivateOptions();

						// just look for one of the file appenders to update.  We don't need more than one...
						break;
					}
				}
			}
			catch
			{
			}
		}

		public void LogEvent(object Source, TraceEventType EventType, string Message)
		{
			LogEvent(Source, EventType, Message, null);
		}

		public void LogEvent(object Source, TraceEventType EventType, string Message, object arg0)
		{
			LogEvent(Source, EventType, Message, new object[] {arg0});
		}

		public void LogEvent(object Source, TraceEventType EventType, string Message, object arg0, object arg1)
		{
			LogEvent(Source, EventType, Message, new object[] { arg0, arg1 });
		}

		public void LogEvent(object Source, TraceEventType EventType, string Message, object arg0, object arg1, object arg2)
		{
			LogEvent(Source, EventType, Message, new object[] { arg0, arg1, arg2 });
		}

		/// <summary>
		/// Formatting and the source prefix happen only when Args is non-null. The message-only
		/// overload passes null, which binds here as a null array, so those messages are logged as
		/// given. Example: (this, Information, "Loaded {0}", 5) logs the source's ToString, a bar,
		/// then Loaded 5. If formatting throws, the unformatted text is logged.
		/// </summary>
		public void LogEvent(object Source, TraceEventType EventType, string Message, params object[] Args)
		{
			if (Args != null)
			{
				try
				{
					Message = string.Format(Message, Args);
					Message = string.Format("{0} | {1}", Source == null ? null : Source.ToString(), Message);
				}
				catch
				{
				}
			}

			switch (EventType)
			{
				case TraceEventType.Critical:
					_log.Fatal(Message);
					break;
				case TraceEventType.Error:
					_log.Error(Message);
					break;
				case TraceEventType.Information:
					_log.Info(Message);
					break;
				case TraceEventType.Warning:
					_log.Warn(Message);
					break;
				case TraceEventType.Verbose:
					_log.Debug(Message);
					break;
				// Other event types, such as Start or Stop, are not logged.
				default:
					break;
			}
		}

		public void LogException(object Sender, TraceEventType EventType, Exception Ex)
		{
			_log.Error(Ex.Message, Ex);
		}
	}
}
