// Stand-in for WMI (System.Management), which throws under Mono: only the members ZalveNix calls.
// A query "SELECT * FROM <class>" answers one object with the properties of the [<class>] section of
// the INI file named by WMI_DATA, or none when the file has no such section.
// InvokeMethod appends "<class>.<method>" to the file named by WMI_LOG instead of calling it, so
// Reboot records the reboot and does not restart this machine.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ConnectionOptions
    {
        public bool EnablePrivileges { get; set; }
    }

    public class ManagementScope
    {
        public ManagementScope(string path, ConnectionOptions options) { }

        public void Connect() { }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; }
    }

    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string scope, string queryString)
        {
            query = queryString;
        }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query) : this("", query.QueryString) { }

        public ManagementObjectCollection Get()
        {
            string[] words = query.Split(' ');
            string className = words[Array.FindIndex(words, w => w.Equals("FROM", StringComparison.OrdinalIgnoreCase)) + 1];
            string dataFile = Environment.GetEnvironmentVariable("WMI_DATA") ?? "";
            if (!File.Exists(dataFile))
                throw new ManagementException("No WMI data file: " + dataFile);

            var objects = new ManagementObjectCollection();
            ManagementObject current = null;
            foreach (string raw in File.ReadAllLines(dataFile))
            {
                string line = raw.Trim();
                if (line.StartsWith("["))
                {
                    current = line.Trim('[', ']') == className ? new ManagementObject(className) : null;
                    if (current != null)
                        objects.Add(current);
                }
                else if (current != null && line.Contains("="))
                {
                    int eq = line.IndexOf('=');
                    current.Properties[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
            return objects;
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

    public class ManagementObject
    {
        private readonly string className;
        internal readonly Dictionary<string, string> Properties = new Dictionary<string, string>();

        internal ManagementObject(string className)
        {
            this.className = className;
        }

        public object this[string propertyName]
        {
            get
            {
                if (!Properties.ContainsKey(propertyName))
                    throw new ManagementException("Not found: " + className + "." + propertyName);
                return Properties[propertyName];
            }
        }

        public object InvokeMethod(string methodName, object[] args)
        {
            File.AppendAllText(Environment.GetEnvironmentVariable("WMI_LOG"), className + "." + methodName + Environment.NewLine);
            return 0u;
        }
    }
}
