/*
 * Wraps a signed 64-bit notify-me number as its own type, with -1 meaning unassigned. It reads and
 * writes as eight bare bytes, and it compares, hashes and prints by that number.
 */
using System;
using QuaraVik.Common.IO;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a notify-me request identifier.
    /// </summary>
    [Serializable]
    public struct NotifyMeIdentifier
    {
        /// <summary>
        /// A value made with new NotifyMeIdentifier() holds 0 and counts as assigned, so use Null
        /// when nothing is assigned.
        /// </summary>
        long _nativeValue;

        public NotifyMeIdentifier(long nativeValue)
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
        public static readonly NotifyMeIdentifier Null = new NotifyMeIdentifier(-1L);

        public void BinaryWrite(BinaryWriterEx writer)
        {
            writer.Write(_nativeValue);
        }

        public static NotifyMeIdentifier BinaryRead(BinaryReaderEx reader)
        {
            // Expects exactly the Int64 that BinaryWrite put at this position; reading -1 gives
            // back a value equal to Null.
            return new NotifyMeIdentifier(reader.ReadInt64());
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
            // Requires a boxed NotifyMeIdentifier; a long or another identifier type with the same
            // number does not match.
            return obj is NotifyMeIdentifier && ((NotifyMeIdentifier)obj)._nativeValue == _nativeValue;
        }

        public static bool operator ==(NotifyMeIdentifier x, NotifyMeIdentifier y)
        {
            return x._nativeValue == y._nativeValue;
        }

        public static bool operator !=(NotifyMeIdentifier x, NotifyMeIdentifier y)
        {
            return x._nativeValue != y._nativeValue;
        }
    }
}
