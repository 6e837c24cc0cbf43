/*
 * Typed wrapper for a signed 64-bit company number, with -1 as unassigned. Equality, hashing and
 * ToString all use that number, and this type has no binary read or write.
 */
using System;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a company identifier.
    /// </summary>
    [Serializable]
    public struct CompanyIdentifier
    {
        /// <summary>
        /// A default-constructed value holds 0, not -1, so it is not IsNull; assign Null explicitly
        /// for an unassigned company.
        /// </summary>
        long _nativeValue;

        public CompanyIdentifier(long nativeValue)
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
        public static readonly CompanyIdentifier Null = new CompanyIdentifier(-1L);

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
            // Needs the same struct type, so a boxed long with an equal value does not match.
            return obj is CompanyIdentifier && ((CompanyIdentifier)obj)._nativeValue == _nativeValue;
        }

        public static bool operator ==(CompanyIdentifier x, CompanyIdentifier y)
        {
            return x._nativeValue == y._nativeValue;
        }

        public static bool operator !=(CompanyIdentifier x, CompanyIdentifier y)
        {
            return x._nativeValue != y._nativeValue;
        }
    }
}
