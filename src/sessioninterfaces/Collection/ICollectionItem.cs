namespace sessioninterfaces.Collection
{
    /// <summary>
    /// An item kept in a file: loaded from it, saved to it and deleted with it.
    /// </summary>
    public interface ICollectionItem<T>
    {
        void Load();
        void Save();
        void Delete();
        T Item { get; }
    }
}
