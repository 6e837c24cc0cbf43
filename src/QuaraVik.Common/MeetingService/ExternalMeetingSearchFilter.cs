/*
 * Declares ExternalMeetingSearchFilter, a class with no fields, properties or methods.
 */
namespace QuaraVik.Common.MeetingService
{
    public class ExternalMeetingSearchFilter
    {
    }
}
