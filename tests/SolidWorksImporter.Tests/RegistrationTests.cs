using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SolidWorksTools;
using Xunit;

namespace SolidWorksImporter.Tests
{
    /// <summary>
    /// Registration as COM registration runs it (the add-in's ComRegisterFunction / ComUnregisterFunction),
    /// in a child process whose user and machine registries (Mono keeps them as folders: HOME/.mono/registry
    /// and MONO_REGISTRY_PATH) are temp folders, so the real user's registry is not touched.
    /// </summary>
    public class RegistrationTests
    {
        [Fact]
        public void RegisterWritesTheAddinKeysAndUnregisterRemovesThem()
        {
            string root = Path.Combine(Path.GetTempPath(), "addin-registry-" + Guid.NewGuid().ToString("N"));
            string home = Path.Combine(root, "home");
            string machine = Path.Combine(root, "machine");
            Directory.CreateDirectory(home);
            Directory.CreateDirectory(machine);
            try
            {
                string guid = "{" + typeof(SwAddin).GUID + "}";
                string addinKey = Path.Combine(machine, "LocalMachine", "software", "solidworks", "addins", guid);
                string startupKey = Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "solidworks", "addinsstartup", guid);
                SwAddinAttribute attribute = typeof(SwAddin).GetCustomAttributes(typeof(SwAddinAttribute), false).Cast<SwAddinAttribute>().Single();

                RunInChildProcess("RegisterFunction", home, machine);

                XElement addin = XElement.Load(Path.Combine(addinKey, "values.xml"));
                Assert.Equal(attribute.Title, Value(addin, "Title"));
                Assert.Equal(attribute.Description, Value(addin, "Description"));
                Assert.Equal("0", Value(addin, ""));
                XElement startup = XElement.Load(Path.Combine(startupKey, "values.xml"));
                Assert.Equal(attribute.LoadAtStartup ? "1" : "0", Value(startup, ""));

                RunInChildProcess("UnregisterFunction", home, machine);

                Assert.False(Directory.Exists(addinKey));
                Assert.False(Directory.Exists(startupKey));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        private static string Value(XElement values, string name)
        {
            return values.Elements("value").Single(v => (string)v.Attribute("name") == name).Value;
        }

        /// <summary>
        /// Calls SwAddin.RegisterFunction or UnregisterFunction with the add-in's type through Mono's C# shell,
        /// as a user does where no regasm exists. A failure shows the add-in's message box, which never
        /// closes here: the process is then ended after a minute.
        /// </summary>
        private static void RunInChildProcess(string function, string home, string machine)
        {
            // The add-in's own file (not a test runner's shadow copy), beside the libraries it needs.
            string addin = new Uri(typeof(SwAddin).Assembly.CodeBase).LocalPath;
            ProcessStartInfo start = new ProcessStartInfo("csharp")
            {
                Arguments = "-r:\"" + addin + "\" -e \"SolidWorksImporter.SwAddin." + function + "(typeof(SolidWorksImporter.SwAddin));\"",
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = machine;
            start.EnvironmentVariables["MONO_PATH"] = Path.GetDirectoryName(addin);
            using (Process process = Process.Start(start))
            {
                System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
                System.Threading.Tasks.Task<string> errors = process.StandardError.ReadToEndAsync();
                bool exited = process.WaitForExit(60000);
                if (!exited)
                {
                    process.Kill();
                }

                Assert.True(exited, function + " did not end (its error message box is open): " + output.Result);
                // The shell answers 0 even when the line does not compile, so its reports are checked too.
                string reported = (output.Result + errors.Result).Trim();
                Assert.True(process.ExitCode == 0 && reported.Length == 0, function + " failed: " + reported);
            }
        }
    }
}
