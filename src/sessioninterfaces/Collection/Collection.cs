using System;
using System.Collections.Generic;
using System.IO.Compression;

using EllaVanLib;
using sessioninterfaces;

namespace sessioninterfaces.Collection
{
    public class Collection<T> : System.Collections.Generic.ICollection<T>, ICollection<T>
    {
        List<T> collection = new List<T>();

        /// <summary>
        /// Occurs when Item Added to collection
        /// </summary>
        public event EventHandler<CollectionChangedEventArgs<T>> AddEvent;
        /// <summary>
        /// Occurs when Item Removed from collection
        /// </summary>
        public event EventHandler<CollectionChangedEventArgs<T>> RemoveEvent;

        public Collection()
        {
        }

        public void Add(T item)
        {
            collection.Add(item);
            OnAddEvent(new CollectionChangedEventArgs<T>(item));
        }

        public void AddRange(IEnumerable<T> items)
        {
            collection.AddRange(items);
        }

        public bool Contains(T item)
        {
            return collection.Contains(item);
        }

        public void Remove(T item)
        {
            if (collection.Remove(item))
                OnRemoveEvent(new CollectionChangedEventArgs<T>(item));
        }

        public void RemoveAt(int index)
        {
            T x = collection[index];
            collection.RemoveAt(index);
            OnRemoveEvent(new CollectionChangedEventArgs<T>(x));

        }

        public void Clear()
        {
            foreach (T item in collection) {
                OnRemoveEvent(new CollectionChangedEventArgs<T>(item));
            }
            collection.Clear();
        }

        public T this[int index]
        {
            get
            {
                return collection[index];
            }
            set
            {
                collection[index] = value;
            }
        }

        protected void OnAddEvent(CollectionChangedEventArgs<T> e)
        {
            if (AddEvent != null)
                AddEvent(this, e);
        }

        protected void OnRemoveEvent(CollectionChangedEventArgs<T> e) {
            if (RemoveEvent != null)
                RemoveEvent(this, e);
        }

        #region IEnumerable<T> Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return collection.GetEnumerator();
        }

        #endregion

        #region ICollection<T> Members

        public void CopyTo(T[] array, int arrayIndex)
        {
            throw new Exception(ExceptionsConstants.NOT_IMPLEMENTED_EXCEPTION);
        }

        public int Count
        {
            get { return collection.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        bool System.Collections.Generic.ICollection<T>.Remove(T item)
        {
            return collection.Remove(item);
        }

        #endregion


        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return collection.GetEnumerator();
        }

        #endregion
    }

    public class CollectionChangedEventArgs<T>:EventArgs
    {
        T element;

        public CollectionChangedEventArgs(T element)
        {
            this.element = element;
        }


        public T Element
        {
            get { return element; }
        }
    }
}
