using System;
using System.Collections.Generic;

namespace sessioninterfaces.Collection
{
    /// <summary>
    /// A list that reports each added and removed item through its events.
    /// </summary>
    public interface ICollection<T> : IEnumerable<T>
    {
        event EventHandler<CollectionChangedEventArgs<T>> AddEvent;
        event EventHandler<CollectionChangedEventArgs<T>> RemoveEvent;

        void Add(T item);
        void AddRange(IEnumerable<T> items);
        bool Contains(T item);
        void Remove(T item);
        void RemoveAt(int index);
        void Clear();
        T this[int index] { get; set; }
        int Count { get; }
    }
}
