/*
 * Declares four printing exceptions, each built with a fixed English message; the F-Panel and
 * devmode ones add a caller-supplied driver name or reason to that message.
 */
using System;
using ELBETO.AsureID.Core.Properties;

namespace ELBETO.AsureID.Printing
{
    public class InvalidPrinterNameException : Exception
    {
        public InvalidPrinterNameException()
            : base("Printer name is invalid. Please choose a valid printer before printing.")
        {
        }        
    }

    public class FpanelPrintingNotSupportedException : Exception
    {
        private string _driverName;

        public string DriverName
        {
            get { return _driverName; }
        }

        /// <summary>
        /// The driver name appears quoted in the message and is also kept for DriverName, so
        /// handlers can read it without parsing text.
        /// </summary>
        public FpanelPrintingNotSupportedException(string driverName)
            : base(String.Format("Print driver \"{0}\" does not support F-Panel printing.",driverName))
        {
            _driverName = driverName;
        }

    }


    public class PrintingVoidedCardException : Exception
    {
        public PrintingVoidedCardException()
            : base("Voided cards are not allowed to be printed.")
        {
        }
    }

    public class NonGarderioDevmodeDetectedException : Exception
    {
        /// <summary>
        /// The reason is appended after the fixed sentence and is not stored separately.
        /// </summary>
        public NonGarderioDevmodeDetectedException(string Reason)
            : base(String.Format("Devmode passed in does not appear to be a valid Garderio Devmode. {0}",Reason))
        {
        }
    }
}
