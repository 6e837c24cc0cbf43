/*
 * Caches service providers per ProviderIdentifier through Singleton, loading misses from
 * ProviderProvider.GetServiceProvider.
 */
namespace QuaraVik.Common.Cache
{
	using RenteNor.Library.Cache;
	using QuaraVik.Common.DAL;

	public class ProviderCache : IAContextCache<ProviderIdentifier, ServiceProvider>
	{
		public static readonly ProviderCache Singleton = new ProviderCache();

		private	ProviderCache()
		{
		}

		protected override bool TryLoadItem(ProviderIdentifier key, out ContextCacheItem<ServiceProvider> item)
		{
			item						= new ContextCacheItem<ServiceProvider>();

			ServiceProvider	provider	= null;
			if (ProviderFactory.Singleton.ProviderProvider.GetServiceProvider(key, out provider).IsValid)
			{
				item.IsValid			= true;
				item.Value				= provider;
			}
			// False on failure, so a missing provider is not stored and is looked up again on the
			// next call.
			return item.IsValid;
		}
	}
}
