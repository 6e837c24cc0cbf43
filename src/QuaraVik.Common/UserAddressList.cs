/*
 * Declares a class with no members, so instances store no data.
 */
namespace QuaraVik.Common
{
    public class UserAddressList
    {
    }
}
