using System;
using System.IO;
using System.Text;

namespace QuaraVik.Common.IO
{
    /// <summary>
    /// Extends <see cref="BinaryWriter"/> with the types the system serializes. Writes go straight to the base stream.
    /// </summary>
    public class BinaryWriterEx : BinaryWriter
    {
        public BinaryWriterEx(Stream output, Encoding encoding)
            : base(output, encoding)
        {
        }

        /// <summary>
        /// Writes the exact ticks and the kind of a date/time.
        /// </summary>
        public void Write(DateTime value)
        {
            Write(value.Ticks);
            Write((byte)value.Kind);
        }

        public void Write(TimeSpan value)
        {
            Write(value.Ticks);
        }

        public void WriteCompressedInt32(int value)
        {
            Write7BitEncodedInt(value);
        }

        /// <summary>
        /// Estimates the serialized length of a string, allowing for the length prefix.
        /// </summary>
        public static int GetLengthHint(string value)
        {
            return 5 + (value == null ? 0 : value.Length * 2);
        }
    }
}
