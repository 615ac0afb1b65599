// Stand-in for Windows Management Instrumentation (System.Management, a part of Windows): it answers
// "Select * From Win32_Process Where ProcessID = N" from /proc, and Win32_Process.GetOwner gives the
// owner's user name (from the process's uid) and this machine's name as domain. Any other class,
// query or method throws, as WMI does for one it does not know.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        /// <summary>The process with that id, or none when it does not exist.</summary>
        public ManagementObjectCollection Get()
        {
            Match match = Regex.Match(query, @"^\s*select\s+\*\s+from\s+(\w+)\s+where\s+processid\s*=\s*(\d+)\s*$", RegexOptions.IgnoreCase);
            if (!match.Success || !match.Groups[1].Value.Equals("Win32_Process", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Invalid query: " + query);
            string process = "/proc/" + match.Groups[2].Value;
            return new ManagementObjectCollection(Directory.Exists(process) ? new[] { new ManagementObject(process) } : new ManagementObject[0]);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly IEnumerable<ManagementObject> objects;

        internal ManagementObjectCollection(IEnumerable<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    /// <summary>A Win32_Process: the /proc folder of one process.</summary>
    public class ManagementObject
    {
        private readonly string process;

        internal ManagementObject(string process)
        {
            this.process = process;
        }

        /// <summary>GetOwner fills the user name, then the domain, and returns 0.</summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            if (methodName != "GetOwner")
                throw new NotSupportedException("Method not found: " + methodName);
            string uid = File.ReadAllLines(process + "/status").First(l => l.StartsWith("Uid:")).Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries)[1];
            string user = File.ReadAllLines("/etc/passwd").Select(l => l.Split(':')).Where(f => f.Length > 2 && f[2] == uid).Select(f => f[0]).FirstOrDefault() ?? uid;
            if (args.Length > 0) args[0] = user;
            if (args.Length > 1) args[1] = Environment.MachineName;
            return 0u;
        }
    }
}
