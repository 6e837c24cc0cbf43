/*
 * Wraps a signed 64-bit row version, with -1 as unassigned. It is written and read as a bare
 * eight-byte value, and it compares, hashes and prints by that number.
 */
using System;
using QuaraVik.Common.IO;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents the row version of a stored entity.
    /// </summary>
    [Serializable]
    public struct EntityVersion
    {
        /// <summary>
        /// A default-constructed version holds 0, which counts as assigned, so unassigned versions
        /// must be set to Null.
        /// </summary>
        long _nativeValue;

        public EntityVersion(long nativeValue)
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
        public static readonly EntityVersion Null = new EntityVersion(-1L);

        public void BinaryWrite(BinaryWriterEx writer)
        {
            // No length or version is written first, so the reader must call BinaryRead at exactly
            // this point to get the same eight bytes back.
            writer.Write(_nativeValue);
        }

        public static EntityVersion BinaryRead(BinaryReaderEx reader)
        {
            return new EntityVersion(reader.ReadInt64());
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
            return obj is EntityVersion && ((EntityVersion)obj)._nativeValue == _nativeValue;
        }

        /// <summary>
        /// Uses the same test as Equals, so == and Equals never disagree for two versions.
        /// </summary>
        public static bool operator ==(EntityVersion x, EntityVersion y)
        {
            return x._nativeValue == y._nativeValue;
        }

        public static bool operator !=(EntityVersion x, EntityVersion y)
        {
            return x._nativeValue != y._nativeValue;
        }
    }
}
