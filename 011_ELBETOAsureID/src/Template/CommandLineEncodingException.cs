/*
 * An exception that carries only a message; it has no inner-exception constructor.
 */
using System;

namespace ELBETO.AsureID.Template
{
    public class CommandLineEncodingException : Exception
    {
        public CommandLineEncodingException(string message) : base(message) { }
    }
}
