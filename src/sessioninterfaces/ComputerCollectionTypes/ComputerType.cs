using System;

namespace sessioninterfaces.ComputerCollectionTypes
{
    /// <summary>
    /// Kinds of computers an AD source selects; a source may combine several.
    /// </summary>
    [Flags]
    [Serializable]
    public enum ComputerType
    {
        None = 0,
        DomainControllers = 1,
        MemberServers = 2,
        /// <summary>
        /// A server that is not a domain controller, as discovery names it; the same as MemberServers.
        /// </summary>
        OrdinaryServers = MemberServers,
        Workstations = 4
    }
}
