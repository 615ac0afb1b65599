#region CopyImports

using System.Linq;
using System.Security.Principal;

#endregion 

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Runtime.InteropServices;
using RemoteStatus.IpHlpApi.Model;
using RemoteStatus.IpHlpApi.Models;
using RemoteStatus.IpHlpApi.NativeImports;
using RemoteStatus.IpHlpApi.Utilities;
using RemoteStatus.IpHlpApi.Services;

namespace RemoteStatus.IpHlpApi.ViewModels
{
    class ProcessScnnner
    {
        /// <summary>
        /// Keeps only connections of the named processes, matched case-insensitively. With
        /// ExtendedIpInfo, it also adds location and signature data.
        /// </summary>
        public List<ProcessConnectionModel> GetProcessConnectionProperties(string[] processes, bool ExtendedIpInfo = false)
        {

            List<ProcessConnectionModel> collection = new List<ProcessConnectionModel>();
            IPHlpAPI32Wrapper.FillConnections(collection);

           
                // Keeps the first row for each process id and RemoteAddress pair, so two rows with
                // pid 40 and the same RemoteAddress text become one. A null in processes or a null
                // ProcessName throws.
                collection = collection.Where(x => processes.Select(y => y.ToLower()).Contains(x.ProcessName.ToLower()))
                    .GroupBy(p => new { pid = p.ProcessId, remoteAddress = p.RemoteAddress })
                    .Select(g => g.First()).ToList();
          
                if (!ExtendedIpInfo)
                {
                    return collection;
                }
                else
                    return UpdateCollection(collection, collection);
            
        }

        /// <summary>
        /// Public addresses get location data from the cache. An address not yet cached is looked
        /// up once, and the loop then runs again to read the cached result. The signature check
        /// runs only for entries with a public address.
        /// </summary>
        private List<ProcessConnectionModel> UpdateCollection(List<ProcessConnectionModel> collection, List<ProcessConnectionModel> list)
        {

            lock (collection)
            {
                var initCount = collection.Count;
                for (var i = 0; i < list.Count; i++)
                {
                    var lookups = 0;
                    while (true)
                    {
                        if (IsIpPublic(list[i].RemoteAddress))
                        {
                            // lookups counts the lookups made for this entry; once it passes 1 the
                            // cache is no longer read.
                            if (CacheInfo.ipCountryHash.ContainsKey(list[i].RemoteAddress) && lookups <= 1)
                            {
                                var ipCountry = (IpInfo)CacheInfo.ipCountryHash[list[i].RemoteAddress];
                                if (ipCountry != null)
                                {
                                    if (ipCountry.country != null)
                                    {
                                        list[i].Country = ipCountry.country + " - " + ipCountry.city;
                                        list[i].CountryCode = ipCountry.countryCode;
                                        list[i].Organization = ipCountry.org;
                                    }
                                    else
                                    {
                                        // This refreshes the cache, but this entry's location
                                        // fields stay unset until a later call.
                                        FillIPinfo(list[i].RemoteAddress);
                                    }

                                    // FlagPath takes the entry's CountryCode, which is set above
                                    // only when a country is present.
                                    if (ipCountry.countryCode != null)
                                    { list[i].FlagPath = list[i].CountryCode; }
                                }
                            }
                            else
                            {
                                FillIPinfo(list[i].RemoteAddress);
                                lookups++;
                                if (lookups <= 1)
                                {
                                    continue;
                                }
                            }

                            if (list[i].ProcessPath != null && list[i].ProcessPath != "")
                            {
                                // One result is cached per path, so each file's signature is
                                // checked only once while that cache entry exists.
                                if (CacheInfo.processExeSignHash.Contains(list[i].ProcessPath))
                                {
                                    list[i].IsAppSigned = (string)CacheInfo.processExeSignHash[list[i].ProcessPath];
                                }
                                else
                                {
                                    var signStatus = AuthenticodeTools.IsTrusted(list[i].ProcessPath);
                                    list[i].IsAppSigned = signStatus;
                                    CacheInfo.processExeSignHash.Add(list[i].ProcessPath, signStatus);
                                }
                            }
                        }
                        break;
                    }
                    
                    // The first initCount slots are overwritten and the rest are appended. Slots
                    // past list.Count are trimmed below, so collection ends with exactly
                    // list.Count entries.
                    if(i < initCount)
                    {
                        collection[i] = list[i].DeepCopy();
                    }
                    else
                    {
                        collection.Add(list[i].DeepCopy());
                    }

                }

                if(collection.Count > list.Count)
                {
                    for(var i = collection.Count - 1; i >= list.Count; i--)
                    {
                        collection.RemoveAt(i);
                    }
                }
            }
            return collection;
        }



        /// <summary>
        /// Names match case-insensitively. IsRunning is always true, and each result makes one WMI
        /// query to find the owner.
        /// </summary>
        public List<ProcessRunning> GetProcessRunningStatus(string[] processes)
       
        {
           var processList =  Process.GetProcesses().Where(x => processes.Select(y => y.ToLower()).Contains(x.ProcessName.ToLower())).ToList();

            return processList.Select(x => new ProcessRunning() { IsRunning = true , ProcessId = x.Id,ProcessName = x.ProcessName, Owner = GetProcessOwner(x.Id),
                Username = GetProcessUserName(x)}).ToList();
        }

        /// <summary>
        /// Makes at most two lookups, the second only if the first returned null. The result is
        /// stored even when it is null, replacing any earlier entry.
        /// </summary>
        private void FillIPinfo(string remoteAdd)
        {
            var ipCountry = IpInfoService.GetIPInfo(remoteAdd);
            System.Threading.Thread.Sleep(100);
            if (ipCountry == null)
            {
                ipCountry = IpInfoService.GetIPInfo(remoteAdd);
            }

            if (CacheInfo.ipCountryHash.ContainsKey(remoteAdd))
            {
                CacheInfo.ipCountryHash.Remove(remoteAdd);
            }
            CacheInfo.ipCountryHash.Add(remoteAdd, ipCountry);
        }

        private bool IsIpPublic(string ipAddress)
        {
            try
            {
                ipAddress = ipAddress.Split(':')[0];
                string[] ipParts = ipAddress.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                int[] byteIp = ipParts.Select(s => int.Parse(s)).ToArray();

                if (byteIp[0] == 10 || byteIp[0] == 127 || byteIp[0] == 0 ||
                (byteIp[0] == 169 && byteIp[1] == 254) ||
                (byteIp[0] == 192 && byteIp[1] == 168) ||
                (byteIp[0] == 172 && (byteIp[1] >= 16 && byteIp[1] <= 31)))
                    return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;

        }
        /// <summary>
        /// Keeps processes whose session user name is non-empty and not "SYSTEM". Errors come back
        /// as text instead of being thrown.
        /// </summary>
        public string GetAllUserProcessesRunning()
        {
            try
            {
                Process[] processes = Process.GetProcesses();
                var processNames = processes.Where(x =>
                {
                    var userName = GetProcessUserName(x);
                    if (!string.IsNullOrEmpty(userName) && userName != "SYSTEM")
                        return true;
                    return false;
                }).Select(x => x.ProcessName).Distinct().ToList();
                return String.Join(" - ", processNames);
            }
            catch (Exception ex)
            {
                return "Error in fetching details - " + ex.Message;
            }

        }

        public string GetAllProcessesRunning()
        {
            try
            {
                var processNames = Process.GetProcesses().Select(x => x.ProcessName).Distinct().ToList();
                return String.Join(" - ", processNames);
            }
            catch (Exception ex)
            {
                return "Error in fetching details - " + ex.Message;
            }

        }
        
        public string GetProcessOwner(int processId)
        {
            string query = "Select * From Win32_Process Where ProcessID = " + processId;
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            ManagementObjectCollection processList = searcher.Get();

            foreach (ManagementObject obj in processList)
            {
                string[] argList = new string[] { string.Empty, string.Empty };
                try
                {
                    int returnVal = Convert.ToInt32(obj.InvokeMethod("GetOwner", argList));
                    if (returnVal == 0)
                    {
                        // return DOMAIN\user
                        return argList[1] + "\\" + argList[0];
                    }
                }
                catch (Exception)
                {

                    return "";
                }
              
            }

            return "SYSTEM";
        }

        /// <summary>
        /// The name belongs to the process's session, so every process in one session gets the same
        /// name. Idle and failed queries give empty, and an empty session user gives "SYSTEM".
        /// </summary>
        public string GetProcessUserName(Process proc)
        {

            if (proc.ProcessName != "Idle")
            {
                IntPtr wtsOut;
                IntPtr wtsBytesOut;
                string userName = "";
                if (Wtsapi32IDllImports.WTSQuerySessionInformationW(Wtsapi32IDllImports.WTS_CURRENT_SERVER_HANDLE, proc.SessionId, Wtsapi32IDllImports.WTS_UserName, out wtsOut, out wtsBytesOut))
                {
                    userName = Marshal.PtrToStringUni(wtsOut);
                    Wtsapi32IDllImports.WTSFreeMemory(wtsOut);
                    return string.IsNullOrEmpty(userName) ? "SYSTEM" : userName;
                }
                return string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Titles build up in a shared field that each call replaces, so calls on one instance must
        /// not overlap.
        /// </summary>
        public List<string> GetChildWindowNames(Process process)
        {
            Titles = new List<string>();

            List<ProcessThread> threads = process.Threads.Cast<ProcessThread>().ToList();
            foreach (var entry in threads)
            {
                // Mono lists a process's threads without their objects (null): the main thread's
                // id is then the process id.
                int threadId = entry != null ? entry.Id : process.Id;

                User32DllImports.EnumThreadWindows(threadId,
                    (hWnd, lParam) => EnumThreadCallback(hWnd, lParam), IntPtr.Zero);
            }

            return Titles;
        }
        private List<string> Titles = new List<string>();
        private bool EnumThreadCallback(IntPtr hWnd, IntPtr lParam)
        {
            // Returning true keeps the enumeration going past hidden windows.
            if (!User32DllImports.IsWindowVisible((int)hWnd))
            {
                return true;
            }


            // Titles longer than 255 characters are cut, since the 256 count includes the
            // terminator.
            var sb = new System.Text.StringBuilder(256);
            User32DllImports.GetWindowText((int)hWnd, sb, 256);
            if (sb.Length > 0)
            {
                Titles.Add(sb.ToString());
            }

            return true;
        }

        /// <summary>
        /// The process name must match exactly and case-sensitively. The window title matches as a
        /// case-insensitive substring.
        /// </summary>
        public bool isChildWindowOpen(string parentProcessName, string childWindowName)
        {

            var processes = Process.GetProcesses().Where(x => x.ProcessName == parentProcessName);
            if (!processes.Any())
            {
                return false;
            }


            foreach (var process in processes)
            {
                var names = GetChildWindowNames(process);
                if (names.Any(x => x.ToLower().Contains(childWindowName.ToLower())))
                {
                    return true;
                }
            }


            return false;
        }
    }
}
