/*
 * Caches values valid over a range of TRange, per TKey. An inner ContextCache keeps one
 * RangeItemList per key in the subclass's context dictionary, creating an empty list on first use.
 * TryGet returns the item whose range covers the index, or loads one through TryLoadItem and
 * inserts it; SetItem inserts directly.
 */
namespace RenteNor.Library.Cache
{
	using System;
	using System.Runtime.Remoting.Messaging;
	using System.Collections;
	using System.Collections.Generic;

	public abstract class ContextRangeCache<TKey, TRange, TValue>
		where TRange : IComparable<TRange>
	{
		private InnerContextCache			_contextCache;

		private class RangeItemList : LinkedList<ContextRangeCacheItem<TRange, TValue>>
		{
			public RangeItemList()
			{
			}

			public RangeItemList(IEnumerable<ContextRangeCacheItem<TRange, TValue>> collection)
				: base(collection)
			{
			}

			/// <summary>
			/// Returns the first covering node whose next node does not also cover the index, so in
			/// a run of adjacent covering nodes the last one wins. Example: A covering 1 to 10
			/// followed by B covering 5 to 15: index 7 gives B, index 3 gives A.
			/// </summary>
			public bool TryGet(TRange index, out ContextRangeCacheItem<TRange, TValue> item)
			{
				item			= null;	// Initialise var to avoid CS0177 compiler error

				for (LinkedListNode<ContextRangeCacheItem<TRange, TValue>> node = First; node != null; node = node.Next)
				{
					if (node.Value.Range.InRange(index))
					{
						if (node.Next == null || !node.Next.Value.Range.InRange(index))
						{
							item	= node.Value;
							break;
						}
					}
				}
				return (item != null);
			}

			/// <summary>
			/// The first node meeting a rule settles placement. An equal Range replaces that node's
			/// item. If item.Range.StartsOnOrAfterUpper(node range), the item goes before that
			/// node. If the ranges intersect and item.Range.EndsOnLower(node range) is false, the
			/// node's item is overwritten. Later nodes stay untouched, and with no match the item
			/// is appended.
			/// </summary>
			public void AddItem(ContextRangeCacheItem<TRange, TValue> item)
			{
				// Check for existing items in the cache
				if (Count == 0)
				{
					// Cache is empty, add new item at the start
					AddFirst(item);
				} 
				else
				{
					bool										added		= false;
					LinkedListNode<ContextRangeCacheItem<TRange, TValue>>	node		= First;
				
					while (node != null && !added)
					{
						if (node.Value.Range.Equals(item.Range))
						{
							node.Value	= item;
							added		= true;
						}
						else if (item.Range.StartsOnOrAfterUpper(node.Value.Range))
						{
							AddBefore(node, item);
							added		= true;
						}
						else if (node.Value.Range.Intersects(item.Range) && !item.Range.EndsOnLower(node.Value.Range))
						{
							// Contained in a range the new range should take presendence, overwrite old range
							node.Value	= item;
							added		= true;
						}

						node = node.Next;
					}

					if (!added)
					{
						AddLast(new LinkedListNode<ContextRangeCacheItem<TRange, TValue>>(item));
					}
				}
			}
		}

		private class InnerContextCache : ContextCache<TKey, RangeItemList>
		{
			private ContextRangeCache<TKey, TRange, TValue> _owner;

			internal InnerContextCache(ContextRangeCache<TKey, TRange, TValue> owner, int initialCapacity)
				:base(initialCapacity)
			{
				_owner = owner;
			}

			internal InnerContextCache(ContextRangeCache<TKey, TRange, TValue> owner, Guid contextKey, int initialCapacity)
				:base(contextKey, initialCapacity)
			{
				_owner = owner;
			}

			internal string ContextKey
			{ 
				get
				{
					return base.ContextKey;
				}
			}

			/// <summary>
			/// Read from the outer instance on each access, so the lists live in the dictionary the
			/// outer subclass supplies.
			/// </summary>
			protected override IDictionary ContextDictionary
			{
				get
				{
					return _owner.ContextDictionary;
				}
			}

			/// <summary>
			/// Always yields a new empty, valid list, so lookups through the inner cache succeed
			/// for any key.
			/// </summary>
			protected override bool TryLoadItem(TKey key, out ContextCacheItem<RangeItemList> item)
			{
				// Create container
				item	= new ContextCacheItem<RangeItemList>();

				// Create a container for future cacheable items
				item.IsValid	= true;
				item.Value		= new RangeItemList();

				return true;
			}
		}

		/// <summary>
		/// Each constructor builds the inner cache with the given capacity or 3; the Guid overloads
		/// fix the key the lists are filed under.
		/// </summary>
		public ContextRangeCache()
			:this(3)
		{
		}

		public ContextRangeCache(Guid contextKey)
		{
			_contextCache	= new InnerContextCache(this, contextKey, 3);
		}

		public ContextRangeCache(int initialCapacity)
		{
			_contextCache	= new InnerContextCache(this, initialCapacity);
		}

		public ContextRangeCache(Guid contextKey, int initialCapacity)
		{
			_contextCache	= new InnerContextCache(this, contextKey, initialCapacity);
		}

		protected abstract IDictionary ContextDictionary { get; }
		protected string ContextKey	{ get { return _contextCache.ContextKey; } }

		protected abstract bool TryLoadItem(TKey key, TRange index, out ContextRangeCacheItem<TRange, TValue> item);

		protected void SetItem(TKey key, ContextRangeCacheItem<TRange, TValue> item)
		{
			if (item == null) throw new ArgumentNullException("item");
			if (item.Range == null) throw new ArgumentException("The Range property cannot be null.", "item");
			RangeItemList rangeCache;
			if (_contextCache.TryGet(key, out rangeCache))
			{
				rangeCache.AddItem(item);
			}
		}

		/// <summary>
		/// A covered index returns the stored value if it is valid, and an invalid stored item is
		/// not reloaded. An uncovered index calls TryLoadItem and inserts the result even when it
		/// is invalid.
		/// </summary>
		public bool TryGet(TKey key, TRange index, out TValue value)
		{
			// Initialise var to avoid CS0177 compiler error
			value			= default(TValue);
			
			bool						success		= false;
			RangeItemList				rangeCache;

			if (_contextCache.TryGet(key, out rangeCache))
			{
				ContextRangeCacheItem<TRange, TValue>	item;

				// Cache instantiated, now get the specific item, indexed by 'index'
				if (rangeCache.TryGet(index, out item))
				{
					if (item.IsValid)
					{
						value	= item.Value;
						success	= true;
					}
				} 
				else
				{
					// No cached item could be found, attempt to load one
					if (TryLoadItem(key, index, out item))
					{
						rangeCache.AddItem(item);

						if (item.IsValid)
						{
							value	= item.Value;
							success	= true;
						}
					}
				}
			}
			return success;
		}
	}
}
