/*
 * Declares TransactionEntryType, an enum without named members; only casts give values.
 */
namespace QuaraVik.Common.Accounts
{
    public enum TransactionEntryType
    {
    }
}
