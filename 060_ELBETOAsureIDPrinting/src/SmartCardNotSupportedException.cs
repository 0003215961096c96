/*
 * Defines an exception with a fixed message saying smart card encoding is unsupported here.
 */
using System;

namespace ELBETO.AsureID.Printing
{
    public class SmartCardNotSupportedException : Exception
    {
        public SmartCardNotSupportedException()
            : base("Smart card encoding is not supported in this version of the software.")
        {
        }
    }
}
