/*
 * Carries one delivery group's settings and counts as plain settable strings, with no validation
 * or other behavior.
 */
using Newtonsoft.Json;
using System.Management.Automation;
using System.Windows.Forms;

namespace TalsaNo
{
    class DeliveryGroup
    {
        public string Name { get; set; }
        
        public string DesktopKind { get; set; }

        public string DeliveryType { get; set; }
        
        public string Enabled { get; set; }

        public string InMaintenanceMode { get; set; }

        public string SessionSupport { get; set; }

        /// <summary>
        /// Counts such as desktops and sessions are strings as well, so callers must parse them
        /// before doing arithmetic.
        /// </summary>
        public string TotalDesktops { get; set; }

        public string DesktopsUnregistered { get; set; }

        public string Sessions { get; set; }

        public string DesktopsDisconnected { get; set; }

    }

}
