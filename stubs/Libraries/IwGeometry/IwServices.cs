// Stand-in for the vendor's geometry services: assertions, progress tracking, the camera, colours and the import-cancel exception.
using System;
using System.ComponentModel;
using System.IO;

namespace TeltaZo.IwGeometry
{
    /// <summary>
    /// Assertions. A failure is reported (standard error, and the error report that ErrorMemoryStream
    /// writes, saved in the temp folder); it never ends the program.
    /// </summary>
    public static class IwAssert
    {
        private static bool s_reporting;

        /// <summary>When true, failures are not printed.</summary>
        public static bool DisableMessages { get; set; }

        /// <summary>Writes the error report for the file name given (the add-in's WriteErrorInfo).</summary>
        public static Func<string, MemoryStream> ErrorMemoryStream { get; set; }

        /// <summary>Where crash reports go on the report server.</summary>
        public static string FTPRemotePath { get; set; }

        /// <summary>The number of failures reported so far.</summary>
        public static int FailureCount { get; private set; }

        public static void Fails()
        {
            Fails("Assertion failed");
        }

        public static void Fails(string message)
        {
            FailureCount++;
            if (!DisableMessages)
                Console.Error.WriteLine("IwAssert: " + message);
            WriteReport(message);
        }

        public static void IsTrue(bool condition)
        {
            if (!condition)
                Fails("Condition is false");
        }

        public static void NotNull(object value)
        {
            if (value == null)
                Fails("Value is null");
        }

        public static void Message(string message)
        {
            if (!DisableMessages)
                Console.Error.WriteLine("IwAssert: " + message);
        }

        private static void WriteReport(string message)
        {
            Func<string, MemoryStream> writer = ErrorMemoryStream;
            if (writer == null || s_reporting)
                return;
            s_reporting = true;
            try
            {
                string name = "IwAssert_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff");
                MemoryStream stream = writer(name);
                string folder = Path.Combine(Path.GetTempPath(), "IwAssertReports");
                Directory.CreateDirectory(folder);
                string path = Path.Combine(folder, name + ".txt");
                using (FileStream file = new FileStream(path, FileMode.Create))
                {
                    byte[] text = System.Text.Encoding.UTF8.GetBytes(message + Environment.NewLine);
                    file.Write(text, 0, text.Length);
                    if (stream != null)
                        stream.WriteTo(file);
                }
                if (!DisableMessages)
                    Console.Error.WriteLine("IwAssert: report written to " + path);
            }
            catch (Exception e)
            {
                if (!DisableMessages)
                    Console.Error.WriteLine("IwAssert: no report (" + e.Message + ")");
            }
            finally
            {
                s_reporting = false;
            }
        }
    }

    /// <summary>
    /// Receives progress from long geometry operations. The add-in derives its progress bar from it.
    /// </summary>
    public class IwProgressTracker
    {
        /// <summary>The background worker that reports the progress, if any.</summary>
        protected BackgroundWorker worker;

        public IwProgressTracker()
        {
        }

        public IwProgressTracker(BackgroundWorker worker)
        {
            this.worker = worker;
        }

        public virtual void SetMarquee(bool enableMarquee)
        {
        }

        public virtual void ProgressNotify(string outerTaskName, string taskName, double taskPercentDone, double overallPercentDone)
        {
        }
    }

    /// <summary>Thrown from a progress callback to cancel an import or conversion.</summary>
    [Serializable]
    public class IwCanceledImportException : Exception
    {
        public IwCanceledImportException()
            : base("The import was canceled.")
        {
        }
    }

    /// <summary>A camera definition: position, distance to the target and field of view.</summary>
    [Serializable]
    public class IwCamera
    {
        public IwVector3d Origin { get; set; }

        public double TargetDistance { get; set; }

        public double ViewAngleDeg { get; set; }
    }
}

namespace TeltaZo.Platform
{
    /// <summary>A colour with alpha, red, green and blue (0-255).</summary>
    [Serializable]
    public struct IwColor
    {
        public byte A;
        public byte R;
        public byte G;
        public byte B;

        public IwColor(int a, int r, int g, int b)
        {
            A = (byte)a;
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
        }

        public override string ToString()
        {
            return "(" + A + ", " + R + ", " + G + ", " + B + ")";
        }
    }
}
