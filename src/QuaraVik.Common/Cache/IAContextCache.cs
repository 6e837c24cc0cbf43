/*
 * Binds ContextCache to IAConfig.Source.ContextDictionary and adds a TryGet that reports a
 * ServiceResponse and can skip the stored entry.
 */
namespace QuaraVik.Common.Cache
{
	using System.Collections;
	using RenteNor.Library.Cache;

	public abstract class IAContextCache<TKey, TValue> : ContextCache<TKey, TValue>
	{
		protected override IDictionary ContextDictionary
		{
			get
			{
				return QuaraVik.Common.Config.IAConfig.Source.ContextDictionary;
			}
		}
		
		public ServiceResponse TryGet(TKey key, bool useCache, out TValue value)
		{
			// Initialise var to avoid CS0177 compiler error
			value	=	default(TValue);

			ServiceResponse code = ResponseCode.Validation_Failed;

			if (useCache)
			{
				if (TryGet(key, out value))
				{
					code = ServiceResponse.OK;
				}
			}
			else
			{
				// Without the cache the item is reloaded and, if valid, overwrites the stored
				// entry; a failed reload keeps the old entry and reports the validation-failed
				// code.
				ContextCacheItem<TValue>	item;

				if (TryLoadItem(key, out item) && item.IsValid)
				{
					value = item.Value;
					SetItem(key, item);
					code = ServiceResponse.OK;
				}
			}
			return code;
		}
	}
}
