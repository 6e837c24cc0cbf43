/*
 * Declares a class with no fields, so every instance is stateless.
 */
namespace QuaraVik.Common
{
    public class TimeZoneStub
    {
    }
}
