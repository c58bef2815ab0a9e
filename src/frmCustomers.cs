using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalsaNo
{
    /// <summary>
    /// Edits the list it is given in place. OK hands the list to the owner's SendOKToParent, and
    /// any other close calls the owner's SendCancelToParent, which reads the file again.
    /// </summary>
    public partial class frmCustomers : Form
    {
        List<Customer> listOfCustomers;
        bool sentOK = false;

        /// <summary>
        /// An empty Customers.json leaves the owner's list null, so a new list is started then.
        /// </summary>
        public frmCustomers(List<Customer> customers)
        {
            InitializeComponent();
            listOfCustomers = customers ?? new List<Customer>();
            reloadCustomerList();
        }

        private void reloadCustomerList()
        {
            lstCustomers.Items.Clear();
            foreach (Customer cust in listOfCustomers)
            {
                lstCustomers.Items.Add(cust.Name + " (" + cust.ID + ")");
            }
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            if (txtName.Text == "" || txtID.Text == "")
            { }
            else
            {
                Customer cust = new Customer();
                cust.Name = txtName.Text;
                cust.ID = txtID.Text;
                listOfCustomers.Add(cust);
                txtName.Text = "";
                txtID.Text = "";
                reloadCustomerList();
            }
        }

        private void cmdRemove_Click(object sender, EventArgs e)
        {
            if (lstCustomers.SelectedIndex >= 0)
            {
                listOfCustomers.RemoveAt(lstCustomers.SelectedIndex);
                reloadCustomerList();
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            sentOK = true;
            ((frmMain)Owner).SendOKToParent(listOfCustomers);
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmCustomers_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!sentOK)
            {
                ((frmMain)Owner).SendCancelToParent();
            }
        }
    }
}
