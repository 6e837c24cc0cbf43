/*
 * Declares an empty class; instances carry no state and compare by reference.
 */
namespace QuaraVik.Common
{
    public class UserAccountSet
    {
    }
}
