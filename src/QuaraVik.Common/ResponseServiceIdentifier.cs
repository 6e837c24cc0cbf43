/*
 * Wraps a 64-bit value as a service response identifier, with -1 marking an unassigned value and
 * equality, hashing and text all taken from the raw number. It travels through BinaryWriterEx and
 * BinaryReaderEx as that single number. It has no cast operators, so a value is built only through
 * the constructor or BinaryRead.
 */
using System;
using QuaraVik.Common.IO;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a service response identifier.
    /// </summary>
    [Serializable]
    public struct ResponseServiceIdentifier
    {
        /// <summary>
        /// Left at its default, this field is 0, so an unset identifier does not report IsNull.
        /// </summary>
        long _nativeValue;

        public ResponseServiceIdentifier(long nativeValue)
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
        public static readonly ResponseServiceIdentifier Null = new ResponseServiceIdentifier(-1L);

        public void BinaryWrite(BinaryWriterEx writer)
        {
            writer.Write(_nativeValue);
        }

        /// <summary>
        /// Reads back one value with ReadInt64, so BinaryWrite must keep writing a 64-bit integer
        /// for the pair to round-trip, Null included as -1.
        /// </summary>
        public static ResponseServiceIdentifier BinaryRead(BinaryReaderEx reader)
        {
            return new ResponseServiceIdentifier(reader.ReadInt64());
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
            return obj is ResponseServiceIdentifier && ((ResponseServiceIdentifier)obj)._nativeValue == _nativeValue;
        }

        public static bool operator ==(ResponseServiceIdentifier x, ResponseServiceIdentifier y)
        {
            return x._nativeValue == y._nativeValue;
        }

        public static bool operator !=(ResponseServiceIdentifier x, ResponseServiceIdentifier y)
        {
            return x._nativeValue != y._nativeValue;
        }
    }
}
