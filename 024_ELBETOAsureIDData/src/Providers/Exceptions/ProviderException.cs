/*
 * Defines the provider exception types: a base type carrying a message and an optional inner
 * exception, and two subtypes that always wrap an inner exception, so callers can catch each one
 * separately or both through ProviderException.
 */
using System;

namespace ELBETO.AsureID.Data.Providers.Exceptions
{
    public class ProviderException : Exception
    {
        public ProviderException(string message, Exception inner) : base(message,inner)
        {
        }

        public ProviderException(string message) : base(message)
        {
        }
    }
    public class ProviderNullKeyException : ProviderException
    {
        public ProviderNullKeyException(string message, Exception inner) : base(message, inner)
        {
        }
    }
    public class ProviderConcurrencyException : ProviderException
    {
        public ProviderConcurrencyException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
