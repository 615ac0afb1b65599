// Example: registers the ActiveX controls of the install folder beside the program and prints the
// current directory before and after (the install folder after, when that folder exists).
using System;
using System.IO;
using cmdHTTPServer;

static class Program
{
    static void Main()
    {
        Console.WriteLine("current directory before: " + Directory.GetCurrentDirectory());
        new ActiveXRegistration().RegisterActiveX();
        Console.WriteLine("current directory after: " + Directory.GetCurrentDirectory());
    }
}
