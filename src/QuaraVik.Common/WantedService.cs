/*
 * Declares a class with no members, so an instance is empty.
 */
namespace QuaraVik.Common
{
    public class WantedService
    {
    }
}
