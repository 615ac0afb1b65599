// Stand-in for SmartRunner.exe, the oncology desktop client's launcher (another program): it records
// the arguments it was given, one run a line, in SmartRunner.log in its own folder.
using System;
using System.IO;

static class Program
{
    static void Main(string[] args)
    {
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmartRunner.log"), string.Join(" ", args) + Environment.NewLine);
    }
}
