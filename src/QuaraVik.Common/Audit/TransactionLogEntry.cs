/*
 * Declares TransactionLogEntry, a class with no fields, properties or methods.
 */
namespace QuaraVik.Common.Audit
{
    public class TransactionLogEntry
    {
    }
}
