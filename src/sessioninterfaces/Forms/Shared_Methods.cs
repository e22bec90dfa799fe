namespace sessioninterfaces.Forms
{
    public static class Shared_Methods
    {
        /// <summary>
        /// The total size in bytes of the files in a folder and its subfolders.
        /// </summary>
        public static long FolderSize(string path)
        {
            long size = 0;
            foreach (string file in System.IO.Directory.GetFiles(path, "*", System.IO.SearchOption.AllDirectories))
            {
                size += new System.IO.FileInfo(file).Length;
            }
            return size;
        }
    }
}
