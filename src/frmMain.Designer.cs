namespace TalsaNo
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.cboCustomer = new System.Windows.Forms.ComboBox();
            this.cmdConfigureCustomers = new System.Windows.Forms.Button();
            this.cmdConnect = new System.Windows.Forms.Button();
            this.cmdBrowse = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tabOptions = new System.Windows.Forms.TabControl();
            this.tabMC = new System.Windows.Forms.TabPage();
            this.dgvMachineCatalogs = new System.Windows.Forms.DataGridView();
            this.tabDG = new System.Windows.Forms.TabPage();
            this.dgvDeliveryGroups = new System.Windows.Forms.DataGridView();
            this.tabMachines = new System.Windows.Forms.TabPage();
            this.dgvMachines = new System.Windows.Forms.DataGridView();
            this.tabApplications = new System.Windows.Forms.TabPage();
            this.dgvApplications = new System.Windows.Forms.DataGridView();
            this.tabSessions = new System.Windows.Forms.TabPage();
            this.dgvSessions = new System.Windows.Forms.DataGridView();
            this.tabSearch = new System.Windows.Forms.TabPage();
            this.cmdClear = new System.Windows.Forms.Button();
            this.cmdSearch = new System.Windows.Forms.Button();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.cboSearchChoice = new System.Windows.Forms.ComboBox();
            this.lblSearchChoice = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dgvSearch = new System.Windows.Forms.DataGridView();
            this.cmsMachineCatalogs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mcExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mcRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.mcViewMachines = new System.Windows.Forms.ToolStripMenuItem();
            this.mcViewSessions = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtPowerShell = new System.Windows.Forms.TextBox();
            this.txtProgress = new System.Windows.Forms.TextBox();
            this.openFileDialogCSVFile = new System.Windows.Forms.OpenFileDialog();
            this.cmsDeliveryGroups = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dgExport = new System.Windows.Forms.ToolStripMenuItem();
            this.dgRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.dgMM = new System.Windows.Forms.ToolStripMenuItem();
            this.dgViewMachines = new System.Windows.Forms.ToolStripMenuItem();
            this.dgViewSessions = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsMachines = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mExport = new System.Windows.Forms.ToolStripMenuItem();
            this.mRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.mStart = new System.Windows.Forms.ToolStripMenuItem();
            this.mStop = new System.Windows.Forms.ToolStripMenuItem();
            this.mToggleMM = new System.Windows.Forms.ToolStripMenuItem();
            this.mViewSessions = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsApplications = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.aEnableDisable = new System.Windows.Forms.ToolStripMenuItem();
            this.aExport = new System.Windows.Forms.ToolStripMenuItem();
            this.aRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsSessions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sExport = new System.Windows.Forms.ToolStripMenuItem();
            this.sLogOff = new System.Windows.Forms.ToolStripMenuItem();
            this.sRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.sSendMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.sViewMachine = new System.Windows.Forms.ToolStripMenuItem();
            this.exportSaveDialog = new System.Windows.Forms.SaveFileDialog();
            this.cmsSearchMachines = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.smExport = new System.Windows.Forms.ToolStripMenuItem();
            this.smRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.smStart = new System.Windows.Forms.ToolStripMenuItem();
            this.smStop = new System.Windows.Forms.ToolStripMenuItem();
            this.smToggleMM = new System.Windows.Forms.ToolStripMenuItem();
            this.smViewSessions = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsSearchSessions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ssExport = new System.Windows.Forms.ToolStripMenuItem();
            this.ssLogOff = new System.Windows.Forms.ToolStripMenuItem();
            this.ssRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.ssSendMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.ssViewMachine = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabOptions.SuspendLayout();
            this.tabMC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMachineCatalogs)).BeginInit();
            this.tabDG.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDeliveryGroups)).BeginInit();
            this.tabMachines.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMachines)).BeginInit();
            this.tabApplications.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvApplications)).BeginInit();
            this.tabSessions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSessions)).BeginInit();
            this.tabSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSearch)).BeginInit();
            this.cmsMachineCatalogs.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.cmsDeliveryGroups.SuspendLayout();
            this.cmsMachines.SuspendLayout();
            this.cmsApplications.SuspendLayout();
            this.cmsSessions.SuspendLayout();
            this.cmsSearchMachines.SuspendLayout();
            this.cmsSearchSessions.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.linkLabel1);
            this.groupBox1.Controls.Add(this.cboCustomer);
            this.groupBox1.Controls.Add(this.cmdConfigureCustomers);
            this.groupBox1.Controls.Add(this.cmdConnect);
            this.groupBox1.Controls.Add(this.cmdBrowse);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(893, 47);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connection Details";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel1.Location = new System.Drawing.Point(705, 13);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(120, 25);
            this.linkLabel1.TabIndex = 7;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "User Guide";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // cboCustomer
            // 
            this.cboCustomer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCustomer.Enabled = false;
            this.cboCustomer.FormattingEnabled = true;
            this.cboCustomer.Location = new System.Drawing.Point(235, 15);
            this.cboCustomer.Name = "cboCustomer";
            this.cboCustomer.Size = new System.Drawing.Size(191, 21);
            this.cboCustomer.TabIndex = 6;
            this.cboCustomer.SelectedIndexChanged += new System.EventHandler(this.cboCustomer_SelectedIndexChanged);
            // 
            // cmdConfigureCustomers
            // 
            this.cmdConfigureCustomers.Location = new System.Drawing.Point(18, 15);
            this.cmdConfigureCustomers.Name = "cmdConfigureCustomers";
            this.cmdConfigureCustomers.Size = new System.Drawing.Size(141, 23);
            this.cmdConfigureCustomers.TabIndex = 5;
            this.cmdConfigureCustomers.Text = "Add/Remove Customers";
            this.cmdConfigureCustomers.UseVisualStyleBackColor = true;
            this.cmdConfigureCustomers.Click += new System.EventHandler(this.cmdConfigureCustomers_Click);
            // 
            // cmdConnect
            // 
            this.cmdConnect.Enabled = false;
            this.cmdConnect.Location = new System.Drawing.Point(556, 14);
            this.cmdConnect.Name = "cmdConnect";
            this.cmdConnect.Size = new System.Drawing.Size(94, 23);
            this.cmdConnect.TabIndex = 3;
            this.cmdConnect.Text = "Connect";
            this.cmdConnect.UseVisualStyleBackColor = true;
            this.cmdConnect.Click += new System.EventHandler(this.cmdConnect_Click);
            // 
            // cmdBrowse
            // 
            this.cmdBrowse.Enabled = false;
            this.cmdBrowse.Location = new System.Drawing.Point(439, 14);
            this.cmdBrowse.Name = "cmdBrowse";
            this.cmdBrowse.Size = new System.Drawing.Size(94, 23);
            this.cmdBrowse.TabIndex = 2;
            this.cmdBrowse.Text = "Browse CSV...";
            this.cmdBrowse.UseVisualStyleBackColor = true;
            this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(175, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Customer:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tabOptions);
            this.groupBox2.Location = new System.Drawing.Point(12, 65);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(893, 368);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Obrotro Virtual Apps and Desktops";
            // 
            // tabOptions
            // 
            this.tabOptions.Controls.Add(this.tabMC);
            this.tabOptions.Controls.Add(this.tabDG);
            this.tabOptions.Controls.Add(this.tabMachines);
            this.tabOptions.Controls.Add(this.tabApplications);
            this.tabOptions.Controls.Add(this.tabSessions);
            this.tabOptions.Controls.Add(this.tabSearch);
            this.tabOptions.Enabled = false;
            this.tabOptions.Location = new System.Drawing.Point(6, 19);
            this.tabOptions.Name = "tabOptions";
            this.tabOptions.SelectedIndex = 0;
            this.tabOptions.Size = new System.Drawing.Size(881, 343);
            this.tabOptions.TabIndex = 0;
            this.tabOptions.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabMC
            // 
            this.tabMC.Controls.Add(this.dgvMachineCatalogs);
            this.tabMC.Location = new System.Drawing.Point(4, 22);
            this.tabMC.Name = "tabMC";
            this.tabMC.Padding = new System.Windows.Forms.Padding(3);
            this.tabMC.Size = new System.Drawing.Size(873, 317);
            this.tabMC.TabIndex = 0;
            this.tabMC.Text = "Machine Catalogs";
            this.tabMC.UseVisualStyleBackColor = true;
            // 
            // dgvMachineCatalogs
            // 
            this.dgvMachineCatalogs.AllowUserToAddRows = false;
            this.dgvMachineCatalogs.AllowUserToDeleteRows = false;
            this.dgvMachineCatalogs.AllowUserToOrderColumns = true;
            this.dgvMachineCatalogs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMachineCatalogs.Location = new System.Drawing.Point(8, 6);
            this.dgvMachineCatalogs.Name = "dgvMachineCatalogs";
            this.dgvMachineCatalogs.ReadOnly = true;
            this.dgvMachineCatalogs.Size = new System.Drawing.Size(859, 305);
            this.dgvMachineCatalogs.TabIndex = 0;
            this.dgvMachineCatalogs.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgvMachineCatalogs_MouseClick);
            // 
            // tabDG
            // 
            this.tabDG.Controls.Add(this.dgvDeliveryGroups);
            this.tabDG.Location = new System.Drawing.Point(4, 22);
            this.tabDG.Name = "tabDG";
            this.tabDG.Padding = new System.Windows.Forms.Padding(3);
            this.tabDG.Size = new System.Drawing.Size(873, 317);
            this.tabDG.TabIndex = 1;
            this.tabDG.Text = "Delivery Groups";
            this.tabDG.UseVisualStyleBackColor = true;
            // 
            // dgvDeliveryGroups
            // 
            this.dgvDeliveryGroups.AllowUserToAddRows = false;
            this.dgvDeliveryGroups.AllowUserToDeleteRows = false;
            this.dgvDeliveryGroups.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDeliveryGroups.Location = new System.Drawing.Point(8, 6);
            this.dgvDeliveryGroups.Name = "dgvDeliveryGroups";
            this.dgvDeliveryGroups.ReadOnly = true;
            this.dgvDeliveryGroups.Size = new System.Drawing.Size(859, 308);
            this.dgvDeliveryGroups.TabIndex = 0;
            this.dgvDeliveryGroups.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgvDeliveryGroups_MouseClick);
            // 
            // tabMachines
            // 
            this.tabMachines.Controls.Add(this.dgvMachines);
            this.tabMachines.Location = new System.Drawing.Point(4, 22);
            this.tabMachines.Name = "tabMachines";
            this.tabMachines.Size = new System.Drawing.Size(873, 317);
            this.tabMachines.TabIndex = 5;
            this.tabMachines.Text = "Machines";
            this.tabMachines.UseVisualStyleBackColor = true;
            // 
            // dgvMachines
            // 
            this.dgvMachines.AllowUserToAddRows = false;
            this.dgvMachines.AllowUserToDeleteRows = false;
            this.dgvMachines.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMachines.Location = new System.Drawing.Point(8, 6);
            this.dgvMachines.Name = "dgvMachines";
            this.dgvMachines.ReadOnly = true;
            this.dgvMachines.Size = new System.Drawing.Size(859, 308);
            this.dgvMachines.TabIndex = 0;
            this.dgvMachines.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgvMachines_MouseClick);
            // 
            // tabApplications
            // 
            this.tabApplications.Controls.Add(this.dgvApplications);
            this.tabApplications.Location = new System.Drawing.Point(4, 22);
            this.tabApplications.Name = "tabApplications";
            this.tabApplications.Size = new System.Drawing.Size(873, 317);
            this.tabApplications.TabIndex = 3;
            this.tabApplications.Text = "Applications";
            this.tabApplications.UseVisualStyleBackColor = true;
            // 
            // dgvApplications
            // 
            this.dgvApplications.AllowUserToAddRows = false;
            this.dgvApplications.AllowUserToDeleteRows = false;
            this.dgvApplications.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvApplications.Location = new System.Drawing.Point(8, 6);
            this.dgvApplications.Name = "dgvApplications";
            this.dgvApplications.ReadOnly = true;
            this.dgvApplications.Size = new System.Drawing.Size(859, 308);
            this.dgvApplications.TabIndex = 0;
            this.dgvApplications.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgvApplications_MouseClick);
            // 
            // tabSessions
            // 
            this.tabSessions.Controls.Add(this.dgvSessions);
            this.tabSessions.Location = new System.Drawing.Point(4, 22);
            this.tabSessions.Name = "tabSessions";
            this.tabSessions.Size = new System.Drawing.Size(873, 317);
            this.tabSessions.TabIndex = 4;
            this.tabSessions.Text = "Sessions";
            this.tabSessions.UseVisualStyleBackColor = true;
            // 
            // dgvSessions
            // 
            this.dgvSessions.AllowUserToAddRows = false;
            this.dgvSessions.AllowUserToDeleteRows = false;
            this.dgvSessions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSessions.Location = new System.Drawing.Point(8, 6);
            this.dgvSessions.Name = "dgvSessions";
            this.dgvSessions.ReadOnly = true;
            this.dgvSessions.Size = new System.Drawing.Size(859, 308);
            this.dgvSessions.TabIndex = 0;
            this.dgvSessions.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgvSessions_MouseClick);
            // 
            // tabSearch
            // 
            this.tabSearch.Controls.Add(this.cmdClear);
            this.tabSearch.Controls.Add(this.cmdSearch);
            this.tabSearch.Controls.Add(this.txtSearch);
            this.tabSearch.Controls.Add(this.cboSearchChoice);
            this.tabSearch.Controls.Add(this.lblSearchChoice);
            this.tabSearch.Controls.Add(this.label2);
            this.tabSearch.Controls.Add(this.dgvSearch);
            this.tabSearch.Location = new System.Drawing.Point(4, 22);
            this.tabSearch.Name = "tabSearch";
            this.tabSearch.Size = new System.Drawing.Size(873, 317);
            this.tabSearch.TabIndex = 6;
            this.tabSearch.Text = "Search";
            this.tabSearch.UseVisualStyleBackColor = true;
            // 
            // cmdClear
            // 
            this.cmdClear.Location = new System.Drawing.Point(627, 15);
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.Size = new System.Drawing.Size(94, 23);
            this.cmdClear.TabIndex = 6;
            this.cmdClear.Text = "Clear";
            this.cmdClear.UseVisualStyleBackColor = true;
            this.cmdClear.Click += new System.EventHandler(this.cmdClear_Click);
            // 
            // cmdSearch
            // 
            this.cmdSearch.Location = new System.Drawing.Point(501, 15);
            this.cmdSearch.Name = "cmdSearch";
            this.cmdSearch.Size = new System.Drawing.Size(94, 23);
            this.cmdSearch.TabIndex = 5;
            this.cmdSearch.Text = "Search";
            this.cmdSearch.UseVisualStyleBackColor = true;
            this.cmdSearch.Click += new System.EventHandler(this.cmdSearch_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(279, 18);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(192, 20);
            this.txtSearch.TabIndex = 4;
            // 
            // cboSearchChoice
            // 
            this.cboSearchChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSearchChoice.FormattingEnabled = true;
            this.cboSearchChoice.Items.AddRange(new object[] {
            "User",
            "Machine",
            "Endpoint"});
            this.cboSearchChoice.Location = new System.Drawing.Point(79, 18);
            this.cboSearchChoice.Name = "cboSearchChoice";
            this.cboSearchChoice.Size = new System.Drawing.Size(129, 21);
            this.cboSearchChoice.TabIndex = 3;
            this.cboSearchChoice.SelectedIndexChanged += new System.EventHandler(this.cboSearchChoice_SelectedIndexChanged);
            // 
            // lblSearchChoice
            // 
            this.lblSearchChoice.AutoSize = true;
            this.lblSearchChoice.Location = new System.Drawing.Point(222, 21);
            this.lblSearchChoice.Name = "lblSearchChoice";
            this.lblSearchChoice.Size = new System.Drawing.Size(32, 13);
            this.lblSearchChoice.TabIndex = 2;
            this.lblSearchChoice.Text = "User:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Search for:";
            // 
            // dgvSearch
            // 
            this.dgvSearch.AllowUserToAddRows = false;
            this.dgvSearch.AllowUserToDeleteRows = false;
            this.dgvSearch.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSearch.Location = new System.Drawing.Point(8, 45);
            this.dgvSearch.Name = "dgvSearch";
            this.dgvSearch.ReadOnly = true;
            this.dgvSearch.Size = new System.Drawing.Size(862, 269);
            this.dgvSearch.TabIndex = 0;
            this.dgvSearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgvSearch_MouseClick);
            // 
            // cmsMachineCatalogs
            // 
            this.cmsMachineCatalogs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mcExport,
            this.mcRefresh,
            this.mcViewMachines,
            this.mcViewSessions});
            this.cmsMachineCatalogs.Name = "cmsMachineCatalogs";
            this.cmsMachineCatalogs.Size = new System.Drawing.Size(154, 92);
            // 
            // mcExport
            // 
            this.mcExport.Name = "mcExport";
            this.mcExport.Size = new System.Drawing.Size(153, 22);
            this.mcExport.Text = "Export";
            this.mcExport.Click += new System.EventHandler(this.mcExport_Click);
            // 
            // mcRefresh
            // 
            this.mcRefresh.Name = "mcRefresh";
            this.mcRefresh.Size = new System.Drawing.Size(153, 22);
            this.mcRefresh.Text = "Refresh";
            this.mcRefresh.Click += new System.EventHandler(this.mcRefresh_Click);
            // 
            // mcViewMachines
            // 
            this.mcViewMachines.Name = "mcViewMachines";
            this.mcViewMachines.Size = new System.Drawing.Size(153, 22);
            this.mcViewMachines.Text = "View Machines";
            this.mcViewMachines.Click += new System.EventHandler(this.mcViewMachines_Click);
            // 
            // mcViewSessions
            // 
            this.mcViewSessions.Name = "mcViewSessions";
            this.mcViewSessions.Size = new System.Drawing.Size(153, 22);
            this.mcViewSessions.Text = "View Sessions";
            this.mcViewSessions.Click += new System.EventHandler(this.mcViewSessions_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtPowerShell);
            this.groupBox3.Controls.Add(this.txtProgress);
            this.groupBox3.Location = new System.Drawing.Point(12, 439);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(893, 203);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Progress";
            // 
            // txtPowerShell
            // 
            this.txtPowerShell.Location = new System.Drawing.Point(449, 19);
            this.txtPowerShell.Multiline = true;
            this.txtPowerShell.Name = "txtPowerShell";
            this.txtPowerShell.ReadOnly = true;
            this.txtPowerShell.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPowerShell.Size = new System.Drawing.Size(434, 178);
            this.txtPowerShell.TabIndex = 1;
            // 
            // txtProgress
            // 
            this.txtProgress.Location = new System.Drawing.Point(10, 19);
            this.txtProgress.Multiline = true;
            this.txtProgress.Name = "txtProgress";
            this.txtProgress.ReadOnly = true;
            this.txtProgress.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtProgress.Size = new System.Drawing.Size(433, 178);
            this.txtProgress.TabIndex = 0;
            // 
            // openFileDialogCSVFile
            // 
            this.openFileDialogCSVFile.Filter = "CSV Files|*.csv";
            // 
            // cmsDeliveryGroups
            // 
            this.cmsDeliveryGroups.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dgExport,
            this.dgRefresh,
            this.dgMM,
            this.dgViewMachines,
            this.dgViewSessions});
            this.cmsDeliveryGroups.Name = "cmsDeliveryGroups";
            this.cmsDeliveryGroups.Size = new System.Drawing.Size(216, 114);
            // 
            // dgExport
            // 
            this.dgExport.Name = "dgExport";
            this.dgExport.Size = new System.Drawing.Size(215, 22);
            this.dgExport.Text = "Export";
            this.dgExport.Click += new System.EventHandler(this.dgExport_Click);
            // 
            // dgRefresh
            // 
            this.dgRefresh.Name = "dgRefresh";
            this.dgRefresh.Size = new System.Drawing.Size(215, 22);
            this.dgRefresh.Text = "Refresh";
            this.dgRefresh.Click += new System.EventHandler(this.dgRefresh_Click);
            // 
            // dgMM
            // 
            this.dgMM.Name = "dgMM";
            this.dgMM.Size = new System.Drawing.Size(215, 22);
            this.dgMM.Text = "Toggle Maintenance Mode";
            this.dgMM.Click += new System.EventHandler(this.dgMM_Click);
            // 
            // dgViewMachines
            // 
            this.dgViewMachines.Name = "dgViewMachines";
            this.dgViewMachines.Size = new System.Drawing.Size(215, 22);
            this.dgViewMachines.Text = "View Machines";
            this.dgViewMachines.Click += new System.EventHandler(this.dgViewMachines_Click);
            // 
            // dgViewSessions
            // 
            this.dgViewSessions.Name = "dgViewSessions";
            this.dgViewSessions.Size = new System.Drawing.Size(215, 22);
            this.dgViewSessions.Text = "View Sessions";
            this.dgViewSessions.Click += new System.EventHandler(this.dgViewSessions_Click);
            // 
            // cmsMachines
            // 
            this.cmsMachines.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mExport,
            this.mRefresh,
            this.mStart,
            this.mStop,
            this.mToggleMM,
            this.mViewSessions});
            this.cmsMachines.Name = "cmsMachines";
            this.cmsMachines.Size = new System.Drawing.Size(216, 136);
            // 
            // mExport
            // 
            this.mExport.Name = "mExport";
            this.mExport.Size = new System.Drawing.Size(215, 22);
            this.mExport.Text = "Export";
            this.mExport.Click += new System.EventHandler(this.mExport_Click);
            // 
            // mRefresh
            // 
            this.mRefresh.Name = "mRefresh";
            this.mRefresh.Size = new System.Drawing.Size(215, 22);
            this.mRefresh.Text = "Refresh";
            this.mRefresh.Click += new System.EventHandler(this.mRefresh_Click);
            // 
            // mStart
            // 
            this.mStart.Name = "mStart";
            this.mStart.Size = new System.Drawing.Size(215, 22);
            this.mStart.Text = "Start";
            this.mStart.Click += new System.EventHandler(this.mStart_Click);
            // 
            // mStop
            // 
            this.mStop.Name = "mStop";
            this.mStop.Size = new System.Drawing.Size(215, 22);
            this.mStop.Text = "Stop";
            this.mStop.Click += new System.EventHandler(this.mStop_Click);
            // 
            // mToggleMM
            // 
            this.mToggleMM.Name = "mToggleMM";
            this.mToggleMM.Size = new System.Drawing.Size(215, 22);
            this.mToggleMM.Text = "Toggle Maintenance Mode";
            this.mToggleMM.Click += new System.EventHandler(this.mToggleMM_Click);
            // 
            // mViewSessions
            // 
            this.mViewSessions.Name = "mViewSessions";
            this.mViewSessions.Size = new System.Drawing.Size(215, 22);
            this.mViewSessions.Text = "View Sessions";
            this.mViewSessions.Click += new System.EventHandler(this.mViewSessions_Click);
            // 
            // cmsApplications
            // 
            this.cmsApplications.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aEnableDisable,
            this.aExport,
            this.aRefresh});
            this.cmsApplications.Name = "cmsApplications";
            this.cmsApplications.Size = new System.Drawing.Size(153, 70);
            // 
            // aEnableDisable
            // 
            this.aEnableDisable.Name = "aEnableDisable";
            this.aEnableDisable.Size = new System.Drawing.Size(152, 22);
            this.aEnableDisable.Text = "Disable/Enable";
            this.aEnableDisable.Click += new System.EventHandler(this.aEnableDisable_Click);
            // 
            // aExport
            // 
            this.aExport.Name = "aExport";
            this.aExport.Size = new System.Drawing.Size(152, 22);
            this.aExport.Text = "Export";
            this.aExport.Click += new System.EventHandler(this.aExport_Click);
            // 
            // aRefresh
            // 
            this.aRefresh.Name = "aRefresh";
            this.aRefresh.Size = new System.Drawing.Size(152, 22);
            this.aRefresh.Text = "Refresh";
            this.aRefresh.Click += new System.EventHandler(this.aRefresh_Click);
            // 
            // cmsSessions
            // 
            this.cmsSessions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sExport,
            this.sLogOff,
            this.sRefresh,
            this.sSendMessage,
            this.sViewMachine});
            this.cmsSessions.Name = "cmsSessions";
            this.cmsSessions.Size = new System.Drawing.Size(153, 136);
            // 
            // sExport
            // 
            this.sExport.Name = "sExport";
            this.sExport.Size = new System.Drawing.Size(152, 22);
            this.sExport.Text = "Export";
            this.sExport.Click += new System.EventHandler(this.sExport_Click);
            // 
            // sLogOff
            // 
            this.sLogOff.Name = "sLogOff";
            this.sLogOff.Size = new System.Drawing.Size(152, 22);
            this.sLogOff.Text = "Log Off";
            this.sLogOff.Click += new System.EventHandler(this.sLogOff_Click);
            // 
            // sRefresh
            // 
            this.sRefresh.Name = "sRefresh";
            this.sRefresh.Size = new System.Drawing.Size(152, 22);
            this.sRefresh.Text = "Refresh";
            this.sRefresh.Click += new System.EventHandler(this.sRefresh_Click);
            // 
            // sSendMessage
            // 
            this.sSendMessage.Name = "sSendMessage";
            this.sSendMessage.Size = new System.Drawing.Size(152, 22);
            this.sSendMessage.Text = "Send Message";
            this.sSendMessage.Click += new System.EventHandler(this.sSendMessage_Click);
            // 
            // sViewMachine
            // 
            this.sViewMachine.Name = "sViewMachine";
            this.sViewMachine.Size = new System.Drawing.Size(152, 22);
            this.sViewMachine.Text = "View Machine";
            this.sViewMachine.Click += new System.EventHandler(this.sViewMachine_Click);
            // 
            // exportSaveDialog
            // 
            this.exportSaveDialog.Filter = "CSV Files|*.csv";
            // 
            // cmsSearchMachines
            // 
            this.cmsSearchMachines.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smExport,
            this.smRefresh,
            this.smStart,
            this.smStop,
            this.smToggleMM,
            this.smViewSessions});
            this.cmsSearchMachines.Name = "cmsMachines";
            this.cmsSearchMachines.Size = new System.Drawing.Size(216, 136);
            // 
            // smExport
            // 
            this.smExport.Name = "smExport";
            this.smExport.Size = new System.Drawing.Size(215, 22);
            this.smExport.Text = "Export";
            this.smExport.Click += new System.EventHandler(this.smExport_Click);
            // 
            // smRefresh
            // 
            this.smRefresh.Name = "smRefresh";
            this.smRefresh.Size = new System.Drawing.Size(215, 22);
            this.smRefresh.Text = "Refresh";
            this.smRefresh.Click += new System.EventHandler(this.smRefresh_Click);
            // 
            // smStart
            // 
            this.smStart.Name = "smStart";
            this.smStart.Size = new System.Drawing.Size(215, 22);
            this.smStart.Text = "Start";
            this.smStart.Click += new System.EventHandler(this.smStart_Click);
            // 
            // smStop
            // 
            this.smStop.Name = "smStop";
            this.smStop.Size = new System.Drawing.Size(215, 22);
            this.smStop.Text = "Stop";
            this.smStop.Click += new System.EventHandler(this.smStop_Click);
            // 
            // smToggleMM
            // 
            this.smToggleMM.Name = "smToggleMM";
            this.smToggleMM.Size = new System.Drawing.Size(215, 22);
            this.smToggleMM.Text = "Toggle Maintenance Mode";
            this.smToggleMM.Click += new System.EventHandler(this.smToggleMM_Click);
            // 
            // smViewSessions
            // 
            this.smViewSessions.Name = "smViewSessions";
            this.smViewSessions.Size = new System.Drawing.Size(215, 22);
            this.smViewSessions.Text = "View Sessions";
            this.smViewSessions.Click += new System.EventHandler(this.smViewSessions_Click);
            // 
            // cmsSearchSessions
            // 
            this.cmsSearchSessions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ssExport,
            this.ssLogOff,
            this.ssRefresh,
            this.ssSendMessage,
            this.ssViewMachine});
            this.cmsSearchSessions.Name = "cmsSessions";
            this.cmsSearchSessions.Size = new System.Drawing.Size(150, 114);
            // 
            // ssExport
            // 
            this.ssExport.Name = "ssExport";
            this.ssExport.Size = new System.Drawing.Size(149, 22);
            this.ssExport.Text = "Export";
            this.ssExport.Click += new System.EventHandler(this.ssExport_Click);
            // 
            // ssLogOff
            // 
            this.ssLogOff.Name = "ssLogOff";
            this.ssLogOff.Size = new System.Drawing.Size(149, 22);
            this.ssLogOff.Text = "Log Off";
            this.ssLogOff.Click += new System.EventHandler(this.ssLogOff_Click);
            // 
            // ssRefresh
            // 
            this.ssRefresh.Name = "ssRefresh";
            this.ssRefresh.Size = new System.Drawing.Size(149, 22);
            this.ssRefresh.Text = "Refresh";
            this.ssRefresh.Click += new System.EventHandler(this.ssRefresh_Click);
            // 
            // ssSendMessage
            // 
            this.ssSendMessage.Name = "ssSendMessage";
            this.ssSendMessage.Size = new System.Drawing.Size(149, 22);
            this.ssSendMessage.Text = "Send Message";
            this.ssSendMessage.Click += new System.EventHandler(this.ssSendMessage_Click);
            // 
            // ssViewMachine
            // 
            this.ssViewMachine.Name = "ssViewMachine";
            this.ssViewMachine.Size = new System.Drawing.Size(149, 22);
            this.ssViewMachine.Text = "View Machine";
            this.ssViewMachine.Click += new System.EventHandler(this.ssViewMachine_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(917, 654);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.Text = "TalsaNo - V1.0.0";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tabOptions.ResumeLayout(false);
            this.tabMC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMachineCatalogs)).EndInit();
            this.tabDG.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDeliveryGroups)).EndInit();
            this.tabMachines.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMachines)).EndInit();
            this.tabApplications.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvApplications)).EndInit();
            this.tabSessions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSessions)).EndInit();
            this.tabSearch.ResumeLayout(false);
            this.tabSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSearch)).EndInit();
            this.cmsMachineCatalogs.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.cmsDeliveryGroups.ResumeLayout(false);
            this.cmsMachines.ResumeLayout(false);
            this.cmsApplications.ResumeLayout(false);
            this.cmsSessions.ResumeLayout(false);
            this.cmsSearchMachines.ResumeLayout(false);
            this.cmsSearchSessions.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button cmdConnect;
        private System.Windows.Forms.Button cmdBrowse;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TabControl tabOptions;
        private System.Windows.Forms.TabPage tabMC;
        private System.Windows.Forms.TabPage tabDG;
        private System.Windows.Forms.TabPage tabApplications;
        private System.Windows.Forms.TabPage tabSessions;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtPowerShell;
        private System.Windows.Forms.TextBox txtProgress;
        private System.Windows.Forms.OpenFileDialog openFileDialogCSVFile;
        private System.Windows.Forms.DataGridView dgvMachineCatalogs;
        private System.Windows.Forms.TabPage tabMachines;
        private System.Windows.Forms.ContextMenuStrip cmsMachineCatalogs;
        private System.Windows.Forms.ToolStripMenuItem mcViewMachines;
        private System.Windows.Forms.ToolStripMenuItem mcViewSessions;
        private System.Windows.Forms.DataGridView dgvDeliveryGroups;
        private System.Windows.Forms.ContextMenuStrip cmsDeliveryGroups;
        private System.Windows.Forms.ToolStripMenuItem dgViewSessions;
        private System.Windows.Forms.ToolStripMenuItem dgViewMachines;
        private System.Windows.Forms.Button cmdConfigureCustomers;
        private System.Windows.Forms.ComboBox cboCustomer;
        private System.Windows.Forms.DataGridView dgvMachines;
        private System.Windows.Forms.DataGridView dgvApplications;
        private System.Windows.Forms.ContextMenuStrip cmsMachines;
        private System.Windows.Forms.ContextMenuStrip cmsApplications;
        private System.Windows.Forms.TabPage tabSearch;
        private System.Windows.Forms.DataGridView dgvSessions;
        private System.Windows.Forms.ContextMenuStrip cmsSessions;
        private System.Windows.Forms.ComboBox cboSearchChoice;
        private System.Windows.Forms.Label lblSearchChoice;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dgvSearch;
        private System.Windows.Forms.Button cmdClear;
        private System.Windows.Forms.Button cmdSearch;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.SaveFileDialog exportSaveDialog;
        private System.Windows.Forms.ToolStripMenuItem mcExport;
        private System.Windows.Forms.ToolStripMenuItem dgExport;
        private System.Windows.Forms.ToolStripMenuItem dgMM;
        private System.Windows.Forms.ToolStripMenuItem mcRefresh;
        private System.Windows.Forms.ToolStripMenuItem dgRefresh;
        private System.Windows.Forms.ToolStripMenuItem mExport;
        private System.Windows.Forms.ToolStripMenuItem mRefresh;
        private System.Windows.Forms.ToolStripMenuItem mStart;
        private System.Windows.Forms.ToolStripMenuItem mStop;
        private System.Windows.Forms.ToolStripMenuItem mViewSessions;
        private System.Windows.Forms.ToolStripMenuItem mToggleMM;
        private System.Windows.Forms.ToolStripMenuItem aEnableDisable;
        private System.Windows.Forms.ToolStripMenuItem aExport;
        private System.Windows.Forms.ToolStripMenuItem aRefresh;
        private System.Windows.Forms.ToolStripMenuItem sExport;
        private System.Windows.Forms.ToolStripMenuItem sLogOff;
        private System.Windows.Forms.ToolStripMenuItem sRefresh;
        private System.Windows.Forms.ToolStripMenuItem sSendMessage;
        private System.Windows.Forms.ToolStripMenuItem sViewMachine;
        private System.Windows.Forms.ContextMenuStrip cmsSearchMachines;
        private System.Windows.Forms.ToolStripMenuItem smExport;
        private System.Windows.Forms.ToolStripMenuItem smRefresh;
        private System.Windows.Forms.ToolStripMenuItem smStart;
        private System.Windows.Forms.ToolStripMenuItem smStop;
        private System.Windows.Forms.ToolStripMenuItem smToggleMM;
        private System.Windows.Forms.ToolStripMenuItem smViewSessions;
        private System.Windows.Forms.ContextMenuStrip cmsSearchSessions;
        private System.Windows.Forms.ToolStripMenuItem ssExport;
        private System.Windows.Forms.ToolStripMenuItem ssLogOff;
        private System.Windows.Forms.ToolStripMenuItem ssRefresh;
        private System.Windows.Forms.ToolStripMenuItem ssSendMessage;
        private System.Windows.Forms.ToolStripMenuItem ssViewMachine;
    }
}
