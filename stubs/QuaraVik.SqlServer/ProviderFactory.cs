// Stand-in for SQL Server: part of the in-memory QuaraVik.SqlServer assembly that replaces the SQL Server data access layer
// here. Its tables are plain public collections that the tests and the example fill; it is not the real database code.

using QuaraVik.Common.DAL;

namespace QuaraVik.SqlServer
{
    public class ProviderFactory : QuaraVik.Common.DAL.ProviderFactory
    {
        readonly ConfigProvider _configProvider = new ConfigProvider();
        readonly UserProvider _userProvider = new UserProvider();
        readonly ScheduleProvider _scheduleProvider = new ScheduleProvider();
        readonly ProviderProvider _providerProvider = new ProviderProvider();
        readonly SearchProvider _searchProvider = new SearchProvider();
        readonly AccountProvider _accountProvider = new AccountProvider();
        readonly ExternalMeetingProvider _externalMeetingProvider = new ExternalMeetingProvider();
        readonly AuditProvider _auditProvider = new AuditProvider();

        public override IConfigProvider ConfigProvider { get { return _configProvider; } }
        public override IUserProvider UserProvider { get { return _userProvider; } }
        public override IScheduleProvider ScheduleProvider { get { return _scheduleProvider; } }
        public override IProviderProvider ProviderProvider { get { return _providerProvider; } }
        public override IResourceInstanceProvider ResourceInstanceProvider { get { return null; } }
        public override ISearchProvider SearchProvider { get { return _searchProvider; } }
        public override IAccountProvider AccountProvider { get { return _accountProvider; } }
        public override IExternalMeetingProvider ExternalMeetingProvider { get { return _externalMeetingProvider; } }
        public override IInvoiceProvider InvoiceProvider { get { return null; } }
        public override IAuditProvider AuditProvider { get { return _auditProvider; } }
    }
}
