/*
 * Declares the application's exception hierarchy. It has a serializable base type derived from
 * ApplicationException and four subtypes for applet loading, applet properties, a missing applet
 * list and the startup form type. Each type declares a protected serialization constructor next to
 * its other constructors. The base type's message constructors are internal, so code outside this
 * assembly reaches them only through a subclass. MissingAppletListException takes no message and
 * instead overrides Message with fixed text.
 */
using System;
using System.Runtime.Serialization;

namespace ELBETO.RibbonApp
{
    [Serializable()]
    public class GarderioAppException : ApplicationException
    {
        internal GarderioAppException()
        {
        }

        internal GarderioAppException(string message)
            : base(message)
        {
        }

        internal GarderioAppException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization calls this constructor when rebuilding an instance; subclasses chain their
        /// own serialization constructors to it.
        /// </summary>
        protected GarderioAppException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Raised for applet loading problems; it carries any message and inner exception it is given.
    /// </summary>
    [Serializable()]
    public class AppletLoadException : GarderioAppException
    {
        public AppletLoadException()
        {
        }

        public AppletLoadException(string message)
            : base(message)
        {
        }

        public AppletLoadException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected AppletLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Same constructor set as AppletLoadException, for errors about applet properties.
    /// </summary>
    [Serializable()]
    public class AppletPropertyException : GarderioAppException
    {
        public AppletPropertyException()
        {
        }

        public AppletPropertyException(string message)
            : base(message)
        {
        }

        public AppletPropertyException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected AppletPropertyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    [Serializable()]
    public class MissingAppletListException : GarderioAppException
    {
        /// <summary>
        /// Only a parameterless public constructor, because the message is fixed by the Message
        /// override below.
        /// </summary>
        public MissingAppletListException() : base()
        {
        }

        protected MissingAppletListException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Always returns this text, whatever message the base class holds.
        /// </summary>
        public override string Message
        {
            get
            {
                return "You must override the GetAppletGroups() method in your application's startup form to provide the " +
                "list of included applets.";
            }
        }
    }

    /// <summary>
    /// Same constructor set as the other subtypes, for an unsuitable startup form type.
    /// </summary>
    [Serializable()]
    public class StartupFormTypeException : GarderioAppException
    {
        public StartupFormTypeException()
        {
        }

        public StartupFormTypeException(string message)
            : base(message)
        {
        }

        public StartupFormTypeException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected StartupFormTypeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

}
