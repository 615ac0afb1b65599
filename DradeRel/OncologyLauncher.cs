/*
 * Starts a locally installed oncology client by finding its folder in the registry and running
 * SmartRunner.exe there. The program is given quoted name=value arguments built from the caller's
 * parameter dictionary. The three public launch methods repeat the same registry lookup and launch
 * steps and differ only in the token arguments they pass. Each stores the dictionary in a field
 * that the private Get helpers read by key. QuoteArgument wraps every argument so Windows
 * command-line parsing keeps it as one argument.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Microsoft.Win32;
namespace DradeRel
{
    public class OncologyLauncher
    {
        /// <summary>
        /// Assigned at the start of each launch call; the helpers read it, so they work only after
        /// a launch method has set it.
        /// </summary>
        Dictionary<string, string> parameters;

        /// <summary>
        /// Returns true whenever a client folder is found, whether or not the process is started,
        /// and false when none is found; param4 decides whether to start it. This variant passes
        /// param5 as LocalizationToken.
        /// </summary>
        public bool LaunchOncologyClient(Dictionary<string,string> parameter)
        {
            parameters = parameter;
            string clientFolder = "";
            string subkey = @"SOFTWARE\Oncology\";
            // The 64-bit registry view is tried first; the 32-bit view is used only when the key
            // is absent there.
            RegistryKey hklmKey64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(subkey);
            RegistryKey hklmKey32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(subkey);
            var hklmkey = hklmKey64 ?? hklmKey32;
            if (hklmkey != null)
            {
                // The folder comes from the first named value, or from the second when the first
                // is missing.
                var value = hklmkey.GetValue("MinoNia");
                if (value == null)
                {
                    value = hklmkey.GetValue("Norreto");
                }
                if (value != null)
                {
                    clientFolder = value.ToString();
                }
            }
            // The argument string is built before the folder check, so a missing dictionary key
            // throws even when no client is installed.
            string parameterString = " " + QuoteArgument("UserName=" + GetUserName()) + " " + QuoteArgument("SessionID=" + GetSessionID()) + " " + QuoteArgument("PatientID=" + GetPatientID()) + " "
      + QuoteArgument("ServerURL=" + GetServerURL()) + " " + QuoteArgument("LocalizationToken=" + GetLocalizationToken(1)) + " " + QuoteArgument("JSONString=" + GetJSONString());
            if (clientFolder!="")
            {
                if (LaunchClient())
                {
                    // Quote characters are stripped from the registry text. The whole process's
                    // working directory then changes to that folder so the bare name
                    // SmartRunner.exe is looked up there.
                    clientFolder = clientFolder.Replace("\"", "");
                    clientFolder = clientFolder.Replace("'", "");
                    Directory.SetCurrentDirectory(clientFolder);
                    System.Diagnostics.Process.Start("SmartRunner.exe", parameterString);
                }
                return true;
            }
            return false;

        }

        /// <summary>
        /// Same steps as LaunchOncologyClient, but passes param5 as ExchangeToken and adds param7
        /// as AspNetApplicationCookie.
        /// </summary>
        public bool LaunchOncologyClientUpdated(Dictionary<string, string> parameter)
        {
            parameters = parameter;
            string clientFolder = "";
            string subkey = @"SOFTWARE\Oncology\";
            RegistryKey hklmKey64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(subkey);
            RegistryKey hklmKey32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(subkey);
            var hklmkey = hklmKey64 ?? hklmKey32;
            if (hklmkey != null)
            {
                var value = hklmkey.GetValue("MinoNia");
                if (value == null)
                {
                    value = hklmkey.GetValue("Norreto");
                }
                if (value != null)
                {
                    clientFolder = value.ToString();
                }
            }
            string parameterString = " " + QuoteArgument("UserName=" + GetUserName()) + " " + QuoteArgument("SessionID=" + GetSessionID()) + " " + QuoteArgument("PatientID=" + GetPatientID()) + " "
      + QuoteArgument("ServerURL=" + GetServerURL()) + " " + QuoteArgument("ExchangeToken=" + GetExchangeToken()) + " " + QuoteArgument("AspNetApplicationCookie=" + GetLocalizationToken(2)) + " " + QuoteArgument("JSONString=" + GetJSONString());
            if (clientFolder != "")
            {
                if (LaunchClient())
                {
                    clientFolder = clientFolder.Replace("\"", "");
                    clientFolder = clientFolder.Replace("'", "");
                    Directory.SetCurrentDirectory(clientFolder);
                    System.Diagnostics.Process.Start("SmartRunner.exe", parameterString);
                }
                return true;
            }
            return false;

        }

        /// <summary>
        /// Same steps again, with ExchangeToken from param5 and neither a localization token nor a
        /// cookie.
        /// </summary>
        public bool LaunchOncologyClientET(Dictionary<string, string> parameter)
        {
            parameters = parameter;
            string clientFolder = "";
            string subkey = @"SOFTWARE\Oncology\";
            RegistryKey hklmKey64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(subkey);
            RegistryKey hklmKey32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(subkey);
            var hklmkey = hklmKey64 ?? hklmKey32;
            if (hklmkey != null)
            {
                var value = hklmkey.GetValue("MinoNia");
                if (value == null)
                {
                    value = hklmkey.GetValue("Norreto");
                }
                if (value != null)
                {
                    clientFolder = value.ToString();
                }
            }
            string parameterString = " " + QuoteArgument("UserName=" + GetUserName()) + " " + QuoteArgument("SessionID=" + GetSessionID()) + " " + QuoteArgument("PatientID=" + GetPatientID()) + " "
      + QuoteArgument("ServerURL=" + GetServerURL()) + " " + QuoteArgument("ExchangeToken=" + GetExchangeToken()) + " " + QuoteArgument("JSONString=" + GetJSONString());
            if (clientFolder != "")
            {
                if (LaunchClient())
                {
                    clientFolder = clientFolder.Replace("\"", "");
                    clientFolder = clientFolder.Replace("'", "");
                    Directory.SetCurrentDirectory(clientFolder);
                    System.Diagnostics.Process.Start("SmartRunner.exe", parameterString);
                }
                return true;
            }
            return false;

        }

        private string GetUserName()
        {
            return parameters["param0"];
        }
        private string GetSessionID()
        {
            return parameters["param1"];
        }
        private string GetPatientID()
        {
            return parameters["param2"];
        }
        private string GetServerURL()
        {
            return parameters["param3"];
        }
        private string GetExchangeToken()
        {
            return parameters["param5"];
        }
        private string GetLocalizationToken(int workflow)
        {
            // Workflow 1 reads param5; any other number reads param7.
            if (workflow == 1)
            {
                return parameters["param5"];
            }
            else
            {
                return parameters["param7"];
            }
        }
        private string GetJSONString()
        {
            // param6 arrives percent-encoded and is decoded before it is quoted into the
            // arguments.
            return Uri.UnescapeDataString(parameters["param6"]);
        }
        private bool LaunchClient()
        {
            // param4 must read "true" or "false" in any letter case; other text makes
            // Convert.ToBoolean throw FormatException.
            return Convert.ToBoolean(parameters["param4"]);
        }
        /// <summary>
        /// Non-empty text with no space, tab, newline, vertical tab or double quote is returned
        /// unchanged; anything else, including an empty string (which becomes ""), is wrapped in
        /// double quotes.
        /// </summary>
        private static string QuoteArgument(string argument)
        {
            if (argument.Length > 0 && argument.IndexOfAny(new[] { ' ', '\t', '\n', '\v', '"' }) < 0)
            {
                return argument;
            }
            var sb = new System.Text.StringBuilder("\"");
            int backslashes = 0;
            // Backslashes are counted and written only once the next character is known. Before a
            // quote the count is doubled plus one, escaping the quote; elsewhere it is kept.
            // Example: a"b becomes "a\"b".
            foreach (char ch in argument)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (ch == '"')
                {
                    sb.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    sb.Append('\\', backslashes);
                }
                backslashes = 0;
                sb.Append(ch);
            }
            // Backslashes before the closing quote are doubled so they do not escape it: x y\
            // becomes "x y\\".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }
    }
}
