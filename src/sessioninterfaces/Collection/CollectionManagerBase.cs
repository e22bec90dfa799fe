using EllaVanLib;
using sessioninterfaces;

namespace sessioninterfaces.Collection
{
    public abstract class CollectionManagerBase<TClass, TCollection> where TCollection : new()
    {
        TCollection collection;

        public abstract void Load();
        public abstract void Save();

        protected CollectionManagerBase()
        {
            collection = new TCollection();
        }

        public TCollection Collection
        {
            get { return collection; }
        }
    }
}
