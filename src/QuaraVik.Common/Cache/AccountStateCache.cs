/*
 * Caches account states per AccountIdentifier through the shared Singleton, loading a missing
 * state from the account provider when the base cache asks for one.
 */
namespace QuaraVik.Common.Cache
{
	using RenteNor.Library.Cache;
	using QuaraVik.Common.Accounts;
	using QuaraVik.Common.DAL;

	public class AccountStateCache : IAContextCache<AccountIdentifier, AccountState>
	{
		public static readonly AccountStateCache Singleton = new AccountStateCache();

		private	AccountStateCache()
		{
		}

		protected override bool TryLoadItem(AccountIdentifier key, out ContextCacheItem<AccountState> item)
		{
			item		= new ContextCacheItem<AccountState>();

			AccountState	accountState;
			if (ProviderFactory.Singleton.AccountProvider.GetAccountState(key, out accountState).IsValid)
			{
				item.IsValid	= true;
				item.Value		= accountState;
			}
			
			// False on a failed provider call, so the base cache stores nothing and the next
			// lookup asks the provider again.
			return item.IsValid;
		}
	}
}
