// Stand-in for the CAD host's start: loads the add-in and runs the steps given on the command line.
using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.Error.WriteLine("The add-in's start class is not in the build yet.");
            return 1;
        }
    }
}
