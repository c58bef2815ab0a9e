// Stand-in for the Obrotro Remote PowerShell SDK snap-ins and the cloud site behind them, which
// don't run here. The site's whole state is one JSON file: the environment variable OBROTRO_SITE
// names it, else ObrotroSite.json beside this assembly. It is read at the start of each statement
// and written back by each command that changes it.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.Management.Automation
{
    /// <summary>
    /// The state of one PowerShell instance: loaded snap-ins, credentials and authentication.
    /// </summary>
    class ObrotroSession
    {
        const string ProxySnapIn = "Obrotro.Sdk.Proxy.V1";
        readonly List<string> loadedSnapIns = new List<string>();
        string secureClientFile;
        string customerId;
        bool authenticated;
        string sitePath;
        JObject site;

        /// <summary>
        /// Runs each line as one statement. A failing statement writes its error to standard
        /// error and yields nothing, and the next line still runs.
        /// </summary>
        public void Run(string script, Action<PSObject> write)
        {
            sitePath = Environment.GetEnvironmentVariable("OBROTRO_SITE");
            if (string.IsNullOrEmpty(sitePath))
            {
                sitePath = Path.Combine(Path.GetDirectoryName(typeof(ObrotroSession).Assembly.Location), "ObrotroSite.json");
            }
            // Each nonblank line runs as its own statement, unlike PowerShell, which parses the
            // whole script, so a statement spread over several lines or statements joined by ; run
            // differently here.
            foreach (string line in script.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                try
                {
                    site = JsonConvert.DeserializeObject<JObject>(File.ReadAllText(sitePath), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                    List<JObject> pipe = new List<JObject>();
                    foreach (ScriptCommand command in ScriptCommand.ParsePipeline(line))
                    {
                        pipe = Execute(command, pipe);
                    }
                    foreach (JObject record in pipe)
                    {
                        write(ToPSObject(record));
                    }
                }
                catch (Exception ex)
                {
                    // A failing statement is reported only on the process's standard error,
                    // whereas PowerShell reports it through the instance's error stream or an
                    // exception from Invoke.
                    Console.Error.WriteLine(line + " : " + ex.Message);
                }
            }
        }

        static PSObject ToPSObject(JObject record)
        {
            PSObject o = new PSObject();
            foreach (JProperty p in record.Properties())
            {
                object value;
                switch (p.Value.Type)
                {
                    case JTokenType.Boolean: value = (bool)p.Value; break;
                    case JTokenType.Integer: value = (int)p.Value; break;
                    case JTokenType.Array: value = p.Value.Select(v => (string)v).ToArray(); break;
                    case JTokenType.Null: value = null; break;
                    default: value = (string)p.Value; break;
                }
                o.Members.Add(new PSMemberInfo(p.Name, value));
            }
            return o;
        }

        /// <summary>
        /// PowerShell's wildcard match (* and ?), ignoring case.
        /// </summary>
        static bool Like(string value, string pattern)
        {
            // Only * and ? act as wildcards here; PowerShell's -like also reads [ ] as a character
            // set or range, which this escapes and matches as literal text.
            string regex = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return value != null && Regex.IsMatch(value, regex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        static bool Same(object value, object wanted)
        {
            return string.Equals(value?.ToString(), wanted?.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        List<JObject> Records(string kind)
        {
            return site["Customers"][customerId][kind].Cast<JObject>().ToList();
        }

        /// <summary>
        /// The record of that kind whose name, as key gives it, is name (ignoring case).
        /// </summary>
        JObject Find(string kind, string name, Func<JObject, string> key)
        {
            JObject record = Records(kind).FirstOrDefault(r => Same(key(r), name));
            if (record == null)
            {
                throw new ArgumentException("No " + kind + " record is named '" + name + "'.");
            }
            return record;
        }

        void Save()
        {
            File.WriteAllText(sitePath, site.ToString());
        }

        List<JObject> Execute(ScriptCommand command, List<JObject> input)
        {
            string name = command.Name.ToLowerInvariant();
            List<JObject> output = new List<JObject>();
            if (name == "add-pssnapin")
            {
                List<string> found = site["SnapIns"].Select(s => (string)s).Where(s => Like(s, command.Arguments[0])).ToList();
                if (found.Count == 0)
                {
                    throw new ArgumentException("No snap-ins have been registered for Windows PowerShell.");
                }
                loadedSnapIns.AddRange(found.Except(loadedSnapIns).ToList());
                return output;
            }
            if (name == "get-pssnapin")
            {
                string snapIn = command.Text("Name");
                // Only an exact name, ignoring case, is found, and the result carries only Name;
                // PowerShell's Get-PSSnapin -Name also accepts wildcards and returns snap-in
                // objects with more properties.
                if (!loadedSnapIns.Contains(snapIn, StringComparer.OrdinalIgnoreCase))
                {
                    throw new ArgumentException("No Windows PowerShell snap-ins matching the pattern '" + snapIn + "' were found.");
                }
                output.Add(new JObject(new JProperty("Name", snapIn)));
                return output;
            }
            if (name == "where")
            {
                string block = command.Arguments[0];
                List<string> condition = ScriptCommand.Tokenize(block.Substring(1, block.Length - 2));
                // Only this single condition form is understood, unlike PowerShell's Where-Object,
                // which evaluates any script block.
                if (condition.Count != 3 || !condition[0].StartsWith("$_.") || !condition[1].Equals("-like", StringComparison.OrdinalIgnoreCase) || !condition[2].StartsWith("'"))
                {
                    throw new FormatException("Only {$_.Property -like 'pattern'} is understood.");
                }
                return input.Where(r => Like((string)r[condition[0].Substring(3)], condition[2].Substring(1))).ToList();
            }
            if (!loadedSnapIns.Contains(ProxySnapIn))
            {
                throw new ArgumentException("The term '" + command.Name + "' is not recognized as the name of a cmdlet.");
            }
            if (name == "set-xdcredentials")
            {
                secureClientFile = command.Text("SecureClientFile");
                customerId = command.Text("CustomerId");
                return output;
            }
            if (name == "get-xdauthentication")
            {
                authenticated = false;
                string[] lines = File.ReadAllLines(secureClientFile);
                string[] client = lines.Length > 1 ? lines[1].Split(',') : new string[0];
                if (client.Length < 2 || client[0].Trim() == "" || client[1].Trim() == "")
                {
                    throw new ArgumentException("The secure client file holds no client ID and secret.");
                }
                if (site["Customers"][customerId] == null)
                {
                    throw new ArgumentException("Customer '" + customerId + "' was not found.");
                }
                authenticated = true;
                return output;
            }
            if (!authenticated)
            {
                throw new InvalidOperationException("Not authenticated: run Set-XDCredentials and Get-XDAuthentication first.");
            }
            switch (name)
            {
                case "get-brokercatalog":
                    return Records("Catalogs");
                case "get-brokerapplication":
                    return Records("Applications");
                case "get-brokerdesktopgroup":
                    List<JObject> allMachines = Records("Machines");
                    List<JObject> allSessions = Records("Sessions");
                    foreach (JObject group in Records("DesktopGroups"))
                    {
                        JObject g = (JObject)group.DeepClone();
                        List<JObject> machines = allMachines.Where(m => Same(m["DesktopGroupName"], g["Name"])).ToList();
                        List<JObject> sessions = allSessions.Where(s => Same(s["DesktopGroupName"], g["Name"])).ToList();
                        g["TotalDesktops"] = machines.Count;
                        g["DesktopsUnregistered"] = machines.Count(m => (string)m["RegistrationState"] != "Registered");
                        g["Sessions"] = sessions.Count;
                        g["DesktopsDisconnected"] = sessions.Count(s => (string)s["SessionState"] == "Disconnected");
                        output.Add(g);
                    }
                    return output;
                case "get-brokermachine":
                case "get-brokersession":
                    // Each parameter filters on the property of the same name.
                    return Records(name == "get-brokermachine" ? "Machines" : "Sessions").Where(r => command.Parameters.All(p => Same(r[p.Key], p.Value))).ToList();
                case "set-brokerdesktopgroup":
                    Find("DesktopGroups", command.Text("Name"), r => (string)r["Name"])["InMaintenanceMode"] = command.Flag("InMaintenanceMode");
                    break;
                case "set-brokermachine":
                    Find("Machines", command.Text("MachineName"), r => (string)r["MachineName"])["InMaintenanceMode"] = command.Flag("InMaintenanceMode");
                    break;
                case "set-brokerapplication":
                    Find("Applications", command.Text("Name"), r => (string)r["AdminFolderName"] + (string)r["ApplicationName"])["Enabled"] = command.Flag("Enabled");
                    break;
                case "new-brokerhostingpoweraction":
                    string action = command.Text("Action");
                    if (!Same(action, "Start") && !Same(action, "ShutDown"))
                    {
                        throw new ArgumentException("Unknown power action '" + action + "'.");
                    }
                    Find("Machines", command.Text("MachineName"), r => (string)r["MachineName"])["PowerState"] = Same(action, "Start") ? "On" : "Off";
                    break;
                case "stop-brokersession":
                    foreach (JObject session in input)
                    {
                        session.Remove();
                    }
                    break;
                case "send-brokersessionmessage":
                    foreach (JObject session in input)
                    {
                        Console.Out.WriteLine("Message to " + session["UserName"] + " on " + session["MachineName"] + ": " + command.Text("Title") + ": " + command.Text("Text"));
                    }
                    return output;
                default:
                    throw new ArgumentException("The term '" + command.Name + "' is not recognized as the name of a cmdlet.");
            }
            Save();
            return output;
        }
    }
}
