using System;
using System.Drawing;
using System.Windows.Forms;

namespace sessioninterfaces.DiscoveryControls
{
    /// <summary>
    /// An IPv4 address entry control: four number fields separated by dots.
    /// </summary>
    public class IPAddressControl : UserControl
    {
        private readonly TextBox[] _fields = new TextBox[4];
        private bool _allowInternalTab;
        private bool _autoHeight = true;
        private bool _readOnly;

        public IPAddressControl()
        {
            BackColor = SystemColors.Window;
            for (int i = 0; i < _fields.Length; i++)
            {
                TextBox field = new TextBox();
                field.BorderStyle = BorderStyle.None;
                field.MaxLength = 3;
                field.TextAlign = HorizontalAlignment.Center;
                field.TabStop = false;
                int index = i;
                field.KeyPress += delegate(object sender, KeyPressEventArgs e)
                {
                    if (e.KeyChar == '.')
                    {
                        e.Handled = true;
                        if (index < _fields.Length - 1)
                            _fields[index + 1].Focus();
                    }
                    else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                        e.Handled = true;
                };
                field.TextChanged += delegate(object sender, EventArgs e)
                {
                    if (field.Text.Length == 3 && field.Focused && index < _fields.Length - 1)
                        _fields[index + 1].Focus();
                    OnTextChanged(EventArgs.Empty);
                };
                field.KeyUp += delegate(object sender, KeyEventArgs e) { OnKeyUp(e); };
                field.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
                _fields[i] = field;
                Controls.Add(field);
            }
            _fields[0].TabStop = true;
            LayoutFields();
        }

        public bool AllowInternalTab
        {
            get { return _allowInternalTab; }
            set
            {
                _allowInternalTab = value;
                for (int i = 1; i < _fields.Length; i++)
                    _fields[i].TabStop = value;
            }
        }

        public bool AutoHeight
        {
            get { return _autoHeight; }
            set { _autoHeight = value; LayoutFields(); }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                foreach (TextBox field in _fields)
                    field.ReadOnly = value;
            }
        }

        public override string Text
        {
            get
            {
                return string.Join(".", Array.ConvertAll(_fields, f => f.Text));
            }
            set
            {
                string[] parts = (value ?? string.Empty).Split('.');
                for (int i = 0; i < _fields.Length; i++)
                    _fields[i].Text = i < parts.Length ? parts[i].Trim() : string.Empty;
            }
        }

        /// <summary>
        /// The four bytes of the address; an empty or out-of-range field gives 0.
        /// </summary>
        public byte[] GetAddressBytes()
        {
            byte[] bytes = new byte[4];
            for (int i = 0; i < _fields.Length; i++)
            {
                int value;
                if (int.TryParse(_fields[i].Text, out value) && value >= 0 && value <= 255)
                    bytes[i] = (byte)value;
            }
            return bytes;
        }

        public void SetAddressBytes(byte[] bytes)
        {
            for (int i = 0; i < _fields.Length; i++)
                _fields[i].Text = bytes != null && i < bytes.Length ? bytes[i].ToString() : string.Empty;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _fields[0].Focus();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutFields();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            LayoutFields();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int width = ClientSize.Width / _fields.Length;
            using (Brush brush = new SolidBrush(ForeColor))
            {
                for (int i = 1; i < _fields.Length; i++)
                    e.Graphics.DrawString(".", Font, brush, i * width - 4, _fields[i].Top - 1);
            }
        }

        private void LayoutFields()
        {
            if (_fields[_fields.Length - 1] == null)
                return;
            if (_autoHeight)
                Height = _fields[0].PreferredHeight + (Height - ClientSize.Height) + 2;
            int width = ClientSize.Width / _fields.Length;
            for (int i = 0; i < _fields.Length; i++)
            {
                _fields[i].Font = Font;
                _fields[i].SetBounds(i * width + 1, (ClientSize.Height - _fields[i].Height) / 2, width - 6, _fields[i].Height);
            }
            Invalidate();
        }
    }
}
