namespace sessioninterfaces.Forms
{
    /// <summary>
    /// The file DirectoryCopier is working on, handed to its progress handler.
    /// </summary>
    public class CopyProgressState
    {
        private string _source;
        private string _destination;

        public CopyProgressState(string source, string destination)
        {
            this._source = source;
            this._destination = destination;
        }

        public string Source() { return this._source; }

        public string Destination() { return this._destination; }
    }
}
