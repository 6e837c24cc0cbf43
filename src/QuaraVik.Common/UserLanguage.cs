/*
 * Declares a class with no members, so an instance carries no data.
 */
namespace QuaraVik.Common
{
    public class UserLanguage
    {
    }
}
