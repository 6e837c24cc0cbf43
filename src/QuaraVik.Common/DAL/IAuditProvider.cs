/*
 * Declares storage for event log entries and transaction log entries. An entry identifier can be
 * fetched on its own, and SetTransactionLogEntry also returns one.
 */
using QuaraVik.Common.Audit;

namespace QuaraVik.Common.DAL
{
    public interface IAuditProvider
    {
        ServiceResponse LogEvent(EventLogEntry entry);

        ServiceResponse SetTransactionLogEntry(TransactionLogEntry entry, out TransactionLogEntryIdentifier transactionLogEntryId);
        ServiceResponse GetTransactionLogEntry(TransactionLogEntryIdentifier id, out TransactionLogEntry entry);
        ServiceResponse GetNewTransactionLogEntryID(out TransactionLogEntryIdentifier id);
    }
}
