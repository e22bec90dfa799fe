/*
 * Turns a ComputerType flag set into a comma-separated list of resource labels, in the order
 * DC_Res, MS_Res, WS_Res. When none of these flags is set, the result is an empty string.
 */
using System.Collections.Generic;
using Res = sessioninterfaces.Properties.Res;

namespace sessioninterfaces.ComputerCollectionTypes
{
    public static class ComputerTypeHelper
    {
        public static string GetString(ComputerType value)
        {
            var sc = new List<string>();
            if (IsSet(value, ComputerType.DomainControllers))
            {
                sc.Add(Res.DC_Res);
            }
            if (IsSet(value, ComputerType.MemberServers))
            {
                sc.Add(Res.MS_Res);
            }
            if (IsSet(value, ComputerType.Workstations))
            {
                sc.Add(Res.WS_Res);
            }

            return string.Join(", ", sc.ToArray());
        }

        /// <summary>
        /// True only when every bit of flag is set in value, so a zero flag always counts as set.
        /// </summary>
        public static bool IsSet(ComputerType value, ComputerType flag)
        {
            return ((value & flag) == flag);
        }
    }
}
