/*
 * Typed wrapper for an external meeting number stored as a signed 64-bit value, with -1 meaning
 * unassigned. Binary write and read move the bare value, and equality, hashing and text follow it.
 */
using System;
using QuaraVik.Common.IO;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents an external meeting identifier.
    /// </summary>
    [Serializable]
    public struct ExternalMeetingIdentifier
    {
        /// <summary>
        /// default(ExternalMeetingIdentifier) holds 0 and is not IsNull; only -1, as in Null, is
        /// unassigned.
        /// </summary>
        long _nativeValue;

        public ExternalMeetingIdentifier(long nativeValue)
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
        public static readonly ExternalMeetingIdentifier Null = new ExternalMeetingIdentifier(-1L);

        public void BinaryWrite(BinaryWriterEx writer)
        {
            // Writes eight little-endian bytes through BinaryWriter.Write(long). BinaryRead,
            // reading an Int64 at the same position, restores the identical value, including -1
            // for Null.
            writer.Write(_nativeValue);
        }

        public static ExternalMeetingIdentifier BinaryRead(BinaryReaderEx reader)
        {
            return new ExternalMeetingIdentifier(reader.ReadInt64());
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
            // A boxed value of any other type does not match, even another identifier type holding
            // the same number.
            return obj is ExternalMeetingIdentifier && ((ExternalMeetingIdentifier)obj)._nativeValue == _nativeValue;
        }

        public static bool operator ==(ExternalMeetingIdentifier x, ExternalMeetingIdentifier y)
        {
            return x._nativeValue == y._nativeValue;
        }

        public static bool operator !=(ExternalMeetingIdentifier x, ExternalMeetingIdentifier y)
        {
            return x._nativeValue != y._nativeValue;
        }
    }
}
