/*
 * Wraps a signed 64-bit number as a distinct identifier type, with -1 as the unassigned value. It
 * converts explicitly to and from long and round-trips through the binary reader and writer as
 * eight bytes.
 */
using System;
using QuaraVik.Common.IO;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a 64-bit identifier.
    /// </summary>
    [Serializable]
    public struct BigIdentifier
    {
        /// <summary>
        /// default(BigIdentifier) holds 0, which IsNull reports as assigned, so use Null when an
        /// unassigned value is meant.
        /// </summary>
        long _nativeValue;

        public BigIdentifier(long nativeValue)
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
        public static readonly BigIdentifier Null = new BigIdentifier(-1L);

        public void BinaryWrite(BinaryWriterEx writer)
        {
            // Writes the raw eight bytes with no version or tag, so BinaryRead must be called at
            // the same position in the stream.
            writer.Write(_nativeValue);
        }

        public static BigIdentifier BinaryRead(BinaryReaderEx reader)
        {
            return new BigIdentifier(reader.ReadInt64());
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
            return obj is BigIdentifier && ((BigIdentifier)obj)._nativeValue == _nativeValue;
        }

        /// <summary>
        /// The conversion is explicit, so a plain long is never taken as an identifier by accident;
        /// (BigIdentifier)(-1L) equals Null.
        /// </summary>
        public static explicit operator BigIdentifier(long nativeValue)
        {
            return new BigIdentifier(nativeValue);
        }

        public static explicit operator long(BigIdentifier id)
        {
            return id._nativeValue;
        }

        public static bool operator ==(BigIdentifier x, BigIdentifier y)
        {
            return x._nativeValue == y._nativeValue;
        }

        public static bool operator !=(BigIdentifier x, BigIdentifier y)
        {
            return x._nativeValue != y._nativeValue;
        }
    }
}
