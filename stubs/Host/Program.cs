// Stand-in for the CAD host's start: Host.exe STEP... loads the add-in next to it and runs the steps
// (see HostRunner), e.g. `Host.exe --list`, `Host.exe About`, `Host.exe --new "ExecuteCommand(Undo)"`,
// `Host.exe --open part.obj`. Steps: a callback string as registered (`NAME` or `NAME(ARG)`), --new,
// --open FILE, --save FILE, --select NAME, --answer ok|yes|no, --ok, --cancel, --list, --activate TITLE, --close,
// --undo, --delete NAME, --click X,Y, --key KEY.
// Exit code 1 when a step (or connecting) threw, else 0.
using System;
using System.IO;

namespace Host
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            return Run(args, Console.Out);
        }

        /// <summary>Runs the steps in-process, writing what the host received to the writer; answers the exit code.</summary>
        public static int Run(string[] args, TextWriter output)
        {
            return HostRunner.Run(args, output);
        }
    }
}
