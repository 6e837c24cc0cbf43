/*
 * Gives access to the data layer's per-area providers through one process-wide instance, which the
 * static constructor creates by loading the QuaraVik.SqlServer assembly and instantiating its
 * ProviderFactory type by name through reflection; concrete factories supply each abstract
 * provider property.
 */
using System.Reflection;

namespace QuaraVik.Common.DAL
{
	/// <summary>
	/// A ProviderFactory represents the root DAL object, with it, IProviders
	/// for all object types may be obtained
	/// </summary>
	public abstract class ProviderFactory
	{
		#region factory creation

		private static ProviderFactory _singleton;

		/// <summary>
		/// Runs once before the class is first used; if the assembly cannot be loaded, the failure
		/// surfaces as a type initialization exception on that first access.
		/// </summary>
		static ProviderFactory()
		{
			Assembly SQLServerAssembly = Assembly.Load("QuaraVik.SqlServer");
			_singleton = (ProviderFactory)SQLServerAssembly.CreateInstance("QuaraVik.SqlServer.ProviderFactory");
		}

		public static ProviderFactory Singleton
		{
			get
			{
				return _singleton;
			}
		}

		#endregion

		public abstract IConfigProvider ConfigProvider
		{
			get;
		}
		public abstract IUserProvider UserProvider
		{
			get;
		}
		public abstract IScheduleProvider ScheduleProvider
		{
			get;
		}
		public abstract IProviderProvider ProviderProvider
		{
			get;
		}

		public abstract IResourceInstanceProvider ResourceInstanceProvider
		{
			get;
		}
		public abstract ISearchProvider SearchProvider
		{
			get;
		}
		public abstract IAccountProvider AccountProvider
		{
			get;
		}
		public abstract IExternalMeetingProvider ExternalMeetingProvider
		{
			get;
		}
		public abstract IInvoiceProvider InvoiceProvider
		{
			get;
		}
		public abstract IAuditProvider AuditProvider
		{
			get;
		}
	}
}
