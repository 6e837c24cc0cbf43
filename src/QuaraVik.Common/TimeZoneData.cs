namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a time zone, as <see cref="System.TimeZoneInfo.ToSerializedString"/> gives it, with its names in one language.
    /// </summary>
    public class TimeZoneData
    {
        public string Data { get; set; }
        public string DisplayName { get; set; }
        public string StandardName { get; set; }
        public string DaylightName { get; set; }
    }
}
