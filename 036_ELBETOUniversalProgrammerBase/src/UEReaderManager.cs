using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// The encoders (PC/SC readers with a SAM) attached to this machine.
    /// </summary>
    public static class UEReaderManager
    {
        public static List<string> GetAvailableReaders()
        {
            try
            {
                return QuaroFen.Smartcard.PCSC.PCSC.GetReaderList();
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(typeof(UEReaderManager), TraceEventType.Error, ex);
                return new List<string>();
            }
        }
    }
}
