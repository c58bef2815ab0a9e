/*
 * Holds one machine's details as plain strings; even maintenance mode and power state stay text,
 * with no parsing or checks.
 */
namespace TalsaNo
{
    class Machine
    {
        public string Name { get; set; }

        public string MachineCatalog { get; set; }

        public string DeliveryGroup { get; set; }

        public string User { get; set; }

        public string MaintenanceMode { get; set; }

        public string PowerState { get; set; }

        public string RegistrationState { get; set; }
    }
}
