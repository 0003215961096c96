/*
 * Keeps printer monitors in a list guarded by one lock object, so adds, removals and lookups from
 * different threads do not interleave. Besides the standard collection members, it finds monitors
 * by printer name, tests for them by name and removes them by name, each with a linear scan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ELBETO.Laser.Synchronizer
{
    internal class PrinterMonitorCollection : ICollection<IPrinterMonitor>
	{
        protected List<IPrinterMonitor> _collection;
        protected object _collectionLock = new object();

        public PrinterMonitorCollection()
        { _collection = new List<IPrinterMonitor>(); }

        /// <summary>
        /// Returns the first monitor whose name matches exactly, or null if none does. Add does not
        /// reject duplicate names, so any later monitor with the same name is never found here.
        /// </summary>
        public IPrinterMonitor GetPrinterMonitor(string PrinterName)
        {
            lock (_collectionLock)
            {
                foreach (IPrinterMonitor i in _collection)
                    if (i.PrinterName == PrinterName) return i;
            }
            return null;
        }

        public bool Contains(string PrinterName)
        {
            lock (_collectionLock)
            {
                foreach (IPrinterMonitor i in _collection)
                    if (i.PrinterName == PrinterName) return true;
             }
            return false;
        }

        public bool Remove(string PrinterName)
        {
            lock (_collectionLock)
            {
                foreach (IPrinterMonitor i in _collection)
                    if (i.PrinterName == PrinterName)
                    {
                        // Returning right after the removal is needed, because continuing the
                        // foreach over the modified list would throw.
                        _collection.Remove(i);
                        return true;
                    }
            }
            return false;
        }

		public void Add(IPrinterMonitor item)
		{
			lock (_collectionLock) { _collection.Add(item); }
		}

		public void Clear()
		{
			lock (_collectionLock) { _collection.Clear(); }
		}

		public bool Contains(IPrinterMonitor item)
		{
			lock (_collectionLock) { return _collection.Contains(item); }
		}

		public void CopyTo(IPrinterMonitor[] array, int arrayIndex)
		{
			lock (_collectionLock) { _collection.CopyTo(array, arrayIndex); }
		}

		public int Count
		{
			get { lock(_collectionLock) return _collection.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(IPrinterMonitor item)
		{
            lock (_collectionLock) { return _collection.Remove(item); }
		}

        /// <summary>
        /// The list enumerator is taken outside the lock, and the same lock object is passed on to
        /// SafeEnumerator.
        /// </summary>
        public IEnumerator<IPrinterMonitor> GetEnumerator()
        { return new SafeEnumerator<IPrinterMonitor>(_collection.GetEnumerator(), _collectionLock); }

        IEnumerator IEnumerable.GetEnumerator()
        { return new SafeEnumerator<IPrinterMonitor>(_collection.GetEnumerator(), _collectionLock); }
    }
}
