/*
 * Wraps a base logger created over the user data folder behind one static instance, so other
 * classes call Logging.Instance instead of building their own. The fixed-arity LogEvent overloads
 * pack their arguments into an array. All of them end in the params overload, which forwards to
 * the base logger.
 */
using System;
using System.Diagnostics;
using ELBETO.AsureID.License; 
using ELBETO.AsureID.Common;

namespace ELBETO.AsureID.Common
{
    /// <summary>
    /// Provides convenience access to the application log.
    /// </summary>
    public class Logging
    {
        public static Logging Instance;

        private ELBETO.UniversalProgrammer.Base.Logging _log = null;

        public Logging()
        {
            _log = new ELBETO.UniversalProgrammer.Base.Logging(Global.AppDataUserPath);
        }

        static Logging()
        {
            Instance = new Logging();
        }

        public void LogEvent(object Source, TraceEventType EventType, string Message)
        {
            // Passes a null array, not an array holding one null, so the base logger receives no
            // format arguments.
            LogEvent(Source, EventType, Message, (object[])null);
        }

        public void LogEvent(object Source, TraceEventType EventType, string Message, object arg0)
        {
            LogEvent(Source, EventType, Message, new object[] { arg0 });
        }

        public void LogEvent(object Source, TraceEventType EventType, string Message, object arg0, object arg1)
        {
            LogEvent(Source, EventType, Message, new object[] { arg0, arg1 });
        }

        public void LogEvent(object Source, TraceEventType EventType, string Message, object arg0, object arg1, object arg2)
        {
            LogEvent(Source, EventType, Message, new object[] { arg0, arg1, arg2 });
        }

        public void LogEvent(object Source, TraceEventType EventType, string Message, params object[] Args)
        {
            _log.LogEvent(Source, EventType, Message, Args);
        }

        public void LogException(object Sender, TraceEventType EventType, Exception Ex)
        {
            _log.LogException(Sender, EventType, Ex);
        }

        public static void OpenLogFile()
        {
            Process process = new Process();
            // Starts Notepad on AsureIdLog.txt in the user data folder and returns at once without
            // waiting for it to close.
            process.StartInfo = new ProcessStartInfo("notepad.exe", "\"" + Global.AppDataUserPath + "AsureIdLog.txt");
            process.Start();
        }
    }
}
