using System;
using System.Collections.Generic;

namespace sessioninterfaces.Collection
{
    public class CollectionManager<T>
    {
        protected Dictionary<T, State> shadow = new Dictionary<T, State>();
        protected Collection<T> collection = new Collection<T>();

        protected CollectionManager()
        {
            Collection.AddEvent += new EventHandler<CollectionChangedEventArgs<T>>
                    (delegate(object data, CollectionChangedEventArgs<T> e)
                    {
                        if (!shadow.ContainsKey(e.Element))
                            shadow.Add(e.Element, State.Added);
                        else
                            shadow[e.Element] = State.Added;
                    }
                    );

            Collection.RemoveEvent += new EventHandler<CollectionChangedEventArgs<T>>(
                delegate(object data, CollectionChangedEventArgs<T> e)
                {
                    if (!shadow.ContainsKey(e.Element))
                        shadow.Add(e.Element, State.Removed);
                    else
                        shadow[e.Element] = State.Removed;
                }
                );
        }

        public void Add(T item)
        {
            shadow[item] = State.Added;
            this.Collection.Add(item);
        }

        public bool Contains(T item)
        {
            return this.Collection.Contains(item);
        }

        public void Remove(T item)
        {
            if (this.Collection.Contains(item))
                shadow[item] = State.Removed;

            this.Collection.Remove(item);
        }

        public void RemoveAt(int index)
        {
            shadow[this.Collection[index]] = State.Removed;
            this.Collection.RemoveAt(index);
        }

        public void Clear()
        {
            foreach (T item in this.Collection)
            {
                shadow[item] = State.Removed;
            }
            this.Collection.Clear();
        }

        public Collection<T> Collection
        {
            get { return this.collection; }
        }
    }
}
