/*
 * Three event kinds, numbered implicitly 0, 1 and 2 in declaration order.
 */
namespace QuaraVik.Common.MeetingService
{
    public enum ExternalMeetingLogEvent
    {
        StateChange,
        MeetingExists,
        CreateFailed
    }
}
