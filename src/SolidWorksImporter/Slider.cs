namespace SolidWorksImporter
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// Slider for the UnitsTextBox
    /// Supported by unit's textbox, it slides positively or negatively by the DialIncrement.
    /// </summary>
    public class Slider : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Net count of drag steps. It is taken modulo the tick spacing to shift the drawn ticks.
        /// </summary>
        private int m_dialPos;
        /// <summary>
        /// Spacing distance of dial. It's set to 7 as the standard for UnitsTextBox.
        /// </summary>
        private int m_dialTickSpacing = 7;
        private bool m_leftDown;
        private int m_lastMouseX;
        /// <summary>
        /// The UnitsTextBox for which the slider will be used.
        /// </summary>
        private UnitsTextBox m_textBox;

        /// <summary>
        /// Dial increment
        /// </summary>
        /// <remarks>
        /// It's value is read/write
        /// </remarks>
        public int DialIncrement { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="textBox">UnitsTextBox for which the Slider is defined.</param>
        public Slider(UnitsTextBox textBox)
        {
            DialIncrement = 1;
            InitializeComponent();
            m_textBox = textBox;
            MouseMove += new MouseEventHandler(Slider_MouseMove);
            MouseDown += new MouseEventHandler(Slider_MouseDown);
            MouseUp += new MouseEventHandler(Slider_MouseUp);
            MouseLeave += new EventHandler(Slider_MouseLeave);
            // Size must be set before Location, because Location uses the new height of 7 to sit
            // flush with the box's bottom edge. The width is one pixel less than the box.
            Size = new Size(textBox.Width - 1, 7);
            Location = new Point(0, textBox.Height - Height);
        }

        /// <summary>
        /// Checks for mouse up event (left mouse up)
        /// </summary>
        private void Slider_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_leftDown = false;
            }
        }

        /// <summary>
        /// Checks for mouse down event (left mouse down)
        /// </summary>
        private void Slider_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_leftDown = true;
            }
        }

        /// <summary>
        /// Moves the slider on mouse movement by DialIncrement
        /// </summary>
        private void Slider_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_leftDown)
            {
                // Each mouse event moves the value by one DialIncrement, however many pixels the
                // mouse moved. A jump of 10 px in one event counts as one step.
                if (e.X > m_lastMouseX)
                {
                    m_dialPos++;
                    m_textBox.IncreaseValue(DialIncrement);
                }
                if (e.X < m_lastMouseX)
                {
                    m_dialPos--;
                    m_textBox.DecreaseValue(DialIncrement);
                }
                // The position is recorded only while the left button is down.
                m_lastMouseX = e.X;
                Invalidate();
            }
        }

        private void Slider_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the strip ends the drag, so it must be pressed again to continue.
            if (m_leftDown)
            {
                m_leftDown = false;
            }
        }

        /// <summary>
        /// Overrides the OnPaint method
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (e.Graphics != null)
            {
                e.Graphics.Clear(BackColor);
            }
            Pen p = new Pen(Color.Black, 1.0f);
            Rectangle r = new Rectangle(0, 0, Width - 1, Height);
            LinearGradientBrush b = new LinearGradientBrush(r, Color.DarkGray, Color.White, 0.0f);
            // Dark grey at both edges blends to white at the centre, because the triangular peak
            // is at 0.5.
            b.SetBlendTriangularShape(0.5f, 1.0f);
            e.Graphics.FillRectangle(b, r);
            e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
            // In C# the remainder keeps the sign of m_dialPos. A position of 9 gives an offset of
            // 2, with ticks at 2, 9 and 16. A position of -3 gives -3, shifting the ticks left.
            int offset = m_dialPos % m_dialTickSpacing;
            for (int i = 0; i < (Width - 1); i += m_dialTickSpacing)
            {
                int pos = i + offset;
                e.Graphics.DrawLine(p, new Point(pos, 0), new Point(pos, Height));
            }
        }

        /// <summary>
        /// Disposes stuffs
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes components
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
