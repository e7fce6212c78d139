/*
 * Adds a pair of stacked up/down arrow buttons beside a UnitsTextBox and steps that box's value by
 * one per press. A mouse-down steps once right away on the UI thread and starts a
 * System.Timers.Timer. Each tick runs on a thread-pool thread and steps again through Invoke while
 * the left button stays held, then stops the repeat once it is released. Mouse enter, leave, down
 * and up only record a ScrollBarArrowButtonState for each button, and the paint handlers read
 * those states when drawing the arrow glyphs. After EndInit the control is docked right and its
 * width is pinned to the size recorded there, while OnResize and the button Resize handlers keep
 * the two halves laid out.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Security.Permissions;
using System.Timers;

namespace SolidWorksImporter
{
    /// <summary>
    /// Implements ISupportInitialize so a host can bracket setup with BeginInit and EndInit; the
    /// size lock only takes effect in EndInit.
    /// </summary>
    public class SpinControl : UserControl, ISupportInitialize
    {
        //Components
        private Button m_upButton;
        private Button m_downButton;

        //Flags for arrow drawing
        private System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState m_upStatus;
        /// <summary>
        /// Only the paint handlers read these two states; changing them does not itself repaint a
        /// button.
        /// </summary>
        private System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState m_downStatus;

        //Reference to the UnitsTextBox
        private UnitsTextBox m_textBox;

        //Timer for consecutive value changes
        private System.Timers.Timer m_timer;

        //Delegate to allow safe thread calls to the textbox control
        private delegate void ChangeIncrement(int increment);

        //Keep track of the last clicked button
        private Button m_lastActive;
        /// <summary>
        /// Counts repeat steps since the last StartTimer and is reset to zero on each start.
        /// </summary>
        private int m_elapsedTicks;

        //Keep track of the initial interval for the timer
        private int m_initialInterval = 250;

        //Keep track as to whether to allow paint procedures for later times
        public bool AllowRedraw = true;

        //Locking the control to a certain size
        bool m_lockSize;
        /// <summary>
        /// Set while this class resizes itself, so the nested OnResize and button Resize callbacks
        /// raised by those size changes return without acting again.
        /// </summary>
        bool m_blockSizeEvent;
        /// <summary>
        /// Size captured in EndInit; its width is restored on every later resize.
        /// </summary>
        Size m_oldSize;

        /// <summary>
        /// Cleared by StopTimer. An Elapsed callback can still run after Stop, so the tick handler
        /// checks this flag before stepping the value.
        /// </summary>
        bool m_runTimer;

        /// <summary>
        /// The text box must not be null, because AdjustArrowButtonSize, called here, reads its
        /// Width.
        /// </summary>
        public SpinControl(UnitsTextBox textBox)
        {
            //Save the reference
            this.m_textBox = textBox;

            //Add the buttons
            m_upButton = new Button();
            m_downButton = new Button();

            //Add events for drawing on the buttons
            m_upButton.Paint += new PaintEventHandler(UpButton_Paint);
            m_downButton.Paint += new PaintEventHandler(DownButton_Paint);

            //Add events for detecting mouse activity on the buttons
            m_upButton.MouseDown += new MouseEventHandler(UpButton_MouseDown);
            m_upButton.MouseUp += new MouseEventHandler(UpButton_MouseUp);
            m_downButton.MouseDown += new MouseEventHandler(DownButton_MouseDown);
            m_downButton.MouseUp += new MouseEventHandler(DownButton_MouseUp);
            m_upButton.MouseEnter += new EventHandler(UpButton_MouseEnter);
            m_downButton.MouseEnter += new EventHandler(DownButton_MouseEnter);
            m_upButton.MouseLeave += new EventHandler(UpButton_MouseLeave);
            m_downButton.MouseLeave += new EventHandler(DownButton_MouseLeave);
            m_upButton.Resize += new EventHandler(m_upButton_Resize);
            m_downButton.Resize += new EventHandler(m_downButton_Resize);

            // Lays out the buttons against the default control size; OnResize repeats this when
            // the host sizes the control.
            AdjustArrowButtonSize();

            this.Controls.Add(m_upButton);
            this.Controls.Add(m_downButton);

            //Initialize arrow drawing flags
            m_downStatus = System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.DownNormal;
            m_upStatus = System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.UpNormal;

            //Setup the timer
            m_timer = new System.Timers.Timer();
            m_timer.AutoReset = true;
            m_timer.Interval = m_initialInterval;
            m_timer.Elapsed += new ElapsedEventHandler(m_timer_Elapsed);
            // The timer is created stopped, and only a mouse-down on either arrow starts it.
            m_timer.Stop();

            //Make sure this control doesn't get tabbed input
            this.TabStop = false;
        }

        //Every time the timer elapses, we want to re-execute a command on the textbox's textchanged event
        void m_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Reads the live mouse state, so the repeat ends once the left button is no longer
            // held, even if neither arrow button's MouseUp handler has run.
            if ((MouseButtons & MouseButtons.Left) != MouseButtons.Left)
            {
                StopTimer();
            }
            // StopTimer above clears this flag, so the tick that notices the release does not step
            // the value.
            if (m_runTimer)
            {
                UpdateValue(1);
                m_elapsedTicks++;
            }
        }

        /// <summary>
        /// Takes the direction from m_lastActive, which StartTimer sets; before any press it
        /// matches neither button and nothing happens.
        /// </summary>
        private void UpdateValue(int numIncrements)
        {
            if (m_textBox != null)
            {
                //Add commands to the textbox
                if (m_lastActive == m_upButton)
                {
                    // Elapsed runs off the UI thread, so the call is marshalled to the text box's
                    // thread through the ChangeIncrement delegate.
                    if (m_textBox.InvokeRequired)
                    {
                        m_textBox.Invoke(new ChangeIncrement(m_textBox.IncreaseValue), numIncrements);
                    }
                    else
                    {
                        m_textBox.IncreaseValue(numIncrements);
                    }
                }
                else if (m_lastActive == m_downButton)
                {
                    if (m_textBox.InvokeRequired)
                    {
                        m_textBox.Invoke(new ChangeIncrement(m_textBox.DecreaseValue), numIncrements);
                    }
                    else
                    {
                        m_textBox.DecreaseValue(numIncrements);
                    }
                }
            }
        }

        private void UpButton_MouseLeave(object sender, EventArgs e)
        {
            m_upStatus = System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.UpNormal;
        }

        private void UpButton_MouseUp(object sender, MouseEventArgs e)
        {
            m_upStatus = System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.UpNormal;
            StopTimer();
        }

        /// <summary>
        /// Steps once right away, so a single click changes the value by exactly one; holding the
        /// button adds one more per timer tick.
        /// </summary>
        private void UpButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_textBox != null)
            {
                m_textBox.IncreaseValue(1);
            }
            m_upStatus = System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.UpPressed;
            StartTimer(m_upButton);
        }

        private void UpButton_MouseEnter(object sender, EventArgs e)
        {
            m_upStatus = System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.UpHot;
        }

        private void DownButton_MouseUp(object sender, MouseEventArgs e)
        {
            m_downStatus = System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.DownNormal;
            StopTimer();
        }

        private void DownButton_MouseLeave(object sender, EventArgs e)
        {
            m_downStatus = System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.DownNormal;
        }

        private void DownButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_textBox != null)
            {
                m_textBox.DecreaseValue(1);
            }
            m_downStatus = System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.DownPressed;
            StartTimer(m_downButton);
        }

        private void DownButton_MouseEnter(object sender, EventArgs e)
        {
            m_downStatus = System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.DownHot;
        }

        public void StopTimer()
        {
            m_runTimer = false;
            m_timer.Stop();
        }
        
        /// <summary>
        /// Restores the interval and records which button drives the repeat before starting, so
        /// UpdateValue steps in that button's direction.
        /// </summary>
        private void StartTimer(Button lastActive)
        {
            m_runTimer = true;
            m_lastActive = lastActive;
            m_timer.Interval = m_initialInterval;
            m_elapsedTicks = 0;
            m_timer.Start();
        }

        /// <summary>
        /// Before EndInit this re-lays out the buttons and raises Resize normally. Once locked, it
        /// keeps the width recorded in EndInit but follows the new height plus one pixel; for
        /// example, an old size of 20x20 resized to 40x22 ends as 20x23. Setting Size here
        /// re-enters OnResize, which m_blockSizeEvent turns into a no-op. The locked branch does
        /// not call base.OnResize.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (!m_blockSizeEvent)
            {
                if (!m_lockSize)
                {
                    AdjustArrowButtonSize();
                    base.OnResize(e);
                }
                else
                {
                    m_blockSizeEvent = true;

                    int temp = Size.Height;

                    Size = m_oldSize;
                    Height = temp + 1;
                    AdjustArrowButtonSize();

                    m_blockSizeEvent = false;
                }
            }
        }

        private void AdjustArrowButtonSize()
        {
            // Both buttons start at the full control size. The up button then takes half the
            // height by integer division, and the down button matches it directly below; for
            // example, a height of 21 gives two 10-pixel buttons at tops 0 and 10.
            m_upButton.Size = Size;
            m_downButton.Size = Size;

            m_upButton.Height = m_upButton.Height / 2;
            m_downButton.Height = m_upButton.Height;
            m_downButton.Top = m_upButton.Bottom;

            // Places the control just right of the text box and one pixel above the top edge.
            Location = new Point(m_textBox.Width, -1);
        }

        void m_downButton_Resize(object sender, EventArgs e)
        {
            // Acts only after EndInit; the flag stops the button size changes made by
            // AdjustArrowButtonSize from re-entering this handler.
            if (m_lockSize && !m_blockSizeEvent)
            {
                m_blockSizeEvent = true;
                AdjustArrowButtonSize();
                m_blockSizeEvent = false;
            }
        }

        void m_upButton_Resize(object sender, EventArgs e)
        {
            if (m_lockSize && !m_blockSizeEvent)
            {
                m_blockSizeEvent = true;
                AdjustArrowButtonSize();
                m_blockSizeEvent = false;
            }
        }


        //Draw the arrow on the Up Button
        private void UpButton_Paint(object sender, PaintEventArgs e)
        {
            if (AllowRedraw)
            {
                // Without scroll-bar visual style rendering support, the button keeps its default
                // painting and shows no arrow glyph.
                if (System.Windows.Forms.ScrollBarRenderer.IsSupported)
                {
                    ScrollBarRenderer.DrawArrowButton(e.Graphics, m_upButton.ClientRectangle, m_upStatus);
                }
            }
        }

        //Draw the arrow on the Down Button
        private void DownButton_Paint(object sender, PaintEventArgs e)
        {
            if (AllowRedraw)
            {
                if (System.Windows.Forms.ScrollBarRenderer.IsSupported)
                {
                    ScrollBarRenderer.DrawArrowButton(e.Graphics, m_downButton.ClientRectangle, m_downStatus);
                }
            }
        }

        #region Init Stuff

        public void BeginInit()
        {

        }

        public void EndInit()
        {
            // Docks to the right edge and records the current size. Call this once the control has
            // its final width, because every later resize restores it.
            Dock = DockStyle.Right;
            m_oldSize = Size;
            m_lockSize = true;
            Margin = new Padding(0);
        }

        #endregion
    }
}
