using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Timer = System.Timers.Timer;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;
using ElapsedEventHandler = System.Timers.ElapsedEventHandler;

namespace RenteNor.Library.Cache
{
    /// <summary>
    /// Represents a cache where cache loads are defined by the request index being
    /// within the range defined by a cache item.
    /// </summary>
    /// <typeparam name="TRange"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    /// <remarks>
    /// Suppose you have a cache item that spans the range 2005-06-22 - 2005-06-28.  Any
    /// request within this range will recieve this item, without calling TryLoadItem.  Note
    /// that it is your responsibility to ensure that the the Value in the
    /// RangeCacheItem is valid during the range for which that item is valid.
    ///
    /// You do not need to specify the exact the range.  Here's an example:
    /// Range: 2005-06-22 05:57:12 PM - 2005-06-22 05:59:36 PM
    /// </remarks>
    public abstract class RangeCache<TRange, TValue> : IDisposable 
        where TRange : IComparable<TRange>
    {
        #region Internal classes

        /// <summary>
        /// TryGet returns the last node of a consecutive run that contains index. Example: nodes
        /// covering 5-10 then 8-12 with index 9 give the 8-12 item.
        /// </summary>
        private class RangeItemList : LinkedList<RangeCacheItem<TRange, TValue>>
        {
            public RangeItemList()
            {
            }

            public RangeItemList(IEnumerable<RangeCacheItem<TRange, TValue>> collection)
                : base(collection)
            {
            }

            public bool TryGet(TRange index, out RangeCacheItem<TRange, TValue> item)
            {
                item = null;
                for (LinkedListNode<RangeCacheItem<TRange, TValue>> node = First; node != null; node = node.Next)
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
        #endregion Internal classes

        bool _disposed;

        /// <summary>
        /// Called to load an item. If the cache item is valid, the load must still return
        /// true.  If the item is not valid (i.e. could not be loaded), return false.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        protected abstract bool TryLoadItem(TRange index, out RangeCacheItem<TRange, TValue> item);

        object _lockTarget = new object();
        Timer _flushTimer = null;
        /// <summary>
        /// Copy-on-write. This list is never changed once published. AddItem and Flush replace the
        /// reference under _lockTarget.
        /// </summary>
        RangeItemList _current = new RangeItemList();

        /// <summary>
        /// Builds an instance with no cache flush mechanism.
        /// </summary>
        public RangeCache()
        {
        }

        /// <summary>
        /// Builds an instance that flushes the cache every flushInterval using the main thread by default.
        /// </summary>
        /// <param name="flushInterval"></param>
        public RangeCache(TimeSpan flushInterval)
        {
            if (flushInterval <= TimeSpan.Zero)
                throw new ArgumentOutOfRangeException("flushInterval", "The flush interval period must be greater than TimeSpan.Zero.");
            // Elapsed is raised on a thread-pool thread each interval, because AutoReset repeats
            // it.
            _flushTimer = new Timer(flushInterval.TotalMilliseconds);
            _flushTimer.AutoReset = true;
            _flushTimer.Elapsed += new ElapsedEventHandler(_flushTimer_Elapsed);
            _flushTimer.Enabled = true;
        }

        ~RangeCache()
        {
            Dispose(false);
        }

        /// <summary>
        /// Tries and gets an item from the cache.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        /// <returns>True if the load was successful and the cached item was valid.</returns>
        public bool TryGet(TRange index, out TValue value)
        {
            value = default(TValue);
            bool valueLoaded = false;
            // A snapshot read without locking. Writers swap in a new list instead of changing this
            // one.
            RangeItemList items = _current;
            DateTime now = DateTime.Now;

            bool itemFound = false;
            RangeCacheItem<TRange, TValue> item;
            if (items.TryGet(index, out item))
            {
                // Check expiration
                if (item.AbsoluteExpiration > now && now - item.LastRequested < item.SlidingExpiration)
                {
                    itemFound = true;
                    item.LastRequested = now;
                    // A found but invalid item returns false and is not reloaded until it expires.
                    if (item.IsValid)
                    {
                        value = item.Value;
                        valueLoaded = true;
                    }
                }
            }

            if (!itemFound)
            {
                // Runs outside the lock, so concurrent misses for one range may each load. AddItem
                // lets the later one replace the earlier.
                if (TryLoadItem(index, out item))
                {
                    // Stamped before AddItem publishes it, so the sliding window starts at load
                    // time.
                    item.LastRequested = DateTime.Now;
                    AddItem(item);
                    if (item.IsValid)
                    {
                        valueLoaded = true;
                        value = item.Value;
                    }
                }
            }

            return valueLoaded;
        }

        private void AddItem(RangeCacheItem<TRange, TValue> item)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (item.Range == null) throw new ArgumentException("Range cannot be null", "item");

            lock (_lockTarget)
            {
                RangeItemList items = _current;
                // Even when empty, the published list gets a new instance rather than being
                // modified.
                if (items.Count == 0)
                {
                    items = new RangeItemList();
                    items.AddFirst(item);
                }
                else
                {
                    items = new RangeItemList(items);  // Make it CopyOnWrites
                    bool added = false;

                    // Add, being careful to ensure chunking does not overlap
                    LinkedListNode<RangeCacheItem<TRange, TValue>> node = items.First;
                    while (node != null && !added)
                    {
                        // The order of these tests matters. An equal range is replaced in place
                        // before the insert and overlap tests can place it elsewhere.
                        if (node.Value.Range.Equals(item.Range))
                        {
                            node.Value = item;
                            added = true;
                        }
                        else if (item.Range.StartsOnOrAfterUpper(node.Value.Range))
                        {
                            // Simply insert before the node
                            items.AddBefore(node, item);
                            added = true;
                        }
                        else if (node.Value.Range.Intersects(item.Range) && !item.Range.EndsOnLower(node.Value.Range))
                        {
                            // Replace node with item
                            node.Value = item;
                            added = true;
                        }
                        else
                        {
                            node = node.Next;
                        }
                    }

                    if (!added)
                    {
                        // Add to end
                        items.AddLast(new LinkedListNode<RangeCacheItem<TRange, TValue>>(item));
                    }
                }

                _current = items;
            }
        }

        /// <summary>
        /// Runs on a timer thread. The lock keeps Flush from racing with AddItem over which list
        /// becomes _current.
        /// </summary>
        private void _flushTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (_lockTarget)
            {
                _current = Flush();
            }
        }

        /// <summary>
        /// Keeps items within both expirations. When every item is still live, the same list
        /// instance is returned and nothing is copied.
        /// </summary>
        private RangeItemList Flush()
        {
            DateTime now = DateTime.Now;
            List<RangeCacheItem<TRange, TValue>> valid = new List<RangeCacheItem<TRange, TValue>>();
            RangeItemList items = _current;
            foreach (RangeCacheItem<TRange, TValue> item in items)
            {
                if (item.AbsoluteExpiration > now && now - item.LastRequested < item.SlidingExpiration)
                {
                    valid.Add(item);
                }
            }
            if (valid.Count > 0)
            {
                if (valid.Count != items.Count)
                {
                    items = new RangeItemList();
                    foreach (RangeCacheItem<TRange, TValue> item in valid)
                        items.AddLast(item);
                }
            }
            // If valid.Count == 0, then return same list, since we don't need to amortise the removal for rarely some items
            return items;
        }

        /// <summary>
        /// Gets whether this instance has been disposed of.
        /// </summary>
        protected bool Disposed
        {
            get { return _disposed; }
            private set { _disposed = value; }
        }

        /// <summary>
        /// Called when this object is being disposed.
        /// </summary>
        /// <param name="disposing">True if dispose was explitly called, false if called by finalizer.</param>
        protected virtual void OnDisposing(bool disposing)
        {
        }

        /// <summary>
        /// The timer is stopped and disposed only when disposing is true. From the finalizer it may
        /// already be finalized. Repeat calls do nothing once Disposed is set.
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
        /// Explicit implementation: callers must cast to IDisposable. Suppressing finalization
        /// stops the finalizer from running Dispose a second time.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
