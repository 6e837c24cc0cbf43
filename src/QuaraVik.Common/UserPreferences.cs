/*
 * Declares a class with no members, so it holds no settings.
 */
namespace QuaraVik.Common
{
    public class UserPreferences
    {
    }
}
