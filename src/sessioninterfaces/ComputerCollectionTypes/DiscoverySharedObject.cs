/*
 * Pairs a Platform with a SharedObjectSource and lets XML deserialization rebuild that pair from
 * two string elements. The Type setter maps "Computer", "FileShare" and "SQLServer" to entries 4,
 * 5 and 6 of PlatformCollection.DefaulCollection. The Name setter then builds the matching source
 * for platform ID 4, 5 or 6. Because the elements may arrive in either order, Name stores the raw
 * value and Type replays it once the platform is known. Both getters return null, so these two
 * properties only carry data into an object.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace sessioninterfaces.ComputerCollectionTypes
{
    [Serializable]
    public class DiscoverySharedObject : ICloneable
    {
        /// <summary>
        /// Last value given to Name, kept so the Type setter can rebuild the source once the
        /// platform has been chosen.
        /// </summary>
        string name;

        [XmlElement(ElementName = "Name")]
        public string Name
        {
            get
            {
                return null;
            }
            set
            {
                // With no platform yet, the value is only stored. An ID other than 4, 5 or 6
                // leaves _source unchanged.
                if (_platform != null)
                {
                    switch (_platform.ID)
                    {
                        case 4:
                            {
                                _source = new ComputerNameSource(value);
                                break;
                            }
                        case 6:
                            {
                                _source = new SQLInstanceSource(value);
                                break;
                            }
                        case 5:
                            {
                                _source = new WindowsFileShareSource(value);
                                break;
                            }
                    }
                }
                name = value;
            }
        }

        [XmlElement(ElementName = "Type")]
        public string Type
        {
            get { return null; }
            set
            {
                // Matching is case-sensitive; an unrecognised string leaves the platform as it
                // was.
                switch (value)
                {
                    case "Computer":
                        {
                            _platform = PlatformCollection.DefaulCollection[4];
                            break;
                        }
                    case "FileShare":
                        {
                            _platform = PlatformCollection.DefaulCollection[5];
                            break;
                        }
                    case "SQLServer":
                        {
                            _platform = PlatformCollection.DefaulCollection[6];
                            break;
                        }
                }

                // If name was set earlier and type was not instantiated correctly
                if (name != null)
                {
                    // Re-runs the Name setter now that _platform is set, so input with Name before
                    // Type still gets the right source. Example: Name "srv01" followed by Type
                    // "Computer" ends with a ComputerNameSource for "srv01".
                    Name = name;
                }
            }
        }

        private Platform _platform;
        public Platform Platform
        {
            get { return _platform; }
            set { _platform = value; }
        }

        private SharedObjectSource _source;
        public SharedObjectSource Source
        {
            get { return _source; }
            set { _source = value; }
        }

        /// <summary>
        /// Leaves platform, source and name null until the property setters fill them.
        /// </summary>
        private DiscoverySharedObject()
        {
        }

        public DiscoverySharedObject(Platform platform, SharedObjectSource source)
        {
            _platform = platform;
            _source = source;
        }

        /// <summary>
        /// Equal only when the runtime type matches and both Platform and Source are equal by their
        /// own Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }
            DiscoverySharedObject objToCompare = (DiscoverySharedObject)obj;
            return objToCompare.Platform.Equals(Platform) && objToCompare.Source.Equals(Source);
        }
        
        /// <summary>
        /// XORs the same two members that Equals compares, so equal objects get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return _source.GetHashCode() ^ _platform.GetHashCode();
        }

        /// <summary>
        /// Shares the Platform reference but clones the source, so the copy's source can change on
        /// its own.
        /// </summary>
        public object Clone()
        {
            return new DiscoverySharedObject(_platform, (SharedObjectSource) _source.Clone());
        }

        public override string ToString()
        {
            string format = "source {0} of type {1}";
            return string.Format(format, _source, _platform.Name);
        }
    }
}
