namespace QuaraVik.Common.Audit
{
    /// <summary>
    /// Represents an entry of the shared event log.
    /// </summary>
    public class EventLogEntry
    {
        /// <summary>
        /// Left unset, Category is Moderate, because that is the enum's only member and holds value
        /// 0.
        /// </summary>
        public EventLogEntryCategory Category { get; set; }
        public string Class { get; set; }
        public string Source { get; set; }
        public string Computer { get; set; }
        public string Details { get; set; }
    }
}
