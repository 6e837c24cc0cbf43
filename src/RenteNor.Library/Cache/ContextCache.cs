/*
 * Stores loaded items in a per-instance Dictionary, filed under a Guid-derived string key inside
 * the dictionary the subclass supplies. TryGet returns a stored item, or loads it through
 * TryLoadItem and stores it; SetItem overwrites an entry. Nothing expires here.
 */
namespace RenteNor.Library.Cache
{
	using System;
	using System.Runtime.Remoting.Messaging;
	using System.Collections;
	using System.Collections.Generic;

	public abstract class ContextCache<TKey, TValue>
	{
		private int	_initialCapacity;

		public ContextCache()
			: this(Guid.NewGuid(), 3)
		{
		}

		public ContextCache(Guid contextKey)
			: this(contextKey, 3)
		{
		}

		public ContextCache(int initialCapacity)
			: this(Guid.NewGuid(), initialCapacity)
		{
		}

		/// <summary>
		/// Capacities below 1 are rejected. The Guid's 16 bytes are copied unchanged into 8 chars
		/// to form ContextKey; default constructors use a new Guid, so each instance keeps its own
		/// dictionary.
		/// </summary>
		public ContextCache(Guid contextKey, int initialCapacity)
		{
			if (initialCapacity < 1)
				throw new ArgumentOutOfRangeException("initialCapacity", "The initial capacity must be greater than or equal to 1.");

			_initialCapacity	= initialCapacity;

			char[] cachekey = new Char[8];
			Buffer.BlockCopy(contextKey.ToByteArray(), 0, cachekey, 0, 16);
			ContextKey	= new string(cachekey);
		}

		protected abstract IDictionary ContextDictionary { get; }
		protected string ContextKey { get; private set; }

		protected abstract bool TryLoadItem(TKey key, out ContextCacheItem<TValue> item);

		protected void SetItem(TKey key, ContextCacheItem<TValue> item)
		{
			if (item == null) throw new ArgumentNullException("item");
			GetWorkingDictionary()[key] = item;
		}

		public bool TryGet(TKey key, out TValue value)
		{
			bool	success	= false;
			value =	default(TValue);	// Initialise var to avoid CS0177 compiler error
			Dictionary<TKey, ContextCacheItem<TValue>> dict		= GetWorkingDictionary();

			ContextCacheItem<TValue>	item	= null;

			// Check for item in context
			if (!dict.TryGetValue(key, out item))
			{
				// Attempt to load new item
				if (TryLoadItem(key, out item))
				{
					// Store / Overwrite existing value in context
					dict[key] = item;
				}
			}

			// An item is stored whenever TryLoadItem returns true, even if it is invalid; that
			// entry then answers every later call as a miss without a reload.
			if (item != null
				&& item.IsValid)
			{
				value	= item.Value;
				success	= true;
			}
			return success;
		}

		/// <summary>
		/// The first call files a new empty dictionary under ContextKey; later calls cast whatever
		/// is stored there.
		/// </summary>
		private Dictionary<TKey, ContextCacheItem<TValue>> GetWorkingDictionary()
		{
			Dictionary<TKey, ContextCacheItem<TValue>> dictionary = null;

			if (ContextDictionary.Contains(ContextKey))
			{
				dictionary = (Dictionary<TKey, ContextCacheItem<TValue>>)ContextDictionary[ContextKey];
			} 
			else
			{ 
				dictionary = new Dictionary<TKey, ContextCacheItem<TValue>> ();
				ContextDictionary[ContextKey] = dictionary;
			}
			return dictionary;
		}
	}
}
