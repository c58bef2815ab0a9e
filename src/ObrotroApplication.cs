/*
 * Holds an application's name, folder and enabled value, all kept as unparsed strings.
 */
using Newtonsoft.Json;
using System.Management.Automation;
using System.Windows.Forms;

namespace TalsaNo
{
    class ObrotroApplication
    {
        public string Name { get; set; }

        public string Folder { get; set; }

        public string Enabled { get; set; }
    }
}
