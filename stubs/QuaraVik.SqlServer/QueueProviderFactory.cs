// Stand-in for SQL Server: part of the in-memory QuaraVik.SqlServer assembly that replaces the SQL Server data access layer
// here. Its tables are plain public collections that the tests and the example fill; it is not the real database code.

namespace QuaraVik.SqlServer
{
    public class QueueProviderFactory : QuaraVik.TaskQueue.DAL.ProviderFactory
    {
        readonly QueueProvider _queueProvider = new QueueProvider();

        public override QuaraVik.TaskQueue.DAL.IQueueProvider QueueProvider
        {
            get { return _queueProvider; }
        }
    }
}
