/*
 * Keeps the last `length` values in a queue and draws them as a lime line on black. The line is
 * scaled between the lowest and highest values painted since Reset, not just the values still
 * shown. Paint updates the bounds, adds the value, drops the oldest past `length` and asks for a
 * redraw. OnPaint then maps each kept value to a point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ProcessMonitor
{
    /// <summary>
    /// Draws the last values painted into it as a line, scaled between the lowest and highest
    /// value painted since the last Reset.
    /// </summary>
    public class LineGraph : Control
    {
        /// <summary>
        /// Sets both how many values are kept and how many slots span the width; with a length of 1
        /// at most one value is kept, so OnPaint returns before dividing by zero.
        /// </summary>
        private int _Length;
        private Queue<Int64> _Values = new Queue<Int64>();

        public Int64 Minimum { get; private set; }
        public Int64 Maximum { get; private set; }

        public LineGraph(int length)
        {
            _Length = length;
            Dock = DockStyle.Fill;
            BackColor = Color.Black;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public void Reset()
        {
            _Values.Clear();
            Minimum = 0;
            Maximum = 0;
            Invalidate();
        }

        /// <summary>
        /// The `new` modifier hides the inherited Paint event. The first value after Reset sets
        /// both bounds, so Reset's zeros never act as a bound.
        /// </summary>
        public new void Paint(Int64 value)
        {
            if (_Values.Count == 0 || value < Minimum)
            {
                Minimum = value;
            }
            if (_Values.Count == 0 || value > Maximum)
            {
                Maximum = value;
            }
            _Values.Enqueue(value);
            // Example with length 2: after 5, 2 and 9 the queue holds 2 and 9, while the bounds
            // stay 2 and 9.
            if (_Values.Count > _Length)
            {
                _Values.Dequeue();
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // DrawLines needs at least two points.
            if (_Values.Count < 2)
            {
                return;
            }
            // The newest value stands at the right edge; an even line stands mid-height.
            float step = (float)(Width - 1) / (_Length - 1);
            // Held as a double so that the share below is a fraction rather than an integer
            // quotient; for example, with bounds 2 and 9 the value 7 gives 5/7.
            double range = Maximum - Minimum;
            PointF[] points = new PointF[_Values.Count];
            int i = 0;
            foreach (Int64 value in _Values)
            {
                double share = range == 0 ? 0.5 : (value - Minimum) / range;
                // Point i sits (Count - 1 - i) steps left of the right edge. The y value is
                // flipped because screen y grows downward. For example, with a width of 101, a
                // length of 11 and three values, the step is 10 and the oldest point is at x = 80.
                points[i] = new PointF(Width - 1 - (_Values.Count - 1 - i) * step, (float)((Height - 1) * (1 - share)));
                i++;
            }
            e.Graphics.DrawLines(Pens.Lime, points);
        }
    }
}
