/*
 * Wraps a long queue-item id in a struct that uses -1 as the unassigned value, exposed as Null. It
 * converts implicitly to and from long, so ids can be compared, ordered and parsed like numbers.
 */
using System;

namespace QuaraVik.TaskQueue
{
    /// <summary>
    /// Represents a queued item identifier.
    /// </summary>
    [Serializable]
    public struct QueuedItemIdentifier : IComparable<QueuedItemIdentifier>
    {
        long _nativeValue;

        /// <summary>
        /// Builds a native instance.
        /// </summary>
        /// <param name="nativeValue"></param>
        public QueuedItemIdentifier(long nativeValue)
        {
            _nativeValue = nativeValue;
        }

        /// <summary>
        /// Gets whether the identifier is null (i.e. unassigned).
        /// </summary>
        public bool IsNull
        {
            // A default instance holds 0, not -1, so only values built from -1, such as Null,
            // report IsNull.
            get { return _nativeValue == -1; }
        }

        /// <summary>
        /// Gets the native value.
        /// </summary>
        public long NativeValue
        {
            get { return _nativeValue; }
        }

        public override string ToString()
        {
            return _nativeValue.ToString();
        }

        /// <summary>
        /// Hashes the raw value, which keeps it consistent with Equals and ==.
        /// </summary>
        public override int GetHashCode()
        {
            return _nativeValue.GetHashCode();
        }

        /// <summary>
        /// Only a boxed QueuedItemIdentifier can be equal here; a boxed long with the same value
        /// returns false, although == against a long compiles through the implicit conversion and
        /// compares values.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool areEqual = false;
            if (obj is QueuedItemIdentifier)
            {
                areEqual = ((QueuedItemIdentifier)obj)._nativeValue == _nativeValue;
            }
            return areEqual;
        }

        /// <summary>
        /// Returns a value indicating whether the given string was parsed properly.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static bool TryParse(string s, out QueuedItemIdentifier result)
        {
            long intValue;
            // Parsing follows long.TryParse: "42" yields 42 and true, while "abc" or a value
            // beyond the long range yields Null and false.
            bool success = long.TryParse(s, out intValue);
            if (success)
                result = intValue;
            else
                result = QueuedItemIdentifier.Null;
            return success;
        }

        /// <summary>
        /// Represents a null identifier value.
        /// </summary>
        public static QueuedItemIdentifier Null = new QueuedItemIdentifier(-1L);

        /// <summary>
        /// Lets a long be used wherever an id is expected, including -1, which produces an id equal
        /// to Null.
        /// </summary>
        public static implicit operator QueuedItemIdentifier(long nativeValue)
        {
            return new QueuedItemIdentifier(nativeValue);
        }

        public static implicit operator long(QueuedItemIdentifier id)
        {
            return id._nativeValue;
        }

        public static bool operator ==(QueuedItemIdentifier x, QueuedItemIdentifier y)
        {
            return x._nativeValue == y._nativeValue;
        }

        public static bool operator !=(QueuedItemIdentifier x, QueuedItemIdentifier y)
        {
            return x._nativeValue != y._nativeValue;
        }

        public static bool operator >(QueuedItemIdentifier x, QueuedItemIdentifier y)
        {
            return x._nativeValue > y._nativeValue;
        }

        public static bool operator <(QueuedItemIdentifier x, QueuedItemIdentifier y)
        {
            return x._nativeValue < y._nativeValue;
        }

        public static bool operator >=(QueuedItemIdentifier x, QueuedItemIdentifier y)
        {
            return x._nativeValue >= y._nativeValue;
        }

        public static bool operator <=(QueuedItemIdentifier x, QueuedItemIdentifier y)
        {
            return x._nativeValue <= y._nativeValue;
        }

        /// <summary>
        /// Orders by the raw value, so Null (-1) sorts before every non-negative id, matching the
        /// relational operators.
        /// </summary>
        public int CompareTo(QueuedItemIdentifier other)
        {
            return NativeValue.CompareTo(other.NativeValue);
        }
    }
}
