/*
 * Declares a class without fields or methods, so instances carry nothing.
 */
namespace QuaraVik.Common
{
    public class UserBankAccount
    {
    }
}
