/*
 * Caches schedule items per ScheduleItemIdentifier through Singleton, loading misses from the
 * schedule provider's Get.
 */
namespace QuaraVik.Common.Cache
{
	using RenteNor.Library.Cache;
	using QuaraVik.Common.DAL;

	public class ScheduleItemCache : IAContextCache<ScheduleItemIdentifier, ScheduleItem>
	{
		public static readonly ScheduleItemCache Singleton = new ScheduleItemCache();

		private ScheduleItemCache()
		{
		}

		protected override bool TryLoadItem(ScheduleItemIdentifier key, out ContextCacheItem<ScheduleItem> item)
		{
			item					= new ContextCacheItem<ScheduleItem>();

			ScheduleItem	scheduleItem;
			if (ProviderFactory.Singleton.ScheduleProvider.Get(key, out scheduleItem).IsValid)
			{
				item.IsValid		= true;
				item.Value			= scheduleItem;
			}
			// A failed Get returns false, so the base cache stores nothing and retries on the next
			// request.
			return item.IsValid;
		}
	}
}
