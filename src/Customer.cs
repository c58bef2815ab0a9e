/*
 * Holds a customer's name and identifier as two settable strings.
 */
using System.Management.Automation;
using System.Windows.Forms;

namespace TalsaNo
{
    public class Customer
    {
        public string Name { get; set; }

        public string ID { get; set; }
    }
}
