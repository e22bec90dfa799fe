/*
 * Defines the kinds of monitored systems and the list that holds them, with an integer ID as each
 * kind's identity for equality and hashing. Load starts from the built-in defaults and adds
 * entries from an XML settings file under the common application data folder. It skips any saved
 * entry whose ID or name is already present and marks the added ones editable. Save writes back
 * only editable entries, so the built-in kinds are never stored and are rebuilt on every load.
 * File or parse errors are traced and leave whatever was merged so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaVanLib;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using EllaVanLib.Common;

namespace sessioninterfaces.ComputerCollectionTypes
{
	[Serializable]
	public class Platform
	{
		public Platform()
		{
		}

		/// <summary>
		/// The description is set to an empty string rather than left null.
		/// </summary>
		public Platform(string name, int id, bool editable, bool isSyslog)
		{
			_name = name;
			_id = id;
			_editable = editable;
			_isSyslog = isSyslog;
			_description = string.Empty;
		}

		public Platform(string name, int id, bool editable, bool isSyslog, string description)
		{
			_name = name;
			_id = id;
			_editable = editable;
			_isSyslog = isSyslog;
			_description = description;
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public int ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public Icon Icon
		{
			get
			{
				// The resource key is the enum member name for the ID; an ID with no member gives
				// its digits (42 gives "42"), and a missing resource falls back to Icon01.
				Icon icon = ResourceAssets.GetResourceManager().GetObject(((PredefinedPlatform)_id).ToString()) as Icon;
				if (icon != null)
					return icon;
				return ResourceAssets.Icon01();
			}
		}

		/// <summary>
		/// Not written to XML, so a deserialized entry keeps the field default of true, and Load
		/// also sets it explicitly.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public bool Editable
		{
			get { return _editable; }
			set { _editable = value; }
		}

		public bool IsSyslog
		{
			get { return _isSyslog; }
			set { _isSyslog = value; }
		}

		/// <summary>
		/// Nulls sort after every non-null platform and two nulls compare equal; for example IDs 3,
		/// null, 1 sort to 1, 3, null.
		/// </summary>
		public static int CompareByID(Platform x, Platform y)
		{
			if (x == null && y == null)
				return 0;
			if (x == null && y != null)
				return 1;
			if (x != null && y == null)
				return -1;

			return x.ID.CompareTo(y.ID);
		}

		public static int CompareByName(Platform x, Platform y)
		{
			if (x == null && y == null)
				return 0;
			if (x == null && y != null)
				return 1;
			if (x != null && y == null)
				return -1;

			// Name must be non-null on a non-null platform; the comparison is culture-sensitive.
			return x.Name.CompareTo(y.Name);
		}

		public override bool Equals(object obj)
		{
			// The runtime types must match exactly, so an instance of a subclass never equals a
			// plain Platform.
			if (obj == null || (obj.GetType() != GetType()))
				return false;

			Platform pl2 = (Platform)obj;
			// Only the ID is compared: two entries with different names but ID 7 are equal, and
			// GetHashCode below agrees.
			return this.ID == pl2.ID;
		}

		public override int GetHashCode()
		{
			return this.ID.GetHashCode();
		}

		public bool Equals(PredefinedPlatform other)
		{
			// Compares against the enum member's integer value.
			return this.ID == (int)other;
		}

		#region Internal vars

		private string _name;
		private int _id;
		private bool _isSyslog;
		private string _description;
		/// <summary>
		/// Instances made by the parameterless constructor, as during deserialization, start out
		/// editable.
		/// </summary>
		private bool _editable = true;

		#endregion

		public override string ToString()
		{
			return Name;
		}
	}

	[Serializable]
	public class PlatformCollection : ICollection<Platform>
	{
		/// <summary>
		/// Instances come only from DefaulCollection, and Load builds on that.
		/// </summary>
		private PlatformCollection()
		{
		}

		private static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Ellavan Auditor\Sessions\Server\PlatformCollection.cfg");
		
		public static PlatformCollection Load()
		{
			// default values
			PlatformCollection collection = DefaulCollection;

			if (File.Exists(FilePath))
			{
				try
				{
					string content = File.ReadAllText(FilePath);

					List<Platform> list = XmlUtility.XmlStr2Obj<List<Platform>>(content);

					// merge default and saved collections
					foreach (Platform pl in list)
					{
						// Contains matches on ID or name, so a saved entry with ID 500 named
						// "Workstation" is dropped because a default already uses that name.
						if (!collection.Contains(pl))
						{
							pl.Editable = true;
							collection._platforms.Add(pl);
						}
					}
				}
				catch (Exception exc)
				{
					Trace.TraceError("Reading platform collection failed. {0}", new object[] { exc.Message });
				}
			}

			return collection;
		}

		public static PlatformCollection DefaulCollection
		{
			get
			{
				// The collection initializer calls Add, which throws on a repeated ID or name, and
				// every default passes editable false so Save leaves it out.
				return new PlatformCollection()
				{
					new Platform("Workstation", (int)PredefinedPlatform.Workstation, false, true, ResourceAssets.Text37()),
					new Platform("Terminal", (int)PredefinedPlatform.Terminal, false, true, ResourceAssets.Text42()),
					new Platform("AD Logon", (int)PredefinedPlatform.ADLogon, false, true, ResourceAssets.Text43()),
					new Platform("Windows File Server", (int)PredefinedPlatform.WindowsFileServer, false, false, ResourceAssets.Text45()),
					new Platform("NetApp Filer", (int)PredefinedPlatform.NetAppFilerOntap, false, false, ResourceAssets.Text44()),
					new Platform("NetApp Filer 7", (int)PredefinedPlatform.NetAppFilerOntap7, false, false, ResourceAssets.Text41()),
					new Platform("Exchange 2010", (int)PredefinedPlatform.Exchange2010, false, false, ResourceAssets.Text39()),
					new Platform("SharePoint", (int)PredefinedPlatform.SharePoint, false, false, ResourceAssets.Text38()),
					new Platform("VMware", (int)PredefinedPlatform.VMWare, false, false, ResourceAssets.Text40()),
					new Platform("EMC Isilon", (int)PredefinedPlatform.EMCIsilon, false, false, ResourceAssets.Text46()),
					new Platform("Syslog", (int)PredefinedPlatform.Syslog, false, true, ResourceAssets.Text43())
				};
			}
		}

		public void Save()
		{
			List<Platform> platforms;

			try
			{
				// caclulate stored platform collection
				platforms = _platforms.FindAll(pl => pl.Editable);

				string content = XmlUtility.Obj2XmlStr(platforms);
				XmlUtility.WriteToFile(content, FilePath);
			}
			catch (Exception exc)
			{
				Trace.TraceError("Saving platform collection failed. {0}", new object[] { exc.Message });
			}
		}

		public void SortById()
		{
			// List.Sort is unstable, so entries that compare equal may change their relative
			// order.
			_platforms.Sort(new Comparison<Platform>(Platform.CompareByID));
		}

		public void SortByName()
		{
			_platforms.Sort(new Comparison<Platform>(Platform.CompareByName));
		}

		/// <summary>
		/// The argument is a platform ID, not a position: collection[0] searches for ID 0 rather
		/// than returning the first element.
		/// </summary>
		public Platform this[int ID]
		{
			get
			{
				foreach (Platform pl in _platforms)
				{
					if (pl.ID == ID)
						return pl;
				}
				throw new ArgumentOutOfRangeException(string.Format("No platform with id {0} found in collection.", ID.ToString()));
			}
		}

		public Platform this[string name]
		{
			get
			{
				foreach (Platform pl in _platforms)
				{
					// The name match is exact and case-sensitive.
					if (pl.Name == name)
						return pl;
				}
				throw new ArgumentOutOfRangeException(string.Format("No platform found with name: {0}.", name.ToString()));
			}
		}

		#region ICollection<Platform> Members

		public void Add(Platform item)
		{
			// A duplicate ID or a duplicate name is rejected with a plain Exception.
			if (Contains(item)) throw new Exception("The platform has already been added");
			_platforms.Add(item);
		}

		public void Clear()
		{
			_platforms.Clear();
		}

		public bool Contains(Platform item)
		{
			foreach (Platform pl in _platforms)
			{
				// This looser test, ID or name, is stricter on adding than Equals, which compares
				// ID alone.
				if (pl.ID == item.ID || pl.Name == item.Name)
					return true;
			}
			return false;
		}

		public void CopyTo(Platform[] array, int arrayIndex)
		{
			_platforms.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return _platforms.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(Platform item)
		{
			// List.Remove uses Platform.Equals, so any platform of the same type and ID removes
			// the stored entry.
			return _platforms.Remove(item);
		}

		#endregion

		#region IEnumerable<Platform> Members

		public IEnumerator<Platform> GetEnumerator()
		{
			return _platforms.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _platforms.GetEnumerator();
		}

		#endregion

		#region Internal vars
		private List<Platform> _platforms = new List<Platform>();
		#endregion
	}
}
