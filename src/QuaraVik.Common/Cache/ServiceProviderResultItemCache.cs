/*
 * Caches one search result per requesting user and provider, so the same provider can hold a
 * different result for each user. Misses are loaded from the search provider, and failed loads are
 * not stored.
 */
namespace QuaraVik.Common.Cache
{
	using System;
	using RenteNor.Library.Cache;
	using QuaraVik.Common.DAL;

	/// <summary>
	/// The key overrides neither Equals nor GetHashCode, so cache dictionaries compare it by
	/// reference: a stored result is found again only through the same key instance.
	/// </summary>
	[Serializable()]
	public class ServiceProviderResultItemCacheKey
	{
		public ServiceProviderResultItemCacheKey(UserIdentifier requestingUserID, ProviderIdentifier providerID)
		{
			RequestingUserID	= requestingUserID;
			ProviderID			= providerID;
		}

		public UserIdentifier RequestingUserID				{ get; private set; }
		public ProviderIdentifier ProviderID				{ get; private set; }
	}

	public class ServiceProviderResultItemCache : IAContextCache<ServiceProviderResultItemCacheKey, ServiceProviderResultItem>
	{
		public static readonly ServiceProviderResultItemCache Singleton = new ServiceProviderResultItemCache();

		private	ServiceProviderResultItemCache()
		{
		}

		protected override bool TryLoadItem(ServiceProviderResultItemCacheKey key, out ContextCacheItem<ServiceProviderResultItem> item)
		{
			item		= new ContextCacheItem<ServiceProviderResultItem>();

			ServiceProviderResultItem	resultItem;
			if (ProviderFactory.Singleton.SearchProvider.GetSingleResult(key.RequestingUserID, key.ProviderID, out resultItem).IsValid)
			{
				item.IsValid	= true;
				item.Value		= resultItem;
			}
			
			return item.IsValid;
		}
	}
}
