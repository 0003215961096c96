/*
 * Two event-data types: one flags whether an object's bounds changed, and the other carries the
 * former and new values of a changed item of any type. Both expose public fields rather than
 * properties, defaulting to false and default(T).
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ELBETO.AsureID.Template
{
	public class PropertiesChangedEventArgs : EventArgs
	{
		public bool BoundsChanged = false;

		public PropertiesChangedEventArgs()
		{
		}

		public PropertiesChangedEventArgs(bool bBoundsChanged)
		{
			this.BoundsChanged = bBoundsChanged;
		}
	}

	public class ObjectChangedEventArgs<T> : EventArgs
	{
		public T FormerValue = default(T);
		public T NewValue = default(T);

		public ObjectChangedEventArgs(T formerValue, T newValue)
		{
			FormerValue = formerValue;
			NewValue = newValue;
		}
	}
}
