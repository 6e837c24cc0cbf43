/*
 * Declares IMeetingTypeFactory, an interface that asks nothing of its implementers.
 */
namespace QuaraVik.Common.MeetingService
{
    public interface IMeetingTypeFactory
    {
    }
}
