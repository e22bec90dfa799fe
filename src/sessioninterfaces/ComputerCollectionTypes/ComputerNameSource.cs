/*
 * Represents a single computer by name. Validate rejects an empty name or one holding any listed
 * punctuation character, giving a resource message through its out parameter. Hint and
 * SourceTypeName come from resources, and Clone copies only the name.
 */
using System;
using Res = sessioninterfaces.Properties.Res;

namespace sessioninterfaces.ComputerCollectionTypes
{
    [Serializable]
    public partial class ComputerNameSource : NameSource
    {
        /// <summary>
        /// Any of these characters in Name fails Validate; letters, digits, '-', '.', '_', '%' and
        /// spaces pass.
        /// </summary>
        static char[] InvalidComputerNameChars = new[] { '`', '~', '!', '@', '#', '$', '^', '&', '*', '(', ')', '=', '+', '[', ']', '{', '}', '\\', '|', ';', ':', '\'', '"', ',', '<', '>', '/', '?' };
        /// <summary>
        /// Read from resources once, when the class is first used, and shared by all instances.
        /// </summary>
        static string _hint = (ResourceAssets.Text08());
        public ComputerNameSource()
        {
        }

        public ComputerNameSource(string name)
            : base(name)
        {
        }

        #region Overrides of SharedObjectSource

        /// <summary>
        /// On success str is empty. The emptiness check runs first, so a null Name never reaches
        /// IndexOfAny.
        /// </summary>
        public override bool Validate(out string str)
        {
            str = string.Empty;

            if (string.IsNullOrEmpty(Name))
            {
                str = Res.EnterComputerName;
                return false;
            }

            if (Name.IndexOfAny(InvalidComputerNameChars) >= 0)
            {
                str = Res.InvalidComputerName;
                return false;
            }

            return true;
        }

        public override object Clone()
        {
            return new ComputerNameSource(Name);
        }

        public override string Hint
        {
            get { return _hint; }
        }

        public override string SourceTypeName
        {
            get { return ResourceAssets.Text35(); }
        }
        #endregion
    }
}
