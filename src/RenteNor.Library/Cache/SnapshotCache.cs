/*
 * Serves lookups from a whole-dictionary snapshot that a subclass fills in Refresh(IDictionary).
 * TryGetValue reloads when no snapshot exists or when its deadline has passed. A reload fills a
 * fresh dictionary under a lock and then swaps the reference, so readers never see a half-filled
 * snapshot.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace RenteNor.Library.Cache
{
    public abstract class SnapshotCache<TKEY, TVALUE>
    {
        #region Constructors
        public SnapshotCache()
        {
        }

        /// <summary>
        /// A zero interval turns off expiry: the snapshot loads on first use and loads again only
        /// after Clear.
        /// </summary>
        public SnapshotCache(TimeSpan refreshInterval)
        {
            if (refreshInterval < TimeSpan.Zero) throw new ArgumentOutOfRangeException("refreshInterval", "The Refresh Interval must be greater than or equal to TimeSpan.Zero.");

            if (refreshInterval == TimeSpan.Zero) _nextRefresh = DateTime.MaxValue;
            _refreshInterval = refreshInterval;
        }
        #endregion

        #region Public Methods
        public bool TryGetValue(TKEY key, out TVALUE value)
        {
            IDictionary<TKEY, TVALUE> current = _current;

            if (current == null || DateTime.Now >= _nextRefresh)
            {
                lock (_lockTarget)
                {
                    if (current == null || DateTime.Now >= _nextRefresh)
                    {
                        Refresh();
                    }
                }
            }
            value = default(TVALUE);
            // The field is read again after any refresh. If the subclass reported failure and no
            // snapshot was ever stored, the lookup returns false with the default value.
            current = _current;
            return current != null && current.TryGetValue(key, out value);
        }

        public void Clear()
        {
            _current = null;
        }

        public void Refresh()
        {
            lock (_lockTarget)
            {
                Dictionary<TKEY, TVALUE> buffer = new Dictionary<TKEY, TVALUE>();
                // A false return keeps the old snapshot and the old deadline, so the next lookup
                // tries again. On success with the default five-minute interval, a refresh at time
                // T sets the next deadline to T plus five minutes.
                if (Refresh(buffer))
                {
                    _current = buffer;
                    _nextRefresh = _refreshInterval == TimeSpan.Zero ? DateTime.MaxValue : DateTime.Now.Add(_refreshInterval);
                }
            }
        }
        #endregion

        #region Protected Abstract Methods
        protected abstract bool Refresh(IDictionary<TKEY, TVALUE> snapshot);
        #endregion

        #region Privates
        private object _lockTarget = new object();
        private TimeSpan _refreshInterval = TimeSpan.FromMinutes(5);
        /// <summary>
        /// MinValue makes the first lookup load the snapshot.
        /// </summary>
        private DateTime _nextRefresh = DateTime.MinValue;
        private Dictionary<TKEY, TVALUE> _current = null;
        #endregion
    }
}
