/*
 * Describes sources of shared objects to audit, with per-type validation, cloning and a display
 * string. The abstract base carries XmlInclude for each concrete subtype, so XmlSerializer can
 * write and read them through a base-typed reference. A Windows file server source holds a server
 * name and either audits all shares or keeps a list of path tails relative to the server. The
 * instance and file share sources build on NameSource and check only their Name. Validate returns
 * false with a resource message; the parameterless overload discards that message.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Management;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using EllaVanLib;

namespace sessioninterfaces.ComputerCollectionTypes
{
	/// <summary>
	/// XmlSerializer throws when it meets a subtype not listed here, so a new serialized subtype
	/// must be added.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(NetAppFileServerSource))]
	[XmlInclude(typeof(ADSiteSource))]
	[XmlInclude(typeof(FilePathSource))]
	[XmlInclude(typeof(IPRangeSource))]
	[XmlInclude(typeof(WindowsFileShareSource))]
	[XmlInclude(typeof(CelerraFileServerSource))]
	[XmlInclude(typeof(WindowsFileServerSource))]
	[XmlInclude(typeof(SQLInstanceSource))]
	[XmlInclude(typeof(ADDomainSource))]
	[XmlInclude(typeof(OUSource))]
	[XmlInclude(typeof(ComputerNameSource))]
	[XmlInclude(typeof(ADContainerSource))]
	public abstract class SharedObjectSource : ICloneable
	{
		public abstract string SourceTypeName { get; }

		public abstract object Clone();

		public virtual string ToStringEx()
		{
			return ToString();
		}

		public bool Validate()
		{
			string message = null;
			return Validate(out message);
		}

		/// <summary>
		/// Validate if current configuration is data source is fully initialized.
		/// </summary>
		public virtual bool Validate(out string message)
		{
			message = string.Empty;
			return true;
		}
	}

	[Serializable]
	public class WindowsFileServerSource : SharedObjectSource
	{
		protected string serverName = string.Empty;
		protected bool auditAllShares = true;
		/// <summary>
		/// Each tail is what remains after the leading server prefix; with server "fs1", the path
		/// "\\fs1\docs" is stored as "\docs".
		/// </summary>
		protected List<string> uncPathTails = new List<string>();

		public WindowsFileServerSource()
		{}

		/// <summary>
		/// The tail list is copied so the new source and the original do not share it.
		/// </summary>
		public WindowsFileServerSource(WindowsFileServerSource wfss)
		{
			serverName = wfss.ServerName;
			auditAllShares = wfss.auditAllShares;
			uncPathTails = new List<string>(wfss.UncPathTails);
		}

		/// <summary>
		/// The server name must be assigned before AddUncPath, which checks the path prefix against
		/// it and throws ArgumentException on a mismatch.
		/// </summary>
		public WindowsFileServerSource(string serverName, string uncPath)
		{
			this.serverName = serverName;
			auditAllShares = false;

			AddUncPath(uncPath);
		}

		public override bool Validate(out string str)
		{
			str = string.Empty;
			// A whitespace-only server name counts as missing.
			if (serverName == null || serverName.Trim() == string.Empty)
			{
				str = Resources.svrRes.Shared_WindowsFileServerSourceValidateServerName;
				return false;
			}

			// When not all shares are audited, at least one path is required.
			if (!auditAllShares && uncPathTails.Count == 0)
			{
				str = Resources.svrRes.Shared_WindowsFileServerSourceValidateUncPath;
				return false;
			}

			return true;
		}

		public override object Clone()
		{
			// MemberwiseClone is shallow, so the list is replaced to keep the clone's tails
			// separate from this instance's.
			WindowsFileServerSource newObj = (WindowsFileServerSource)this.MemberwiseClone();
			newObj.UncPathTails = new List<string>(this.uncPathTails);
			return newObj;
		}

		public override string ToStringEx()
		{
			string str = null;
			if (auditAllShares)
			{
				str = string.Format(Resources.svrRes.Shared_WindowsFileServerSourceToStringExAllShares, serverName);
			}
			else
			{
				// The count shown is the number of stored tails, or zero when the server name is
				// empty.
				str = string.Format(Resources.svrRes.Shared_WindowsFileServerSourceToStringEx, serverName, GetUncPathsExt().Count);
			}
			return str;
		}

		public override string SourceTypeName
		{
			get { return string.Empty; }
		}

		public string ServerName
		{
			get { return serverName; }
			set { serverName = value; }
		}

		public bool AuditAllShares
		{
			get { return auditAllShares; }
			set { auditAllShares = value; }
		}

		/// <summary>
		/// Get a list of tree build on top of service data. ServerName, AuditAllShares and UncPathTail properties.
		/// Include NetShare UNC paths with all parents.
		/// </summary>
		public List<string> GetUncPathsExt()
		{
			// With server "fs1" and tails "\a" and "\b" this gives "\\fs1\a" and "\\fs1\b"; with
			// all shares audited it gives the single entry "\\fs1".
			List<string> uncPaths = new List<string>();

			if (string.IsNullOrEmpty(serverName))
				return uncPaths;

			if (!auditAllShares)
			{
				foreach (string path in uncPathTails)
				{
					uncPaths.Add(@"\\" + serverName + path);
				}
			}
			else
			{
				uncPaths.Add(@"\\" + serverName);
			}

			return uncPaths;
		}

		/// <summary>
		/// Get a list of tree build on top of service data. ServerName, AuditAllShares and UncPathTail properties.
		/// Do not include UNC paths with parents.
		/// </summary>
		public List<string> GetUncPaths()
		{
			// Unlike GetUncPathsExt, this ignores AuditAllShares and always returns the stored
			// tails.
			List<string> uncPaths = new List<string>();

			if (string.IsNullOrEmpty(serverName))
				return uncPaths;

			foreach (string path in uncPathTails)
			{
				uncPaths.Add(@"\\" + serverName + path);
			}

			return uncPaths;
		}

		public List<string> UncPathTails
		{
			get { return uncPathTails; }
			set { uncPathTails = value; }
		}

		public void AddUncPath(string userInput)
		{
			if (string.IsNullOrEmpty(serverName))
				throw new InvalidOperationException(Resources.svrRes.Shared_WindowsFileServerSourceAddUncPathEx1);

			// The prefix matches ignoring case, as in FileServerUserControl: "\\FS1\docs" matches server "fs1".
			if (string.IsNullOrEmpty(userInput) || !userInput.StartsWith(@"\\" + serverName, StringComparison.OrdinalIgnoreCase))
				throw new ArgumentException(Resources.svrRes.Shared_WindowsFileServerSourceAddUncPathEx2);

			// trim leading \\server string
			uncPathTails.Add(userInput.Substring(serverName.Length + 2));
		}

		/// <summary>
		/// Entries are added one by one; an invalid entry throws after the earlier ones have
		/// already been added.
		/// </summary>
		public void AddUncPath(List<string> userInput)
		{
			foreach (string str in userInput)
			{
				AddUncPath(str);
			}
		}

		public void RemoveUncPath(string userInput)
		{
			if (string.IsNullOrEmpty(serverName))
				throw new InvalidOperationException(Resources.svrRes.Shared_WindowsFileServerSourceAddUncPathEx1);

			if (string.IsNullOrEmpty(userInput) || !userInput.StartsWith(@"\\" + serverName, StringComparison.OrdinalIgnoreCase))
				throw new ArgumentException(Resources.svrRes.Shared_WindowsFileServerSourceAddUncPathEx2);

			// trim leading \\server string
			uncPathTails.Remove(userInput.Substring(serverName.Length + 2));
		}

		public override bool Equals(object other)
		{
			// Equality uses only the exact type and the server name; AuditAllShares and the tails
			// are ignored.
			return ((other != null) && other.GetType().Equals(this.GetType())) ? string.Equals(serverName, ((WindowsFileServerSource)other).ServerName) : false;
		}

		public override int GetHashCode()
		{
			return serverName == null ? 0 : serverName.GetHashCode();
		}
	}

	[Serializable]
	public partial class SQLInstanceSource : NameSource
	{
		public override bool Validate(out string str)
		{
			// A name made only of whitespace still passes this check.
			bool success = !string.IsNullOrEmpty(Name);

			str = success ? string.Empty : Resources.svrRes.Shared_SQLInstanceSourceValidate;
			return success;
		}

		public override object Clone()
		{
			// The copy is built from Name alone.
			return new SQLInstanceSource(this.Name);
		}

		public override string Hint
		{
			get { return _hint; }
		}
		
		public override string SourceTypeName
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Read from resources once, when the type is first used.
		/// </summary>
		private static string _hint = Resources.svrRes.SqlFarmSourceHint;
	}

	[Serializable]
	public partial class WindowsFileShareSource : NameSource
	{
		public override bool Validate(out string str)
		{
			str = string.Empty;
			// The name must begin with two backslashes: "\\fs1\docs" passes, "fs1\docs" fails.
			if (string.IsNullOrEmpty(Name) || !Name.StartsWith(@"\\"))
			{
				str = Resources.svrRes.Shared_WindowsFileShareSourceValidate;
				return false;
			}
			return true;
		}

		public override object Clone()
		{
			return new WindowsFileShareSource(this.Name);
		}

		public override string Hint
		{
			get { return _hint; }
		}

		public override string SourceTypeName
		{
			get { return string.Empty; }
		}

		public override bool Equals(object other)
		{
			// The static string.Equals compares the names ordinally and treats two nulls as equal.
			return ((other != null) && other.GetType().Equals(this.GetType())) ? string.Equals(Name, ((WindowsFileShareSource)other).Name) : false;
		}

		private static string _hint = Resources.svrRes.FileShareSourceHint;
	}
}
