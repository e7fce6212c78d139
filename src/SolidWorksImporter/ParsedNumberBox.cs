/*
 * Builds a numeric input control that wraps a unit-aware text box in a panel, with a spinner and
 * an optional slider beside it. Its value, range and unit properties all forward to the inner text
 * box. Keyboard and wheel input make it the view handler's active number box, which lets Enter in
 * the view force its value through and lets mouse events stop the spinner timer. The spinner and
 * slider are only added when EndInit runs, using the flags set before that call.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using TeltaZo.Platform;
using TeltaZo.IwGeometry;
namespace SolidWorksImporter
{
    public class ParsedNumberBox : Panel, System.ComponentModel.ISupportInitialize, IAcceptEnterControl
    {
        public UnitsTextBox TextBox;

        public decimal Increment
        {
            get { return TextBox.Increment; }
            set { TextBox.Increment = value; }
        }
        public int DecimalPlaces
        {
            get { return TextBox.DecimalPlaces; }
            set { TextBox.DecimalPlaces = value; }
        }
        public decimal Minimum
        {
            get { return TextBox.Minimum; }
            set { TextBox.Minimum = value; }
        }
        public decimal Maximum
        {
            get { return TextBox.Maximum; }
            set { TextBox.Maximum = value; }
        }
        public decimal Value
        {
            get { return TextBox.Value; }
            set { TextBox.Value = value; }
        }
        /// <summary>
        /// Subscribers to ValueChanged are stored here, and only UpdateValue raises them.
        /// </summary>
        private EventHandler de;
        public event EventHandler ValueChanged
        {
            add { de += value; }
            remove { de -= value; }
        }

        public int SpinnerWidth { get; set; }
        /// <summary>
        /// Any unit other than Unitless also turns on HasSlider; the constructor sets Distance
        /// after HasSlider = false, so a new box has the slider flag on.
        /// </summary>
        public UnitsTextBox.UnitType TypeOfUnits { get { return TextBox.TypeOfUnits; } set { TextBox.TypeOfUnits = value; if (value != UnitsTextBox.UnitType.Unitless) HasSlider = true; } }
        public bool AllowFunctions { get { return TextBox.AllowFunctions; } set { TextBox.AllowFunctions = value; } }
        public override string Text { get { return TextBox.Text; } set { TextBox.Text = value; } }
        public bool AllowAutoFocus { get { return TextBox.AllowAutoFocus; } set { TextBox.AllowAutoFocus = value; } }
        public bool HasSlider { get; set; }
        public bool HasSpinner { get; set; }
        public int SliderIncrement { get { return m_sliderIncrement; } set { m_sliderIncrement = value; } }
        private int m_sliderIncrement = 1;

        public ParsedNumberBox()
        {
            HasSlider = false;
            ForceUpdateOnLostFocus = true;
            HasSpinner = true;
            SpinnerWidth = 15;
            // The text box is given this panel, and fills it with no border so the panel's own
            // border frames the control.
            TextBox = new UnitsTextBox(this);
            TextBox.Dock = DockStyle.Fill;
            //fixed3d seems to clip the lettering on the side (fixed single does this too, but assigns a black border which messes with the margins)
            TextBox.BorderStyle = BorderStyle.None;
            Controls.Add(TextBox);


            // The spinner is created now but only placed in Controls by EndInit when HasSpinner is
            // true.
            m_spinner = new SpinControl(TextBox);
            TextBox.BringToFront();

            this.MouseWheel += new MouseEventHandler(this.ParsedNumberBox_MouseWheel);
            this.KeyDown += new KeyEventHandler(this.ParsedNumberBox_KeyDown);

            TypeOfUnits = UnitsTextBox.UnitType.Distance;
            BackColor = SystemColors.Window;
            TabStop = true;
        }



        /// <summary>
        /// Marks this box as the view handler's active number box before the text box handles the
        /// key.
        /// </summary>
        private void ParsedNumberBox_KeyDown(Object sender, KeyEventArgs e)
        {
            SetAsActive();
            TextBox.UnitsTextBox_KeyDown(sender, e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            throw new Exception();
        }

        private void ParsedNumberBox_MouseWheel(Object sender, MouseEventArgs e)
        {
            SetAsActive();
            TextBox.UnitsTextBox_MouseWheel(sender, e);
        }

        protected override void OnResize(EventArgs e)
        {
            // The text box is kept one pixel larger than the panel in both directions; the default
            // spinner is 16 pixels wide and one pixel shorter than the panel.
            TextBox.Height = this.Height + 1;
            TextBox.Width = this.Width + 1;
            m_spinner.Width = SpinnerWidth + 1;
            m_spinner.Height = this.Height - 1;
            base.OnResize(e);
        }

        /// <summary>
        /// Called by the view handler's mouse hook on every non-move mouse message.
        /// </summary>
        public void NewMouseEvent()
        {
            // In the psotMouseDown step of the spin control we start a timer, whenever
            // we get a new mouse event we should clear the timer.
            m_spinner.StopTimer();
        }

        public void ResetErrorNotice()
        {
        }

        public void UpdateValue()
        {
            SetAsActive();
            // This is to make sure Load Profile works
            if (de != null)
            {
                // Raised with null event args.
                de(this, null);
            }
        }

        public void SetWarning(string warning)
        {


        }

        public void SetError(string error)
        {

        }

        private Icon GetSmallIcon(Icon icon)
        {
            Size sz = SystemInformation.SmallIconSize;

            Bitmap bmp = new Bitmap(sz.Width, sz.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                g.DrawIcon(icon, new Rectangle(Point.Empty, sz));
            }

            return Icon.FromHandle(bmp.GetHicon());
        }

        public void BeginInit()
        {
            TextBox.BeginInit();
            m_spinner.BeginInit();
        }

        public void EndInit()
        {
            // Padding keeps one pixel on the left.
            BorderStyle = BorderStyle.FixedSingle;
            Padding = new Padding(1, 0, 0, 0);
            Margin = new Padding(0);
            TextBox.EndInit();
            m_spinner.EndInit();
            TextBox.Width = this.Width;
            TextBox.Height = this.Height + 1;
            m_spinner.Width = SpinnerWidth + 1;
            // The spinner sits at the text box's right edge, one pixel above the top.
            m_spinner.Location = new Point(TextBox.Width, -1);
            if (HasSpinner)
            {
                this.Controls.Add(m_spinner);
                m_spinner.BringToFront();
                TextBox.BringToFront();
            }
            // HasSlider is read only here, so changing it or the slider increment after EndInit
            // does not add a slider or change its increment.
            if (HasSlider)
            {
                m_slider = new Slider(TextBox);
                m_slider.DialIncrement = m_sliderIncrement;
                this.Controls.Add(m_slider);
                m_slider.BringToFront();
            }
        }

        /// <summary>
        /// False by default; when set, Enter in the view also re-places the transform gizmo after
        /// the value is forced.
        /// </summary>
        private bool m_shouldSnapTransformGizmo = false;

        public bool ShouldSnapTransformGizmo()
        {
            return m_shouldSnapTransformGizmo;
        }

        public void SetTransformGizmoSnapping(bool shouldSnap)
        {
            m_shouldSnapTransformGizmo = shouldSnap;
        }

        public void SetAsActive()
        {
            // The static is shared by all views, so only the last box to receive keyboard or wheel
            // input is committed by Enter.
            DocViewHandler.ActiveNumberBox = this;
        }

        public void ForceValueChanged()
        {
            // Lets Enter in the view push a typed but uncommitted value into the text box.
            TextBox.ForceValueChanged();
        }

        public bool ForceUpdateOnLostFocus { get; set; }

        SpinControl m_spinner;
        Slider m_slider;

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern bool DestroyIcon(IntPtr handle);


    }
}
