/*
 * Declares AccountType, a byte-based enum that defines no named values.
 */
namespace QuaraVik.Common.Accounts
{
    public enum AccountType : byte
    {
    }
}
