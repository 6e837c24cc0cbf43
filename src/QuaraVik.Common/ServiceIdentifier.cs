/*
 * Wraps a 64-bit value as a typed service profile identifier, so it is kept apart from the other
 * identifier structs. Its equality, hashing and text use the raw number, and -1, exposed as Null,
 * means unassigned. BinaryWrite and BinaryRead move it through the project's binary streams as
 * that one number.
 */
using System;
using QuaraVik.Common.IO;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a service profile identifier.
    /// </summary>
    [Serializable]
    public struct ServiceIdentifier
    {
        long _nativeValue;

        public ServiceIdentifier(long nativeValue)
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
        public static readonly ServiceIdentifier Null = new ServiceIdentifier(-1L);

        /// <summary>
        /// Writes only the raw value, so BinaryRead's ReadInt64 must see a 64-bit integer here for
        /// a value such as 7 to come back as 7.
        /// </summary>
        public void BinaryWrite(BinaryWriterEx writer)
        {
            writer.Write(_nativeValue);
        }

        public static ServiceIdentifier BinaryRead(BinaryReaderEx reader)
        {
            return new ServiceIdentifier(reader.ReadInt64());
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
            return obj is ServiceIdentifier && ((ServiceIdentifier)obj)._nativeValue == _nativeValue;
        }

        /// <summary>
        /// Compares raw numbers, so Null equals any identifier constructed from -1.
        /// </summary>
        public static bool operator ==(ServiceIdentifier x, ServiceIdentifier y)
        {
            return x._nativeValue == y._nativeValue;
        }

        public static bool operator !=(ServiceIdentifier x, ServiceIdentifier y)
        {
            return x._nativeValue != y._nativeValue;
        }
    }
}
