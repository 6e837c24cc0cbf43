/*
 * Declares EventLogEntryCategory, an enum whose only value, Moderate, equals 0.
 */
namespace QuaraVik.Common.Audit
{
    public enum EventLogEntryCategory
    {
        Moderate
    }
}
