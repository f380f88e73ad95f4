/*
 * Stand-in for the third-party CircularProgress.SpinningProgress control (the library is not
 * available here). Only the members 011 uses: a ring of segments of which one is highlighted;
 * with AutoIncrement on, a timer moves the highlight every AutoIncrementFrequency milliseconds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CircularProgress.SpinningProgress
{
    public class SpinningProgress : Control
    {
        private const int SEGMENTS = 12;

        private Timer _timer = new Timer();
        private bool _autoIncrement;
        private double _autoIncrementFrequency = 100;
        private int _transistionSegment;

        public SpinningProgress()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            _timer.Interval = (int)_autoIncrementFrequency;
            _timer.Tick += new EventHandler(OnTimerTick);
        }

        /// <summary>
        /// Moves the highlighted segment on by itself while true.
        /// </summary>
        public bool AutoIncrement
        {
            get { return _autoIncrement; }
            set
            {
                _autoIncrement = value;
                _timer.Enabled = value;
            }
        }

        /// <summary>
        /// Milliseconds between two steps of AutoIncrement.
        /// </summary>
        public double AutoIncrementFrequency
        {
            get { return _autoIncrementFrequency; }
            set
            {
                _autoIncrementFrequency = value;
                _timer.Interval = Math.Max(1, (int)value);
            }
        }

        /// <summary>
        /// Index of the highlighted segment (0..11).
        /// </summary>
        public int TransistionSegment
        {
            get { return _transistionSegment; }
            set
            {
                _transistionSegment = ((value % SEGMENTS) + SEGMENTS) % SEGMENTS;
                Invalidate();
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            TransistionSegment = _transistionSegment + 1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            int size = Math.Min(Width, Height) - 2;
            if (size <= 4)
            {
                return;
            }
            float cx = Width / 2f;
            float cy = Height / 2f;
            float outer = size / 2f;
            float inner = outer / 2f;
            for (int i = 0; i < SEGMENTS; i++)
            {
                double angle = i * 2 * Math.PI / SEGMENTS;
                Color color = i == _transistionSegment ? Color.FromArgb(60, 60, 60) : Color.FromArgb(200, 200, 200);
                using (Pen pen = new Pen(color, Math.Max(1f, size / 10f)))
                {
                    e.Graphics.DrawLine(pen,
                        cx + (float)(inner * Math.Cos(angle)), cy + (float)(inner * Math.Sin(angle)),
                        cx + (float)(outer * Math.Cos(angle)), cy + (float)(outer * Math.Sin(angle)));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
