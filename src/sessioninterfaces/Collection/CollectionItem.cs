using System.IO;

using EllaVanLib;
using sessioninterfaces;

namespace sessioninterfaces.Collection
{
    public class CollectionItem<T> : ICollectionItem<T>
    {
        protected T item;
        protected string path = string.Empty;

        public CollectionItem(string path)
        {
            this.path = path;
        }

        public CollectionItem(string path, T item)
            : this(path)
        {
            this.item = item;
        }

        public virtual void Load()
        {
            string xml = File.ReadAllText(path);
            item = XmlUtility.XmlStr2Obj<T>(xml);
        }

        public virtual void Save()
        {
            File.WriteAllText(path, XmlUtility.Obj2XmlStr<T>(item));
        }

        public void Delete()
        {
            if (File.Exists(path))
                File.Delete(path);
        }

        public T Item
        {
            get { return item; }
        }
    }
}
