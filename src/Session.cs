/*
 * Holds one user session's details as plain strings, so BrokeringTime is kept as text rather than
 * as a date, and nothing is parsed or checked.
 */
namespace TalsaNo
{
    class Session
    {
        public string User { get; set; }

        public string MachineName { get; set; }

        public string DeliveryGroup { get; set; }

        public string MachineCatalog { get; set; }

        public string BrokeringTime { get; set; }

        public string SessionState { get; set; }

        public string ApplicationState { get; set; }

        public string SessionSupport { get; set; }
    }
}
