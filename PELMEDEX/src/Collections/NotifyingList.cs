/*
 * Every change made through the Collection<T> insert, set, remove and clear hooks ends by raising
 * Modified, after the base class has applied it. Find and FindAll scan the items in order with a
 * predicate, and ToArray copies them out; none of these three raise the event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PELMEDEX.Collections
{
    /// <summary>
    /// A list that raises <see cref="Modified"/> whenever an item is added, removed or replaced,
    /// or the list is cleared.
    /// </summary>
    [Serializable]
    public class NotifyingList<T> : Collection<T>
    {
        /// <summary>
        /// The event's backing field is left out of binary serialization, so a deserialized list
        /// starts with no subscribers.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Modified;

        public NotifyingList()
        {
        }

        public T Find(Predicate<T> match)
        {
            foreach (T item in this)
            {
                if (match(item))
                {
                    return item;
                }
            }
            // With no match this returns default(T), which cannot be told apart from a matching
            // item equal to default(T).
            return default(T);
        }

        public List<T> FindAll(Predicate<T> match)
        {
            List<T> found = new List<T>();
            foreach (T item in this)
            {
                if (match(item))
                {
                    found.Add(item);
                }
            }
            return found;
        }

        public T[] ToArray()
        {
            T[] items = new T[Count];
            CopyTo(items, 0);
            return items;
        }

        protected virtual void OnModified()
        {
            if (Modified != null)
            {
                Modified(this, EventArgs.Empty);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            // The event comes after the base call, so an insert that throws, such as one at a bad
            // index, raises nothing.
            base.InsertItem(index, item);
            OnModified();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            OnModified();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnModified();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnModified();
        }
    }

    /// <summary>
    /// A <see cref="NotifyingList{T}"/> of objects.
    /// </summary>
    [Serializable]
    public class NotifyingList : NotifyingList<object>
    {
    }
}
