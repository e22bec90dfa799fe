using System;
using sessioninterfaces.Properties;

namespace sessioninterfaces.ComputerCollectionTypes
{
    /// <summary>
    /// Computers named in a text file, one name a line; the source keeps the file's path.
    /// </summary>
    [Serializable]
    public class FilePathSource : SharedObjectSource
    {
        string _path = string.Empty;

        public FilePathSource()
        {
        }

        public FilePathSource(string path)
        {
            _path = path;
        }

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        public override bool Validate(out string str)
        {
            str = string.Empty;
            if (string.IsNullOrEmpty(_path))
            {
                str = DiscoveryRes.PleaseSpecifyFileName;
                return false;
            }
            return true;
        }

        public override object Clone()
        {
            return new FilePathSource(_path);
        }

        public override string SourceTypeName
        {
            get { return string.Empty; }
        }

        public override string ToString()
        {
            return _path;
        }

        public override bool Equals(object other)
        {
            return (other != null && other.GetType() == GetType()) ? string.Equals(_path, ((FilePathSource)other).Path, StringComparison.OrdinalIgnoreCase) : false;
        }

        public override int GetHashCode()
        {
            return _path == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(_path);
        }
    }
}
