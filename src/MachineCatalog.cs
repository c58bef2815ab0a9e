/*
 * Holds one machine catalog's settings as plain strings; flags such as MachinesArePhysical and
 * PersistUserChanges are text rather than bool, with no validation.
 */
namespace TalsaNo
{
    class MachineCatalog
    {
        public string Name { get; set; }

        public string AllocationType { get; set; }

        public string ProvisioningType { get; set; }

        public string SessionSupport { get; set; }

        public string PersistUserChanges { get; set; }

        public string MachinesArePhysical { get; set; }

        public string MinimumFunctionalLevel { get; set; }
    }
}
