/*
 * Holds the server, database, practice and service URL strings, all null until set.
 */
namespace ZalriDex.Models
{
    public class ServerCredentials
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string PracticeId { get; set; }
        public string ServiceURL { get; set; }
    }
}
