using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace sessioninterfaces
{
    /// <summary>
    /// A small busy indicator: a ring of circles with one highlighted circle going round.
    /// </summary>
    public class ProgressIndicator : Control
    {
        private const int CircleCount = 8;
        private readonly Timer _timer = new Timer();
        private int _position;
        private bool _autoStart;
        private Color _circleColor = Color.DarkBlue;

        public ProgressIndicator()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            _timer.Interval = 50;
            _timer.Tick += delegate(object sender, EventArgs e)
            {
                _position = (_position + 1) % CircleCount;
                Invalidate();
            };
        }

        public int AnimationSpeed
        {
            get { return _timer.Interval; }
            set { _timer.Interval = value; }
        }

        public bool AutoStart
        {
            get { return _autoStart; }
            set
            {
                _autoStart = value;
                if (value && !DesignMode)
                    Start();
            }
        }

        public Color CircleColor
        {
            get { return _circleColor; }
            set { _circleColor = value; Invalidate(); }
        }

        public bool IsRunning
        {
            get { return _timer.Enabled; }
        }

        public void Start()
        {
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            float size = Math.Min(Width, Height);
            float circle = size / 6f;
            float radius = (size - circle) / 2f;
            PointF center = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < CircleCount; i++)
            {
                double angle = 2 * Math.PI * i / CircleCount;
                int distance = (_position - i + CircleCount) % CircleCount;
                int alpha = _timer.Enabled ? 255 - distance * (200 / CircleCount) : 60;
                using (Brush brush = new SolidBrush(Color.FromArgb(alpha, _circleColor)))
                {
                    float x = center.X + (float)(radius * Math.Cos(angle)) - circle / 2f;
                    float y = center.Y + (float)(radius * Math.Sin(angle)) - circle / 2f;
                    e.Graphics.FillEllipse(brush, x, y, circle, circle);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
