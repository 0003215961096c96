/*
 * Defines the database exception hierarchy and a mapper that turns data provider exceptions into
 * it. DBException is the root. Connection problems derive from DBConnectionException and
 * record-level problems from DBDataException, so a handler can catch a whole group by its base
 * class. FromProvider picks the subclass by the provider exception's exact type, then by its
 * message, and otherwise falls back to a plain DBException.
 */
using System;

namespace ELBETO.AsureID.Exceptions
{
    /// <summary>
    /// Database is unavailable or configuration error.
    /// </summary>
    public class DBException : ApplicationException
    {
        public DBException(string message) : base( message )
        {
        }

        public DBException(string message, Exception inner) : base(message, inner )
        {
        }

        /// <summary>
        /// Return a copy of this exception matching the provider exception type.
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static DBException FromProvider(Exception ex)
        {
            // Types are compared with ==, so only an exact provider type matches and a subclass
            // falls through to later tests. Update and delete failures both become
            // DBRecordNotFoundException; insert failures become DBDuplicateRecordException. Most
            // branches keep the provider's message and inner exception but drop the provider
            // exception itself. The concurrency and card table or column branches use a fixed or
            // resource message and keep the provider exception as inner. A null argument throws
            // NullReferenceException here.
            if (ex.GetType() == typeof(Data.Providers.Exceptions.ProviderNullKeyException))
                return new DBNullKeyException(ex.Message, ex.InnerException);
            else if (ex.GetType() == typeof(Data.Providers.Exceptions.ProviderConcurrencyException))
                return new DBConcurrencyException("The record has been changed by another user; your changes will be lost.", ex);
            else if (ex.GetType() == typeof(Data.Providers.Exceptions.ProviderUpdateException))
                return new DBRecordNotFoundException(ex.Message, ex.InnerException);
            else if (ex.GetType() == typeof(Data.Providers.Exceptions.ProviderInsertException))
                return new DBDuplicateRecordException(ex.Message, ex.InnerException);
            else if (ex.GetType() == typeof(Data.Providers.Exceptions.ProviderDeleteException))
                return new DBRecordNotFoundException(ex.Message, ex.InnerException);
            else if (ex.GetType() == typeof(Data.Providers.Exceptions.ProviderCreateCardTableException))
                return new DBException(Core.Properties.Resources.CreateCardRecordTableFailed, ex);
            else if (ex.GetType() == typeof(Data.Providers.Exceptions.ProviderRemoveCardTableException))
                return new DBException(Core.Properties.Resources.RemoveCardRecordTableFailed, ex);
            else if (ex.GetType() == typeof(Data.Providers.Exceptions.ProviderCreateCardColumnException))
                return new DBException(Core.Properties.Resources.CreateCardRecordColumnFailed, ex);
            else if (ex.GetType() == typeof(Data.Providers.Exceptions.ProviderRemoveCardColumnException))
                return new DBException(Core.Properties.Resources.RemoveCardRecordColumnFailed, ex);
            else if (ex.Message.ToUpper().Contains("PELVERO") && ex.Message.ToUpper().Contains("PHOTO"))
                return new DBDVTelPhotoFilterException(ex.Message, ex.InnerException);
            else
                return new DBException(ex.Message, ex.InnerException);
        }
    }

    /// <summary>
    /// Database is unavailable.
    /// </summary>
    public class DBConnectionException : DBException
    {
        /// <summary>
        /// Base for configuration and login errors, so catching DBConnectionException also catches
        /// both.
        /// </summary>
        public DBConnectionException(string message) : base( message )
        {
        }

        public DBConnectionException(string message, Exception inner) : base(message, inner )
        {
        }
    }

    /// <summary>
    /// Database configuration error.
    /// </summary>
    public class DBConfigurationException : DBConnectionException
    {
        /// <summary>
        /// A subclass of DBConnectionException, so handlers written for an unavailable database
        /// also receive configuration errors.
        /// </summary>
        public DBConfigurationException(string message) : base( message )
        {
        }

        public DBConfigurationException(string message, Exception inner) : base(message, inner )
        {
        }
    }

    /// <summary>
    /// Database login error.
    /// </summary>
    public class DBLoginException : DBConnectionException
    {
        /// <summary>
        /// Also a DBConnectionException; a catch for DBConfigurationException does not catch this
        /// sibling.
        /// </summary>
        public DBLoginException(string message) : base( message )
        {
        }

        public DBLoginException(string message, Exception inner) : base(message, inner )
        {
        }
    }

    /// <summary>
    /// Generic initialization exception.
    /// </summary>
    public class DBInitializationException : DBException
    {
        /// <summary>
        /// Derives straight from DBException, outside both the connection and data groups.
        /// </summary>
        public DBInitializationException(string message) : base( message )
        {
        }

        public DBInitializationException(string message, Exception inner) : base(message, inner )
        {
        }
    }

    /// <summary>
    /// Generic exception returning a data element collection.
    /// </summary>
    public class DBListItemsException : DBException
    {
        /// <summary>
        /// Also directly under DBException, so a catch for DBDataException does not cover it.
        /// </summary>
        public DBListItemsException(string message) : base( message )
        {
        }

        public DBListItemsException(string message, Exception inner) : base(message, inner )
        {
        }
    }

	/// <summary>
	/// Generic exception returning a collection, card printer or system data.
	/// </summary>
	public class DBDataException : DBException 
	{
		/// <summary>
		/// Base for the record-level exceptions below. It covers every type FromProvider returns
		/// for the key, concurrency, insert, update, delete and photo filter cases.
		/// </summary>
		public DBDataException(string message) : base( message )
		{
		}

		public DBDataException(string message, Exception inner) : base(message, inner )
		{
		}
    }

    /// <summary>
    /// Key information is insufficient.
    /// </summary>
    public class DBNullKeyException : DBDataException
    {
        /// <summary>
        /// FromProvider returns this for a provider null key error, carrying the provider's message
        /// and inner exception.
        /// </summary>
        public DBNullKeyException(string message)
            : base(message)
        {
        }

        public DBNullKeyException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Duplicate record exception.
    /// </summary>
    public class DBDuplicateRecordException : DBDataException
    {
        /// <summary>
        /// FromProvider returns this for a provider insert error.
        /// </summary>
        public DBDuplicateRecordException(string message)
            : base(message)
        {
        }

        public DBDuplicateRecordException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Cascading exception or integrity exception.
    /// </summary>
    public class DBForeignKeyNotFoundException : DBDataException
    {
        /// <summary>
        /// FromProvider never returns this type.
        /// </summary>
        public DBForeignKeyNotFoundException(string message)
            : base(message)
        {
        }

        public DBForeignKeyNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Record not found.
    /// </summary>
    public class DBRecordNotFoundException : DBDataException
    {
        /// <summary>
        /// FromProvider returns this for both provider update errors and provider delete errors.
        /// </summary>
        public DBRecordNotFoundException(string message)
            : base(message)
        {
        }

        public DBRecordNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

	/// <summary>
	/// Concurrency data error.
	/// </summary>
	public class DBConcurrencyException : DBDataException
	{
        /// <summary>
        /// FromProvider builds this with a fixed message and the provider exception as inner, so
        /// the original stays reachable through InnerException.
        /// </summary>
        public DBConcurrencyException(string message)
            : base(message)
		{
        }

        public DBConcurrencyException(string message, Exception inner) 
            : base(message, inner)
        {
		}
    }

    /// <summary>
    /// PelveRo photo filter exception.
    /// </summary>
	public class DBDVTelPhotoFilterException : DBDataException 
	{
        /// <summary>
        /// FromProvider returns this when the message contains both PELVERO and PHOTO in any letter
        /// case. That test runs only after every type test has failed.
        /// </summary>
        public DBDVTelPhotoFilterException(string message)
            : base(message)
		{
        }

        public DBDVTelPhotoFilterException(string message, Exception inner) 
            : base(message, inner )
        {
		}
	}
}
