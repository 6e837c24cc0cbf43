/*
 * An inclusive interval over any IComparable<T> type, whose Lower is never above its Upper, with
 * tests of a range against single values and against other ranges. Most tests go through
 * SafeCompareTo, which orders null before any non-null value. InRange, BetweenBounds and Equals
 * call CompareTo directly, and InRange and BetweenBounds return false for a null value.
 */
using System;

namespace RenteNor.Library.Collections
{
    public class Range<T> : IEquatable<Range<T>>
        where T : IComparable<T>
    {
        private T _lower;
        private T _upper;

        /// <summary>
        /// Equal bounds are allowed: Range(3, 3) is valid and has zero span. For value types the
        /// null checks never fire.
        /// </summary>
        public Range(T lower, T upper)
        {
            if (lower == null)
                throw new ArgumentNullException("lower");

            if (upper == null)
                throw new ArgumentNullException("upper");

            if (upper.CompareTo(lower) < 0)
                throw new InvalidOperationException("The parameter lower must be less than or equal to upper.");

            this.Lower = lower;
            this.Upper = upper;
        }

        public T Lower
        {
            get { return this._lower; }
            private set { this._lower = value; }
        }

        public T Upper
        {
            get { return this._upper; }
            private set { this._upper = value; }
        }

        /// <summary>
        /// Exclusive test. For Range(1, 5), values 1 and 5 give false and 3 gives true.
        /// </summary>
        public bool BetweenBounds(T value)
        {
            bool returnValue = false;

            if (value != null)
            {
                returnValue = Lower.CompareTo(value) < 0 && Upper.CompareTo(value) > 0;
            }

            return returnValue;
        }

        /// <summary>
        /// Inclusive test. For Range(1, 5), values 1 and 5 give true and 0 gives false.
        /// </summary>
        public bool InRange(T value)
        {
            bool returnValue = false;

            if (value != null)
            {
                returnValue = Lower.CompareTo(value) <= 0 && Upper.CompareTo(value) >= 0;
            }

            return returnValue;
        }

        /// <summary>
        /// True only when both ends of the other range lie inside this one: Range(1, 5) gives true
        /// for (2, 5) and false for (0, 3).
        /// </summary>
        public bool InRange(Range<T> range)
        {
            bool returnValue = false;
            if (range != null)
            {
                returnValue = InRange(range.Lower) && InRange(range.Upper);
            }

            return returnValue;
        }

        /// <summary>
        /// These four helpers read as comparisons of compareValue against baseValue:
        /// IsGreaterThan(3, 5) is true because SafeCompareTo(3, 5) is negative.
        /// </summary>
        public static bool IsGreaterThan<TCompare>(TCompare baseValue, TCompare compareValue)
            where TCompare : IComparable<TCompare>
        {
            return SafeCompareTo(baseValue, compareValue) < 0;
        }

        public static bool IsGreaterThanOrEqual<TCompare>(TCompare baseValue, TCompare compareValue)
            where TCompare : IComparable<TCompare>
        {
            return SafeCompareTo(baseValue, compareValue) <= 0;
        }

        public static bool IsLessThan<TCompare>(TCompare baseValue, TCompare compareValue)
            where TCompare : IComparable<TCompare>
        {
            return SafeCompareTo(baseValue, compareValue) > 0;
        }

        public static bool IsLessThanOrEqual<TCompare>(TCompare baseValue, TCompare compareValue)
            where TCompare : IComparable<TCompare>
        {
            return SafeCompareTo(baseValue, compareValue) >= 0;
        }

        /// <summary>
        /// Ties return val2. Null counts as smallest, so Max(null, x) returns x.
        /// </summary>
        public static TCompare Max<TCompare>(TCompare val1, TCompare val2)
            where TCompare : IComparable<TCompare>
        {
            return SafeCompareTo(val1, val2) <= 0 ? val2 : val1;
        }

        /// <summary>
        /// Ties return val2. Null counts as smallest, so Min(null, x) returns null.
        /// </summary>
        public static TCompare Min<TCompare>(TCompare val1, TCompare val2)
            where TCompare : IComparable<TCompare>
        {
            return SafeCompareTo(val1, val2) >= 0 ? val2 : val1;
        }

        public bool HasZeroSpan
        {
            get
            {
                return SafeCompareTo(Lower, Upper) == 0;
            }
        }

        /// <summary>
        /// Traced with this = (1, 5). For (3, 8), 3 is inside, giving (3, Min(8, 5)) = (3, 5). For
        /// (0, 3), only the upper end 3 is inside, giving (1, 3). For (0, 9), value contains 1,
        /// giving (1, 5). For (6, 9), nothing matches, result stays null and the method returns
        /// false.
        /// </summary>
        public bool TryGetIntersection(Range<T> value, out Range<T> result)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            result = null;

            if (InRange(value.Lower))
            {
                result = new Range<T>(value.Lower, Min(value.Upper, Upper));
            }
            else if (InRange(value.Upper))
            {
                result = new Range<T>(Lower, Min(value.Upper, Upper));
            }
            else if (value.InRange(Lower))
            {
                result = new Range<T>(Lower, Min(value.Upper, Upper));
            }
            else if (value.InRange(Upper))
            {
                result = new Range<T>(value.Lower, Min(value.Upper, Upper));
            }

            return result != null;
        }

        /// <summary>
        /// Touching ends count as intersecting: (1, 5) and (5, 9) give true.
        /// </summary>
        public bool Intersects(Range<T> value)
        {
            return InRange(value.Lower) || InRange(value.Upper) || value.InRange(Lower) || value.InRange(Upper);
        }

        /// <summary>
        /// Each Starts/Ends test compares one bound of this range with one bound of value, as named
        /// in its body.
        /// </summary>
        public bool StartsOnLower(Range<T> value)
        {
            return SafeCompareTo(this.Lower, value.Lower) == 0;
        }

        public bool EndsOnLower(Range<T> value)
        {
            return SafeCompareTo(this.Lower, value.Upper) == 0;
        }

        public bool EndsAfterLower(Range<T> value)
        {
            return SafeCompareTo(this.Lower, value.Upper) < 0;
        }

        public bool StartsOnUpper(Range<T> value)
        {
            return SafeCompareTo(this.Upper, value.Lower) == 0;
        }

        public bool StartsBeforeUpper(Range<T> value)
        {
            return SafeCompareTo(this.Upper, value.Lower) > 0;
        }

        public bool StartsOnOrBeforeUpper(Range<T> value)
        {
            return SafeCompareTo(this.Upper, value.Lower) >= 0;
        }

        public bool EndsOnUpper(Range<T> value)
        {
            return SafeCompareTo(this.Upper, value.Upper) == 0;
        }

        public bool EndsBeforeLower(Range<T> value)
        {
            // True when this range's Lower is above value's Upper, so value lies wholly before it:
            // this (4, 6) with value (1, 3) gives true because 4 > 3.
            return SafeCompareTo(this.Lower, value.Upper) > 0;
        }

        public bool EndsOnOrBeforeLower(Range<T> value)
        {
            return SafeCompareTo(this.Lower, value.Upper) >= 0;
        }

        public bool StartsAfterLower(Range<T> value)
        {
            return SafeCompareTo(this.Lower, value.Lower) < 0;
        }

        public bool StartsOnOrAfterLower(Range<T> value)
        {
            return SafeCompareTo(this.Lower, value.Lower) <= 0;
        }

        public bool StartsBeforeLower(Range<T> value)
        {
            return SafeCompareTo(this.Lower, value.Lower) > 0;
        }

        public bool StartsOnOrBeforeLower(Range<T> value)
        {
            return SafeCompareTo(this.Lower, value.Lower) >= 0;
        }

        /// <summary>
        /// True when this range's Upper is below value's Lower: this (1, 3) with value (4, 6) gives
        /// true.
        /// </summary>
        public bool StartsAfterUpper(Range<T> value)
        {
            return SafeCompareTo(this.Upper, value.Lower) < 0;
        }

        public bool StartsOnOrAfterUpper(Range<T> value)
        {
            return SafeCompareTo(this.Upper, value.Lower) <= 0;
        }

        public bool EndsBeforeUpper(Range<T> value)
        {
            return SafeCompareTo(this.Upper, value.Upper) > 0;
        }

        public bool EndsOnOrBeforeUpper(Range<T> value)
        {
            return SafeCompareTo(this.Upper, value.Upper) >= 0;
        }

        public bool EndsAfterUpper(Range<T> value)
        {
            return SafeCompareTo(this.Upper, value.Upper) < 0;
        }

        public bool EndsOnOrAfterUpper(Range<T> value)
        {
            return SafeCompareTo(this.Upper, value.Upper) <= 0;
        }

        /// <summary>
        /// Null value gives false. The test is inclusive, so a value starting on this range's Upper
        /// counts as within.
        /// </summary>
        public bool StartsWithin(Range<T> value)
        {
            return value != null && InRange(value.Lower);
        }

        public bool EndsWithin(Range<T> value)
        {
            return value != null && InRange(value.Upper);
        }

        /// <summary>
        /// Orders null before everything: (null, null) gives 0, (null, x) gives -1, (x, null) gives
        /// 1. Otherwise the result is val1.CompareTo(val2).
        /// </summary>
        private static int SafeCompareTo<TCompare>(TCompare val1, TCompare val2)
            where TCompare : IComparable<TCompare>
        {
            int returnValue;
           

            if (val1 == null)
                returnValue = (val2 == null) ? 0 : -1;
            else if (val2 == null)
                returnValue = 1;
            else
            {
                returnValue = val1.CompareTo(val2);
            }

            return returnValue;
        }

        /// <summary>
        /// Equal when both bounds compare as 0 through CompareTo; a null other gives false.
        /// </summary>
        public bool Equals(Range<T> other)
        {
            return other != null && Lower.CompareTo(other.Lower) == 0 && Upper.CompareTo(other.Upper) == 0;
        }

    }
}
