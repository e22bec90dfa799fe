/*
 * Keeps, from a list of discovered shared objects, only those whose Platform equals one of the
 * supported platforms, meaning the same exact type and ID. The supported platforms are held as
 * given and enumerated again on every check. A null Platform matches nothing.
 */
using System.Collections.Generic;

namespace sessioninterfaces.ComputerCollectionTypes
{
	public class SharedObjectFilter
	{
		public SharedObjectFilter(IEnumerable<Platform> supportedPlatforms)
		{
			_supportedPlatforms = supportedPlatforms;
		}

		public List<DiscoverySharedObject> FilterSupportedSharedObjects(IEnumerable<DiscoverySharedObject> input)
		{
			List<DiscoverySharedObject> filtered = new List<DiscoverySharedObject>();

			foreach (DiscoverySharedObject obj in input)
			{
				if (IsSharedObjectTypeSupported(obj.Platform))
					filtered.Add(obj);
			}

			return filtered;
		}

		public bool IsSharedObjectTypeSupported(Platform platform)
		{
			foreach (Platform pl in _supportedPlatforms)
			{
				if (pl.Equals(platform))
					return true;
			}

			return false;
		}
		
		public bool IsSharedObjectSupported(DiscoverySharedObject obj)
		{
			return IsSharedObjectTypeSupported(obj.Platform);
		}

		private IEnumerable<Platform> _supportedPlatforms;
	}
}
