/*
 * Caches tax rate sets per company by date: a set loaded for one date is stored with its
 * EffectiveTime to ExpiryTime range, so other dates that range covers are served without a
 * provider call.
 */
namespace QuaraVik.Common.Cache
{
	using System;
	using RenteNor.Library.Cache;
	using QuaraVik.Common.DAL;

	public class TaxRateSetCache : IAContextRangeCache<CompanyIdentifier, DateTime, TaxRateSet>
	{
		private TaxRateSetCache()
		{
		}

		protected override bool TryLoadItem(CompanyIdentifier key, DateTime index, out ContextRangeCacheItem<DateTime, TaxRateSet> item)
		{
			// Initialise out value
			item				= null;

			TaxRateSet	taxRateSet;
			if (ProviderFactory.Singleton.ProviderProvider.GetTaxRateSet(key, index, out taxRateSet).IsValid)
			{
				item			= new ContextRangeCacheItem<DateTime, TaxRateSet>(Range<DateTime>.CreateValue
					(taxRateSet.EffectiveTime, taxRateSet.ExpiryTime), taxRateSet);
				item.IsValid	= true;
			}
			// A failed load returns false, so nothing is added and the date is retried.
			return (item != null);
		}

		public static readonly TaxRateSetCache Singleton = new TaxRateSetCache();
	}
}
