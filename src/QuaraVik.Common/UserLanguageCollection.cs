/*
 * Declares a class with no members or items to hold.
 */
namespace QuaraVik.Common
{
    public class UserLanguageCollection
    {
    }
}
