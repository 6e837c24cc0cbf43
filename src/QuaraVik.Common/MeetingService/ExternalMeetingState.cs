/*
 * Declares ExternalMeetingState, an enum without named members; only casts give values.
 */
namespace QuaraVik.Common.MeetingService
{
    public enum ExternalMeetingState
    {
    }
}
