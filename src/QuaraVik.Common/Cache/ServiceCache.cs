/*
 * Caches service profiles per ServiceIdentifier through Singleton, loading misses from
 * ProviderProvider.GetServiceProfile; a failed load returns false, is not stored and is retried on
 * the next lookup.
 */
namespace QuaraVik.Common.Cache
{
	using RenteNor.Library.Cache;
	using QuaraVik.Common.DAL;

	public class ServiceCache : IAContextCache<ServiceIdentifier, ServiceProfile>
	{
		public static readonly ServiceCache Singleton = new ServiceCache();

		private	ServiceCache()
		{
		}

		protected override bool TryLoadItem(ServiceIdentifier key, out ContextCacheItem<ServiceProfile> item)
		{
			item	= new ContextCacheItem<ServiceProfile>();

			ServiceProfile	profile;
			if (ProviderFactory.Singleton.ProviderProvider.GetServiceProfile(key, out profile).IsValid)
			{
				item.IsValid	= true;
				item.Value		= profile;
			}
			
			return item.IsValid;
		}
	}
}
