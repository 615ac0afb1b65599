/*
 * Three log severities in rising order: Info is 0, Warning 1, Error 2.
 */
namespace RemoteStatus.IpHlpApi.Utilities
{
    internal enum LogMessageKind
    {
        Info,
        Warning,
        Error
    }
}
