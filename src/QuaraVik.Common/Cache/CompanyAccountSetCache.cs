/*
 * Caches each company's account set per CompanyIdentifier through Singleton, loading misses from
 * the account provider.
 */
namespace QuaraVik.Common.Cache
{
	using RenteNor.Library.Cache;
	using QuaraVik.Common.DAL;

	public class CompanyAccountSetCache : IAContextCache<CompanyIdentifier, CompanyAccountSet>
	{
		public static readonly CompanyAccountSetCache Singleton = new CompanyAccountSetCache();

		private CompanyAccountSetCache()
		{
		}

		protected override bool TryLoadItem(CompanyIdentifier key, out ContextCacheItem<CompanyAccountSet> item)
		{
			item						= new ContextCacheItem<CompanyAccountSet>();

			CompanyAccountSet accountSet	= null;
			if (ProviderFactory.Singleton.AccountProvider.GetCompanyAccountSet(key, out accountSet).IsValid)
			{
				item.IsValid			= true;
				item.Value				= accountSet;
			}
			// Only a valid provider response yields true, so the base cache stores successful
			// loads only and retries failed ones on the next lookup.
			return item.IsValid;
		}
	}
}
