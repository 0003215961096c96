/*
 * Exception type carrying a CdfExceptionType severity. The severity is stored as its enum name in
 * Data under "Type", alongside the name of the thread that created the exception. Static helpers
 * read and set that severity on any Exception, format an exception and its inner chain as text,
 * construct and throw new instances, and find or overwrite the severity along an inner-exception
 * chain. Constructors that take no type default to Fatal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.IO;
using System.Threading;

namespace ELBETO.PACSFormat
{
  [Serializable()]
  public class CdfException : Exception
  {
    #region Attibutes

    /// <summary>
    /// Data key under which the severity is stored; assigned once in the static constructor.
    /// </summary>
    static private readonly string dataType;

    #endregion

    #region Properties

    /// <summary>
    /// Backed by Data rather than a field, so the value travels in the exception's Data.
    /// SetExceptionType can put the same entry on any non-CdfException instance.
    /// </summary>
    public CdfExceptionType ExceptionType
    {
      get { return CdfException.GetExceptionType(this); }
      set { CdfException.SetExceptionType(this, value); }
    }

    #endregion

    #region Constructors

    static CdfException()
    {
      dataType = "Type";
    }

    public CdfException()
    {
      this.ExceptionType = CdfExceptionType.Fatal;
      // The name is null for a thread that was never named.
      Data["Thread name"] = Thread.CurrentThread.Name;
    }

    public CdfException(CdfExceptionType type)
    {
      this.ExceptionType = type;
      Data["Thread name"] = Thread.CurrentThread.Name;
    }

    public CdfException(string message)
      : base(message)
    {
      this.ExceptionType = CdfExceptionType.Fatal;
      Data["Thread name"] = Thread.CurrentThread.Name;
    }

    public CdfException(string message, CdfExceptionType type)
      : base(message)
    {
      this.ExceptionType = type;
      Data["Thread name"] = Thread.CurrentThread.Name;
    }

    public CdfException(string message, Exception innerException)
      : base(message, innerException)
    {
      this.ExceptionType = CdfExceptionType.Fatal;
      Data["Thread name"] = Thread.CurrentThread.Name;
    }

    public CdfException(string message, CdfExceptionType type, Exception innerException)
      : base(message, innerException)
    {
      this.ExceptionType = type;
      Data["Thread name"] = Thread.CurrentThread.Name;
    }

    /// <summary>
    /// Assigns no type itself, so ExceptionType works here only if Data already holds a "Type"
    /// entry.
    /// </summary>
    protected CdfException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      Data["Thread name"] = Thread.CurrentThread.Name;
    }

    #endregion

    #region Methods

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
    }

    static public void SetExceptionType(Exception ex, CdfExceptionType type)
    {
      ex.Data[dataType] = type.ToString();
    }

    static public CdfExceptionType GetExceptionType(Exception ex)
    {
      // Parsing ignores case. The entry must exist, from SetExceptionType or a typed constructor,
      // because a missing entry makes the ToString call fail.
      return (CdfExceptionType)Enum.Parse(typeof(CdfExceptionType), ex.Data[dataType].ToString(), true);
    }

    /// <summary>
    /// Clears sb, then appends one numbered block per exception, with the outermost as level 1,
    /// following InnerException inward.
    /// </summary>
    static public void DoDisplayException(Exception ex, ref StringBuilder sb)
    {
      int level = 1;
      sb.Length = 0;
      while (ex != null)
      {
        DoDisplayException(ex, ref level, ref sb);
        ex = ex.InnerException;
        level++;
      }
    }

    static protected void DoDisplayException(Exception ex, ref int level, ref StringBuilder sb)
    {
      sb.AppendFormat("------------------------ Level {0} ------------------------{1}", level, Environment.NewLine);
      sb.AppendFormat("Message:        {0}{1}", ex.Message, Environment.NewLine);
      sb.AppendFormat("Source:         {0}{1}", ex.Source, Environment.NewLine);
      sb.AppendFormat("Target site:    {0}{1}", ex.TargetSite, Environment.NewLine);
      sb.AppendFormat("Exception type: {0}{1}", ex.GetType(), Environment.NewLine);
      sb.AppendFormat("Stack trace: {0}", Environment.NewLine);
      sb.Append(ex.StackTrace);
      sb.Append(Environment.NewLine);
      sb.AppendFormat("Data: {0}", Environment.NewLine);
      foreach (DictionaryEntry de in ex.Data)
        sb.AppendFormat("  {0,-30}= {1}{2}", de.Key, de.Value, Environment.NewLine);
      sb.AppendFormat(Environment.NewLine);
    }

    /// <summary>
    /// Writes the chain report and a separator line. The writer is neither flushed nor closed.
    /// </summary>
    static public void Dump(Exception ex, StreamWriter sw)
    {
      StringBuilder sb = new StringBuilder(500);
      DoDisplayException(ex, ref sb);
      sb.Append("+++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
      sw.Write(sb.ToString());
    }

    /// <summary>
    /// Always throws the given exception, so Throw never returns. The exception's stack trace
    /// starts at this throw.
    /// </summary>
    static public void HandleException(Exception ex)
    {
      throw ex;
    }

    static public void Throw(string message, CdfExceptionType type)
    {
      CdfException ex = new CdfException(message, type);
      CdfException.HandleException(ex);
    }

    static public void Throw(string message, CdfExceptionType type, Exception innerException)
    {
      CdfException ex = new CdfException(message, type, innerException);
      CdfException.HandleException(ex);
    }

    /// <summary>
    /// Browse exception stack and return it's global CdfExceptionType.
    /// </summary>
    /// <param name="ex">Outher exception</param>
    /// <returns>The global CdfExceptionType.</returns>
    static public CdfExceptionType GetGlobalType(Exception ex)
    {
      // Returns the smallest CdfExceptionType value, by enum order, found on any CdfException in
      // the chain. Other exception types are ignored, and Fatal is returned when none is found.
      CdfExceptionType? rt = null;
      do
      {
        if (ex is CdfException)
        {
          CdfException cfgEx = ex as CdfException;
          if (rt.HasValue)
          {
            if (rt.Value > cfgEx.ExceptionType)
              rt = cfgEx.ExceptionType;
          }
          else
          {
            rt = cfgEx.ExceptionType;
          }
        }
        ex = ex.InnerException;
      }
      while (ex != null);

      if (!rt.HasValue)
        rt = CdfExceptionType.Fatal;
      return rt.Value;
    }

    /// <summary>
    /// Change all CdfExceptionType within iner exceptions to newType.
    /// </summary>
    /// <param name="ex">The outher exception.</param>
    /// <param name="newType">The new type.</param>
    static public void SetGlobalType(Exception ex, CdfExceptionType newType)
    {
      // Links that are not CdfException are skipped; the walk ends after the innermost exception.
      do
      {
        if (ex is CdfException)
        {
          CdfException cfgEx = ex as CdfException;
          // Sets every entry to newType, whether it was above or below it.
          if (cfgEx.ExceptionType != newType)
            cfgEx.ExceptionType = newType;
        }

        ex = ex.InnerException;
      }
      while (ex != null);
    }

    #endregion
  }
}
