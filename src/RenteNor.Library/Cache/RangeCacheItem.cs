using System;

namespace RenteNor.Library.Cache
{
    /// <summary>
    /// Represents a range that is generated from another object.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public sealed class Range<T> : Collections.Range<T>
        where T : IComparable<T>
    {
        /// <summary>
        /// Private, so instances come only from Create, which rejects null bounds for reference
        /// types, or from CreateValue for value types.
        /// </summary>
        Range(T lower, T upper)
            : base(lower, upper)
        {
        }

        /// <summary>
        /// Builds a range instance.
        /// </summary>
        /// <typeparam name="TRange"></typeparam>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        /// <returns></returns>
        public static Range<TRange> Create<TRange>(TRange lower, TRange upper)
            where TRange : class, IComparable<TRange>
        {
            // The bounds are checked only for null; their order is not checked here.
            if (lower == null) throw new ArgumentNullException("lower");
            if (upper == null) throw new ArgumentNullException("upper");
            return new Range<TRange>(lower, upper);
        }

        /// <summary>
        /// Builds a range instance.
        /// </summary>
        /// <typeparam name="TRange"></typeparam>
        /// <param name="lower"></param>
        /// <param name="upper"></param>
        /// <returns></returns>
        public static Range<TRange> CreateValue<TRange>(TRange lower, TRange upper)
            where TRange : struct, IComparable<TRange>
        {
            return new Range<TRange>(lower, upper);
        }
    }

    /// <summary>
    /// Represents an item stored in a range cache.
    /// </summary>
    /// <typeparam name="TRange"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public class RangeCacheItem<TRange, TValue>
        where TRange : IComparable<TRange>
    {
        bool _isValid;
        DateTime _absoluteExpiration;
        TimeSpan _slidingExpiration;
        Range<TRange> _range;
        TValue _value;
        DateTime _lastRequested;

        /// <summary>
        /// Creates an instance using default expiration values.
        /// </summary>
        public RangeCacheItem()
        {
            // Defaults: the item is valid, has no absolute expiry and a five-minute sliding
            // expiry, and counts as requested at construction.
            IsValid = true;
            // NoAbsoluteExpiration is DateTime.MaxValue, so adding any positive span to it
            // overflows.
            AbsoluteExpiration = NoAbsoluteExpiration;
            SlidingExpiration = TimeSpan.FromMinutes(5.0);
            // Stored in local time, so values compared with it must be local as well.
            LastRequested = DateTime.Now;
        }

        /// <summary>
        /// Gets/sets whether this item is valid.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }

        /// <summary>
        /// Gets/sets the absolute expiration time.
        /// </summary>
        public DateTime AbsoluteExpiration
        {
            get { return _absoluteExpiration; }
            set { _absoluteExpiration = value; }
        }

        /// <summary>
        /// Gets/sets the sliding expiration time span.
        /// </summary>
        public TimeSpan SlidingExpiration
        {
            get { return _slidingExpiration; }
            set { _slidingExpiration = value; }
        }

        /// <summary>
        /// Gets/sets the range of this item.
        /// </summary>
        public Range<TRange> Range
        {
            get { return _range; }
            set { _range = value; }
        }

        /// <summary>
        /// Gets/sets the value.
        /// </summary>
        public TValue Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Gets/sets the last requested date/time.
        /// </summary>
        internal DateTime LastRequested
        {
            // Internal, so only code in this assembly can read or set it.
            get { return _lastRequested; }
            set { _lastRequested = value; }
        }

        /// <summary>
        /// Represents an absolute expiration that specifies there is none.
        /// </summary>
        public static readonly DateTime NoAbsoluteExpiration = DateTime.MaxValue;

        /// <summary>
        /// Represents a sliding expiration that specifies there is none.
        /// </summary>
        public static readonly TimeSpan NoSlidingExpiration = TimeSpan.MaxValue;
    }
}
