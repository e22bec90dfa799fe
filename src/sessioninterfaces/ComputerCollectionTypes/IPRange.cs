using System;

namespace sessioninterfaces.ComputerCollectionTypes
{
    /// <summary>
    /// A range of IPv4 addresses from StartIP to EndIP, both included.
    /// </summary>
    [Serializable]
    public class IPRange
    {
        IP _start = new IP();
        IP _end = new IP();

        public IPRange()
        {
        }

        public IPRange(byte[] start, byte[] end)
        {
            _start = new IP(start);
            _end = new IP(end);
        }

        public IP StartIP
        {
            get { return _start; }
            set { _start = value; }
        }

        public IP EndIP
        {
            get { return _end; }
            set { _end = value; }
        }

        /// <summary>
        /// An empty start (0.0.0.0) or an end before the start is rejected; one address is a range.
        /// </summary>
        public bool Validate()
        {
            return _start.UInt != 0 && _start.UInt <= _end.UInt;
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", _start, _end);
        }

        public override bool Equals(object other)
        {
            IPRange rhs = other as IPRange;
            return rhs != null && other.GetType() == GetType() && Equals(_start, rhs._start) && Equals(_end, rhs._end);
        }

        public override int GetHashCode()
        {
            return _start.GetHashCode() ^ (_end.GetHashCode() << 1);
        }
    }
}
