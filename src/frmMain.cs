/*
 * Main window of a desktop tool that reads and manages a remote app and desktop service through
 * PowerShell. The user picks a customer from a JSON file and a secure client CSV, and Connect then
 * fills grids with catalogs, delivery groups, machines, applications and sessions. Each broker
 * query or action builds a new script that adds the snap-ins, sets cloud credentials from the CSV
 * path and customer ID, authenticates and runs one cmdlet, then polls until it finishes. Result
 * properties are copied as text into model objects in BindingLists that are rebound to the grids.
 * Drill-downs and searches share one Search grid; searchMenu and the two stored commands tell its
 * menu and refreshes what it currently holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management.Automation;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Text;
using Newtonsoft.Json;
using System.Drawing;

namespace TalsaNo
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Path chosen in cmdBrowse_Click and sent, escaped, as -SecureClientFile in every broker
        /// script. Connect is only enabled after a file has been chosen, which keeps the normal
        /// flow from running scripts before this is set.
        /// </summary>
        string secureCSVFilePath = string.Empty;

        /// <summary>
        /// Backing lists for the main grids. Each loader clears its list, fills it while the grid
        /// is detached, then sets it as the grid's DataSource, so the grid columns are generated
        /// from the model type's property names.
        /// </summary>
        BindingList<MachineCatalog> listOfMachineCatalogs = new BindingList<MachineCatalog>();
        BindingList<DeliveryGroup> listOfDeliveryGroups = new BindingList<DeliveryGroup>();
        /// <summary>
        /// Replaced wholesale each time readCustomersJSON succeeds. It can become null when the
        /// file's JSON deserializes to null, and Form1_Load checks for that before using it.
        /// </summary>
        List<Customer> listOfCustomers = new List<Customer>();
        /// <summary>
        /// Set from the chosen customer in cboCustomer_SelectedIndexChanged and escaped into
        /// -CustomerId in every broker script.
        /// </summary>
        string CustomerID = string.Empty;
        BindingList<Machine> listOfMachines = new BindingList<Machine>();
        BindingList<ObrotroApplication> listOfApplications = new BindingList<ObrotroApplication>();
        BindingList<Session> listOfSessions = new BindingList<Session>();
        /// <summary>
        /// These two lists take turns as dgvSearch's DataSource; only one is bound at a time, and
        /// whichever method binds last also sets searchMenu to match it.
        /// </summary>
        BindingList<Session> listOfSearchSessions = new BindingList<Session>();
        BindingList<Machine> listOfSearchMachines = new BindingList<Machine>();
        /// <summary>
        /// Holds MACHINE or SESSION after a successful search or drill-down. dgvSearch_MouseClick
        /// shows the machine menu only for MACHINE and the session menu for any other value,
        /// including the initial one.
        /// </summary>
        string searchMenu = string.Empty;
        /// <summary>
        /// Signatures matching updateProgess and updateScript, used by the two FromThread helpers
        /// to wrap those methods.
        /// </summary>
        public delegate void ProgressDelegate(string progress);
        public delegate void ScriptDelegate(string script);
        /// <summary>
        /// The last query that filled dgvSearch with machines or with sessions, stored without the
        /// setup lines. refreshSearchMachine and refreshSearchSession prepend fresh setup lines and
        /// rerun it, so the Search grid keeps its filter after an action.
        /// </summary>
        string searchMachineCommand = string.Empty;
        string searchSessionCommand = string.Empty;

        /// <summary>
        /// Builds the designer controls, then shows the EULA form modally inside the constructor.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            // The main form is not displayed until this dialog closes, because the constructor has
            // not returned yet; its DialogResult is not examined here.
            frmEULA eula = new frmEULA();
            eula.ShowDialog();
        }

        /// <summary>
        /// Picks the secure client CSV and moves the connection steps forward. After a file is
        /// chosen, Browse and customer editing are disabled and Connect becomes the next available
        /// step.
        /// </summary>
        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            openFileDialogCSVFile.InitialDirectory = System.Environment.CurrentDirectory;
            // FileName is reset first so that a cancelled dialog leaves it empty. The empty check
            // below is how cancel is told apart from a choice, since the ShowDialog result is not
            // used.
            openFileDialogCSVFile.FileName = "";
            openFileDialogCSVFile.ShowDialog();
            if (openFileDialogCSVFile.FileName == "")
            { }
            else
            {
                // The path is stored as chosen and only escaped later, when each script is built.
                secureCSVFilePath = openFileDialogCSVFile.FileName;
                updateProgess("Secure CSV file path set to " + secureCSVFilePath);
                cmdBrowse.Enabled = false;
                cmdConnect.Enabled = true;
                cmdConfigureCustomers.Enabled = false;
                
            }
        }

        /// <summary>
        /// Calls updateProgess through a ProgressDelegate instance. Cross-thread marshaling happens
        /// inside updateProgess, not here.
        /// </summary>
        private void sendProgressFromThread(string update)
        {
            ProgressDelegate method;
            method = new ProgressDelegate(updateProgess);
            method(update.ToString());
        }

        /// <summary>
        /// Same wrapper as sendProgressFromThread, but for the script echo box.
        /// </summary>
        private void sendScriptFromThread(string update)
        {
            ScriptDelegate method;
            method = new ScriptDelegate(updateScript);
            method(update.ToString());
        }

        /// <summary>
        /// Appends one line to the progress box. When called off the UI thread, it reposts itself
        /// with BeginInvoke and returns at once, so the caller does not wait and the text appears
        /// later on the UI thread.
        /// </summary>
        public void updateProgess(string updateText)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(updateProgess), new object[] { updateText });
                return;
            }
            txtProgress.AppendText(updateText + Environment.NewLine);
        }

        /// <summary>
        /// Same pattern as updateProgess for the right-hand box, which echoes each script before it
        /// runs.
        /// </summary>
        public void updateScript(string updateText)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(updateScript), new object[] { updateText });
                return;
            }
            txtPowerShell.AppendText(updateText + Environment.NewLine);
        }

        /// <summary>
        /// Prepares a value for use between single quotes in a PowerShell script by doubling each
        /// single-quote character, including the typographic single quotes that PowerShell also
        /// treats as quote delimiters. For example, O'Brien becomes O''Brien, which PowerShell
        /// reads back as O'Brien. A null value gives an empty string.
        /// </summary>
        static string escapePS(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                sb.Append(c);
                // Each character is appended once. A quote character is appended a second time,
                // which makes the output longer by one character per quote, for example 3 quotes
                // add 3 characters.
                if (c == '\'' || c == '\u2018' || c == '\u2019' || c == '\u201A' || c == '\u201B')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns true only if the Obrotro.Sdk.Proxy.V1 snap-in shows up after the Obrotro snap-ins
        /// are added. Any exception counts as "not installed", and so does an empty result.
        /// </summary>
        private bool checkForRemotePS()
        {
            // This check runs its own instance with no credentials, because it only needs to see
            // whether the snap-in loads.
            PowerShell ps;
            ps = PowerShell.Create();
            // Add-PSSnapin uses a wildcard so that every installed Obrotro snap-in loads.
            // Get-PSSnapin then checks for the one proxy snap-in that the cloud cmdlets need.
            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine + "Get-PSSnapin -Name Obrotro.Sdk.Proxy.V1";
            updateScript(script);
            ps.AddScript(script);
            try
            {
                // Invoke runs synchronously here, unlike the broker calls elsewhere. Each returned
                // snap-in is matched by its Name member, and the first exact match ends the check.
                foreach (PSObject result in ps.Invoke())
                {
                    if (result.Members["Name"].Value.ToString() == "Obrotro.Sdk.Proxy.V1")
                    {
                        return true;
                    }
                }
                
            }
            catch { return false; }
            finally { ps.Dispose(); }
            // Reached when the script runs but none of the returned snap-ins has the exact proxy
            // name.
            return false;

        }

        /// <summary>
        /// Loads all five views one after another on the UI thread. Each loader creates its own
        /// PowerShell instance and handles its own failure, so one view failing does not stop the
        /// others. The tabs are enabled and the completion line is written whatever the individual
        /// loaders reported. Connect is disabled first and is not re-enabled in this handler.
        /// </summary>
        private void cmdConnect_Click(object sender, EventArgs e)
        {
            cmdConnect.Enabled = false;
            getAllCatalogs();
            getAllDeliveryGroups();
            getAllMachines();
            getAllApplications();
            getAllSessions();
            tabOptions.Enabled = true;
            updateProgess("All information gathered...");
        }


        /// <summary>
        /// Runs Get-BrokerCatalog and rebuilds listOfMachineCatalogs and its grid. The other
        /// loaders, drill-downs and refreshes repeat the same steps: detach the grid, build a
        /// setup-plus-command script, echo it, run it and wait, copy each result into a model
        /// object, then rebind.
        /// </summary>
        private void getAllCatalogs()
        {
            listOfMachineCatalogs.Clear();
            // The grid is detached before the list is refilled. A failed run returns before
            // rebinding, so the grid shows nothing rather than a partly built list.
            dgvMachineCatalogs.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();
            // A new PowerShell instance starts without snap-ins or credentials, so each script
            // repeats Add-PSSnapin, Set-XDCredentials and Get-XDAuthentication before the real
            // cmdlet. The path and customer ID are escaped because they sit inside single-quoted
            // literals.
            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
                "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
                + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerCatalog";
            // The script is echoed before it runs, so the box also shows commands that later fail.
            updateScript(script);
            ps.AddScript(script);

            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                // Input is null and results is the output collection, so objects written by the
                // pipeline are added to results while it runs.
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                // Checks once a second on the calling thread, which here is the UI thread. The
                // handler returns only after the pipeline has finished, and the form processes no
                // other messages during the wait.
                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                // Errors written by the cmdlet go to the instance's error stream, which is not
                // read here. A failing command therefore usually shows up as missing rows rather
                // than as the abort message below.
                foreach (PSObject result in results)
                {
                    string name = string.Empty; string allocationType = string.Empty; string catalogKind = string.Empty; string provisioningType = string.Empty; string sessionSupport = string.Empty; string persistUserChanges = string.Empty; string description = string.Empty;
                    string isRemotePC = string.Empty; string machinesArePhysical = string.Empty; string minimumFunctionalLevel = string.Empty; string pvsAddress = string.Empty; string pvsDomain = string.Empty; string remotePCHypervisorConnectionUid = string.Empty;
                    string[] scopes = null;

                    // Each property is read in its own try block. A missing member makes
                    // Members[...] return null, and a null value makes ToString throw. In either
                    // case only that one field stays empty, and the object is still recorded.
                    try
                    {
                        name = result.Members["Name"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        allocationType = result.Members["AllocationType"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        catalogKind = result.Members["CatalogKind"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        provisioningType = result.Members["ProvisioningType"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionSupport = result.Members["SessionSupport"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        persistUserChanges = result.Members["PersistUserChanges"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        description = result.Members["Description"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        isRemotePC = result.Members["IsRemotePC"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machinesArePhysical = result.Members["MachinesArePhysical"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        minimumFunctionalLevel = result.Members["MinimumFunctionalLevel"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        pvsAddress = result.Members["PvsAddress"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        pvsDomain = result.Members["PvsDomain"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        remotePCHypervisorConnectionUid = result.Members["RemotePCHypervisorConnectionUid"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        // Scopes is converted only when its text form is non-empty. Each element
                        // becomes its ToString text; if the value is not enumerable, the cast
                        // throws and scopes stays null.
                        if (result.Members["Scopes"].Value.ToString().Length > 0)
                        {
                            scopes = ((System.Collections.IEnumerable)result.Members["Scopes"].Value).Cast<object>().Select(x => x.ToString()).ToArray();
                        }
                    }
                    catch
                    { }

                    MachineCatalog mc = new MachineCatalog();

                    // Only these seven values go onto the model, so only they become grid columns
                    // and export fields.
                    mc.Name = name;
                    mc.AllocationType = allocationType;
                    mc.ProvisioningType = provisioningType;
                    mc.SessionSupport = sessionSupport;
                    mc.PersistUserChanges = persistUserChanges;
                    mc.MachinesArePhysical = machinesArePhysical;
                    mc.MinimumFunctionalLevel = minimumFunctionalLevel;

                    // Rows are added while the list is unbound, and one progress line is written
                    // for each row.
                    listOfMachineCatalogs.Add(mc);
                    updateProgess("Machine catalog recorded: " + mc.Name);
                    
                }
            }
            catch
            {
                // On any exception the method disposes the instance and returns before rebinding.
                // The grid stays empty, and the list keeps whatever rows were added before the
                // failure.
                updateProgess("Error occured reading the machine catalogs... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvMachineCatalogs.DataSource = listOfMachineCatalogs;
            // AllCells sizes each column to its widest cell, headers included. Clearing
            // CurrentCell leaves no cell highlighted after binding.
            dgvMachineCatalogs.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvMachineCatalogs.CurrentCell = null;

        }

        /// <summary>
        /// Same flow as getAllCatalogs with Get-BrokerDesktopGroup. All ten values read here are
        /// copied onto DeliveryGroup, including InMaintenanceMode, which dgMM_Click later reads
        /// back from the grid to choose the toggle direction.
        /// </summary>
        private void getAllDeliveryGroups()
        {
            listOfDeliveryGroups.Clear();
            dgvDeliveryGroups.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();

                // Same setup lines as the other loaders; only the last line differs.
                string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
                "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
                + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerDesktopGroup";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string name = string.Empty; string desktopKind = string.Empty; string deliveryType = string.Empty; string enabled = string.Empty; string inMaintenanceMode = string.Empty; string sessionSupport = string.Empty; 
                    string totalDesktops = string.Empty; string desktopsUnregistered = string.Empty; string sessions = string.Empty; string desktopsDisconnected = string.Empty; 

                    try
                    {
                        name = result.Members["Name"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        desktopKind = result.Members["DesktopKind"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryType = result.Members["DeliveryType"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        enabled = result.Members["Enabled"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        inMaintenanceMode = result.Members["InMaintenanceMode"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionSupport = result.Members["SessionSupport"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        // Counts such as TotalDesktops are kept as their text form like every
                        // other field, so export writes them as they were printed.
                        totalDesktops = result.Members["TotalDesktops"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        desktopsUnregistered = result.Members["DesktopsUnregistered"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessions = result.Members["Sessions"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        desktopsDisconnected = result.Members["DesktopsDisconnected"].Value.ToString();
                    }
                    catch { }

                    DeliveryGroup dg = new DeliveryGroup();
                    dg.Name = name;
                    dg.DesktopKind = desktopKind;
                    dg.DeliveryType = deliveryType;
                    dg.Enabled = enabled;
                    dg.InMaintenanceMode = inMaintenanceMode;
                    dg.SessionSupport = sessionSupport;
                    dg.TotalDesktops = totalDesktops;
                    dg.DesktopsUnregistered = desktopsUnregistered;
                    dg.Sessions = sessions;
                    dg.DesktopsDisconnected = desktopsDisconnected;
                    

                    listOfDeliveryGroups.Add(dg);
                    updateProgess("Delivery group recorded: " + dg.Name);
                }
            }
            catch
            {
                // Abort path: the grid stays detached and the message names the view that failed.
                updateProgess("Error occured reading the delivery groups... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            // Rebinding regenerates the columns from DeliveryGroup's properties, which gives the
            // column names Name and InMaintenanceMode used by the menu handlers.
            dgvDeliveryGroups.DataSource = listOfDeliveryGroups;
            dgvDeliveryGroups.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvDeliveryGroups.CurrentCell = null;

        }

        /// <summary>
        /// Loads Get-BrokerMachine output. Machine.Name comes from MachineName, and the start,
        /// stop, toggle and view-sessions handlers send that cell back as -MachineName, so both
        /// sides depend on the same property.
        /// </summary>
        private void getAllMachines()
        {
            listOfMachines.Clear();
            dgvMachines.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerMachine";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string name = string.Empty; string machineCatalog = string.Empty; string deliveryGroup = string.Empty; string[] user = null; string user2 = string.Empty; string maintenanceMode = string.Empty; string powerState = string.Empty; string registrationState = string.Empty;

                    try
                    {
                       // The model's Name field is filled from the MachineName member, not from a
                       // member called Name.
                       name = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        // AssociatedUserNames is cast directly to string[]. If it is null or of
                        // another type, the cast or loop throws and User stays empty. Names are
                        // joined with no separator, so u1 and u2 become u1u2.
                        user = (string[])result.Members["AssociatedUserNames"].Value;
                        StringBuilder sb = new StringBuilder();
                        foreach (string u in user)
                        {
                            sb.Append(u);
                        }
                        user2 = sb.ToString();
                    }
                    catch { }
                    try
                    {
                        // Stored as text such as True or False. mToggleMM_Click compares this cell
                        // against TRUE without regard to case.
                        maintenanceMode = result.Members["InMaintenanceMode"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        powerState = result.Members["PowerState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        registrationState = result.Members["RegistrationState"].Value.ToString();
                    }
                    catch { }


                    Machine m = new Machine();
                    m.Name = name;
                    m.MachineCatalog = machineCatalog;
                    m.DeliveryGroup = deliveryGroup;
                    m.User = user2;
                    m.MaintenanceMode = maintenanceMode;
                    m.PowerState = powerState;
                    m.RegistrationState = registrationState;


                    listOfMachines.Add(m);
                    updateProgess("Machine recorded: " + m.Name);
                }
            }
            catch
            {
                // Abort path, same as in the other loaders.
                updateProgess("Error occured reading the machines... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            // Rebinding gives the Name and MaintenanceMode columns that the machine menu handlers
            // read by name.
            dgvMachines.DataSource = listOfMachines;
            dgvMachines.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvMachines.CurrentCell = null;

        }

        /// <summary>
        /// Loads Get-BrokerApplication output. Folder keeps AdminFolderName as returned, and
        /// aEnableDisable_Click joins it to the name to build the -Name it sends back.
        /// </summary>
        private void getAllApplications()
        {
            listOfApplications.Clear();
            dgvApplications.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerApplication";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string name = string.Empty; string folder = string.Empty; string enabled = string.Empty;

                    try
                    {
                        // The grid's Name column comes from ApplicationName.
                        name = result.Members["ApplicationName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        folder = result.Members["AdminFolderName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        // Enabled is kept as text, and the toggle compares it against TRUE without
                        // regard to case.
                        enabled = result.Members["Enabled"].Value.ToString();
                    }
                    catch { }


                    ObrotroApplication c = new ObrotroApplication();

                    c.Name = name;
                    c.Folder = folder;
                    c.Enabled = enabled;


                    listOfApplications.Add(c);
                    updateProgess("Application recorded: " + c.Name);
                }
            }
            catch
            {
                // Abort path; the applications grid stays empty.
                updateProgess("Error occured reading the applications... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvApplications.DataSource = listOfApplications;
            dgvApplications.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvApplications.CurrentCell = null;

        }

        /// <summary>
        /// Loads every session. No session identifier is kept, so log off and messaging find a
        /// session again by the User and MachineName cells only.
        /// </summary>
        private void getAllSessions()
        {
            listOfSessions.Clear();
            dgvSessions.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerSession";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string user = string.Empty; string machineName = string.Empty; string deliveryGroup = string.Empty; string machineCatalog = string.Empty; string brokeringTime = string.Empty; string sessionState = string.Empty; string appState = string.Empty; string sessionSupport = string.Empty;

                    try
                    {
                        // User comes from UserName, which log off and messaging later pass back as
                        // -UserName.
                        user = result.Members["UserName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineName = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        brokeringTime = result.Members["BrokeringTime"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionState = result.Members["SessionState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        // The AppState member is stored under the model's ApplicationState field.
                        appState = result.Members["AppState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionSupport = result.Members["SessionSupport"].Value.ToString();
                    }
                    catch { }


                    Session ses = new Session();
                    ses.User = user;
                    ses.MachineName = machineName;
                    ses.DeliveryGroup = deliveryGroup;
                    ses.MachineCatalog = machineCatalog;
                    ses.BrokeringTime = brokeringTime;
                    ses.SessionState = sessionState;
                    ses.ApplicationState = appState;
                    ses.SessionSupport = sessionSupport;


                    listOfSessions.Add(ses);
                    updateProgess("Session recorded: " + ses.User);
                }
            }
            catch
            {
                // Abort path for the sessions load.
                updateProgess("Error occured reading the sessions... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            // The grid's User and MachineName columns come from Session's property names, and the
            // session menu handlers rely on those names.
            dgvSessions.DataSource = listOfSessions;
            dgvSessions.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSessions.CurrentCell = null;

        }

        /// <summary>
        /// Selects the full row under the pointer for either button. A right click then opens the
        /// catalog menu at the click point.
        /// </summary>
        private void dgvMachineCatalogs_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Menu handlers read SelectedRows[0], so the row is selected before the menu
                    // opens. ClearSelection first keeps the selection to exactly that one row.
                    int currentMouseOverRow = dgvMachineCatalogs.HitTest(e.X, e.Y).RowIndex;
                    dgvMachineCatalogs.ClearSelection();
                    // Over headers or empty space HitTest returns -1. Rows[-1] then throws, and
                    // the empty catch swallows it, so nothing is selected and no menu opens there.
                    dgvMachineCatalogs.Rows[currentMouseOverRow].Selected = true;
                }
                if (e.Button == MouseButtons.Right)
                {
                    int currentMouseOverRow = dgvMachineCatalogs.HitTest(e.X, e.Y).RowIndex;
                    dgvMachineCatalogs.ClearSelection();
                    dgvMachineCatalogs.Rows[currentMouseOverRow].Selected = true;
                    cmsMachineCatalogs.Show(dgvMachineCatalogs, new Point(e.X, e.Y));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same row selection and menu logic as dgvMachineCatalogs_MouseClick, for delivery groups.
        /// </summary>
        private void dgvDeliveryGroups_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    int currentMouseOverRow = dgvDeliveryGroups.HitTest(e.X, e.Y).RowIndex;
                    dgvDeliveryGroups.ClearSelection();
                    dgvDeliveryGroups.Rows[currentMouseOverRow].Selected = true;
                }
                if (e.Button == MouseButtons.Right)
                {
                    int currentMouseOverRow = dgvDeliveryGroups.HitTest(e.X, e.Y).RowIndex;
                    dgvDeliveryGroups.ClearSelection();
                    dgvDeliveryGroups.Rows[currentMouseOverRow].Selected = true;
                    cmsDeliveryGroups.Show(dgvDeliveryGroups, new Point(e.X, e.Y));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs the snap-in check, then loads customers. A failed check only disables the
        /// connection group. Customers are still read and listed, but their combo box sits inside
        /// that disabled group.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            updateProgess("Checking for Obrotro Remote PowerShell SDK...");
            if (checkForRemotePS())
            {
                updateProgess("Obrotro Remote PowerShell SDK is installed...");
            }
            else
            {
                updateProgess("Obrotro Remote PowerShell SDK is not installed, please install and then run the tool again. Tool is now disabled...");
                disableTool();
            }

            updateProgess("Reading list of customers from JSON file...");
            readCustomersJSON();

            // null means the file parsed to null, for example when it is empty. A read failure
            // keeps the previous list, initially empty, which falls to the final branch instead.
            if (listOfCustomers == null)
            {
                updateProgess("There were no customers found in the JSON file. Please add a customer to use the tool...");
            }
            else if (listOfCustomers.Count > 0)
            {
                updateProgess("List of customers file read successfully...");
                updateProgess(listOfCustomers.Count.ToString() + " customers added to selection list...");
                foreach (Customer cust in listOfCustomers)
                {
                    // Only names go into the combo box; cboCustomer_SelectedIndexChanged maps the
                    // chosen name back to its ID.
                    cboCustomer.Items.Add(cust.Name);
                }
                cboCustomer.Enabled = true;
            }
            else
            {
                updateProgess("There were no customers found in the JSON file. Please add a customer to use the tool...");
            }
        }

        /// <summary>
        /// Rebuilds the combo box from listOfCustomers after a save. CustomerID is not reset here,
        /// so it keeps the last chosen ID until another customer is selected.
        /// </summary>
        private void reloadCustomerDropDown()
        {
            cboCustomer.Items.Clear();
            foreach (Customer cust in listOfCustomers)
            {
                cboCustomer.Items.Add(cust.Name);
            }
            cboCustomer.Enabled = true;
        }

        /// <summary>
        /// Disables the Connection Details group, and with it every control inside: customer
        /// editing and selection, Browse, Connect and the guide link. The tabs group is not
        /// touched.
        /// </summary>
        private void disableTool()
        {
            groupBox1.Enabled = false;
        }

        /// <summary>
        /// Reads Customers.json from the current working directory, which is not necessarily the
        /// executable's folder, and replaces listOfCustomers with the parsed list. Any failure,
        /// such as a missing file or malformed JSON, writes a message and disables the tool but
        /// keeps the previous list.
        /// </summary>
        private void readCustomersJSON()
        {
            string file = Environment.CurrentDirectory + "\\Customers.json";
            try
            {
                using (StreamReader sreader = new StreamReader(file))
                {
                    string content = sreader.ReadToEnd();
                    listOfCustomers = JsonConvert.DeserializeObject<List<Customer>>(content);
                }
            }
            catch
            {
                updateProgess("An error occurred reading the customer JSON file. Please review and try again.");
                disableTool();
            }

        }

        /// <summary>
        /// File.CreateText creates or truncates the file, then the list is written as indented
        /// JSON. On failure only a message is written; SendOKToParent rereads the file afterwards
        /// either way.
        /// </summary>
        private void writeCustomersJSON(List<Customer> listOfCustomersToWrite)
        {
            string file = Environment.CurrentDirectory + "\\Customers.json";
            try
            {
                using (StreamWriter file1 = File.CreateText(file))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Formatting = Formatting.Indented;
                    serializer.Serialize(file1, listOfCustomersToWrite);
                }
            }
            catch
            {
                updateProgess("An error occurred writing the customer JSON file. Your changes were not saved.");
            }
            
        }

        /// <summary>
        /// Finds the first customer whose name equals the selected text, so with duplicate names
        /// the earlier entry's ID wins. A match stores the ID and enables Browse. If nothing
        /// matches, CustomerID keeps its previous value.
        /// </summary>
        private void cboCustomer_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (Customer cust in listOfCustomers)
            {
                if (cust.Name == cboCustomer.SelectedItem.ToString())
                {
                    CustomerID = cust.ID;
                    updateProgess("Customer ID is set to " + CustomerID);
                    cmdBrowse.Enabled = true;
                    return;
                 }
            }
        }

        /// <summary>
        /// Opens the customer editor modally with this form as owner and hands it the current list
        /// object itself.
        /// </summary>
        private void cmdConfigureCustomers_Click(object sender, EventArgs e)
        {
            frmCustomers custConfig = new frmCustomers(listOfCustomers);
            custConfig.ShowDialog(this);
        }

        /// <summary>
        /// Rereads the file, replacing listOfCustomers with a new list built from disk. The combo
        /// box is not rebuilt here.
        /// </summary>
        public void SendCancelToParent()
        {
            readCustomersJSON();
        }

        /// <summary>
        /// The order matters. Writing first and then rereading makes listOfCustomers match what
        /// actually reached the file, and the combo box is rebuilt from that reread list.
        /// </summary>
        public void SendOKToParent(List<Customer> listToWriteToJSON)
        {
            writeCustomersJSON(listToWriteToJSON);
            readCustomersJSON();
            reloadCustomerDropDown();
        }

        /// <summary>
        /// Clears the current cell of the grid on the newly shown tab so no row starts highlighted.
        /// Switching to Search resets the search type. The drill-down handlers also switch to
        /// Search, which runs this reset but leaves their rows in the grid.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabOptions.SelectedTab.Name == "tabMC")
            {
                dgvMachineCatalogs.CurrentCell = null;
            }
            else if (tabOptions.SelectedTab.Name == "tabDG")
            {
                dgvDeliveryGroups.CurrentCell = null;
            }
            else if (tabOptions.SelectedTab.Name == "tabMachines")
            {
                dgvMachines.CurrentCell = null;
            }
            else if (tabOptions.SelectedTab.Name == "tabApplications")
            {
                dgvApplications.CurrentCell = null;
            }
            else if (tabOptions.SelectedTab.Name == "tabSessions")
            {
                dgvSessions.CurrentCell = null;
            }
            else if (tabOptions.SelectedTab.Name == "tabSearch")
            {
                // Index 0 is User in the designer's item list. Changing the index fires
                // cboSearchChoice_SelectedIndexChanged, which relabels the text box.
                cboSearchChoice.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Same row selection and menu logic as the catalog grid, for applications.
        /// </summary>
        private void dgvApplications_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    int currentMouseOverRow = dgvApplications.HitTest(e.X, e.Y).RowIndex;
                    dgvApplications.ClearSelection();
                    dgvApplications.Rows[currentMouseOverRow].Selected = true;
                }
                if (e.Button == MouseButtons.Right)
                {
                    int currentMouseOverRow = dgvApplications.HitTest(e.X, e.Y).RowIndex;
                    dgvApplications.ClearSelection();
                    dgvApplications.Rows[currentMouseOverRow].Selected = true;
                    cmsApplications.Show(dgvApplications, new Point(e.X, e.Y));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same row selection and menu logic, for the machine grid and its power and maintenance
        /// menu.
        /// </summary>
        private void dgvMachines_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    int currentMouseOverRow = dgvMachines.HitTest(e.X, e.Y).RowIndex;
                    dgvMachines.ClearSelection();
                    dgvMachines.Rows[currentMouseOverRow].Selected = true;
                }
                if (e.Button == MouseButtons.Right)
                {
                    int currentMouseOverRow = dgvMachines.HitTest(e.X, e.Y).RowIndex;
                    dgvMachines.ClearSelection();
                    dgvMachines.Rows[currentMouseOverRow].Selected = true;
                    cmsMachines.Show(dgvMachines, new Point(e.X, e.Y));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same row selection and menu logic, for the sessions grid.
        /// </summary>
        private void dgvSessions_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    int currentMouseOverRow = dgvSessions.HitTest(e.X, e.Y).RowIndex;
                    dgvSessions.ClearSelection();
                    dgvSessions.Rows[currentMouseOverRow].Selected = true;
                }
                if (e.Button == MouseButtons.Right)
                {
                    int currentMouseOverRow = dgvSessions.HitTest(e.X, e.Y).RowIndex;
                    dgvSessions.ClearSelection();
                    dgvSessions.Rows[currentMouseOverRow].Selected = true;
                    cmsSessions.Show(dgvSessions, new Point(e.X, e.Y));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the chosen type as the text box label, for example Endpoint becomes Endpoint:.
        /// </summary>
        private void cboSearchChoice_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblSearchChoice.Text = cboSearchChoice.SelectedItem.ToString() + ":";
        }

        /// <summary>
        /// Dispatches on the exact item text from the designer list. An item added there without a
        /// matching branch here would make Search do nothing.
        /// </summary>
        private void cmdSearch_Click(object sender, EventArgs e)
        {
            if (cboSearchChoice.SelectedItem.ToString() == "User")
            {
                searchUser();
            }
            else if (cboSearchChoice.SelectedItem.ToString() == "Machine")
            {
                searchMachine();
            }
            else if (cboSearchChoice.SelectedItem.ToString() == "Endpoint")
            {
                searchEndpoint();
            }
        }

        /// <summary>
        /// Searches sessions by BrokeringUserName. Get-BrokerSession returns every session, and
        /// Where-Object filters them inside the script. The text is escaped and wrapped in stars,
        /// so smith becomes '*smith*'; empty text gives '**', which matches every session.
        /// </summary>
        private void searchUser()
        {
            listOfSearchSessions.Clear();
            dgvSearch.DataSource = null;
            

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerSession | Where {$_.BrokeringUserName -like " + "'*" + escapePS(txtSearch.Text) + "*'}";
            // The filter is stored without the setup lines so that refreshes and reloads after log
            // off rerun this same search.
            searchSessionCommand = "Get-BrokerSession | Where {$_.BrokeringUserName -like " + "'*" + escapePS(txtSearch.Text) + "*'}";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string user = string.Empty; string machineName = string.Empty; string deliveryGroup = string.Empty; string machineCatalog = string.Empty; string brokeringTime = string.Empty; string sessionState = string.Empty; string appState = string.Empty; string sessionSupport = string.Empty;

                    try
                    {
                        user = result.Members["UserName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineName = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        brokeringTime = result.Members["BrokeringTime"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionState = result.Members["SessionState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        appState = result.Members["AppState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionSupport = result.Members["SessionSupport"].Value.ToString();
                    }
                    catch { }


                    Session ses = new Session();
                    ses.User = user;
                    ses.MachineName = machineName;
                    ses.DeliveryGroup = deliveryGroup;
                    ses.MachineCatalog = machineCatalog;
                    ses.BrokeringTime = brokeringTime;
                    ses.SessionState = sessionState;
                    ses.ApplicationState = appState;
                    ses.SessionSupport = sessionSupport;


                    // Results go to the search list, not listOfSessions, so the Sessions tab is
                    // left unchanged.
                    listOfSearchSessions.Add(ses);
                    updateProgess("Session recorded: " + ses.User);
                }
            }
            catch
            {
                updateProgess("Error occured reading the sessions... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvSearch.DataSource = listOfSearchSessions;
            dgvSearch.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSearch.CurrentCell = null;
            // Set only after a successful bind. A failed search returns earlier and leaves the
            // previous value, with the grid empty.
            searchMenu = "SESSION";
        }

        /// <summary>
        /// Same flow as searchUser, but against machines, matching MachineName with the same
        /// star-wrapped pattern. It fills listOfSearchMachines and selects the machine menu.
        /// </summary>
        private void searchMachine()
        {
            listOfSearchMachines.Clear();
            dgvSearch.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerMachine | Where {$_.MachineName -like " + "'*" + escapePS(txtSearch.Text) + "*'}";
            // Stored for refreshSearchMachine, which the search machine menu's refresh, start,
            // stop and toggle use.
            searchMachineCommand = "Get-BrokerMachine | Where {$_.MachineName -like " + "'*" + escapePS(txtSearch.Text) + "*'}";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string name = string.Empty; string machineCatalog = string.Empty; string deliveryGroup = string.Empty; string[] user = null; string user2 = string.Empty; string maintenanceMode = string.Empty; string powerState = string.Empty; string registrationState = string.Empty;

                    try
                    {
                        name = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        user = (string[])result.Members["AssociatedUserNames"].Value;
                        StringBuilder sb = new StringBuilder();
                        foreach (string u in user)
                        {
                            sb.Append(u);
                        }
                        user2 = sb.ToString();
                    }
                    catch { }
                    try
                    {
                        maintenanceMode = result.Members["InMaintenanceMode"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        powerState = result.Members["PowerState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        registrationState = result.Members["RegistrationState"].Value.ToString();
                    }
                    catch { }


                    Machine m = new Machine();
                    m.Name = name;
                    m.MachineCatalog = machineCatalog;
                    m.DeliveryGroup = deliveryGroup;
                    m.User = user2;
                    m.MaintenanceMode = maintenanceMode;
                    m.PowerState = powerState;
                    m.RegistrationState = registrationState;


                    listOfSearchMachines.Add(m);
                    updateProgess("Machine recorded: " + m.Name);
                }
            }
            catch
            {
                updateProgess("Error occured reading the machines... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvSearch.DataSource = listOfSearchMachines;
            dgvSearch.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSearch.CurrentCell = null;
            searchMenu = "MACHINE";

        }

        /// <summary>
        /// Session search on ClientName with the same pattern as searchUser. It shares
        /// listOfSearchSessions and searchSessionCommand with searchUser, so whichever ran last is
        /// what refreshes repeat.
        /// </summary>
        private void searchEndpoint()
        {
            listOfSearchSessions.Clear();
            dgvSearch.DataSource = null;


            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerSession | Where {$_.ClientName -like " + "'*" + escapePS(txtSearch.Text) + "*'}";
            searchSessionCommand = "Get-BrokerSession | Where {$_.ClientName -like " + "'*" + escapePS(txtSearch.Text) + "*'}";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string user = string.Empty; string machineName = string.Empty; string deliveryGroup = string.Empty; string machineCatalog = string.Empty; string brokeringTime = string.Empty; string sessionState = string.Empty; string appState = string.Empty; string sessionSupport = string.Empty;

                    try
                    {
                        user = result.Members["UserName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineName = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        brokeringTime = result.Members["BrokeringTime"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionState = result.Members["SessionState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        appState = result.Members["AppState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionSupport = result.Members["SessionSupport"].Value.ToString();
                    }
                    catch { }


                    Session ses = new Session();
                    ses.User = user;
                    ses.MachineName = machineName;
                    ses.DeliveryGroup = deliveryGroup;
                    ses.MachineCatalog = machineCatalog;
                    ses.BrokeringTime = brokeringTime;
                    ses.SessionState = sessionState;
                    ses.ApplicationState = appState;
                    ses.SessionSupport = sessionSupport;


                    listOfSearchSessions.Add(ses);
                    updateProgess("Session recorded: " + ses.User);
                }
            }
            catch
            {
                updateProgess("Error occured reading the sessions... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvSearch.DataSource = listOfSearchSessions;
            dgvSearch.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSearch.CurrentCell = null;
            searchMenu = "SESSION";

        }

        /// <summary>
        /// Empties both search lists, the grid and the text box. searchMenu and the stored commands
        /// are left as they were.
        /// </summary>
        private void cmdClear_Click(object sender, EventArgs e)
        {
            listOfSearchMachines.Clear();
            listOfSearchSessions.Clear();
            dgvSearch.DataSource = null;
            txtSearch.Text = "";
        }

        /// <summary>
        /// Drill-down from a catalog. Reads the selected row's Name cell, lists that catalog's
        /// machines in the Search grid, stores the command for later refreshes and switches to the
        /// Search tab.
        /// </summary>
        private void mcViewMachines_Click(object sender, EventArgs e)
        {
            string catalog = dgvMachineCatalogs.SelectedRows[0].Cells["Name"].Value.ToString();

            listOfSearchMachines.Clear();
            dgvSearch.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerMachine -CatalogName '" + escapePS(catalog) + "'";
            // Uses -CatalogName, so the filtering happens in the cmdlet rather than in a
            // Where-Object clause.
            searchMachineCommand = "Get-BrokerMachine -CatalogName '" + escapePS(catalog) + "'";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string name = string.Empty; string machineCatalog = string.Empty; string deliveryGroup = string.Empty; string[] user = null; string user2 = string.Empty; string maintenanceMode = string.Empty; string powerState = string.Empty; string registrationState = string.Empty;

                    try
                    {
                        name = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        user = (string[])result.Members["AssociatedUserNames"].Value;
                        StringBuilder sb = new StringBuilder();
                        foreach (string u in user)
                        {
                            sb.Append(u);
                        }
                        user2 = sb.ToString();
                    }
                    catch { }
                    try
                    {
                        maintenanceMode = result.Members["InMaintenanceMode"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        powerState = result.Members["PowerState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        registrationState = result.Members["RegistrationState"].Value.ToString();
                    }
                    catch { }


                    Machine m = new Machine();
                    m.Name = name;
                    m.MachineCatalog = machineCatalog;
                    m.DeliveryGroup = deliveryGroup;
                    m.User = user2;
                    m.MaintenanceMode = maintenanceMode;
                    m.PowerState = powerState;
                    m.RegistrationState = registrationState;


                    listOfSearchMachines.Add(m);
                    updateProgess("Machine recorded: " + m.Name);
                }
            }
            catch
            {
                updateProgess("Error occured reading the machines... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvSearch.DataSource = listOfSearchMachines;
            dgvSearch.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSearch.CurrentCell = null;
            // Selecting the tab after binding fires tabControl1_SelectedIndexChanged, which only
            // resets the search type, so the new rows stay in the grid.
            tabOptions.SelectedTab = tabSearch;
            searchMenu = "MACHINE";
        }

        /// <summary>
        /// Same as mcViewMachines, but lists the catalog's sessions and selects the session menu.
        /// </summary>
        private void mcViewSessions_Click(object sender, EventArgs e)
        {
            string catalog = dgvMachineCatalogs.SelectedRows[0].Cells["Name"].Value.ToString();

            listOfSearchSessions.Clear();
            dgvSearch.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerSession -CatalogName '" + escapePS(catalog) + "'";
            searchSessionCommand = "Get-BrokerSession -CatalogName '" + escapePS(catalog) + "'";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string user = string.Empty; string machineName = string.Empty; string deliveryGroup = string.Empty; string machineCatalog = string.Empty; string brokeringTime = string.Empty; string sessionState = string.Empty; string appState = string.Empty; string sessionSupport = string.Empty;

                    try
                    {
                        user = result.Members["UserName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineName = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        brokeringTime = result.Members["BrokeringTime"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionState = result.Members["SessionState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        appState = result.Members["AppState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionSupport = result.Members["SessionSupport"].Value.ToString();
                    }
                    catch { }


                    Session ses = new Session();
                    ses.User = user;
                    ses.MachineName = machineName;
                    ses.DeliveryGroup = deliveryGroup;
                    ses.MachineCatalog = machineCatalog;
                    ses.BrokeringTime = brokeringTime;
                    ses.SessionState = sessionState;
                    ses.ApplicationState = appState;
                    ses.SessionSupport = sessionSupport;


                    listOfSearchSessions.Add(ses);
                    updateProgess("Session recorded: " + ses.User);
                }
            }
            catch
            {
                updateProgess("Error occured reading the sessions... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvSearch.DataSource = listOfSearchSessions;
            dgvSearch.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSearch.CurrentCell = null;
            tabOptions.SelectedTab = tabSearch;
            searchMenu = "SESSION";
        }

        /// <summary>
        /// Drill-down from a delivery group to its machines. deliveryGroup2 holds each row's own
        /// group so it does not clash with the selected name used in the command.
        /// </summary>
        private void dgViewMachines_Click(object sender, EventArgs e)
        {
            string deliveryGroup = dgvDeliveryGroups.SelectedRows[0].Cells["Name"].Value.ToString();

            listOfSearchMachines.Clear();
            dgvSearch.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerMachine -DesktopGroupName '" + escapePS(deliveryGroup) + "'";
            searchMachineCommand = "Get-BrokerMachine -DesktopGroupName '" + escapePS(deliveryGroup) + "'";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string name = string.Empty; string machineCatalog = string.Empty; string deliveryGroup2 = string.Empty; string[] user = null; string user2 = string.Empty; string maintenanceMode = string.Empty; string powerState = string.Empty; string registrationState = string.Empty;

                    try
                    {
                        name = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup2 = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        user = (string[])result.Members["AssociatedUserNames"].Value;
                        StringBuilder sb = new StringBuilder();
                        foreach (string u in user)
                        {
                            sb.Append(u);
                        }
                        user2 = sb.ToString();
                    }
                    catch { }
                    try
                    {
                        maintenanceMode = result.Members["InMaintenanceMode"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        powerState = result.Members["PowerState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        registrationState = result.Members["RegistrationState"].Value.ToString();
                    }
                    catch { }


                    Machine m = new Machine();
                    m.Name = name;
                    m.MachineCatalog = machineCatalog;
                    m.DeliveryGroup = deliveryGroup2;
                    m.User = user2;
                    m.MaintenanceMode = maintenanceMode;
                    m.PowerState = powerState;
                    m.RegistrationState = registrationState;


                    listOfSearchMachines.Add(m);
                    updateProgess("Machine recorded: " + m.Name);
                }
            }
            catch
            {
                updateProgess("Error occured reading the machines... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvSearch.DataSource = listOfSearchMachines;
            dgvSearch.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSearch.CurrentCell = null;
            tabOptions.SelectedTab = tabSearch;
            searchMenu = "MACHINE";

        }

        /// <summary>
        /// Drill-down from a delivery group to its sessions through -DesktopGroupName; the result
        /// handling is the same as in the other session loaders.
        /// </summary>
        private void dgViewSessions_Click(object sender, EventArgs e)
        {
            string deliveryGroup = dgvDeliveryGroups.SelectedRows[0].Cells["Name"].Value.ToString();

            listOfSearchSessions.Clear();
            dgvSearch.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerSession -DesktopGroupName '" + escapePS(deliveryGroup) + "'";
            searchSessionCommand = "Get-BrokerSession -DesktopGroupName '" + escapePS(deliveryGroup) + "'";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string user = string.Empty; string machineName = string.Empty; string deliveryGroup2 = string.Empty; string machineCatalog = string.Empty; string brokeringTime = string.Empty; string sessionState = string.Empty; string appState = string.Empty; string sessionSupport = string.Empty;

                    try
                    {
                        user = result.Members["UserName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineName = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup2 = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        brokeringTime = result.Members["BrokeringTime"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionState = result.Members["SessionState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        appState = result.Members["AppState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionSupport = result.Members["SessionSupport"].Value.ToString();
                    }
                    catch { }


                    Session ses = new Session();
                    ses.User = user;
                    ses.MachineName = machineName;
                    ses.DeliveryGroup = deliveryGroup2;
                    ses.MachineCatalog = machineCatalog;
                    ses.BrokeringTime = brokeringTime;
                    ses.SessionState = sessionState;
                    ses.ApplicationState = appState;
                    ses.SessionSupport = sessionSupport;


                    listOfSearchSessions.Add(ses);
                    updateProgess("Session recorded: " + ses.User);
                }
            }
            catch
            {
                updateProgess("Error occured reading the sessions... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvSearch.DataSource = listOfSearchSessions;
            dgvSearch.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSearch.CurrentCell = null;
            tabOptions.SelectedTab = tabSearch;
            searchMenu = "SESSION";
        }

        /// <summary>
        /// Writes the grid as comma-separated text: one header line built from HeaderText, then one
        /// line per row. Columns are taken in Columns index order, so dragging columns to new
        /// display positions does not change the file's column order.
        /// </summary>
        private void exportData(DataGridView dgv)
        {
            exportSaveDialog.InitialDirectory = System.Environment.CurrentDirectory;
            exportSaveDialog.FileName = "";
            // An empty FileName after the dialog means it was cancelled, and nothing is written.
            exportSaveDialog.ShowDialog();
            string csvFilePath = exportSaveDialog.FileName;
            if (csvFilePath == "")
            { }
            else
            {
                int colCount = dgv.Columns.Count;
                // File.CreateText overwrites an existing file at the chosen path.
                using (StreamWriter sw = File.CreateText(csvFilePath))
                {

                    for (int i = 0; i < colCount; i++)
                    {
                        sw.Write(dgv.Columns[i].HeaderText);
                        if (i < colCount - 1)
                        {
                            sw.Write(",");
                        }
                    }
                    sw.WriteLine();

                    foreach (DataGridViewRow row in dgv.Rows)
                    {
                        // Every grid here has AllowUserToAddRows off, so no row is a new-row
                        // placeholder; the check only matters if that setting changes.
                        if (!row.IsNewRow)
                        {
                            string line = "";
                            line = row.Cells[0].Value.ToString();
                            for (int i = 1; i < colCount; i++)
                            {
                                // A null cell becomes an empty field, so each line keeps colCount
                                // fields. With three columns and a null middle cell the line is
                                // a,,c.
                                if (row.Cells[i].Value != null)
                                {
                                    line = line + "," + row.Cells[i].Value.ToString();
                                }
                                else
                                {
                                    line = line + ",";
                                }
                            }
                            sw.WriteLine(line);
                        }
                    }
                }
                // Shown only after the writer has been closed by the using block.
                MessageBox.Show("Export complete.");

            }
        }

        /// <summary>
        /// Exports the catalog grid as currently loaded; no query is rerun.
        /// </summary>
        private void mcExport_Click(object sender, EventArgs e)
        {
            exportData(dgvMachineCatalogs);
        }

        /// <summary>
        /// Exports the delivery group grid as currently loaded.
        /// </summary>
        private void dgExport_Click(object sender, EventArgs e)
        {
            exportData(dgvDeliveryGroups);
        }

        /// <summary>
        /// Flips a delivery group's maintenance mode based on the value shown in the grid, not a
        /// fresh query. TRUE in any case gives $false; anything else, an empty cell included, gives
        /// $true. The value is appended unquoted because it is a PowerShell boolean variable, not a
        /// string.
        /// </summary>
        private void dgMM_Click(object sender, EventArgs e)
        {
            string mm = dgvDeliveryGroups.SelectedRows[0].Cells["InMaintenanceMode"].Value.ToString();
            string name = dgvDeliveryGroups.SelectedRows[0].Cells["Name"].Value.ToString();
            
            string changeMM = string.Empty;
            if (mm.ToUpper() == "TRUE") { changeMM = "$false"; }
            else { changeMM = "$true"; }


            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Set-BrokerDesktopGroup -Name '" + escapePS(name) + "' -InMaintenanceMode " + changeMM;
            updateScript(script);
            ps.AddScript(script);

            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);
                // Output is not read. The loop only waits for completion, errors are ignored, and
                // the groups are then reloaded so the grid shows the resulting state.
                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }
            }
            catch { }
            ps.Dispose();
            getAllDeliveryGroups();
        }

        /// <summary>
        /// Reruns the full catalog load.
        /// </summary>
        private void mcRefresh_Click(object sender, EventArgs e)
        {
            getAllCatalogs();
        }

        /// <summary>
        /// Reruns the full delivery group load.
        /// </summary>
        private void dgRefresh_Click(object sender, EventArgs e)
        {
            getAllDeliveryGroups();
        }

        /// <summary>
        /// Exports the machine grid as currently loaded.
        /// </summary>
        private void mExport_Click(object sender, EventArgs e)
        {
            exportData(dgvMachines);
        }

        /// <summary>
        /// Reruns the full machine load.
        /// </summary>
        private void mRefresh_Click(object sender, EventArgs e)
        {
            getAllMachines();
        }

        /// <summary>
        /// Requests a Start power action for the selected machine by name, waits for the cmdlet to
        /// finish, then reloads every machine.
        /// </summary>
        private void mStart_Click(object sender, EventArgs e)
        {
            string name = dgvMachines.SelectedRows[0].Cells["Name"].Value.ToString();

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "New-BrokerHostingPowerAction -Action Start -MachineName '" + escapePS(name) + "'";
            updateScript(script);
            ps.AddScript(script);

            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);
                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }
            }
            catch { }
            ps.Dispose();
            getAllMachines();
        }

        /// <summary>
        /// Same as mStart but with the ShutDown action.
        /// </summary>
        private void mStop_Click(object sender, EventArgs e)
        {
            string name = dgvMachines.SelectedRows[0].Cells["Name"].Value.ToString();

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "New-BrokerHostingPowerAction -Action ShutDown -MachineName '" + escapePS(name) + "'";
            updateScript(script);
            ps.AddScript(script);

            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);
                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }
            }
            catch { }
            ps.Dispose();
            getAllMachines();

        }

        /// <summary>
        /// MaintenanceMode is the Machine property name and so the column name. The mapping matches
        /// dgMM_Click, for example False gives $true.
        /// </summary>
        private void mToggleMM_Click(object sender, EventArgs e)
        {
            string mm = dgvMachines.SelectedRows[0].Cells["MaintenanceMode"].Value.ToString();
            string name = dgvMachines.SelectedRows[0].Cells["Name"].Value.ToString();

            string changeMM = string.Empty;
            if (mm.ToUpper() == "TRUE") { changeMM = "$false"; }
            else { changeMM = "$true"; }


            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Set-BrokerMachine -MachineName '" + escapePS(name) + "' -InMaintenanceMode " + changeMM;
            updateScript(script);
            ps.AddScript(script);

            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);
                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }
            }
            catch { }
            ps.Dispose();
            getAllMachines();
        }

        /// <summary>
        /// Reruns the full applications load.
        /// </summary>
        private void aRefresh_Click(object sender, EventArgs e)
        {
            getAllApplications();
        }

        /// <summary>
        /// Exports the applications grid as currently loaded.
        /// </summary>
        private void aExport_Click(object sender, EventArgs e)
        {
            exportData(dgvApplications);
        }

        /// <summary>
        /// Toggles Enabled with the same TRUE test as the maintenance toggles. The name sent is
        /// Folder followed directly by Name with no separator added, so folder X and name Y give
        /// XY.
        /// </summary>
        private void aEnableDisable_Click(object sender, EventArgs e)
        {
            string enabled = dgvApplications.SelectedRows[0].Cells["Enabled"].Value.ToString();
            string name = dgvApplications.SelectedRows[0].Cells["Folder"].Value.ToString() + dgvApplications.SelectedRows[0].Cells["Name"].Value.ToString();

            string changeEnabled = string.Empty;
            if (enabled.ToUpper() == "TRUE") { changeEnabled = "$false"; }
            else { changeEnabled = "$true"; }


            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Set-BrokerApplication -Name '" + escapePS(name) + "' -Enabled " + changeEnabled;
            updateScript(script);
            ps.AddScript(script);

            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);
                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }
            }
            catch { }
            ps.Dispose();
            getAllApplications();
        }

        /// <summary>
        /// Exports the sessions grid as currently loaded.
        /// </summary>
        private void sExport_Click(object sender, EventArgs e)
        {
            exportData(dgvSessions);
        }

        /// <summary>
        /// Gets sessions by user and machine and pipes each match to Stop-BrokerSession, so every
        /// session of that user on that machine is stopped.
        /// </summary>
        private void sLogOff_Click(object sender, EventArgs e)
        {
            string user = dgvSessions.SelectedRows[0].Cells["User"].Value.ToString();
            string machine = dgvSessions.SelectedRows[0].Cells["MachineName"].Value.ToString();

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerSession -UserName '" + escapePS(user) + "' -MachineName '" + escapePS(machine) + "' | Stop-BrokerSession";
            updateScript(script);
            ps.AddScript(script);

            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);
                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }
            }
            catch { }
            ps.Dispose();
            // Waits a further two seconds after the command finishes before reloading all
            // sessions.
            Thread.Sleep(2000);
            getAllSessions();
        }

        /// <summary>
        /// Row selection as in the other grids. The menu depends on searchMenu, because the Search
        /// grid can hold either machines or sessions.
        /// </summary>
        private void dgvSearch_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    int currentMouseOverRow = dgvSearch.HitTest(e.X, e.Y).RowIndex;
                    dgvSearch.ClearSelection();
                    dgvSearch.Rows[currentMouseOverRow].Selected = true;
                }
                if (e.Button == MouseButtons.Right)
                {
                    int currentMouseOverRow = dgvSearch.HitTest(e.X, e.Y).RowIndex;
                    dgvSearch.ClearSelection();
                    dgvSearch.Rows[currentMouseOverRow].Selected = true;
                    if (searchMenu == "MACHINE")
                    {
                        cmsSearchMachines.Show(dgvSearch, new Point(e.X, e.Y));
                    }
                    else
                    {
                        cmsSearchSessions.Show(dgvSearch, new Point(e.X, e.Y));
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Drill-down from a machine to its sessions in the Search grid, filtered by -MachineName.
        /// </summary>
        private void mViewSessions_Click(object sender, EventArgs e)
        {
            string machine = dgvMachines.SelectedRows[0].Cells["Name"].Value.ToString();

            listOfSearchSessions.Clear();
            dgvSearch.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerSession -MachineName '" + escapePS(machine) + "'";
            searchSessionCommand = "Get-BrokerSession -MachineName '" + escapePS(machine) + "'";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string user = string.Empty; string machineName = string.Empty; string deliveryGroup = string.Empty; string machineCatalog = string.Empty; string brokeringTime = string.Empty; string sessionState = string.Empty; string appState = string.Empty; string sessionSupport = string.Empty;

                    try
                    {
                        user = result.Members["UserName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineName = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        brokeringTime = result.Members["BrokeringTime"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionState = result.Members["SessionState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        appState = result.Members["AppState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionSupport = result.Members["SessionSupport"].Value.ToString();
                    }
                    catch { }


                    Session ses = new Session();
                    ses.User = user;
                    ses.MachineName = machineName;
                    ses.DeliveryGroup = deliveryGroup;
                    ses.MachineCatalog = machineCatalog;
                    ses.BrokeringTime = brokeringTime;
                    ses.SessionState = sessionState;
                    ses.ApplicationState = appState;
                    ses.SessionSupport = sessionSupport;


                    listOfSearchSessions.Add(ses);
                    updateProgess("Session recorded: " + ses.User);
                }
            }
            catch
            {
                updateProgess("Error occured reading the sessions... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvSearch.DataSource = listOfSearchSessions;
            dgvSearch.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSearch.CurrentCell = null;
            tabOptions.SelectedTab = tabSearch;
            searchMenu = "SESSION";
        }

        /// <summary>
        /// Drill-down from a session to the machine it runs on, filtered by the session's
        /// MachineName cell.
        /// </summary>
        private void sViewMachine_Click(object sender, EventArgs e)
        {
            string machine = dgvSessions.SelectedRows[0].Cells["MachineName"].Value.ToString();

            listOfSearchMachines.Clear();
            dgvSearch.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerMachine -MachineName '" + escapePS(machine) + "'";
            searchMachineCommand = "Get-BrokerMachine -MachineName '" + escapePS(machine) + "'";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string name = string.Empty; string machineCatalog = string.Empty; string deliveryGroup2 = string.Empty; string[] user = null; string user2 = string.Empty; string maintenanceMode = string.Empty; string powerState = string.Empty; string registrationState = string.Empty;

                    try
                    {
                        name = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup2 = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        user = (string[])result.Members["AssociatedUserNames"].Value;
                        StringBuilder sb = new StringBuilder();
                        foreach (string u in user)
                        {
                            sb.Append(u);
                        }
                        user2 = sb.ToString();
                    }
                    catch { }
                    try
                    {
                        maintenanceMode = result.Members["InMaintenanceMode"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        powerState = result.Members["PowerState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        registrationState = result.Members["RegistrationState"].Value.ToString();
                    }
                    catch { }


                    Machine m = new Machine();
                    m.Name = name;
                    m.MachineCatalog = machineCatalog;
                    m.DeliveryGroup = deliveryGroup2;
                    m.User = user2;
                    m.MaintenanceMode = maintenanceMode;
                    m.PowerState = powerState;
                    m.RegistrationState = registrationState;


                    listOfSearchMachines.Add(m);
                    updateProgess("Machine recorded: " + m.Name);
                }
            }
            catch
            {
                updateProgess("Error occured reading the machines... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvSearch.DataSource = listOfSearchMachines;
            dgvSearch.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSearch.CurrentCell = null;
            tabOptions.SelectedTab = tabSearch;
            searchMenu = "MACHINE";
        }

        /// <summary>
        /// Exports whatever the Search grid currently holds.
        /// </summary>
        private void ssExport_Click(object sender, EventArgs e)
        {
            exportData(dgvSearch);
        }

        /// <summary>
        /// Same log off as sLogOff, but reloads through refreshSearchSession, which reruns the
        /// stored search rather than loading every session.
        /// </summary>
        private void ssLogOff_Click(object sender, EventArgs e)
        {
            string user = dgvSearch.SelectedRows[0].Cells["User"].Value.ToString();
            string machine = dgvSearch.SelectedRows[0].Cells["MachineName"].Value.ToString();

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerSession -UserName '" + escapePS(user) + "' -MachineName '" + escapePS(machine) + "' | Stop-BrokerSession";
            updateScript(script);
            ps.AddScript(script);

            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);
                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }
            }
            catch { }
            ps.Dispose();
            Thread.Sleep(2000);
            refreshSearchSession();
        }

        /// <summary>
        /// Reruns the stored session search.
        /// </summary>
        private void ssRefresh_Click(object sender, EventArgs e)
        {
            refreshSearchSession();
        }

        /// <summary>
        /// An empty input covers both Cancel and OK with no text, and neither sends anything. The
        /// text is escaped into the -Text literal, the title is fixed, and nothing is reloaded
        /// afterwards.
        /// </summary>
        private void ssSendMessage_Click(object sender, EventArgs e)
        {
            string input = "";
            ShowInputDialog(ref input);
            if (input == "") { }
            else
            {
                string user = dgvSearch.SelectedRows[0].Cells["User"].Value.ToString();
                string machine = dgvSearch.SelectedRows[0].Cells["MachineName"].Value.ToString();


                PowerShell ps;
                ps = PowerShell.Create();

                string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
                "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
                + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerSession -UserName '" + escapePS(user) + "' -MachineName '" + escapePS(machine) + "' | Send-BrokerSessionMessage -MessageStyle Information -Title 'Message from Administrator' -Text '" + escapePS(input) + "'";
                updateScript(script);
                ps.AddScript(script);

                try
                {
                    PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                    IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);
                    while (!asyncResult.IsCompleted)
                    {
                        Thread.Sleep(1000);
                    }
                }
                catch { }
                ps.Dispose();
            }
        }

        /// <summary>
        /// Same as sViewMachine, but reads the machine from the Search grid. The machine name is
        /// read before the grid is detached and cleared.
        /// </summary>
        private void ssViewMachine_Click(object sender, EventArgs e)
        {
            string machine = dgvSearch.SelectedRows[0].Cells["MachineName"].Value.ToString();

            dgvSearch.DataSource = null;
            listOfSearchMachines.Clear();

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerMachine -MachineName '" + escapePS(machine) + "'";
            searchMachineCommand = "Get-BrokerMachine -MachineName '" + escapePS(machine) + "'";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string name = string.Empty; string machineCatalog = string.Empty; string deliveryGroup = string.Empty; string[] user = null; string user2 = string.Empty; string maintenanceMode = string.Empty; string powerState = string.Empty; string registrationState = string.Empty;

                    try
                    {
                        name = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        user = (string[])result.Members["AssociatedUserNames"].Value;
                        StringBuilder sb = new StringBuilder();
                        foreach (string u in user)
                        {
                            sb.Append(u);
                        }
                        user2 = sb.ToString();
                    }
                    catch { }
                    try
                    {
                        maintenanceMode = result.Members["InMaintenanceMode"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        powerState = result.Members["PowerState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        registrationState = result.Members["RegistrationState"].Value.ToString();
                    }
                    catch { }


                    Machine m = new Machine();
                    m.Name = name;
                    m.MachineCatalog = machineCatalog;
                    m.DeliveryGroup = deliveryGroup;
                    m.User = user2;
                    m.MaintenanceMode = maintenanceMode;
                    m.PowerState = powerState;
                    m.RegistrationState = registrationState;


                    listOfSearchMachines.Add(m);
                    updateProgess("Machine recorded: " + m.Name);
                }
            }
            catch
            {
                updateProgess("Error occured reading the machines... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvSearch.DataSource = listOfSearchMachines;
            dgvSearch.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSearch.CurrentCell = null;
            tabOptions.SelectedTab = tabSearch;
            searchMenu = "MACHINE";
        }

        /// <summary>
        /// Reruns searchMachineCommand with fresh setup lines, rebinds dgvSearch and selects the
        /// Search tab. If no machine query has been stored yet, nothing follows
        /// Get-XDAuthentication in the script.
        /// </summary>
        void refreshSearchMachine()
        {
            listOfSearchMachines.Clear();
            dgvSearch.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + searchMachineCommand;
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string name = string.Empty; string machineCatalog = string.Empty; string deliveryGroup = string.Empty; string[] user = null; string user2 = string.Empty; string maintenanceMode = string.Empty; string powerState = string.Empty; string registrationState = string.Empty;

                    try
                    {
                        name = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        user = (string[])result.Members["AssociatedUserNames"].Value;
                        StringBuilder sb = new StringBuilder();
                        foreach (string u in user)
                        {
                            sb.Append(u);
                        }
                        user2 = sb.ToString();
                    }
                    catch { }
                    try
                    {
                        maintenanceMode = result.Members["InMaintenanceMode"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        powerState = result.Members["PowerState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        registrationState = result.Members["RegistrationState"].Value.ToString();
                    }
                    catch { }


                    Machine m = new Machine();
                    m.Name = name;
                    m.MachineCatalog = machineCatalog;
                    m.DeliveryGroup = deliveryGroup;
                    m.User = user2;
                    m.MaintenanceMode = maintenanceMode;
                    m.PowerState = powerState;
                    m.RegistrationState = registrationState;


                    listOfSearchMachines.Add(m);
                    updateProgess("Machine recorded: " + m.Name);
                }
            }
            catch
            {
                updateProgess("Error occured reading the machines... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvSearch.DataSource = listOfSearchMachines;
            dgvSearch.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSearch.CurrentCell = null;
            tabOptions.SelectedTab = tabSearch;
            searchMenu = "MACHINE";
        }

        /// <summary>
        /// Session counterpart of refreshSearchMachine, rerunning searchSessionCommand.
        /// </summary>
        void refreshSearchSession()
        {
            listOfSearchSessions.Clear();
            dgvSearch.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + searchSessionCommand;
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string user = string.Empty; string machineName = string.Empty; string deliveryGroup = string.Empty; string machineCatalog = string.Empty; string brokeringTime = string.Empty; string sessionState = string.Empty; string appState = string.Empty; string sessionSupport = string.Empty;

                    try
                    {
                        user = result.Members["UserName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineName = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        brokeringTime = result.Members["BrokeringTime"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionState = result.Members["SessionState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        appState = result.Members["AppState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionSupport = result.Members["SessionSupport"].Value.ToString();
                    }
                    catch { }


                    Session ses = new Session();
                    ses.User = user;
                    ses.MachineName = machineName;
                    ses.DeliveryGroup = deliveryGroup;
                    ses.MachineCatalog = machineCatalog;
                    ses.BrokeringTime = brokeringTime;
                    ses.SessionState = sessionState;
                    ses.ApplicationState = appState;
                    ses.SessionSupport = sessionSupport;


                    listOfSearchSessions.Add(ses);
                    updateProgess("Session recorded: " + ses.User);
                }
            }
            catch
            {
                updateProgess("Error occured reading the sessions... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvSearch.DataSource = listOfSearchSessions;
            dgvSearch.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSearch.CurrentCell = null;
            tabOptions.SelectedTab = tabSearch;
            searchMenu = "SESSION";

        }

        /// <summary>
        /// Reruns the stored machine query that filled the Search grid.
        /// </summary>
        private void smRefresh_Click(object sender, EventArgs e)
        {
            refreshSearchMachine();
        }

        /// <summary>
        /// Builds a small modal text-entry form in code. OK and Cancel are wired as Accept and
        /// Cancel buttons, so Enter and Esc work. The typed text is copied back through the ref
        /// parameter only when the form closes with OK.
        /// </summary>
        static DialogResult ShowInputDialog(ref string input)
        {
            // With a width of 200, OK sits at x=40 and Cancel at x=120. Each button is 75 wide,
            // which leaves 5 pixels between them and 5 at the right edge. The text box spans x=5
            // to 195.
            System.Drawing.Size size = new System.Drawing.Size(200, 70);
            Form inputBox = new Form();

            inputBox.FormBorderStyle = FormBorderStyle.FixedDialog;
            inputBox.ClientSize = size;
            inputBox.Text = "Enter Message";
            inputBox.MaximizeBox = false;
            inputBox.MinimizeBox = false;

            System.Windows.Forms.TextBox textBox = new TextBox();
            textBox.Size = new System.Drawing.Size(size.Width - 10, 23);
            textBox.Location = new System.Drawing.Point(5, 5);
            textBox.Text = input;
            inputBox.Controls.Add(textBox);

            Button okButton = new Button();
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.Text = "&OK";
            okButton.Location = new System.Drawing.Point(size.Width - 80 - 80, 39);
            inputBox.Controls.Add(okButton);

            Button cancelButton = new Button();
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.Location = new System.Drawing.Point(size.Width - 80, 39);
            inputBox.Controls.Add(cancelButton);

            inputBox.AcceptButton = okButton;
            inputBox.CancelButton = cancelButton;

            inputBox.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = inputBox.ShowDialog();
            if (result == DialogResult.OK) { input = textBox.Text; }
            return result;
        }

        /// <summary>
        /// Exports the machine rows in the Search grid.
        /// </summary>
        private void smExport_Click(object sender, EventArgs e)
        {
            exportData(dgvSearch);
        }

        /// <summary>
        /// Starts the selected search result, then reloads through refreshSearchMachine so the
        /// Search grid keeps its filter.
        /// </summary>
        private void smStart_Click(object sender, EventArgs e)
        {
            string name = dgvSearch.SelectedRows[0].Cells["Name"].Value.ToString();

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "New-BrokerHostingPowerAction -Action Start -MachineName '" + escapePS(name) + "'";
            updateScript(script);
            ps.AddScript(script);

            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);
                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }
            }
            catch { }
            ps.Dispose();
            refreshSearchMachine();
        }

        /// <summary>
        /// ShutDown counterpart of smStart, with the same filtered reload.
        /// </summary>
        private void smStop_Click(object sender, EventArgs e)
        {
            string name = dgvSearch.SelectedRows[0].Cells["Name"].Value.ToString();

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "New-BrokerHostingPowerAction -Action ShutDown -MachineName '" + escapePS(name) + "'";
            updateScript(script);
            ps.AddScript(script);

            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);
                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }
            }
            catch { }
            ps.Dispose();
            refreshSearchMachine();
        }

        /// <summary>
        /// Maintenance toggle for a search result, mapped as in mToggleMM_Click, then reloaded with
        /// the stored filter.
        /// </summary>
        private void smToggleMM_Click(object sender, EventArgs e)
        {
            string mm = dgvSearch.SelectedRows[0].Cells["MaintenanceMode"].Value.ToString();
            string name = dgvSearch.SelectedRows[0].Cells["Name"].Value.ToString();

            string changeMM = string.Empty;
            if (mm.ToUpper() == "TRUE") { changeMM = "$false"; }
            else { changeMM = "$true"; }


            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Set-BrokerMachine -MachineName '" + escapePS(name) + "' -InMaintenanceMode " + changeMM;
            updateScript(script);
            ps.AddScript(script);

            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);
                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }
            }
            catch { }
            ps.Dispose();
            refreshSearchMachine();
        }

        /// <summary>
        /// Replaces the machine results with that machine's sessions. searchMenu switches to
        /// SESSION, so the next right-click shows session actions.
        /// </summary>
        private void smViewSessions_Click(object sender, EventArgs e)
        {
            string name = dgvSearch.SelectedRows[0].Cells["Name"].Value.ToString();

            listOfSearchSessions.Clear();
            dgvSearch.DataSource = null;

            PowerShell ps;
            ps = PowerShell.Create();

            string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
            "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
            + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerSession -MachineName '" + escapePS(name) + "'";
            searchSessionCommand = "Get-BrokerSession -MachineName '" + escapePS(name) + "'";
            updateScript(script);
            ps.AddScript(script);


            try
            {
                PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);

                while (!asyncResult.IsCompleted)
                {
                    Thread.Sleep(1000);
                }


                foreach (PSObject result in results)
                {
                    string user = string.Empty; string machineName = string.Empty; string deliveryGroup = string.Empty; string machineCatalog = string.Empty; string brokeringTime = string.Empty; string sessionState = string.Empty; string appState = string.Empty; string sessionSupport = string.Empty;

                    try
                    {
                        user = result.Members["UserName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineName = result.Members["MachineName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        deliveryGroup = result.Members["DesktopGroupName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        machineCatalog = result.Members["CatalogName"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        brokeringTime = result.Members["BrokeringTime"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionState = result.Members["SessionState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        appState = result.Members["AppState"].Value.ToString();
                    }
                    catch { }
                    try
                    {
                        sessionSupport = result.Members["SessionSupport"].Value.ToString();
                    }
                    catch { }


                    Session ses = new Session();
                    ses.User = user;
                    ses.MachineName = machineName;
                    ses.DeliveryGroup = deliveryGroup;
                    ses.MachineCatalog = machineCatalog;
                    ses.BrokeringTime = brokeringTime;
                    ses.SessionState = sessionState;
                    ses.ApplicationState = appState;
                    ses.SessionSupport = sessionSupport;


                    listOfSearchSessions.Add(ses);
                    updateProgess("Session recorded: " + ses.User);
                }
            }
            catch
            {
                updateProgess("Error occured reading the sessions... Process aborted...");
                ps.Dispose();
                return;
            }


            ps.Dispose();
            dgvSearch.DataSource = listOfSearchSessions;
            dgvSearch.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvSearch.CurrentCell = null;
            tabOptions.SelectedTab = tabSearch;
            searchMenu = "SESSION";
        }

        /// <summary>
        /// Same as ssSendMessage but takes the user and machine from the Sessions grid.
        /// </summary>
        private void sSendMessage_Click(object sender, EventArgs e)
        {
            string input = "";
            ShowInputDialog(ref input);
            if (input == "") { }
            else
            {
                string user = dgvSessions.SelectedRows[0].Cells["User"].Value.ToString();
                string machine = dgvSessions.SelectedRows[0].Cells["MachineName"].Value.ToString();


                PowerShell ps;
                ps = PowerShell.Create();

                string script = "Add-PSSnapin Obrotro.*" + Environment.NewLine +
                "Set-XDCredentials -ProfileType CloudAPI -SecureClientFile '" + escapePS(secureCSVFilePath) + "' -CustomerId '" + escapePS(CustomerID) + "'"
                + Environment.NewLine + "Get-XDAuthentication" + Environment.NewLine + "Get-BrokerSession -UserName '" + escapePS(user) + "' -MachineName '" + escapePS(machine) + "' | Send-BrokerSessionMessage -MessageStyle Information -Title 'Message from Administrator' -Text '" + escapePS(input) + "'";
                updateScript(script);
                ps.AddScript(script);

                try
                {
                    PSDataCollection<PSObject> results = new PSDataCollection<PSObject>();
                    IAsyncResult asyncResult = ps.BeginInvoke<PSObject, PSObject>(null, results);
                    while (!asyncResult.IsCompleted)
                    {
                        Thread.Sleep(1000);
                    }
                }
                catch { }
                ps.Dispose();
            }
        }

        /// <summary>
        /// Passes the guide address to Process.Start, which opens it with the shell's default
        /// handler.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://admintools.example/tools/cloud-admin-tool/");
        }

        /// <summary>
        /// Reruns the full sessions load.
        /// </summary>
        private void sRefresh_Click(object sender, EventArgs e)
        {
            getAllSessions();
        }
    }
}
