/*
 * Wraps an unsigned 64-bit transaction number in its own type so it cannot be mixed with other
 * identifiers. Zero marks the unassigned value, and equality, hashing and text all go through that
 * one number.
 */
using System;

namespace QuaraVik.Common.Accounts
{
    /// <summary>
    /// Represents an account transaction identifier.
    /// </summary>
    [Serializable]
    public struct TransactionIdentifier
    {
        /// <summary>
        /// Because zero means unassigned, default(TransactionIdentifier) and new
        /// TransactionIdentifier() already equal Null. The long-based identifiers use -1 instead.
        /// </summary>
        ulong _nativeValue;

        public TransactionIdentifier(ulong nativeValue)
        {
            _nativeValue = nativeValue;
        }

        /// <summary>
        /// Gets whether the identifier is null (i.e. unassigned).
        /// </summary>
        public bool IsNull
        {
            get { return _nativeValue == 0; }
        }

        public ulong NativeValue
        {
            get { return _nativeValue; }
        }

        /// <summary>
        /// Represents a null identifier value.
        /// </summary>
        public static readonly TransactionIdentifier Null = new TransactionIdentifier(0UL);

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
            // Only another boxed TransactionIdentifier can match, so a bare ulong 5 does not equal
            // an identifier holding 5.
            return obj is TransactionIdentifier && ((TransactionIdentifier)obj)._nativeValue == _nativeValue;
        }

        public static bool operator ==(TransactionIdentifier x, TransactionIdentifier y)
        {
            return x._nativeValue == y._nativeValue;
        }

        public static bool operator !=(TransactionIdentifier x, TransactionIdentifier y)
        {
            return x._nativeValue != y._nativeValue;
        }
    }
}
