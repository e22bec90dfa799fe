namespace sessioninterfaces.Forms
{
    /// <summary>
    /// What DirectoryCopier does with its source items.
    /// </summary>
    public enum Mode
    {
        Copy,
        Move
    }
}
