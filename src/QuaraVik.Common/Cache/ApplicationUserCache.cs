/*
 * Caches application users per UserIdentifier through the shared Singleton, fetching a missing
 * user from the user provider.
 */
namespace QuaraVik.Common.Cache
{
	using RenteNor.Library.Cache;
	using QuaraVik.Common.DAL;

	public class ApplicationUserCache : IAContextCache<UserIdentifier, ApplicationUser>
	{
		public static readonly ApplicationUserCache Singleton = new ApplicationUserCache();

		private	ApplicationUserCache()
		{
		}

		protected override bool TryLoadItem(UserIdentifier key, out ContextCacheItem<ApplicationUser> item)
		{
			item	= new ContextCacheItem<ApplicationUser>();

			ApplicationUser	applicationUser;
			if (ProviderFactory.Singleton.UserProvider.GetApplicationUser(key, out applicationUser).IsValid)
			{
				item.IsValid	= true;
				item.Value		= applicationUser;
			}
			
			// Returning IsValid means a failed fetch is not cached; each later lookup for that key
			// calls the provider again.
			return item.IsValid;
		}
	}
}
