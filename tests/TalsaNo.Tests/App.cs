using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalsaNo.Tests
{
    /// <summary>
    /// The program as a user meets it: frmMain created as Program.Main creates it, in a working
    /// directory of its own, on its own copy of the sample site. Modal dialogs are answered from a
    /// timer while they are open; every form runs on one UI thread.
    /// </summary>
    sealed class App : IDisposable
    {
        public const string AcmeID = "fz4q7kd2m9xt";
        public const string Acme = "[{\"Name\":\"Acme\",\"ID\":\"" + AcmeID + "\"}]";
        static readonly BlockingCollection<Action> uiQueue = new BlockingCollection<Action>();
        readonly Queue<Func<Form, bool>> answers = new Queue<Func<Form, bool>>();
        readonly System.Windows.Forms.Timer answerTimer = new System.Windows.Forms.Timer();
        readonly string oldDirectory = Environment.CurrentDirectory;
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "talsano-" + Guid.NewGuid().ToString("N"));
        public readonly List<string> Messages = new List<string>();
        public frmMain Form;

        static App()
        {
            Thread ui = new Thread(() => { foreach (Action action in uiQueue.GetConsumingEnumerable()) { action(); } });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        /// <summary>
        /// Runs a test on the UI thread with a started program, and closes it afterwards.
        /// </summary>
        public static void Run(string customersJson, Action<App> test, Action<JObject> changeSite = null)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            uiQueue.Add(() =>
            {
                try
                {
                    using (App app = new App(customersJson, changeSite))
                    {
                        test(app);
                    }
                }
                catch (Exception ex) { error = ex; }
                done.Set();
            });
            done.Wait();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        App(string customersJson, Action<JObject> changeSite)
        {
            Directory.CreateDirectory(Dir);
            if (customersJson != null)
            {
                File.WriteAllText(Path.Combine(Dir, "Customers.json"), customersJson);
            }
            File.WriteAllText(Path.Combine(Dir, "secureclient.csv"), "id,secret\ntest-client,test-secret\n");
            JObject site = JObject.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(App).Assembly.Location), "ObrotroSite.json")));
            changeSite?.Invoke(site);
            File.WriteAllText(SitePath, site.ToString());
            Environment.SetEnvironmentVariable("OBROTRO_SITE", SitePath);
            Environment.CurrentDirectory = Dir;

            answerTimer.Interval = 100;
            answerTimer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != Form).ToList())
                {
                    if (answers.Count > 0 && answers.Peek()(f)) { answers.Dequeue(); }
                }
            };
            answerTimer.Start();
            Answer(f => f is frmEULA && Click(f, "cmdAccept"));
            Form = new frmMain();
            Form.Show();
            Application.DoEvents();
        }

        public string SitePath { get { return Path.Combine(Dir, "site.json"); } }

        public JObject Site { get { return JObject.Parse(File.ReadAllText(SitePath)); } }

        public JObject SiteRecord(string kind, string property, string value)
        {
            return Site["Customers"][AcmeID][kind].Cast<JObject>().FirstOrDefault(r => (string)r[property] == value);
        }

        /// <summary>
        /// Queues the answer to the next modal dialog: a handler that acts on the open form and
        /// says whether it was the one it waited for.
        /// </summary>
        public void Answer(Func<Form, bool> handler)
        {
            answers.Enqueue(handler);
        }

        static bool Click(Control form, string name)
        {
            ((Button)form.Controls.Find(name, true)[0]).PerformClick();
            return true;
        }

        /// <summary>
        /// Types a path into an open or save file dialog and confirms it.
        /// </summary>
        public void AnswerFile(string path)
        {
            Answer(f =>
            {
                if (!(f.ActiveControl is ComboBox)) { return false; }
                f.ActiveControl.Text = path;
                f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                return true;
            });
        }

        /// <summary>
        /// Reads the text of the next message box into Messages and presses OK.
        /// </summary>
        public void AnswerMessageBox()
        {
            Answer(f =>
            {
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text == null) { return false; }
                Messages.Add((string)text.GetValue(f));
                f.Controls.OfType<Button>().First().PerformClick();
                return true;
            });
        }

        public void AnswerInput(string text, string button = "okButton")
        {
            Answer(f =>
            {
                if (f.Text != "Enter Message") { return false; }
                f.Controls.OfType<TextBox>().First().Text = text;
                return Click(f, button);
            });
        }

        public void AnswerCustomers(Action<Form> edit)
        {
            Answer(f =>
            {
                if (!(f is frmCustomers)) { return false; }
                edit(f);
                return true;
            });
        }

        public T Get<T>(string field)
        {
            return (T)typeof(frmMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public void Press(string button)
        {
            Get<Button>(button).PerformClick();
            Application.DoEvents();
        }

        public void Menu(string item)
        {
            Get<ToolStripMenuItem>(item).PerformClick();
            Application.DoEvents();
        }

        public string Progress { get { return Get<TextBox>("txtProgress").Text; } }

        public string Scripts { get { return Get<TextBox>("txtPowerShell").Text; } }

        /// <summary>
        /// Chooses Acme, picks the credentials file with Browse CSV... and connects.
        /// </summary>
        public void Connect()
        {
            Get<ComboBox>("cboCustomer").SelectedIndex = 0;
            AnswerFile(Path.Combine(Dir, "secureclient.csv"));
            Press("cmdBrowse");
            Press("cmdConnect");
        }

        public DataGridView Grid(string name)
        {
            return Get<DataGridView>(name);
        }

        public List<string> Column(string grid, string column)
        {
            return Grid(grid).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value.ToString()).ToList();
        }

        /// <summary>
        /// Opens the grid's tab and clicks the row whose column holds value (it becomes the current
        /// row), as a user does before opening the row's menu.
        /// </summary>
        public void SelectRow(string grid, string column, string value)
        {
            DataGridView dgv = Grid(grid);
            TabControl tabs = Get<TabControl>("tabOptions");
            tabs.SelectedTab = (TabPage)dgv.Parent;
            Application.DoEvents();
            int row = Column(grid, column).IndexOf(value);
            dgv.CurrentCell = dgv.Rows[row].Cells[column];
            System.Drawing.Rectangle cell = dgv.GetCellDisplayRectangle(0, row, false);
            MethodInfo click = typeof(frmMain).GetMethod(grid + "_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
            click.Invoke(Form, new object[] { dgv, new MouseEventArgs(MouseButtons.Left, 1, cell.X + 2, cell.Y + 2, 0) });
            Assert.Equal(value, dgv.SelectedRows[0].Cells[column].Value.ToString());
        }

        /// <summary>
        /// Exports through the menu item into a file of this test's and returns its lines.
        /// </summary>
        public string[] Export(string item)
        {
            string file = Path.Combine(Dir, item + ".csv");
            AnswerFile(file);
            AnswerMessageBox();
            Menu(item);
            Assert.Equal("Export complete.", Messages.Last());
            return File.ReadAllLines(file);
        }

        public void Dispose()
        {
            answerTimer.Stop();
            Form?.Close();
            Form?.Dispose();
            Environment.CurrentDirectory = oldDirectory;
        }
    }
}
