using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace SolidWorksImporter
{
    /// <summary>
    /// Floating window that shows the add-in's console output. While it exists, everything
    /// written to Console.Out is also appended to its text box (and still goes to the writer that
    /// was there before); closing the window for good puts the old writer back.
    /// </summary>
    public class UILogging : FloatingWindow
    {
        private TextBox logTextBox;
        private TextWriter m_previousOut;

        public UILogging() :
            base(null)
        {
            InitializeComponent();
            m_previousOut = Console.Out;
            Console.SetOut(new LogWriter(this, m_previousOut));
        }

        /// <summary>
        /// Appends text to the box, on the window's thread.
        /// </summary>
        private void Append(string text)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(new Action<string>(Append), text);
            else
                logTextBox.AppendText(text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_previousOut != null)
            {
                Console.SetOut(m_previousOut);
                m_previousOut = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.logTextBox = new TextBox();
            this.SuspendLayout();
            // 
            // logTextBox
            // 
            this.logTextBox.Dock = DockStyle.Fill;
            this.logTextBox.Multiline = true;
            this.logTextBox.Name = "logTextBox";
            this.logTextBox.ReadOnly = true;
            this.logTextBox.ScrollBars = ScrollBars.Both;
            this.logTextBox.WordWrap = false;
            // 
            // UILogging
            // 
            this.ClientSize = new Size(400, 260);
            this.Controls.Add(this.logTextBox);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "UILogging";
            this.Text = "Log";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Writes to the window and to the writer that was Console.Out before.
        /// </summary>
        private class LogWriter : TextWriter
        {
            private readonly UILogging m_window;
            private readonly TextWriter m_inner;

            public LogWriter(UILogging window, TextWriter inner)
            {
                m_window = window;
                m_inner = inner;
            }

            public override Encoding Encoding
            {
                get { return m_inner.Encoding; }
            }

            public override void Write(char value)
            {
                m_inner.Write(value);
                m_window.Append(value.ToString());
            }

            public override void Write(string value)
            {
                m_inner.Write(value);
                m_window.Append(value);
            }
        }
    }
}
