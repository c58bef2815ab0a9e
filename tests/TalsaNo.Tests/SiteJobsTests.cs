/*
 * Drives the main window through each tab's context menus and through the search tab, as a user
 * would, and checks both the grids and the site file the program acts on. Each test starts a fresh
 * program through App.Run, connects with the sample customer and its credentials file, then
 * alternates menu actions with assertions. ChangeSite edits the site file between steps, so a
 * following Refresh can be seen to reread it rather than redraw old rows. Cell and Search read one
 * grid value or fill the search tab. CaptureOutput swaps Console.Out for the whole process, which
 * only works because the assembly disables test parallelization.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TalsaNo.Tests
{
    /// <summary>
    /// Jobs 5 to 12 on the sample site, each from the program's start with Acme chosen and the
    /// credentials file picked, then the rules they rest on.
    /// </summary>
    public class SiteJobsTests
    {
        /// <summary>
        /// Parses the current site file, hands the sample customer's object to change, and writes
        /// the whole site back. The JObject from app.Site is a fresh parse on every read, so an
        /// edit reaches the program only through the written file; that is why each call is
        /// followed by a Refresh or another menu action that reads the site again.
        /// </summary>
        static void ChangeSite(App app, Action<JObject> change)
        {
            JObject site = app.Site;
            change((JObject)site["Customers"][App.AcmeID]);
            File.WriteAllText(app.SitePath, site.ToString());
        }

        /// <summary>
        /// Returns the text of column in the first row whose keyColumn text equals key. First
        /// throws when no row matches, and ToString throws on a null cell, so a missing row fails
        /// the test instead of yielding a default value.
        /// </summary>
        static string Cell(App app, string grid, string keyColumn, string key, string column)
        {
            return app.Grid(grid).Rows.Cast<DataGridViewRow>().First(r => r.Cells[keyColumn].Value.ToString() == key).Cells[column].Value.ToString();
        }

        /// <summary>
        /// Redirects Console.Out while action runs and returns everything written to it. The
        /// finally restores the previous writer even when action throws, so a failing step does not
        /// leave later tests writing into a dead StringWriter.
        /// </summary>
        static string CaptureOutput(Action action)
        {
            TextWriter old = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try { action(); } finally { Console.SetOut(old); }
            return output.ToString();
        }

        /// <summary>
        /// After Connect, all five grids must be filled from the sample site: three catalogs, three
        /// delivery groups, six machines, four applications and five sessions, each backed by its
        /// own PowerShell script.
        /// </summary>
        [Fact]
        public void Connect_FillsTheFiveTabsAndShowsEveryScriptAndRecord()
        {
            App.Run(App.Acme, app =>
            {
                app.Connect();

                Assert.True(app.Get<TabControl>("tabOptions").Enabled);
                Assert.Equal(new[] { "Win11 Pooled", "Server 2022 Shared", "Finance Dedicated" }, app.Column("dgvMachineCatalogs", "Name"));
                Assert.Equal(new[] { "Win11 Desktops", "Published Apps", "Finance Desktops" }, app.Column("dgvDeliveryGroups", "Name"));
                Assert.Equal("3", Cell(app, "dgvDeliveryGroups", "Name", "Win11 Desktops", "TotalDesktops"));
                Assert.Equal("1", Cell(app, "dgvDeliveryGroups", "Name", "Win11 Desktops", "DesktopsDisconnected"));
                Assert.Equal(6, app.Grid("dgvMachines").Rows.Count);
                // A machine with two sessions shows both user names joined with nothing between
                // them, so the expected text is the two names run together.
                Assert.Equal("CORP\\jsmithCORP\\akhan", Cell(app, "dgvMachines", "Name", "CORP\\APP-SRV-01", "User"));
                // Top-level applications have an empty folder, and folder names keep their
                // trailing backslash.
                Assert.Equal(new[] { "", "Office\\", "Office\\", "Tools\\" }, app.Column("dgvApplications", "Folder"));
                Assert.Equal(5, app.Grid("dgvSessions").Rows.Count);
                foreach (string command in new[] { "Get-BrokerCatalog", "Get-BrokerDesktopGroup", "Get-BrokerMachine", "Get-BrokerApplication", "Get-BrokerSession" })
                {
                    // Each Get command must come on the line right after an authentication call,
                    // so every script authenticates first.
                    Assert.Contains("Get-XDAuthentication" + Environment.NewLine + command, app.Scripts);
                }
                Assert.Contains("-CustomerId '" + App.AcmeID + "'", app.Scripts);
                Assert.Contains("Machine recorded: CORP\\FIN-PC-01", app.Progress);
                Assert.Contains("Session recorded: CORP\\mlee", app.Progress);
                // The completion line must be the very last thing written to the progress log.
                Assert.EndsWith("All information gathered..." + Environment.NewLine, app.Progress);
            });
        }

        [Fact]
        public void MachineCatalogsMenu_ExportRefreshViewMachinesViewSessions()
        {
            App.Run(App.Acme, app =>
            {
                app.Connect();
                // The export has a header, then one line per catalog in grid order, with booleans
                // written as True or False.
                string[] csv = app.Export("mcExport");
                Assert.Equal(new[] {
                    "Name,AllocationType,ProvisioningType,SessionSupport,PersistUserChanges,MachinesArePhysical,MinimumFunctionalLevel",
                    "Win11 Pooled,Random,MCS,SingleSession,Discard,False,L7_20",
                    "Server 2022 Shared,Random,MCS,MultiSession,Discard,False,L7_20",
                    "Finance Dedicated,Static,Manual,SingleSession,OnLocal,True,L7_20" }, csv);

                // Adds a catalog that has only a Name; after mcRefresh it must be the last row,
                // which shows Refresh reloads from the site file.
                ChangeSite(app, c => ((JArray)c["Catalogs"]).Add(new JObject(new JProperty("Name", "New Catalog"))));
                // A row is selected before each menu action because the menu acts on the selected
                // row.
                app.SelectRow("dgvMachineCatalogs", "Name", "Win11 Pooled");
                app.Menu("mcRefresh");
                Assert.Equal("New Catalog", app.Column("dgvMachineCatalogs", "Name").Last());

                app.SelectRow("dgvMachineCatalogs", "Name", "Server 2022 Shared");
                // View Machines switches to the search tab and lists only the machines of the
                // chosen catalog.
                app.Menu("mcViewMachines");
                Assert.Equal("tabSearch", app.Get<TabControl>("tabOptions").SelectedTab.Name);
                Assert.Equal(new[] { "CORP\\APP-SRV-01", "CORP\\APP-SRV-02" }, app.Column("dgvSearch", "Name"));

                app.SelectRow("dgvMachineCatalogs", "Name", "Win11 Pooled");
                app.Menu("mcViewSessions");
                Assert.Equal(new[] { "CORP\\jsmith", "CORP\\d.o'connor" }, app.Column("dgvSearch", "User"));
            });
        }

        [Fact]
        public void DeliveryGroupsMenu_ExportRefreshMaintenanceViewMachinesViewSessions()
        {
            App.Run(App.Acme, app =>
            {
                app.Connect();
                string[] csv = app.Export("dgExport");
                // csv[0] is the header, so csv[2] is the second delivery group, Published Apps.
                Assert.Equal("Name,DesktopKind,DeliveryType,Enabled,InMaintenanceMode,SessionSupport,TotalDesktops,DesktopsUnregistered,Sessions,DesktopsDisconnected", csv[0]);
                Assert.Equal("Published Apps,Shared,AppsOnly,True,False,MultiSession,2,0,2,0", csv[2]);

                app.SelectRow("dgvDeliveryGroups", "Name", "Win11 Desktops");
                // dgMM flips maintenance mode and must change both the grid cell and the record in
                // the site file.
                app.Menu("dgMM");
                Assert.Equal("True", Cell(app, "dgvDeliveryGroups", "Name", "Win11 Desktops", "InMaintenanceMode"));
                Assert.True((bool)app.SiteRecord("DesktopGroups", "Name", "Win11 Desktops")["InMaintenanceMode"]);

                // Index 2 is the third group in the file; the assertion after Refresh expects it
                // to be Finance Desktops, so file order and grid order match.
                ChangeSite(app, c => c["DesktopGroups"][2]["Enabled"] = false);
                app.SelectRow("dgvDeliveryGroups", "Name", "Finance Desktops");
                app.Menu("dgRefresh");
                Assert.Equal("False", Cell(app, "dgvDeliveryGroups", "Name", "Finance Desktops", "Enabled"));

                app.SelectRow("dgvDeliveryGroups", "Name", "Win11 Desktops");
                app.Menu("dgViewMachines");
                Assert.Equal(new[] { "CORP\\W11-POOL-01", "CORP\\W11-POOL-02", "CORP\\W11-POOL-03" }, app.Column("dgvSearch", "Name"));

                app.SelectRow("dgvDeliveryGroups", "Name", "Published Apps");
                app.Menu("dgViewSessions");
                Assert.Equal(new[] { "CORP\\jsmith", "CORP\\akhan" }, app.Column("dgvSearch", "User"));
            });
        }

        [Fact]
        public void MachinesMenu_ExportRefreshStartStopMaintenanceViewSessions()
        {
            App.Run(App.Acme, app =>
            {
                app.Connect();
                string[] csv = app.Export("mExport");
                Assert.Equal("Name,MachineCatalog,DeliveryGroup,User,MaintenanceMode,PowerState,RegistrationState", csv[0]);
                // csv[3] is the third machine line; its empty User field shows as two commas with
                // nothing between them.
                Assert.Equal("CORP\\W11-POOL-03,Win11 Pooled,Win11 Desktops,,False,Off,Unregistered", csv[3]);

                app.SelectRow("dgvMachines", "Name", "CORP\\W11-POOL-03");
                // Start and Stop must change the PowerState shown; Stop is also checked in the
                // site file.
                app.Menu("mStart");
                Assert.Equal("On", Cell(app, "dgvMachines", "Name", "CORP\\W11-POOL-03", "PowerState"));
                app.SelectRow("dgvMachines", "Name", "CORP\\W11-POOL-01");
                app.Menu("mStop");
                Assert.Equal("Off", Cell(app, "dgvMachines", "Name", "CORP\\W11-POOL-01", "PowerState"));
                Assert.Equal("Off", (string)app.SiteRecord("Machines", "MachineName", "CORP\\W11-POOL-01")["PowerState"]);

                app.SelectRow("dgvMachines", "Name", "CORP\\APP-SRV-02");
                // After the toggle the value must be False, so this machine starts in maintenance
                // mode on the sample site.
                app.Menu("mToggleMM");
                Assert.Equal("False", Cell(app, "dgvMachines", "Name", "CORP\\APP-SRV-02", "MaintenanceMode"));
                Assert.False((bool)app.SiteRecord("Machines", "MachineName", "CORP\\APP-SRV-02")["InMaintenanceMode"]);

                // Removes the sixth machine from the file; Refresh must then take the grid from
                // six rows to five.
                ChangeSite(app, c => c["Machines"][5].Remove());
                app.SelectRow("dgvMachines", "Name", "CORP\\APP-SRV-01");
                app.Menu("mRefresh");
                Assert.Equal(5, app.Grid("dgvMachines").Rows.Count);

                // The row is selected again because Refresh has reloaded the grid.
                app.SelectRow("dgvMachines", "Name", "CORP\\APP-SRV-01");
                app.Menu("mViewSessions");
                Assert.Equal(new[] { "CORP\\jsmith", "CORP\\akhan" }, app.Column("dgvSearch", "User"));
            });
        }

        [Fact]
        public void ApplicationsMenu_DisableEnableExportRefresh()
        {
            App.Run(App.Acme, app =>
            {
                app.Connect();
                // aEnableDisable flips the Enabled flag. The script names the application by
                // folder plus name, so 'Office\' and 'Word' become 'Office\Word'.
                app.SelectRow("dgvApplications", "Name", "Word");
                app.Menu("aEnableDisable");
                Assert.Equal("True", Cell(app, "dgvApplications", "Name", "Word", "Enabled"));
                Assert.Contains("Set-BrokerApplication -Name 'Office\\Word' -Enabled $true", app.Scripts);

                app.SelectRow("dgvApplications", "Name", "Notepad");
                app.Menu("aEnableDisable");
                Assert.Equal("False", Cell(app, "dgvApplications", "Name", "Notepad", "Enabled"));
                // Notepad sits at the top level, so its site record is found by its plain name.
                Assert.False((bool)app.SiteRecord("Applications", "ApplicationName", "Notepad")["Enabled"]);

                string[] csv = app.Export("aExport");
                // The export follows grid order: Notepad comes first, with an empty folder and now
                // False.
                Assert.Equal(new[] { "Name,Folder,Enabled", "Notepad,,False", "Excel,Office\\,True", "Word,Office\\,True", "Calculator,Tools\\,True" }, csv);

                // Paint is given every field the grid shows; after Refresh it must be the last
                // row.
                ChangeSite(app, c => ((JArray)c["Applications"]).Add(new JObject(new JProperty("ApplicationName", "Paint"), new JProperty("AdminFolderName", ""), new JProperty("Enabled", true))));
                app.SelectRow("dgvApplications", "Name", "Excel");
                app.Menu("aRefresh");
                Assert.Equal("Paint", app.Column("dgvApplications", "Name").Last());
            });
        }

        [Fact]
        public void SessionsMenu_ExportLogOffRefreshSendMessageViewMachine()
        {
            App.Run(App.Acme, app =>
            {
                app.Connect();
                string[] csv = app.Export("sExport");
                Assert.Equal("User,MachineName,DeliveryGroup,MachineCatalog,BrokeringTime,SessionState,ApplicationState,SessionSupport", csv[0]);
                // One header plus five session lines.
                Assert.Equal(6, csv.Length);

                app.SelectRow("dgvSessions", "User", "CORP\\akhan");
                // The answer is queued before the menu opens the input dialog. The menu call
                // blocks while the modal dialog runs, and the timer only answers dialogs that are
                // already open.
                app.AnswerInput("Back at noon");
                string output = CaptureOutput(() => app.Menu("sSendMessage"));
                // The message goes to standard output as one line naming the user and the machine,
                // with the administrator prefix added before the typed text.
                Assert.Equal("Message to CORP\\akhan on CORP\\APP-SRV-01: Message from Administrator: Back at noon" + Environment.NewLine, output);

                app.SelectRow("dgvSessions", "User", "CORP\\akhan");
                // An empty message and a Cancel must both send nothing and add no script; the
                // Scripts text saved here is compared afterwards.
                app.AnswerInput("");
                string scripts = app.Scripts;
                Assert.Equal("", CaptureOutput(() => app.Menu("sSendMessage")));
                app.AnswerInput("Back at noon", "cancelButton");
                Assert.Equal("", CaptureOutput(() => app.Menu("sSendMessage")));
                Assert.Equal(scripts, app.Scripts);

                app.SelectRow("dgvSessions", "User", "CORP\\akhan");
                // Log Off must remove the session from the grid and from the site file.
                app.Menu("sLogOff");
                Assert.DoesNotContain("CORP\\akhan", app.Column("dgvSessions", "User"));
                Assert.Null(app.SiteRecord("Sessions", "UserName", "CORP\\akhan"));

                // The first session in the file is set to Disconnected; after Refresh the first
                // grid row must show it, so grid order follows file order.
                ChangeSite(app, c => c["Sessions"][0]["SessionState"] = "Disconnected");
                app.SelectRow("dgvSessions", "User", "CORP\\mlee");
                app.Menu("sRefresh");
                Assert.Equal("Disconnected", app.Column("dgvSessions", "SessionState")[0]);

                app.SelectRow("dgvSessions", "User", "CORP\\mlee");
                // View Machine switches the search tab into machine mode, which searchMenu
                // records.
                app.Menu("sViewMachine");
                Assert.Equal(new[] { "CORP\\FIN-PC-01" }, app.Column("dgvSearch", "Name"));
                Assert.Equal("MACHINE", app.Get<string>("searchMenu"));
            });
        }

        /// <summary>
        /// Fills the search tab in the order a user would: show the tab, pick the kind of search,
        /// type the text, press Search.
        /// </summary>
        static void Search(App app, string choice, string text)
        {
            app.Get<TabControl>("tabOptions").SelectedTab = app.Get<TabPage>("tabSearch");
            app.Get<ComboBox>("cboSearchChoice").SelectedItem = choice;
            app.Get<TextBox>("txtSearch").Text = text;
            app.Press("cmdSearch");
        }

        [Fact]
        public void SearchTab_UserMachineEndpointAndClear()
        {
            App.Run(App.Acme, app =>
            {
                app.Connect();
                // User search matches part of the name regardless of case: "SMITH" finds both
                // sessions of the same user. Its rows are sessions, which is why they carry a
                // MachineName column.
                Search(app, "User", "SMITH");
                Assert.Equal(new[] { "CORP\\W11-POOL-01", "CORP\\APP-SRV-01" }, app.Column("dgvSearch", "MachineName"));
                Assert.Equal("SESSION", app.Get<string>("searchMenu"));

                // Machine search also switches the label and searchMenu to machine mode.
                Search(app, "Machine", "pool");
                Assert.Equal(new[] { "CORP\\W11-POOL-01", "CORP\\W11-POOL-02", "CORP\\W11-POOL-03" }, app.Column("dgvSearch", "Name"));
                Assert.Equal("Machine:", app.Get<Label>("lblSearchChoice").Text);
                Assert.Equal("MACHINE", app.Get<string>("searchMenu"));

                Search(app, "Endpoint", "akhan");
                Assert.Equal(new[] { "CORP\\akhan" }, app.Column("dgvSearch", "User"));

                // Clear empties both the result grid and the search text.
                app.Press("cmdClear");
                Assert.Equal(0, app.Grid("dgvSearch").Rows.Count);
                Assert.Equal("", app.Get<TextBox>("txtSearch").Text);
            });
        }

        [Fact]
        public void SearchResultMenus_MachineAndSessionActionsRerunTheQuery()
        {
            App.Run(App.Acme, app =>
            {
                app.Connect();
                // The '?' matches a single character, so the pattern picks out exactly the three
                // pool machines.
                Search(app, "Machine", "W11-POOL-0?");
                app.SelectRow("dgvSearch", "Name", "CORP\\W11-POOL-03");
                // Each action reruns the search query, so all three rows remain and the row acted
                // on shows its new state.
                app.Menu("smStart");
                Assert.Equal("On", Cell(app, "dgvSearch", "Name", "CORP\\W11-POOL-03", "PowerState"));
                app.SelectRow("dgvSearch", "Name", "CORP\\W11-POOL-03");
                app.Menu("smStop");
                Assert.Equal("Off", Cell(app, "dgvSearch", "Name", "CORP\\W11-POOL-03", "PowerState"));
                app.SelectRow("dgvSearch", "Name", "CORP\\W11-POOL-03");
                app.Menu("smToggleMM");
                Assert.Equal("True", Cell(app, "dgvSearch", "Name", "CORP\\W11-POOL-03", "MaintenanceMode"));
                Assert.Equal(3, app.Grid("dgvSearch").Rows.Count);

                // The first machine in the file is expected to be W11-POOL-01, as the refresh
                // check below requires.
                ChangeSite(app, c => c["Machines"][0]["RegistrationState"] = "Unregistered");
                app.SelectRow("dgvSearch", "Name", "CORP\\W11-POOL-01");
                app.Menu("smRefresh");
                Assert.Equal("Unregistered", Cell(app, "dgvSearch", "Name", "CORP\\W11-POOL-01", "RegistrationState"));
                // Four lines: a header plus the three machine rows.
                Assert.Equal(4, app.Export("smExport").Length);

                app.SelectRow("dgvSearch", "Name", "CORP\\W11-POOL-01");
                // From one machine, View Sessions switches to session mode and shows only that
                // machine's session.
                app.Menu("smViewSessions");
                Assert.Equal(new[] { "CORP\\jsmith" }, app.Column("dgvSearch", "User"));
                Assert.Equal("SESSION", app.Get<string>("searchMenu"));

                ChangeSite(app, c => c["Sessions"][0]["SessionState"] = "Disconnected");
                app.SelectRow("dgvSearch", "User", "CORP\\jsmith");
                app.Menu("ssRefresh");
                Assert.Equal(new[] { "Disconnected" }, app.Column("dgvSearch", "SessionState"));
                // Two lines: a header plus the single session.
                Assert.Equal(2, app.Export("ssExport").Length);

                app.SelectRow("dgvSearch", "User", "CORP\\jsmith");
                app.AnswerInput("Saving now");
                Assert.Contains("Message to CORP\\jsmith on CORP\\W11-POOL-01: Message from Administrator: Saving now", CaptureOutput(() => app.Menu("ssSendMessage")));

                app.SelectRow("dgvSearch", "User", "CORP\\jsmith");
                // After Log Off, the rerun query finds no sessions, and the site keeps four of its
                // five.
                app.Menu("ssLogOff");
                Assert.Equal(0, app.Grid("dgvSearch").Rows.Count);
                Assert.Equal(4, app.Site["Customers"][App.AcmeID]["Sessions"].Count());

                Search(app, "User", "mlee");
                app.SelectRow("dgvSearch", "User", "CORP\\mlee");
                app.Menu("ssViewMachine");
                Assert.Equal(new[] { "CORP\\FIN-PC-01" }, app.Column("dgvSearch", "Name"));
                Assert.Equal("MACHINE", app.Get<string>("searchMenu"));
            });
        }

        /// <summary>
        /// A user name with an apostrophe must survive search, message and log off. In the script
        /// it is quoted PowerShell-style, with the apostrophe doubled inside single quotes, as in
        /// 'CORP\d.o''connor'.
        /// </summary>
        [Fact]
        public void NamesWithApostrophes_ReachTheSiteIntact()
        {
            App.Run(App.Acme, app =>
            {
                app.Connect();
                Search(app, "User", "o'connor");
                Assert.Equal(new[] { "CORP\\d.o'connor" }, app.Column("dgvSearch", "User"));

                app.SelectRow("dgvSessions", "User", "CORP\\d.o'connor");
                app.AnswerInput("Don't forget");
                Assert.Contains("Message to CORP\\d.o'connor on CORP\\W11-POOL-02: Message from Administrator: Don't forget", CaptureOutput(() => app.Menu("sSendMessage")));
                Assert.Contains("-UserName 'CORP\\d.o''connor'", app.Scripts);

                app.SelectRow("dgvSessions", "User", "CORP\\d.o'connor");
                app.Menu("sLogOff");
                Assert.Null(app.SiteRecord("Sessions", "UserName", "CORP\\d.o'connor"));
            });
        }

        /// <summary>
        /// Before start, the site loses the InMaintenanceMode property of group index 1 (Published
        /// Apps). Finance Desktops, which is true, turns off; the group with no value counts as not
        /// true and turns on.
        /// </summary>
        [Fact]
        public void ToggleRule_TrueTurnsOffAndAnythingElseTurnsOn()
        {
            App.Run(App.Acme, app =>
            {
                app.Connect();
                app.SelectRow("dgvDeliveryGroups", "Name", "Finance Desktops");
                app.Menu("dgMM");
                Assert.Contains("Set-BrokerDesktopGroup -Name 'Finance Desktops' -InMaintenanceMode $false", app.Scripts);
                Assert.Equal("False", Cell(app, "dgvDeliveryGroups", "Name", "Finance Desktops", "InMaintenanceMode"));

                app.SelectRow("dgvDeliveryGroups", "Name", "Published Apps");
                app.Menu("dgMM");
                Assert.Contains("Set-BrokerDesktopGroup -Name 'Published Apps' -InMaintenanceMode $true", app.Scripts);
                Assert.Equal("True", Cell(app, "dgvDeliveryGroups", "Name", "Published Apps", "InMaintenanceMode"));
            }, site => ((JObject)site["Customers"][App.AcmeID]["DesktopGroups"][1]).Remove("InMaintenanceMode"));
        }

        /// <summary>
        /// The only customer's ID is expected to fail authentication, so Connect must leave every
        /// grid empty and record nothing in the progress log.
        /// </summary>
        [Fact]
        public void FailedAuthentication_LeavesTheTabsEmpty()
        {
            App.Run("[{\"Name\":\"Nobody\",\"ID\":\"no-such-customer\"}]", app =>
            {
                app.Connect();
                foreach (string grid in new[] { "dgvMachineCatalogs", "dgvDeliveryGroups", "dgvMachines", "dgvApplications", "dgvSessions" })
                {
                    Assert.Equal(0, app.Grid(grid).Rows.Count);
                }
                Assert.DoesNotContain("recorded", app.Progress);
            });
        }

        /// <summary>
        /// Logging off the last row must reload the grid with the remaining four sessions in their
        /// original order and remove the session from the site.
        /// </summary>
        [Fact]
        public void LogOffOfTheLastRow_ReloadsTheShorterList()
        {
            App.Run(App.Acme, app =>
            {
                app.Connect();
                app.SelectRow("dgvSessions", "User", "CORP\\mlee");
                app.Menu("sLogOff");
                Assert.Equal(new[] { "CORP\\jsmith", "CORP\\d.o'connor", "CORP\\jsmith", "CORP\\akhan" }, app.Column("dgvSessions", "User"));
                Assert.Null(app.SiteRecord("Sessions", "UserName", "CORP\\mlee"));
            });
        }

        /// <summary>
        /// A second machine search must replace the three rows of the first search, not add to
        /// them.
        /// </summary>
        [Fact]
        public void SecondSearchOfTheSameKind_ShowsOnlyItsOwnRows()
        {
            App.Run(App.Acme, app =>
            {
                app.Connect();
                Search(app, "Machine", "pool");
                Assert.Equal(3, app.Grid("dgvSearch").Rows.Count);
                Search(app, "Machine", "APP-SRV-01");
                Assert.Equal(new[] { "CORP\\APP-SRV-01" }, app.Column("dgvSearch", "Name"));
            });
        }
    }
}
