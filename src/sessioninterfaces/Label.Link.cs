/*
 * A LinkLabel that picks the mouse cursor shown while hovering, through the protected
 * OverrideCursor property. With Default, the LinkLabel's own cursor is left alone. With
 * LabelStyle, the cursor current on entry is captured and reapplied on each move. With Custom, the
 * HoverCursor value is reapplied.
 */
namespace sessioninterfaces
{
    public class LabelLinkView : System.Windows.Forms.LinkLabel
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Cursor _hoverCursor;
        private LabelHoverStyle _hoverStyle = LabelHoverStyle.LabelStyle;

        public LabelLinkView() : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing == true && this.components != null) { this.components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs value)
        {
            base.OnMouseMove(value);
            // This is set after the base handler, so this value is the one left in place.
            if (this._hoverStyle != LabelHoverStyle.Default) { this.OverrideCursor = this._hoverCursor; }
        }

        protected override void OnMouseEnter(System.EventArgs value)
        {
            base.OnMouseEnter(value);
            // Only LabelStyle captures a cursor here, so a HoverCursor set in that mode is
            // replaced on the next entry.
            if (this._hoverStyle == LabelHoverStyle.LabelStyle) { this._hoverCursor = System.Windows.Forms.Cursor.Current; }
        }

        public LabelHoverStyle Style
        {
            get { return this._hoverStyle; }
            set { this._hoverStyle = value; }
        }

        public System.Windows.Forms.Cursor HoverCursor
        {
            get { return this._hoverCursor; }
            set { this._hoverCursor = value; }
        }

        public enum LabelHoverStyle
        {
            Default,
            LabelStyle,
            Custom,
        }
    }
}
