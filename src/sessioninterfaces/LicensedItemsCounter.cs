/*
 * Defines product working modes, numbered 0 to 2 in declaration order, and a callback that returns
 * an integer for a list of licensed items.
 */
using System.Collections.Generic;


namespace sessioninterfaces
{
    public enum ProductWorkingType
    {
        Viewer = 0,
        DataCollecting,
        DBImporting
        
    }

    public delegate int LicensedItemsCounter(List<LicensedItem> items);
}
