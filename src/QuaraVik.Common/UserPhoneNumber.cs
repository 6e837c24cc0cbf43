/*
 * Declares a class with no members, so it stores no number.
 */
namespace QuaraVik.Common
{
    public class UserPhoneNumber
    {
    }
}
