/*
 * Collects NetAppReportItem entries, each a message text paired with a MessageBoxIcon, in a list
 * that AddItem appends to and ProblemList exposes or replaces.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace sessioninterfaces.DiscoveryControls
{
    public class NetAppReport
    {

        public NetAppReport()
        {
        }

        private List<NetAppReportItem> problemList_ = new List<NetAppReportItem>();

        public List<NetAppReportItem> ProblemList
        {
            get { return problemList_; }
            // After the list is replaced, later AddItem calls append to the new list.
            set { problemList_ = value; }
        }

        public void AddItem(NetAppReportItem item)
        {
            problemList_.Add(item);
        }

    }
}

namespace sessioninterfaces.DiscoveryControls
{
    public class NetAppReportItem
    {
        string text_;
        MessageBoxIcon icon_;
        /// <summary>
        /// Text and icon are stored exactly as given, with no checks.
        /// </summary>
        public NetAppReportItem(string text, MessageBoxIcon icon)
        {
            text_ = text;
            icon_ = icon;
        }

        public string Text { get { return text_; } set { text_ = value; } }

        public MessageBoxIcon Icon { get { return icon_; } set { icon_ = value; } }
    }
}
