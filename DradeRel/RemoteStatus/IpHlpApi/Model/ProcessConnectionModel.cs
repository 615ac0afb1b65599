/*
 * Holds one network connection seen for a process, with details about the remote end and the
 * process file. DeepCopy returns a copy whose selected strings are new instances. The class is
 * also its own IEqualityComparer: two models are equal when process id and remote address match,
 * which suits deduplicating connections in sets or Distinct.
 */
using RemoteStatus.IpHlpApi.Abstraction;
using RemoteStatus.IpHlpApi.Enum;
using System.Collections.Generic;

namespace RemoteStatus.IpHlpApi.Model
{
    public class ProcessConnectionModel : IDeepCopy<ProcessConnectionModel>, IEqualityComparer<ProcessConnectionModel>
    {
        public string GUID { get; set; }

        public string ProcessName { get; set; }

        public int ProcessId { get; set; }

        public string ProcessPath { get; set; }

        public ConnectionType Kind { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public string CountryCode { get; set; }

        public string FlagPath { get; set; }

        public string LocalAddress { get; set; }

        public string RemoteAddress { get; set; }

        public string Organization { get; set; }

        /// <summary>
        /// Checks whether application file is valid signed.
        /// </summary>
        public string IsAppSigned { get; set; }

        /// <summary>
        /// Has Process 'X' Close or Terminated?
        /// </summary>
        public bool IsRunning { get; set; }

        public ProcessConnectionModel DeepCopy()
        {
            // MemberwiseClone copies every field first, so Kind, IsRunning and the country, flag
            // and organization strings start out shared; the lines below replace selected strings.
            var res = (ProcessConnectionModel)this.MemberwiseClone();
            // string.Copy throws ArgumentNullException on null, so ProcessName, State,
            // LocalAddress and RemoteAddress must be set before DeepCopy is called.
            res.ProcessName = string.Copy(this.ProcessName);
            res.State = string.Copy(this.State);
            res.LocalAddress = string.Copy(this.LocalAddress);
            res.RemoteAddress = string.Copy(this.RemoteAddress);
            // For IsAppSigned, ProcessPath and GUID, a null is first replaced with "" on the
            // source object itself, so DeepCopy changes the original as well as the copy.
            if (IsAppSigned == null)
            {
                IsAppSigned = "";
            }
            res.IsAppSigned = string.Copy(this.IsAppSigned);
            if (ProcessPath == null)
            {
                ProcessPath = "";
            }
            res.ProcessPath = string.Copy(this.ProcessPath);
            if (GUID == null)
            {
                GUID = "";
            }
            res.GUID = string.Copy(this.GUID);
            return res;

        }

        /// <summary>
        /// Comparing the ids as text gives the same result as comparing the ints. RemoteAddress
        /// must not be null on x, and a null x or y throws.
        /// </summary>
        public bool Equals(ProcessConnectionModel x, ProcessConnectionModel y)
        {
            return x.ProcessId.ToString() == y.ProcessId.ToString() && x.RemoteAddress.Equals(y.RemoteAddress);
        }

        public int GetHashCode(ProcessConnectionModel pcm)
        {
            if (pcm == null)
            {
                throw new System.ArgumentNullException();
            }

            string combinedKey = pcm.ProcessId.ToString() + pcm.RemoteAddress;
            return combinedKey.GetHashCode();
        }
    }
}
