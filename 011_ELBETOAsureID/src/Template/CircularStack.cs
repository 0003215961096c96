using System;
using System.Collections.Generic;

namespace ELBETO.AsureID.Template
{
    /// <summary>
    /// A stack-like data structure of limited size.
    /// In addition to the facilities provided by the "Stack" class, attempting to add
    /// a item to a full stack results in the bottom most item being shifted off
    /// and the newly added item being pushed on top.
    /// </summary>
    /// <typeparam name="T">The object type to store.</typeparam>
    public class CircularStack<T>
    {
        /// <summary>
        /// Only sets the starting buffer size. The constructor then resets the capacity to
        /// maxCapacity.
        /// </summary>
        public static int DEFAULT_MAX_SIZE = 100;

        private List<T> internalList = new List<T>(CircularStack<T>.DEFAULT_MAX_SIZE);
        
        /// <summary>
        /// Main constructor.
        /// </summary>
        /// <param name="maxCapacity">The maximum number of items to store.</param>
        public CircularStack(int maxCapacity)
        {
            MaxCapacity = maxCapacity;
        }

        /// <summary>
        /// Gets/Sets the maximum numer of items to store.
        /// </summary>
        public int MaxCapacity
        {
            // The maximum size is the list's Capacity. Setting it below Count throws
            // ArgumentOutOfRangeException, and a value of 0 means every Push drops nothing and
            // fails on index 0.
            get { return internalList.Capacity; }
            set { internalList.Capacity = value; }
        }

        /// <summary>
        /// Gets the number of items currently in the stack.
        /// </summary>
        public int Count
        {
            get { return internalList.Count; }
        }

        /// <summary>
        /// Adds an item to the top of the stack. If the stack is currently full the
        /// bottom most item will be shifted off and returned.
        /// </summary>
        /// <param name="item">The item to add.</param>
        /// <returns>The item that was removed from the bottom of the stack (if when max capacity), or the default value for the type T.</returns>
        public T Push(T item)
        {
            if (internalList.Count < this.MaxCapacity)
            {
                internalList.Add(item);
                return default(T);
            }
            else
            {
                // When full, the oldest item is dropped and returned. This is O(n), because
                // RemoveAt(0) shifts every remaining item.
                T droppedItem = internalList[0];
                internalList.RemoveAt(0);
                internalList.Add(item);
                return droppedItem;
            }
        }

        /// <summary>
        /// Removes and returns the next item at the top of the stack.
        /// </summary>
        /// <returns>The item on the next item on the stack or default(T) if the stack is empty.</returns>
        public T Pop()
        {
            if (internalList.Count > 0)
            {
                T item = internalList[internalList.Count - 1];
                internalList.RemoveAt(internalList.Count - 1);
                return item;
            }

            // Callers cannot tell an empty stack from a stored default value. For reference types,
            // both return null.
            return default(T);
        }

        /// <summary>
        /// Removes all items from the stack. Resets the item count to zero.
        /// </summary>
        public void Clear()
        {
            internalList.Clear();
        }
    }
}
