using System;
using System.Net;
using System.Xml.Serialization;

namespace sessioninterfaces.ComputerCollectionTypes
{
    /// <summary>
    /// An IPv4 address held as a number with the first octet highest, so addresses compare and
    /// subtract in address order. Written to XML as its dotted text.
    /// </summary>
    [Serializable]
    public class IP
    {
        uint _value;

        public IP()
        {
        }

        /// <summary>
        /// Anything but four bytes (an empty address box) gives 0.0.0.0.
        /// </summary>
        public IP(byte[] bytes)
        {
            if (bytes != null && bytes.Length == 4)
                _value = ((uint)bytes[0] << 24) | ((uint)bytes[1] << 16) | ((uint)bytes[2] << 8) | bytes[3];
        }

        public IP(IPAddress address)
            : this(address.GetAddressBytes())
        {
        }

        [XmlIgnore]
        public uint UInt
        {
            get { return _value; }
            set { _value = value; }
        }

        [XmlText]
        public string Address
        {
            get { return ToString(); }
            set { _value = new IP(IPAddress.Parse(value)).UInt; }
        }

        public byte[] ToBytes()
        {
            return new byte[] { (byte)(_value >> 24), (byte)(_value >> 16), (byte)(_value >> 8), (byte)_value };
        }

        public override string ToString()
        {
            return new IPAddress(ToBytes()).ToString();
        }

        public override bool Equals(object other)
        {
            return (other != null && other.GetType() == GetType()) ? _value == ((IP)other)._value : false;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }
    }
}
