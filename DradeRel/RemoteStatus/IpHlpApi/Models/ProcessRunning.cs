/*
 * Plain data holder for a process: its id and name, whether it is running, and owner and user name
 * strings.
 */
namespace RemoteStatus.IpHlpApi.Models
{
    internal class ProcessRunning
    {
        public bool IsRunning { get; set; }

        public string ProcessName { get; set; }

        public int ProcessId { get; set; }

        public string Owner { get; set; }

        public string Username { get; set; }
    }
}
