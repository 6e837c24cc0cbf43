/*
 * Caches one search result per requesting user and service, so the same service can hold a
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
	public class ServiceProfileResultItemCacheKey
	{
		public ServiceProfileResultItemCacheKey(UserIdentifier requestingUserID, ServiceIdentifier serviceID)
		{
			RequestingUserID	= requestingUserID;
			ServiceID			= serviceID;
		}

		public UserIdentifier RequestingUserID				{ get; private set; }
		public ServiceIdentifier ServiceID					{ get; private set; }
	}

	public class ServiceProfileResultItemCache : IAContextCache<ServiceProfileResultItemCacheKey, ServiceProfileResultItem>
	{
		public static readonly ServiceProfileResultItemCache Singleton = new ServiceProfileResultItemCache();

		private	ServiceProfileResultItemCache()
		{
		}

		protected override bool TryLoadItem(ServiceProfileResultItemCacheKey key, out ContextCacheItem<ServiceProfileResultItem> item)
		{
			item		= new ContextCacheItem<ServiceProfileResultItem>();

			ServiceProfileResultItem	resultItem;
			if (ProviderFactory.Singleton.SearchProvider.GetSingleResult(key.RequestingUserID, key.ServiceID, out resultItem).IsValid)
			{
				item.IsValid	= true;
				item.Value		= resultItem;
			}
			
			return item.IsValid;
		}
	}
}
