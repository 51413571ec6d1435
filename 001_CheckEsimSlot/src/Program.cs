/*
 * Reports whether a Windows mobile broadband interface is using its eSIM slot by running netsh
 * through cmd.exe and parsing the text it prints, with the result returned as the process exit
 * code. Main first probes which console encoding yields readable netsh output, then finds an
 * interface name, asks netsh which slot index is mapped to that interface, and finally checks
 * whether that slot's state mentions eSIM. All netsh calls go through ExecBatProcess, and the
 * parsers accept either English or Japanese labels. Debug dumps of raw netsh output are printed
 * only when the shared gbDbg flag is set from the command line.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace CheckEsimSlot
{
    class Program
    {

        /// <summary>
        /// Values after ERROR_SUCCESS count up implicitly, so ERROR_SUCCESS_USING_ESIM is 1,
        /// ERROR_FAILED_NOTFOUND_INTERFACENAME is 2, ERROR_FAILED_SLOTMAPPING is 3 and
        /// ERROR_FAILED_SLOTSTATUS is 4.
        /// </summary>
        public enum EXIT_TYPE : int
        {
            ERROR_SUCCESS = 0,
            ERROR_SUCCESS_USING_ESIM,
            ERROR_FAILED_NOTFOUND_INTERFACENAME,
            ERROR_FAILED_SLOTMAPPING,
            ERROR_FAILED_SLOTSTATUS,
            ERROR_FAILED_UNKNOWN = 99,
        }
        /// <summary>
        /// Set once by DbgModeCheck before any other work, then read by DbgOutput for every raw
        /// netsh dump.
        /// </summary>
        static bool gbDbg = false;

        static void DbgOutput(string str)
        {
            if (gbDbg)
                Console.WriteLine(str);
        }
        static void DbgModeCheck(string[] args)
        {
            foreach (string arg in args)
            {
                // The match is a case-insensitive substring test, so "/DBG" or "x/dbgy" both
                // switch debug output on.
                if (arg.ToLower().Contains("/dbg"))
                    gbDbg = true;
            }
        }

        static int Main(string[] args)
        {
            DbgModeCheck(args);

            bool bUtf8 = false;
            // The bool result of CheckEncodingType is not used here; on failure bUtf8 is left
            // false, so later calls decode with code page 932.
            CheckEncodingType(out bUtf8);

            Console.WriteLine("CharType = {0}", bUtf8 ? "utf-8" : "ShiftJIS");

            string name = GetInterfacesName(bUtf8);
            Console.WriteLine("name = " + name);
            if (name == "")
            {
                Console.WriteLine(string.Format("ExitCode = {0}", (int)EXIT_TYPE.ERROR_FAILED_NOTFOUND_INTERFACENAME));
                return (int)EXIT_TYPE.ERROR_FAILED_NOTFOUND_INTERFACENAME;
            }

            int idx = GetSlotMapping(bUtf8, name);
            Console.WriteLine(string.Format("SlotIndex = {0}", idx));
            if (idx < 0)
            {
                Console.WriteLine(string.Format("ExitCode = {0}", (int)EXIT_TYPE.ERROR_FAILED_SLOTMAPPING));
                return (int)EXIT_TYPE.ERROR_FAILED_SLOTMAPPING;
            }

            // A false result covers both "slot is not eSIM" and a failed or unmatched slotstatus
            // query, so both end in exit code 0.
            bool bActive = GetSlotStatus(bUtf8, name, idx);
            Console.WriteLine(string.Format("Using eSIM = {0}", bActive));
            if (bActive)
            {
                Console.WriteLine(string.Format("ExitCode = {0}", (int)EXIT_TYPE.ERROR_SUCCESS_USING_ESIM));
                return (int)EXIT_TYPE.ERROR_SUCCESS_USING_ESIM;
            }
            else
            {
                Console.WriteLine(string.Format("ExitCode = {0}", (int)EXIT_TYPE.ERROR_SUCCESS));
                return (int)EXIT_TYPE.ERROR_SUCCESS;
            }

        }

        static string GetNetshPath()
        {
            // 64bit env.
            string archW = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
            Console.WriteLine("PROCESSOR_ARCHITECTURE = " + archW);
            // When a 32-bit process runs on 64-bit Windows, PROCESSOR_ARCHITECTURE reads "x86" and
            // PROCESSOR_ARCHITEW6432 holds the real architecture.
            if (archW == "x86")
            {
                // 32bit on 64bit windows (ie. WOW64)
                string arch6432 = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432");
                Console.WriteLine("PROCESSOR_ARCHITEW6432 = " + arch6432);
                if (!string.IsNullOrEmpty(arch6432)) // 32bit process
                {
                    // Sysnative lets a 32-bit process reach the 64-bit System32 instead of the
                    // redirected 32-bit folder.
                    return Environment.GetEnvironmentVariable("SystemRoot") + @"\Sysnative\netsh.exe";
                }
            }
            // In every other case the bare name is returned and resolution is left to the search
            // path.
            return "netsh.exe";

        }

        static bool CheckEncodingType(out bool bUtf8)
        {
            string stdout;
            string stderr;
            int exitcode;
            string comm1 = "netsh exec ?";

            bUtf8 = false;
            // The first attempt decodes with code page 932; an exception inside ExecBatProcess
            // leaves exitcode 0 and stdout empty, so it simply finds no usage line.
            ExecBatProcess(comm1, bUtf8, out stdout, out stderr, out exitcode);
            if (exitcode != 0)
            {
                bUtf8 = false;
                return false;
            }
            foreach (string str in stdout.Replace("\r\n", "\n").Split('\n'))
            {
                string[] strs = str.Split(':');
                // Only the text before the first colon must equal the usage label exactly, so a
                // line like "Usage: exec ..." matches while text garbled by a wrong decoding does
                // not.
                if (strs[0] == "使用法" || strs[0] == "Usage")
                {
                    bUtf8 = false;
                    return true;
                }
            }
            // No usage label under code page 932, so the same command is retried decoded as UTF-8.
            bUtf8 = true;
            ExecBatProcess(comm1, bUtf8, out stdout, out stderr, out exitcode);
            if (exitcode != 0)
            {
                bUtf8 = false;
                return false;
            }
            foreach (string str in stdout.Replace("\r\n", "\n").Split('\n'))
            {
                string[] strs = str.Split(':');
                if (strs[0] == "使用法" || strs[0] == "Usage")
                {
                    bUtf8 = true;
                    return true;
                }
            }
            bUtf8 = false;
            return false;
        }

        static string GetInterfacesName(bool bUtf8)
        {
            string[] strs;
            string stdout;
            string stderr;
            int exitcode;

            string name = "";
            string last_name_manufacturer = "";
            string manufacturer = "";
            ExecBatProcess("netsh mbn show interfaces", bUtf8, out stdout, out stderr, out exitcode);
            // These netsh queries are treated as successful only when the exit code is 1; any
            // other code yields an empty name.
            if (exitcode != 1)
                return "";
            DbgOutput(stdout);
            foreach (string str in stdout.Replace("\r\n", "\n").Split('\n'))
            {
                strs = str.Split(':');
                switch (strs[0].Trim())
                {
                    case "名前":
                    case "Name":
                        // Each Name line overwrites name, so without an early break the last
                        // interface listed is returned.
                        name = strs[1].Trim();
                        if (last_name_manufacturer == "")
                            last_name_manufacturer = name;
                        break;
                    case "製造元":
                    case "Manufacturer":
                        break;
                    case "モデル":
                    case "Model":
                        // The Model value is what gets stored in manufacturer and tested against
                        // the fixed vendor string below.
                        manufacturer = strs[1].Trim();
                        break;
                    default:
                        break;
                }
                // This test runs after every line, so the loop stops at the first interface whose
                // model matches, and name then holds that interface's name.
                if (manufacturer != "" && manufacturer.Contains("Sierra Wireless"))
                {
                    last_name_manufacturer = name;
                    break;
                }
            }

            return name;
        }
        private static int GetSlotMapping(bool bUtf8, string name)
        {
            int index = -1;
            string stdout;
            string stderr;
            int exitcode;
            ExecBatProcess("netsh mbn show slotmapping interface=\"" + name.Replace("\"", "") + "\"", bUtf8, out stdout, out stderr, out exitcode);
            if (exitcode != 1)
                return -1;

            DbgOutput(stdout);
            string[] lines = stdout.Replace("\r\n", "\n").Split('\n');
            int line_count = 0;
            foreach (string str in lines)
            {
                if (str.Length > 0)
                {
                    line_count++;
                    string[] strs = str.Split(':');
                    if (line_count == 1)
                    {
                        // The first non-empty line must mention the interface name; otherwise
                        // parsing stops and index stays -1.
                        if (strs[0].Contains(name) == false)
                            break;

                    }
                    else if (line_count == 3)
                    {
                        // The third non-empty line is parsed whole as the slot number, e.g. a line
                        // "  0" gives index 0, while non-numeric text gives -1.
                        if (!Int32.TryParse(str.Trim(), out index))
                            index = -1;
                    }
                }
            }

            return index;
        }

        private static bool GetSlotStatus(bool bUtf8, string name, int index)
        {

            // Both labels embed the slot index, so only the line describing the mapped slot can
            // match.
            string receive1 = string.Format("スロット インデックス {0} の状態", index);
            string receive2 = string.Format("Slot index {0} has state", index);
            string expect = "eSIM";
            string stdout;
            string stderr;
            int exitcode;
            ExecBatProcess("netsh mbn show slotstatus interface=\"" + name.Replace("\"", "") + "\"", bUtf8, out stdout, out stderr, out exitcode);
            if (exitcode != 1)
                return false;
            DbgOutput(stdout);
            string[] lines = stdout.Replace("\r\n", "\n").Split('\n');
            int line_count = 0;
            foreach (string str in lines)
            {
                if (str.Length > 0)
                {
                    line_count++;
                    string[] strs = str.Split(':');
                    if (line_count == 1)
                    {
                        // As in GetSlotMapping, output whose first non-empty line lacks the
                        // interface name is rejected.
                        if (strs[0].Contains(name) == false)
                            return false;

                    }
                    else
                    {
                        if (strs[0].Contains(receive1) || strs[0].Contains(receive2))
                        {
                            // The state text after the first colon only needs to contain "eSIM"
                            // for the slot to count as active.
                            if (strs[1].Contains(expect))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }



        /// <summary>
        /// Returns 0 once the command has run and 16 if starting or reading the process throws; in
        /// that case stdOut, stdErr and exitCode keep their initial "", "" and 0.
        /// </summary>
        public static int ExecBatProcess(
            string executeCommand,
            bool bUtf8,
            out string stdOut,
            out string stdErr,
            out int exitCode)
        {
            stdOut = "";
            stdErr = "";
            exitCode = 0;

            // Only standard output is decoded with this encoding; standard error uses the default
            // decoding.
            Encoding enc = bUtf8 ? Encoding.UTF8 : Encoding.GetEncoding(932); // "shift-jis";
            try
            {
                // The command is run through cmd.exe with "/c", so the text after it is parsed by
                // the shell rather than passed directly to an executable.
                Process proc = System.Diagnostics.Process.Start(new ProcessStartInfo("cmd.exe", "/c" + executeCommand)
                {
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    StandardOutputEncoding = enc
                });

                // Standard error is drained asynchronously while standard output is read, so
                // neither pipe can fill and block the child while the other is being waited on.
                var errorRead = proc.StandardError.ReadToEndAsync();
                stdOut = proc.StandardOutput.ReadToEnd();
                stdErr = errorRead.Result;
                proc.WaitForExit();
                exitCode = proc.ExitCode;
                proc.Close();
                return 0;
            }
            catch
            {
                return 16;
            }
        }
    }
}
