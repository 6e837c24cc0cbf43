/*
 * Declares a byte-backed enum with no named members, so any value comes from a cast.
 */
namespace QuaraVik.Common
{
    public enum ScheduleItemType : byte
    {
    }
}
