/*
 * Declares AllocatedFundsIdentifier, a value type that holds no fields or members.
 */
namespace QuaraVik.Common.Accounts
{
    public struct AllocatedFundsIdentifier
    {
    }
}
