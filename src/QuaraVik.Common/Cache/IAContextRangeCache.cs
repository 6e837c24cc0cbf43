/*
 * Binds ContextRangeCache to IAConfig.Source.ContextDictionary and adds a TryGet that reports
 * ServiceResponse.OK or the validation-failed code.
 */
namespace QuaraVik.Common.Cache
{
	using System;
	using System.Collections;
	using RenteNor.Library.Cache;

	public abstract class IAContextRangeCache<TKey, TRange, TValue> : ContextRangeCache<TKey, TRange, TValue>
		where TRange : IComparable<TRange>
	{
		protected override IDictionary ContextDictionary
		{
			get
			{
				return QuaraVik.Common.Config.IAConfig.Source.ContextDictionary;
			}
		}
		
		public ServiceResponse TryGet(TKey key, TRange index, bool useCache, out TValue value)
		{
			// Initialise var to avoid CS0177 compiler error
			value	=	default(TValue);

			ServiceResponse code = ResponseCode.Validation_Failed;

			if (useCache)
			{
				if (TryGet(key, index, out value))
				{
					code = ServiceResponse.OK;
				}
			}
			else
			{
				// Without the cache the item for this key and index is loaded directly; a valid
				// one is placed in the key's range list through SetItem by the same rules as a
				// normal load, and a failure changes nothing.
				ContextRangeCacheItem<TRange, TValue>	item;

				if (TryLoadItem(key, index, out item) && item.IsValid)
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
