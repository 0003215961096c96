/*
 * Forwards each progress message to the shared log at Information level, ignoring the percentage.
 */
using System;
using System.Diagnostics;

namespace ELBETO.UniversalProgrammer.Base
{
	[Serializable()]
	public class LoggingNotifier : ICrossAppDomainProgressNotifier
	{
		#region IProgressNotifier Members

		public void Notify(string message, uint percentComplete)
		{
			Logging.Instance.LogEvent(this, TraceEventType.Information, message);
		}

		#endregion
	}
}
