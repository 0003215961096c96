/*
 * Keeps the synchronizer's jobs in a list guarded by one lock object. Each ICollection member
 * takes the lock for its single step, while enumeration holds the same lock from GetEnumerator
 * until the enumerator is disposed. A foreach therefore blocks every other member on other threads
 * until the loop ends. The looping thread itself can still enter, because Monitor is reentrant.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// The synchronizer's active jobs, in the order they began.
    /// </summary>
    internal class SyncJobCollection : ICollection<SyncJob>
    {
        protected List<SyncJob> _collection = new List<SyncJob>();
        protected object _collectionLock = new object();

        /// <summary>
        /// Linear search: returns the first job with that id, or null when none matches.
        /// </summary>
        public SyncJob GetSyncJob(int SyncJobId)
        {
            lock (_collectionLock)
            {
                foreach (SyncJob job in _collection)
                    if (job.SyncJobId == SyncJobId) return job;
            }
            return null;
        }

        /// <summary>
        /// If the looping thread adds or removes inside a foreach, the list changes under its
        /// enumerator, and List then throws on the next MoveNext.
        /// </summary>
        public void Add(SyncJob item)
        {
            lock (_collectionLock) { _collection.Add(item); }
        }

        public void Clear()
        {
            lock (_collectionLock) { _collection.Clear(); }
        }

        public bool Contains(SyncJob item)
        {
            lock (_collectionLock) { return _collection.Contains(item); }
        }

        public void CopyTo(SyncJob[] array, int arrayIndex)
        {
            lock (_collectionLock) { _collection.CopyTo(array, arrayIndex); }
        }

        public int Count
        {
            get { lock (_collectionLock) return _collection.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(SyncJob item)
        {
            lock (_collectionLock) { return _collection.Remove(item); }
        }

        /// <summary>
        /// The lock is taken in SafeEnumerator's constructor, so every enumerator obtained here
        /// must be disposed. Otherwise the lock stays held and all other threads block on the
        /// collection.
        /// </summary>
        public IEnumerator<SyncJob> GetEnumerator()
        { return new SafeEnumerator<SyncJob>(_collection.GetEnumerator(), _collectionLock); }

        IEnumerator IEnumerable.GetEnumerator()
        { return new SafeEnumerator<SyncJob>(_collection.GetEnumerator(), _collectionLock); }
    }

    /// <summary>
    /// Enumerates a collection while holding its lock; the lock is released when the enumeration
    /// is disposed (the end of a foreach).
    /// </summary>
    internal class SafeEnumerator<T> : IEnumerator<T>
    {
        private readonly IEnumerator<T> _inner;
        private readonly object _lock;
        private bool _locked;

        /// <summary>
        /// Monitor.Exit must run on the thread that called Monitor.Enter, so the enumerator has to
        /// be disposed on the thread that created it.
        /// </summary>
        public SafeEnumerator(IEnumerator<T> inner, object collectionLock)
        {
            _inner = inner;
            _lock = collectionLock;
            Monitor.Enter(_lock);
            _locked = true;
        }

        public T Current
        {
            get { return _inner.Current; }
        }

        object IEnumerator.Current
        {
            get { return _inner.Current; }
        }

        public bool MoveNext()
        {
            return _inner.MoveNext();
        }

        public void Reset()
        {
            _inner.Reset();
        }

        /// <summary>
        /// _locked makes a second Dispose do nothing instead of releasing the lock twice.
        /// </summary>
        public void Dispose()
        {
            if (_locked)
            {
                _locked = false;
                Monitor.Exit(_lock);
            }
        }
    }
}
