using System;
using RemoteStatus.IpHlpApi.NativeImports;

namespace RemoteStatus.IpHlpApi.Types
{
    /// <summary>
    /// Exception thrown on IpHlpApi operation faillues.
    /// </summary>
    public class IpHlpApiException : Exception
    {
        /// <summary>
        /// The IpHlpApi erro code.
        /// </summary>
        public readonly int ErrorCode;

        /// <summary>
        /// Conststructor.
        /// </summary>
        public IpHlpApiException(int errorCode)
            : base(Kernel32DllImports.GetFormatedMessage(errorCode))
        {
            // The raw code is kept so callers can branch on it without parsing the formatted
            // message.
            ErrorCode = errorCode;
        }
    }
}
