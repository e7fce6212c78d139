using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using Xunit;

// The add-in keeps process-wide state (the editor, the open context), as it does inside the CAD system.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolidWorksImporter.Tests
{
    /// <summary>
    /// Starts the add-in in the host stand-in as the CAD system does (ConnectToSW with the application and
    /// cookie), and disconnects it at the end.
    /// </summary>
    public sealed class HostSession : IDisposable
    {
        public HostSession()
        {
            Output = new StringWriter();
            Runner = new HostRunner(Output);
            Assert.True(Runner.Connect(new SwAddin()), Output.ToString());
        }

        public StringWriter Output { get; private set; }

        public HostRunner Runner { get; private set; }

        public SwAddin Addin
        {
            get { return (SwAddin)Runner.Addin; }
        }

        public HostApplication App
        {
            get { return Runner.App; }
        }

        /// <summary>Runs a host step (a callback string, --new, --open, --ok, ...) and asserts it did not throw.</summary>
        public void Step(string step, string argument = null)
        {
            Assert.True(Runner.RunStep(step, argument), Output.ToString());
        }

        /// <summary>
        /// ImportObjInternal with the loader given: what the import callbacks run after their licence check (its
        /// own EnableEditing, which checks the licence again, is refused).
        /// </summary>
        public void ImportObjInternal(string file, LoadFileProgress.LoadFromFile loader, bool attachToCurrentSubd = false, bool setEditObject = false)
        {
            typeof(SwAddin).GetMethod("ImportObjInternal", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Addin, new object[] { file, loader, attachToCurrentSubd, setEditObject });
        }

        /// <summary>
        /// Acts on the first open form of type T once it is shown (from a timer on this thread, so it also
        /// runs inside a modal dialog's loop), as a user would: set its controls, click, close.
        /// </summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            int ticks = 0;
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null && ++ticks < 200)
                {
                    return;
                }

                timer.Stop();
                timer.Dispose();
                if (form != null)
                {
                    act(form);
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            Runner.Disconnect();
        }
    }
}
