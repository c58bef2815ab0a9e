// Stand-in for Windows PowerShell (System.Management.Automation) with the Obrotro Remote
// PowerShell SDK snap-ins, which don't run here. It holds only the API members that TalsaNo
// calls and runs the script lines that TalsaNo sends (see ObrotroSite.cs) against a site held
// in a JSON file.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace System.Management.Automation
{
    public sealed class PowerShell : IDisposable
    {
        string script = string.Empty;
        readonly ObrotroSession session = new ObrotroSession();

        public static PowerShell Create()
        {
            return new PowerShell();
        }

        public PowerShell AddScript(string script)
        {
            this.script = script;
            return this;
        }

        public Collection<PSObject> Invoke()
        {
            Collection<PSObject> output = new Collection<PSObject>();
            session.Run(script, output.Add);
            return output;
        }

        /// <summary>
        /// Runs the script on a worker thread; the Task is the IAsyncResult, completed when the
        /// script has finished.
        /// </summary>
        public IAsyncResult BeginInvoke<TInput, TOutput>(PSDataCollection<TInput> input, PSDataCollection<TOutput> output)
        {
            return Task.Run(() => session.Run(script, o => output.Add((TOutput)(object)o)));
        }

        public void Dispose()
        {
        }
    }

    public class PSObject
    {
        public PSMemberInfoCollection<PSMemberInfo> Members { get; } = new PSMemberInfoCollection<PSMemberInfo>();
    }

    public class PSMemberInfo
    {
        internal PSMemberInfo(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    /// <summary>
    /// Indexed by member name, ignoring case; a name the object lacks gives null.
    /// </summary>
    public class PSMemberInfoCollection<T> where T : PSMemberInfo
    {
        readonly Dictionary<string, T> members = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);

        public T this[string name]
        {
            get
            {
                T member;
                members.TryGetValue(name, out member);
                return member;
            }
        }

        internal void Add(T member)
        {
            members[member.Name] = member;
        }
    }

    public class PSDataCollection<T> : IEnumerable<T>
    {
        readonly List<T> items = new List<T>();

        public void Add(T item)
        {
            lock (items)
            {
                items.Add(item);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (items)
            {
                return items.ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// One command of a pipeline: its name, its -Name value parameters and its other arguments.
    /// A value is a string, or a bool for $true and $false; a {...} block stays as its text.
    /// </summary>
    class ScriptCommand
    {
        public string Name;
        public Dictionary<string, object> Parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public List<string> Arguments = new List<string>();

        public string Text(string parameter)
        {
            object value;
            if (!Parameters.TryGetValue(parameter, out value) || !(value is string))
            {
                throw new ArgumentException("Parameter -" + parameter + " needs a text value.");
            }
            return (string)value;
        }

        public bool Flag(string parameter)
        {
            object value;
            if (!Parameters.TryGetValue(parameter, out value) || !(value is bool))
            {
                throw new ArgumentException("Parameter -" + parameter + " needs $true or $false.");
            }
            return (bool)value;
        }

        static bool IsQuote(char c)
        {
            return c == '\'' || c == '\u2018' || c == '\u2019' || c == '\u201A' || c == '\u201B';
        }

        /// <summary>
        /// Reads a single-quoted string starting at its opening quote; a doubled quote stands for one.
        /// </summary>
        static string ReadQuoted(string line, ref int i)
        {
            StringBuilder sb = new StringBuilder();
            for (i++; i < line.Length; i++)
            {
                if (IsQuote(line[i]))
                {
                    if (i + 1 < line.Length && IsQuote(line[i + 1]))
                    {
                        sb.Append(line[i]);
                        i++;
                    }
                    else
                    {
                        i++;
                        return sb.ToString();
                    }
                }
                else
                {
                    sb.Append(line[i]);
                }
            }
            throw new FormatException("The string is missing the terminator: '.");
        }

        /// <summary>
        /// Splits a line into tokens: quoted strings (kept as "'" + text), {...} blocks (kept with
        /// their braces), the pipe and bare words.
        /// </summary>
        internal static List<string> Tokenize(string line)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < line.Length)
            {
                char c = line[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (IsQuote(c))
                {
                    tokens.Add("'" + ReadQuoted(line, ref i));
                }
                else if (c == '{')
                {
                    int start = i;
                    while (i < line.Length && line[i] != '}')
                    {
                        if (IsQuote(line[i])) { ReadQuoted(line, ref i); } else { i++; }
                    }
                    if (i == line.Length)
                    {
                        throw new FormatException("Missing closing '}' in statement block.");
                    }
                    i++;
                    tokens.Add(line.Substring(start, i - start));
                }
                else
                {
                    int start = i;
                    while (i < line.Length && !char.IsWhiteSpace(line[i]) && line[i] != '|') { i++; }
                    tokens.Add(c == '|' ? "|" : line.Substring(start, i - start));
                    if (c == '|') { i++; }
                }
            }
            return tokens;
        }

        static object Value(string token)
        {
            if (token.StartsWith("'")) { return token.Substring(1); }
            if (token.Equals("$true", StringComparison.OrdinalIgnoreCase)) { return true; }
            if (token.Equals("$false", StringComparison.OrdinalIgnoreCase)) { return false; }
            return token;
        }

        /// <summary>
        /// Parses one statement: a pipeline of commands joined by |.
        /// </summary>
        public static List<ScriptCommand> ParsePipeline(string line)
        {
            List<ScriptCommand> pipeline = new List<ScriptCommand>();
            ScriptCommand command = null;
            List<string> tokens = Tokenize(line);
            for (int i = 0; i < tokens.Count; i++)
            {
                string token = tokens[i];
                if (token == "|" || command == null)
                {
                    command = new ScriptCommand();
                    command.Name = token == "|" ? (++i < tokens.Count ? tokens[i] : null) : token;
                    if (command.Name == null || command.Name.StartsWith("'"))
                    {
                        throw new FormatException("An empty pipe element is not allowed.");
                    }
                    pipeline.Add(command);
                }
                else if (token.StartsWith("-") && token.Length > 1)
                {
                    bool hasValue = i + 1 < tokens.Count && tokens[i + 1] != "|" && !tokens[i + 1].StartsWith("-");
                    command.Parameters[token.Substring(1)] = hasValue ? Value(tokens[++i]) : (object)true;
                }
                else
                {
                    command.Arguments.Add(token.StartsWith("'") ? token.Substring(1) : token);
                }
            }
            return pipeline;
        }
    }
}
