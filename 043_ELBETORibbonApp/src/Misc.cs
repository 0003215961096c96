/*
 * Static helpers that tell design time from run time by checking for an entry assembly, and that
 * deep-copy objects with a binary serialization round trip.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

using System.Diagnostics;

namespace ELBETO.RibbonApp
{
	public static class Misc
	{
		static public bool DesignMode
		{
			// GetEntryAssembly is null when no managed entry executable started the process.
			[DebuggerHidden] get { return (Assembly.GetEntryAssembly() == null); }
		}

		static public bool RuntimeMode
		{
			[DebuggerHidden] get { return (!(DesignMode)); }
		}

		#region Clone<T> Generic Function

		/// <summary>
		/// Every object in the graph reachable from obj must be serializable, or Serialize throws.
		/// </summary>
		public static T Clone<T>(T obj)
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream(1000);
			BinaryFormatter bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			bformatter.Serialize(ms, obj);
			// Rewinds to the start, because Serialize leaves the position at the end of the
			// written data.
			ms.Seek(0, 0);
			object clonedObject = (object)bformatter.Deserialize(ms);
			ms.Close();

			return (T)clonedObject;
		}

		#endregion

	}
}
