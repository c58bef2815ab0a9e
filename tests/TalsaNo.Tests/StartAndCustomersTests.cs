/*
 * Covers the program's start and its customer list: accepting the EULA, the SDK check in the
 * progress log, how an empty, malformed, missing or unwritable Customers.json is reported, and
 * editing customers through the Configure Customers dialog. DropDown reads the main window's
 * customer combo box and FileNames reads the names saved in Customers.json, so each test can
 * compare what is shown with what was written. Every test starts a fresh program in its own
 * directory through App.Run.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TalsaNo.Tests
{
    public class StartAndCustomersTests
    {
        static string[] DropDown(App app)
        {
            return app.Get<ComboBox>("cboCustomer").Items.Cast<string>().ToArray();
        }

        static string[] FileNames(App app)
        {
            // Reads the file fresh from disk, so it shows what the program saved, not what it
            // holds in memory.
            return JArray.Parse(File.ReadAllText(Path.Combine(app.Dir, "Customers.json"))).Select(c => (string)c["Name"]).ToArray();
        }

        [Fact]
        public void Start_AcceptOpensMainWindowThatChecksForTheSdk()
        {
            App.Run("[]", app =>
            {
                Assert.True(app.Form.Visible);
                Assert.Equal("TalsaNo - V1.0.0", app.Form.Text);
                Assert.Contains("Checking for Obrotro Remote PowerShell SDK...", app.Progress);
                Assert.Contains("Obrotro Remote PowerShell SDK is installed...", app.Progress);
                Assert.Contains("Get-PSSnapin -Name Obrotro.Sdk.Proxy.V1", app.Scripts);
            });
        }

        [Fact]
        public void SdkMissing_SaysNotInstalledAndDisablesTool()
        {
            // The site's snap-in list is replaced with one that lacks the SDK, so the check fails
            // and the customer group and its drop-down are disabled.
            App.Run(App.Acme, app =>
            {
                Assert.Contains("Obrotro Remote PowerShell SDK is not installed", app.Progress);
                Assert.False(app.Get<GroupBox>("groupBox1").Enabled);
                Assert.False(app.Get<ComboBox>("cboCustomer").CanSelect);
            }, site => site["SnapIns"] = new JArray("Obrotro.Broker.Admin.V2"));
        }

        [Theory]
        [InlineData("")]
        [InlineData("[]")]
        public void EmptyCustomersFile_SaysNoCustomersFound(string customersJson)
        {
            // An empty file and an empty JSON array both count as no customers: the drop-down is
            // disabled, but the group stays enabled so customers can still be configured.
            App.Run(customersJson, app =>
            {
                Assert.Contains("There were no customers found in the JSON file", app.Progress);
                Assert.False(app.Get<ComboBox>("cboCustomer").Enabled);
                Assert.True(app.Get<GroupBox>("groupBox1").Enabled);
            });
        }

        [Theory]
        [InlineData("[{\"Name\":")]
        [InlineData(null)]
        public void MalformedOrMissingCustomersFile_ReportsErrorAndDisablesTool(string customersJson)
        {
            // A null customersJson makes App write no file at all, so a malformed file and a
            // missing file must both give the read error and disable the group.
            App.Run(customersJson, app =>
            {
                Assert.Contains("An error occurred reading the customer JSON file.", app.Progress);
                Assert.False(app.Get<GroupBox>("groupBox1").Enabled);
            });
        }

        [Fact]
        public void AddTwoCustomersAndOK_WritesFileAndFillsDropDown()
        {
            // Starts from an empty file, adds two customers and presses OK; the file and the
            // drop-down must both list them in order.
            App.Run("", app =>
            {
                app.AnswerCustomers(f =>
                {
                    foreach (string[] c in new[] { new[] { "Acme", App.AcmeID }, new[] { "Lab", "hb8n3rw6c1vp" } })
                    {
                        f.Controls.Find("txtName", true)[0].Text = c[0];
                        f.Controls.Find("txtID", true)[0].Text = c[1];
                        ((Button)f.Controls.Find("cmdAdd", true)[0]).PerformClick();
                    }
                    ((Button)f.Controls.Find("cmdOK", true)[0]).PerformClick();
                });
                // The answer is queued first, because the dialog is modal and Press returns only
                // after it closes.
                app.Press("cmdConfigureCustomers");

                Assert.Equal(new[] { "Acme", "Lab" }, FileNames(app));
                Assert.Equal(new[] { "Acme", "Lab" }, DropDown(app));
                Assert.True(app.Get<ComboBox>("cboCustomer").Enabled);
            });
        }

        [Fact]
        public void RemoveCustomerAndCancel_LeavesFileAndDropDown()
        {
            App.Run("[{\"Name\":\"Acme\",\"ID\":\"1\"},{\"Name\":\"Lab\",\"ID\":\"2\"}]", app =>
            {
                app.AnswerCustomers(f =>
                {
                    ((ListBox)f.Controls.Find("lstCustomers", true)[0]).SelectedIndex = 0;
                    ((Button)f.Controls.Find("cmdRemove", true)[0]).PerformClick();
                    // The removal shows only inside the dialog; after Cancel, the file, the
                    // drop-down and listOfCustomers must all still hold two customers.
                    Assert.Equal(1, ((ListBox)f.Controls.Find("lstCustomers", true)[0]).Items.Count);
                    ((Button)f.Controls.Find("cmdCancel", true)[0]).PerformClick();
                });
                app.Press("cmdConfigureCustomers");

                Assert.Equal(new[] { "Acme", "Lab" }, FileNames(app));
                Assert.Equal(new[] { "Acme", "Lab" }, DropDown(app));
                Assert.Equal(2, app.Get<System.Collections.Generic.List<Customer>>("listOfCustomers").Count);
            });
        }

        [Fact]
        public void ChoosingCustomer_SetsCustomerIdAndEnablesBrowse()
        {
            App.Run("[{\"Name\":\"Acme\",\"ID\":\"1\"},{\"Name\":\"Lab\",\"ID\":\"2\"}]", app =>
            {
                // Browse stays disabled until a customer is chosen; picking index 1 sets
                // CustomerID to that customer's ID, "2".
                Assert.False(app.Get<Button>("cmdBrowse").Enabled);
                app.Get<ComboBox>("cboCustomer").SelectedIndex = 1;

                Assert.Equal("2", app.Get<string>("CustomerID"));
                Assert.Contains("Customer ID is set to 2", app.Progress);
                Assert.True(app.Get<Button>("cmdBrowse").Enabled);
            });
        }

        [Fact]
        public void CustomersFileNotWritable_ReportsThatChangesWereNotSaved()
        {
            App.Run(App.Acme, app =>
            {
                // Replacing Customers.json with a directory of the same name makes the write fail
                // when OK is pressed.
                File.Delete(Path.Combine(app.Dir, "Customers.json"));
                Directory.CreateDirectory(Path.Combine(app.Dir, "Customers.json"));
                app.AnswerCustomers(f => ((Button)f.Controls.Find("cmdOK", true)[0]).PerformClick());
                app.Press("cmdConfigureCustomers");

                Assert.Contains("An error occurred writing the customer JSON file. Your changes were not saved.", app.Progress);
            });
        }
    }
}
