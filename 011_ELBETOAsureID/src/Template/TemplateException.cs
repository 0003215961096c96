/*
 * Exception types for template errors. Every class here derives from TemplateException, which is
 * itself an ApplicationException, so a single catch of TemplateException handles all of them. A
 * handler for a specific type has to come before that catch. Each type offers a message-only
 * constructor and a message-plus-cause constructor that keeps the cause as InnerException.
 */
using System;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Base exception class for template exceptions
	/// </summary>
	public class TemplateException : ApplicationException
	{
		/// <summary>
		/// The message-only form, for errors not raised while handling another exception.
		/// </summary>
		public TemplateException(string message)
			: base(message)
		{
		}
		
		/// <summary>
		/// Keeps the triggering exception as InnerException, so its type and stack trace stay
		/// available to whoever catches this one.
		/// </summary>
		public TemplateException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}

	/// <summary>
	/// Exception thrown when a table is to be created but a table with the specified
	/// name already exists
	/// </summary>
	public class TemplateTableAlreadyExistsException : TemplateException
	{
		public TemplateTableAlreadyExistsException(string message)
			: base(message)
		{
		}
		
		public TemplateTableAlreadyExistsException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}

	/// <summary>
	/// Like the other subclasses here, it adds no data. The exception type alone tells the error
	/// apart in catch clauses, and the details travel in the message.
	/// </summary>
	public class TemplateLiveLinkKeyFieldMissingException : TemplateException
	{
		public TemplateLiveLinkKeyFieldMissingException(string message)
			: base(message)
		{
		}
		
		public TemplateLiveLinkKeyFieldMissingException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}

	public class TemplateLiveLinkTableNameMissingException : TemplateException
	{
		public TemplateLiveLinkTableNameMissingException(string message)
			: base(message)
		{
		}

		public TemplateLiveLinkTableNameMissingException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}

	public class TemplateLiveLinkFieldNameMissingException : TemplateException
	{
		public TemplateLiveLinkFieldNameMissingException(string message)
			: base(message)
		{
		}

		public TemplateLiveLinkFieldNameMissingException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}

	public class TemplateMultiAutoIncrementFieldException : TemplateException
	{
		public TemplateMultiAutoIncrementFieldException(string message)
			: base(message)
		{
		}

		public TemplateMultiAutoIncrementFieldException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}

	public class TemplatePrimaryTableNotDefinedException : TemplateException
	{
		public TemplatePrimaryTableNotDefinedException(string message)
			: base(message)
		{
		}

		public TemplatePrimaryTableNotDefinedException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}

	/// <summary>
	/// The PelveRo exceptions mark data-source and table setup errors for that source, one type per
	/// kind of error.
	/// </summary>
	public class TemplatePelveRoMultiDataSourceException : TemplateException
	{
		public TemplatePelveRoMultiDataSourceException(string message)
			: base(message)
		{
		}

		public TemplatePelveRoMultiDataSourceException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}

	public class TemplatePelveRoTableNotDefinedException : TemplateException
	{
		public TemplatePelveRoTableNotDefinedException(string message)
			: base(message)
		{
		}

		public TemplatePelveRoTableNotDefinedException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}

	public class TemplatePelveRoMultiTableException : TemplateException
	{
		public TemplatePelveRoMultiTableException(string message)
			: base(message)
		{
		}

		public TemplatePelveRoMultiTableException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}

	/// <summary>
	/// Derives straight from TemplateException like its siblings, so a handler for one subclass
	/// never catches another.
	/// </summary>
	public class TemplateColumnSyntaxIncorrectForProvider : TemplateException
	{
		public TemplateColumnSyntaxIncorrectForProvider(string message)
			: base(message)
		{
		}

		public TemplateColumnSyntaxIncorrectForProvider(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
