/*
 * Caches companies per CompanyIdentifier through Singleton, reading misses from
 * ProviderProvider.GetCompany; a failed read returns false, is not stored and is retried on the
 * next lookup.
 */
namespace QuaraVik.Common.Cache
{
	using RenteNor.Library.Cache;
	using QuaraVik.Common.DAL;

	public class CompanyCache : IAContextCache<CompanyIdentifier, Company>
	{
		public static readonly CompanyCache Singleton = new CompanyCache();

		private CompanyCache()
		{
		}

		protected override bool TryLoadItem(CompanyIdentifier key, out ContextCacheItem<Company> item)
		{
			item = new ContextCacheItem<Company>();

			Company company;
			if (ProviderFactory.Singleton.ProviderProvider.GetCompany(key, out company).IsValid)
			{
				item.IsValid	= true;
				item.Value		= company;
			}

			return item.IsValid;
		}
	}
}
