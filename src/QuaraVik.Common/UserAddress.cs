/*
 * Declares a memberless class whose instances hold nothing beyond object identity.
 */
namespace QuaraVik.Common
{
    public class UserAddress
    {
    }
}
