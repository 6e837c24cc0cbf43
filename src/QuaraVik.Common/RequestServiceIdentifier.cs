/*
 * Typed wrapper for a requested-service number held as a signed 64-bit value, with -1 as
 * unassigned. It round-trips through the binary reader and writer as a bare Int64, and equality,
 * hashing and ToString use that value.
 */
using System;
using QuaraVik.Common.IO;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a requested service identifier.
    /// </summary>
    [Serializable]
    public struct RequestServiceIdentifier
    {
        /// <summary>
        /// default(RequestServiceIdentifier) is 0 and not IsNull, so fields of this type count as
        /// assigned until set to Null.
        /// </summary>
        long _nativeValue;

        public RequestServiceIdentifier(long nativeValue)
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
        public static readonly RequestServiceIdentifier Null = new RequestServiceIdentifier(-1L);

        public void BinaryWrite(BinaryWriterEx writer)
        {
            // Writes no tag or version first, so the reader must know the field sits here and call
            // BinaryRead at the same point.
            writer.Write(_nativeValue);
        }

        public static RequestServiceIdentifier BinaryRead(BinaryReaderEx reader)
        {
            return new RequestServiceIdentifier(reader.ReadInt64());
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
            return obj is RequestServiceIdentifier && ((RequestServiceIdentifier)obj)._nativeValue == _nativeValue;
        }

        public static bool operator ==(RequestServiceIdentifier x, RequestServiceIdentifier y)
        {
            // Uses the same test as Equals, so == and Equals agree and equal values hash alike.
            return x._nativeValue == y._nativeValue;
        }

        public static bool operator !=(RequestServiceIdentifier x, RequestServiceIdentifier y)
        {
            return x._nativeValue != y._nativeValue;
        }
    }
}
