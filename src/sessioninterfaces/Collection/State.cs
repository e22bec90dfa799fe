namespace sessioninterfaces.Collection
{
    /// <summary>
    /// What last happened to an item that CollectionManager tracks.
    /// </summary>
    public enum State
    {
        Added,
        Removed
    }
}
