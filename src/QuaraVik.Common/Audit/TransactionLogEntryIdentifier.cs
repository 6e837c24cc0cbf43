/*
 * Declares TransactionLogEntryIdentifier, a value type that holds no fields or members.
 */
namespace QuaraVik.Common.Audit
{
    public struct TransactionLogEntryIdentifier
    {
    }
}
