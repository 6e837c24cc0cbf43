/*
 * Declares a memberless class; two instances are equal only when identical.
 */
namespace QuaraVik.Common
{
    public class UserFreeSession
    {
    }
}
