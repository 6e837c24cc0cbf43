/*
 * Wraps a 64-bit value as an application user identifier, with -1, exposed as Null, meaning
 * unassigned. Equality, hashing and text all come from the raw number. It converts to and from
 * long only by explicit casts, and it travels through BinaryWriterEx and BinaryReaderEx as that
 * single number.
 */
using System;
using QuaraVik.Common.IO;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents an application user identifier.
    /// </summary>
    [Serializable]
    public struct UserIdentifier
    {
        /// <summary>
        /// Left at its default, this is 0, so an unset user identifier is not IsNull.
        /// </summary>
        long _nativeValue;

        public UserIdentifier(long nativeValue)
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
        public static readonly UserIdentifier Null = new UserIdentifier(-1L);

        public void BinaryWrite(BinaryWriterEx writer)
        {
            writer.Write(_nativeValue);
        }

        /// <summary>
        /// Reads one value with ReadInt64, so BinaryWrite must keep writing a 64-bit integer for
        /// the pair to round-trip.
        /// </summary>
        public static UserIdentifier BinaryRead(BinaryReaderEx reader)
        {
            return new UserIdentifier(reader.ReadInt64());
        }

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
            return obj is UserIdentifier && ((UserIdentifier)obj)._nativeValue == _nativeValue;
        }

        public static explicit operator UserIdentifier(long nativeValue)
        {
            return new UserIdentifier(nativeValue);
        }

        /// <summary>
        /// Paired with the cast from long, (long)(UserIdentifier)42 gives back 42, and casting -1
        /// yields a value equal to Null.
        /// </summary>
        public static explicit operator long(UserIdentifier id)
        {
            return id._nativeValue;
        }

        public static bool operator ==(UserIdentifier x, UserIdentifier y)
        {
            return x._nativeValue == y._nativeValue;
        }

        public static bool operator !=(UserIdentifier x, UserIdentifier y)
        {
            return x._nativeValue != y._nativeValue;
        }
    }
}
