using System;
using System.Drawing;
using System.Windows.Forms;

namespace daltavik.Controls.EditControls
{
    /// <summary>
    /// Seek bar of the player. Value and MaxValue are microseconds; the played part, from 0 to
    /// Value, is filled in ForeColor. While enabled, pressing and dragging moves the played part
    /// with the pointer, and releasing raises DragValueChanged with the value under the pointer.
    /// </summary>
    public class PlayProgressBar : Control
    {
        public delegate void DragValueChangedHandler(object sender, ProgressDragValueChangedEventArgs e);

        public class ProgressDragValueChangedEventArgs : EventArgs
        {
            public ProgressDragValueChangedEventArgs(long newValue)
            {
                NewValue = newValue;
            }

            public long NewValue { get; private set; }
        }

        public event DragValueChangedHandler DragValueChanged;

        long maxValue = 0, value = 0, dragValue = 0;
        bool isDragging = false;

        public PlayProgressBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            ForeColor = Color.SteelBlue;
        }

        public long MaxValue
        {
            get { return maxValue; }
            set { maxValue = Math.Max(0, value); Value = this.value; }
        }

        /// <summary>
        /// Kept within 0..MaxValue.
        /// </summary>
        public long Value
        {
            get { return value; }
            set { this.value = Math.Max(0, Math.Min(value, maxValue)); Invalidate(); }
        }

        /// <summary>
        /// The value at x pixels from the left edge; x is clamped to the bar.
        /// </summary>
        private long ValueAt(int x)
        {
            if (Width <= 0) return 0;
            return maxValue * Math.Max(0, Math.Min(x, Width)) / Width;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Enabled || e.Button != MouseButtons.Left) return;
            isDragging = true;
            dragValue = ValueAt(e.X);
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!isDragging) return;
            dragValue = ValueAt(e.X);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!isDragging) return;
            isDragging = false;
            Value = ValueAt(e.X);
            if (DragValueChanged != null)
            {
                DragValueChanged(this, new ProgressDragValueChangedEventArgs(Value));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            long shown = isDragging ? dragValue : value;
            int played = maxValue > 0 ? (int)(Width * shown / maxValue) : 0;
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                e.Graphics.FillRectangle(brush, 0, 0, played, Height);
            }
            using (Pen pen = new Pen(ForeColor))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
