// Stand-in for the agent service TDSvc (a host program this machine lacks): it serves the local
// named pipe "TDSvc" that ZalveNix's TDSvcCommunicator calls, one request line and one answer line
// (the result code) a connection, and writes into the agent config file given as its argument.
// "MergeRegisterInfo<TAB>guid<TAB>key" stores Regist/GUID and Regist/LicenseKey; "GetDirectionEx<TAB>..."
// stands for a poll of the management server and records its time in Agent/LastCommTime.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;

class TDSvc
{
    static void Main(string[] args)
    {
        string config = args[0];
        while (true)
        {
            using (var pipe = new NamedPipeServerStream("TDSvc", PipeDirection.InOut, 1))
            {
                pipe.WaitForConnection();
                var reader = new StreamReader(pipe);
                var writer = new StreamWriter(pipe);
                string[] request = (reader.ReadLine() ?? "").Split('\t');
                int result = 0;
                switch (request[0])
                {
                    case "MergeRegisterInfo":
                        SetValue(config, "Regist", "GUID", request[1]);
                        SetValue(config, "Regist", "LicenseKey", request[2]);
                        break;
                    case "GetDirectionEx":
                        SetValue(config, "Agent", "LastCommTime", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
                        break;
                    default:
                        result = -1;
                        break;
                }
                writer.WriteLine(result);
                writer.Flush();
            }
        }
    }

    static void SetValue(string file, string section, string key, string value)
    {
        List<string> lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
        int start = lines.FindIndex(l => l.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase));
        if (start < 0)
        {
            lines.Add("[" + section + "]");
            start = lines.Count - 1;
        }
        int end = lines.FindIndex(start + 1, l => l.Trim().StartsWith("["));
        if (end < 0)
            end = lines.Count;
        int at = lines.FindIndex(start + 1, end - start - 1, l => l.Split('=')[0].Trim().Equals(key, StringComparison.OrdinalIgnoreCase));
        if (at >= 0)
            lines[at] = key + "=" + value;
        else
            lines.Insert(end, key + "=" + value);
        File.WriteAllLines(file, lines);
    }
}
