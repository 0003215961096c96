/*
 * An exception that carries only a message, with no inner-exception constructor.
 */
using System;

namespace ELBETO.AsureID.Template
{
    public class iDirectorEncodingException : Exception
    {
        public iDirectorEncodingException(string message) : base(message) { }
    }
}
