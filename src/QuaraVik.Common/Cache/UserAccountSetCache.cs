/*
 * Caches each user's account set per UserIdentifier through Singleton, loading misses from the
 * account provider.
 */
namespace QuaraVik.Common.Cache
{
	using RenteNor.Library.Cache;
	using QuaraVik.Common.DAL;

	public class UserAccountSetCache : IAContextCache<UserIdentifier, UserAccountSet>
	{
		public static readonly UserAccountSetCache Singleton = new UserAccountSetCache();

		private UserAccountSetCache()
		{
		}

		protected override bool TryLoadItem(UserIdentifier key, out ContextCacheItem<UserAccountSet> item)
		{
			item						= new ContextCacheItem<UserAccountSet>();

			UserAccountSet	accountSet	= null;
			if (ProviderFactory.Singleton.AccountProvider.GetUserAccountSet(key, out accountSet).IsValid)
			{
				item.IsValid			= true;
				item.Value				= accountSet;
			}
			// Only valid loads return true, so failures are not stored and are retried on the next
			// lookup.
			return item.IsValid;
		}
	}
}
