// Stand-in for SQL Server: part of the in-memory QuaraVik.SqlServer assembly that replaces the SQL Server data access layer
// here. Its tables are plain public collections that the tests and the example fill; it is not the real database code.

using System;
using System.Collections.Generic;
using System.Transactions;
using QuaraVik.Common;
using QuaraVik.Common.Audit;
using QuaraVik.Common.DAL;

namespace QuaraVik.SqlServer
{
    /// <summary>
    /// The event log. Like a database, a write inside a transaction scope stands only if the scope completes.
    /// </summary>
    public class AuditProvider : IAuditProvider
    {
        public static readonly List<EventLogEntry> Events = new List<EventLogEntry>();

        public ServiceResponse LogEvent(EventLogEntry entry)
        {
            Transaction transaction = Transaction.Current;
            if (transaction == null)
                Store(entry);
            else
                transaction.EnlistVolatile(new PendingWrite(entry), EnlistmentOptions.None);
            return ServiceResponse.OK;
        }

        static void Store(EventLogEntry entry)
        {
            lock (Events)
                Events.Add(entry);
        }

        public ServiceResponse SetTransactionLogEntry(TransactionLogEntry entry, out TransactionLogEntryIdentifier transactionLogEntryId) => throw new NotImplementedException();
        public ServiceResponse GetTransactionLogEntry(TransactionLogEntryIdentifier id, out TransactionLogEntry entry) => throw new NotImplementedException();
        public ServiceResponse GetNewTransactionLogEntryID(out TransactionLogEntryIdentifier id) => throw new NotImplementedException();

        class PendingWrite : IEnlistmentNotification
        {
            readonly EventLogEntry _entry;

            public PendingWrite(EventLogEntry entry)
            {
                _entry = entry;
            }

            public void Prepare(PreparingEnlistment preparingEnlistment)
            {
                preparingEnlistment.Prepared();
            }

            public void Commit(Enlistment enlistment)
            {
                Store(_entry);
                enlistment.Done();
            }

            public void Rollback(Enlistment enlistment)
            {
                enlistment.Done();
            }

            public void InDoubt(Enlistment enlistment)
            {
                enlistment.Done();
            }
        }
    }
}
