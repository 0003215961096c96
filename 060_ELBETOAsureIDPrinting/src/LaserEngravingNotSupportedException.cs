/*
 * Defines an exception with a fixed message saying laser engraving is unsupported in this version.
 */
using System;

namespace ELBETO.AsureID.Printing
{
    public class LaserEngravingNotSupportedException : Exception
    {
        public LaserEngravingNotSupportedException()
            : base("Laser engraving is not supported in this version of the software.")
        {            
        }
    }
}
