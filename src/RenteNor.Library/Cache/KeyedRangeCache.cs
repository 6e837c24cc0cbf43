/*
 * Caches values per key, each valid over a range of an ordered index such as a date. On a miss or
 * an expired item, it asks the subclass's TryLoadItem and stores the result. Readers take the
 * current dictionary reference without locking. Writers, under _lockTarget, copy the dictionary
 * and any list they change, then swap the reference, so a reader always sees a complete snapshot.
 * An optional timer periodically rebuilds the dictionary without expired items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;

namespace RenteNor.Library.Cache
{
    public abstract class KeyedRangeCache<TKey, TRange, TValue> : IDisposable where TRange : IComparable<TRange>
    {
        /// <summary>
        /// Holds the items for one key. AddItem puts an item before any node it starts on or after,
        /// so later ranges come first.
        /// </summary>
        public class RangeItemList : LinkedList<RangeCacheItem<TRange, TValue>>
        {
            public RangeItemList() { }
            public RangeItemList(IEnumerable<RangeCacheItem<TRange, TValue>> collection) : base(collection) { }

            /// <summary>
            /// Returns the matching node whose successor does not also contain index. When
            /// neighbouring ranges share the index, the one further down the list wins.
            /// </summary>
            public bool TryGet(TRange index, out RangeCacheItem<TRange, TValue> item)
            {
                item = null;
                for (var node = First; node != null; node = node.Next)
                {
                    if (node.Value.Range.InRange(index))
                    {
                        if (node.Next == null || !node.Next.Value.Range.InRange(index))
                        {
                            item = node.Value;
                            break;
                        }
                    }
                }
                return item != null;

            }
        }

        private class RangeItemDictionary : Dictionary<TKey, RangeItemList>
        {
            public RangeItemDictionary() { }
            public RangeItemDictionary(int capacity) : base(capacity) { }
            public RangeItemDictionary(Dictionary<TKey, RangeItemList> dictionary) : base(dictionary) { }
        }

        /// <summary>
        /// Serializes writers only; TryGet never takes this lock.
        /// </summary>
        private object _lockTarget = new object();
        private System.Timers.Timer _flushTimer = null;
        private RangeItemDictionary _current = new RangeItemDictionary();

        public KeyedRangeCache() { }
        /// <summary>
        /// With an interval, a timer removes expired items every period. The parameterless
        /// constructor has no timer, so stale entries stay until looked up and replaced.
        /// </summary>
        public KeyedRangeCache(TimeSpan flushInterval)
        {
            if (flushInterval <= TimeSpan.Zero)
                throw new ArgumentOutOfRangeException("flushInterval", "The flush interval period must be greater than TimeSpan.Zero.");
            _flushTimer = new System.Timers.Timer(flushInterval.TotalMilliseconds);
            _flushTimer.AutoReset = true;
            _flushTimer.Elapsed += new ElapsedEventHandler(_flushTimer_Elapsed);
            _flushTimer.Enabled = true;
        }

        /// <summary>
        /// A finalizer-driven Dispose(false) does not stop the timer; it only drops the reference.
        /// </summary>
        ~KeyedRangeCache()
        {
            Dispose(false);
        }


        /// <summary>
        /// A found item is a hit only if it is before AbsoluteExpiration and was last requested
        /// less than SlidingExpiration ago. For example, with a 10-minute sliding period, a request
        /// 9 minutes after the last one hits and resets the clock, while one at 11 minutes reloads.
        /// </summary>
        public bool TryGet(TKey key, TRange index, out TValue value)
        {
            value = default(TValue);
            bool success = false; //No item was found in the current cache tree?
            //Get the list of RangeCacheItems that correspond to the key
            //If the list of range cache items does ont exist, or if the item in the list that fits index has expired
            //reacquire the item
            RangeItemDictionary current = _current;
            RangeItemList list;
            bool itemFound = false;
            RangeCacheItem<TRange, TValue> item;
            if (current.TryGetValue(key, out list))
            {
                if (list.TryGet(index, out item)) //item is automatically set to null if TryGetValue == false
                {
                    DateTime now = DateTime.Now;
                    if (
                        item.AbsoluteExpiration > now &&
                        now - item.LastRequested < item.SlidingExpiration
                    )
                    {
                        // A live but invalid item still counts as found, so the result is false
                        // without calling TryLoadItem.
                        itemFound = true;
                        item.LastRequested = now;
                        if (item.IsValid)
                        {
                            value = item.Value;
                            success = true;
                        }
                    }
                }
            }
            if (!itemFound)
            {
                if (TryLoadItem(key, index, out item))
                {
                    item.LastRequested = DateTime.Now;
                    // An item that is loaded but marked invalid is stored too, recording the
                    // absence of a value for its range.
                    AddItem(key, item);
                    if (item.IsValid)
                    {
                        success = true;
                        value = item.Value;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Rejects a null item or range, because the list ordering relies on range comparisons.
        /// </summary>
        private void AddItem(TKey key, RangeCacheItem<TRange, TValue> item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            if (item.Range == null)
                throw new ArgumentException("Range cannot be null", "item");

            lock (_lockTarget)
            {
                // Copying the dictionary and, below, the list keeps readers of the old snapshot
                // unaffected by this change.
                RangeItemDictionary current = new RangeItemDictionary(_current);
                RangeItemList list;
                if (!current.TryGetValue(key, out list) || list.Count == 0)
                {
                    list = new RangeItemList();
                    list.AddFirst(item);
                    current.Add(key, list);
                }
                else
                {
                    list = new RangeItemList(list);
                    bool added = false;
                    var node = list.First;
                    while (node != null && !added)
                    {
                        // An equal range replaces the old node in place.
                        if (node.Value.Range.Equals(item.Range))
                        {
                            node.Value = item;
                            added = true;
                        }
                        else if (item.Range.StartsOnOrAfterUpper(node.Value.Range))
                        {
                            list.AddBefore(node, item);
                            added = true;
                        }
                        else if (node.Value.Range.Intersects(item.Range) && !item.Range.EndsOnLower(node.Value.Range))
                        {
                            node.Value = item;
                            added = true;
                        }
                        else
                        {
                            node = node.Next;
                        }                        
                    }
                    // An item earlier than every existing range goes to the end.
                    if (!added)
                    {
                        list.AddLast(new LinkedListNode<RangeCacheItem<TRange, TValue>>(item));
                    }
                    current[key] = list;
                }

                _current = current;
            }
        }

        /// <summary>
        /// Runs on a timer thread. It takes the lock so that a swap from AddItem cannot be lost.
        /// </summary>
        private void _flushTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (_lockTarget)
            {
                _current = Flush();
            }
        }

        /// <summary>
        /// Keeps only items that TryGet would still treat as live. Keys with no live items are
        /// dropped, and a key's list is reused when nothing was removed.
        /// </summary>
        private RangeItemDictionary Flush()
        {
            DateTime now = DateTime.Now;
            var flushed = new RangeItemDictionary(_current.Count);
            List<RangeCacheItem<TRange, TValue>> list = new List<RangeCacheItem<TRange, TValue>>();
            RangeItemList items;
            foreach (var key in _current.Keys)
            {
                list.Clear();
                items = _current[key];
                foreach (var item in items)
                {
                    if (item.AbsoluteExpiration > now && now - item.LastRequested < item.SlidingExpiration)
                    {
                        list.Add(item);
                    }
                }
                if (list.Count > 0)
                {
                    if (list.Count != items.Count)
                    {
                        items = new RangeItemList();
                        foreach (var item in list)
                        {
                            items.AddLast(item);
                        }
                    }
                    flushed[key] = items;
                }
            }
            return flushed;
        }

        private bool _disposed = false;
        protected virtual void OnDisposing(bool disposing)
        {
        }

        protected bool Disposed
        {
            get { return this._disposed; }
            private set { this._disposed = value; }
        }

        /// <summary>
        /// Runs once. Later calls do nothing because Disposed is set at the end.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                if (disposing && _flushTimer != null)
                {
                    _flushTimer.Stop();
                    _flushTimer.Dispose();
                }
                _flushTimer = null;
                OnDisposing(disposing);
                Disposed = true;
            }
        }

        /// <summary>
        /// Implementations return false to cache nothing. When they return true, they must set a
        /// non-null item with a non-null Range, or AddItem throws.
        /// </summary>
        protected abstract bool TryLoadItem(TKey key, TRange index, out RangeCacheItem<TRange, TValue> item);

        #region IDisposable Members

        /// <summary>
        /// Implemented explicitly, so callers need an IDisposable reference or a using block to
        /// dispose.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
