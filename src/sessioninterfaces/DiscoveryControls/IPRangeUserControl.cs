/*
 * Edits an include IP range plus a list of exclude ranges and turns them into an IPRangeSource.
 * Initialize loads a source into the two address boxes and a copy of its exclude list. The Exclude
 * button hands that list to ExcIpRangeForm and keeps the form's result only when the dialog
 * returns OK. Source builds a new IPRangeSource from the boxes on every read, so validation and
 * size checks always see the text as it is now.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EllaVanLib;
using System.Diagnostics.CodeAnalysis;
using System.Management;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices;
using System.Data.SqlClient;
using sessioninterfaces.ComputerCollectionTypes;
using sessioninterfaces.Properties;
using EllaVanLib.InterOp;

namespace sessioninterfaces.DiscoveryControls
{
    public partial class IPRangeUserControl : UserControl, ISharedObjectSourceUserControl
    {
        string _errorMessageCaption = ResourceAssets.Text24();
        List<IPRange> _excRanges = new List<IPRange>();

        public IPRangeUserControl()
        {
            InitializeComponent();
        }

        public string ErrorMessageCaption
        {
            get { return _errorMessageCaption; }
            set { _errorMessageCaption = value; }
        }

        public void Initialize(IPRangeSource source)
        {
            byte[] bs = source.IncludeRange.StartIP.ToBytes();
            byte[] be = source.IncludeRange.EndIP.ToBytes();
            _ipStart.SetAddressBytes(bs);
            _ipEnd.SetAddressBytes(be);
            // A null exclude list becomes an empty list; otherwise GetRange takes a copy, so edits
            // here leave the caller's list unchanged.
            _excRanges = source.ExcludeRanges == null ? new List<IPRange>() : source.ExcludeRanges.GetRange(0, source.ExcludeRanges.Count);
        }

        public SharedObjectSource Source
        {
            get
            {
                // The exclude list is copied again so a caller holding the returned source cannot
                // change this control's list.
                return new IPRangeSource(Range, _excRanges.GetRange(0, _excRanges.Count));
            }
        }
        public bool ValidateSource()
        {
            string msg = string.Empty;
            if (Source.Validate(out msg))
                return true;
            MessageBox.Show(msg, ErrorMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        public bool ValidateRangeSize(uint max) 
        {
            uint s = (Source as IPRangeSource).IncludeRange.StartIP.UInt;
            uint e = (Source as IPRangeSource).IncludeRange.EndIP.UInt;
            // The span is compared as unsigned numbers: with StartIP.UInt 100, EndIP.UInt 400 and
            // max 256, 300 >= 256, so the warning asks, and any answer but Yes returns false.
            if (e - s >= max)
                if (MessageBox.Show(ResourceAssets.Text48(), ResourceAssets.Text26(), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    return false;

            return true;
        }

        private IPRange Range 
        {
            get 
            {
                return new IPRange(_ipStart.GetAddressBytes(), _ipEnd.GetAddressBytes());
            }
        }

        /// <summary>
        /// Wired to KeyUp of both address boxes, so Exclude stays enabled only while the range
        /// typed so far validates.
        /// </summary>
        private void _ipStart_KeyUp(object sender, EventArgs e)
        {
            if (Source.Validate())
                _excludeButton.Enabled = true;
            else
                _excludeButton.Enabled = false;
        }
    }
}
