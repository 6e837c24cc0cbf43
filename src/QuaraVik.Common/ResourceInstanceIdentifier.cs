/*
 * Wraps a 64-bit value as a resource instance identifier whose equality, hash and text all come
 * from that raw number, with -1 marking an unassigned value. A long becomes an identifier only
 * through an explicit cast, and no operator converts back, so callers read the number through
 * NativeValue.
 */
using System;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a resource instance identifier.
    /// </summary>
    [Serializable]
    public struct ResourceInstanceIdentifier
    {
        /// <summary>
        /// A struct left at its default holds 0, not -1, so it is not IsNull; only Null or a
        /// constructed -1 reports as unassigned.
        /// </summary>
        long _nativeValue;

        public ResourceInstanceIdentifier(long nativeValue)
        {
            _nativeValue = nativeValue;
        }

        /// <summary>
        /// Gets whether the identifier is null (i.e. unassigned).
        /// </summary>
        public bool IsNull
        {
            get { return _nativeValue == -1; }
        }

        public long NativeValue
        {
            get { return _nativeValue; }
        }

        /// <summary>
        /// Represents a null identifier value.
        /// </summary>
        public static readonly ResourceInstanceIdentifier Null = new ResourceInstanceIdentifier(-1L);

        public override string ToString()
        {
            return _nativeValue.ToString();
        }

        public override int GetHashCode()
        {
            return _nativeValue.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // A boxed identifier of a different struct type with the same number compares unequal,
            // because the type test fails before the values are compared.
            return obj is ResourceInstanceIdentifier && ((ResourceInstanceIdentifier)obj)._nativeValue == _nativeValue;
        }

        public static explicit operator ResourceInstanceIdentifier(long nativeValue)
        {
            return new ResourceInstanceIdentifier(nativeValue);
        }

        public static bool operator ==(ResourceInstanceIdentifier x, ResourceInstanceIdentifier y)
        {
            return x._nativeValue == y._nativeValue;
        }

        public static bool operator !=(ResourceInstanceIdentifier x, ResourceInstanceIdentifier y)
        {
            return x._nativeValue != y._nativeValue;
        }
    }
}
