/*
 * Adds to BinaryReader the extra value types that BinaryWriterEx writes, read back in the same
 * byte order.
 */
using System;
using System.IO;
using System.Text;

namespace QuaraVik.Common.IO
{
    /// <summary>
    /// Extends <see cref="BinaryReader"/> with the types written by <see cref="BinaryWriterEx"/>.
    /// </summary>
    public class BinaryReaderEx : BinaryReader
    {
        public BinaryReaderEx(Stream input, Encoding encoding)
            : base(input, encoding)
        {
        }

        public DateTime ReadDateTime()
        {
            long ticks = ReadInt64();
            // Reads the ticks first, then one byte for the kind, matching
            // BinaryWriterEx.Write(DateTime).
            return new DateTime(ticks, (DateTimeKind)ReadByte());
        }

        public TimeSpan ReadTimeSpan()
        {
            return new TimeSpan(ReadInt64());
        }

        public int ReadCompressedInt32()
        {
            // Exposes the base 7-bit reader; for example, 300 arrives as the bytes 0xAC 0x02.
            return Read7BitEncodedInt();
        }
    }
}
