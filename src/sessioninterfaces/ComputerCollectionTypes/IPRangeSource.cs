using System;
using System.Collections.Generic;
using System.Linq;

namespace sessioninterfaces.ComputerCollectionTypes
{
    /// <summary>
    /// Computers found in a range of IP addresses, less the excluded ranges.
    /// </summary>
    [Serializable]
    public class IPRangeSource : SharedObjectSource
    {
        IPRange _includeRange = new IPRange();
        List<IPRange> _excludeRanges = new List<IPRange>();

        public IPRangeSource()
        {
        }

        public IPRangeSource(IPRange includeRange, List<IPRange> excludeRanges)
        {
            _includeRange = includeRange;
            _excludeRanges = excludeRanges;
        }

        public IPRange IncludeRange
        {
            get { return _includeRange; }
            set { _includeRange = value; }
        }

        public List<IPRange> ExcludeRanges
        {
            get { return _excludeRanges; }
            set { _excludeRanges = value; }
        }

        public override bool Validate(out string str)
        {
            str = string.Empty;
            if (_includeRange == null || !_includeRange.Validate())
            {
                str = TextResources.Text14();
                return false;
            }
            return true;
        }

        public override object Clone()
        {
            return new IPRangeSource(Copy(_includeRange), _excludeRanges == null ? null : _excludeRanges.ConvertAll(Copy));
        }

        static IPRange Copy(IPRange range)
        {
            return new IPRange(range.StartIP.ToBytes(), range.EndIP.ToBytes());
        }

        public override string SourceTypeName
        {
            get { return string.Empty; }
        }

        public override string ToString()
        {
            return _includeRange.ToString();
        }

        public override bool Equals(object other)
        {
            IPRangeSource rhs = other as IPRangeSource;
            if (rhs == null || other.GetType() != GetType() || !Equals(_includeRange, rhs._includeRange))
                return false;
            // A missing exclude list is the same as an empty one.
            return (_excludeRanges ?? new List<IPRange>()).SequenceEqual(rhs._excludeRanges ?? new List<IPRange>());
        }

        public override int GetHashCode()
        {
            return _includeRange == null ? 0 : _includeRange.GetHashCode();
        }
    }
}
