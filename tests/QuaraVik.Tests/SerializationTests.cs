using System;
using System.IO;
using System.Text;
using QuaraVik.Common;
using QuaraVik.Common.IO;
using QuaraVik.Common.Security;
using Xunit;

namespace QuaraVik.Tests
{
    public class SerializationTests
    {
        [Fact]
        public void WriterAndReaderPairsAreExactInverses()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriterEx(stream, Encoding.Unicode);
            var local = new DateTime(2024, 3, 31, 2, 30, 0, DateTimeKind.Local).AddTicks(7);
            var utc = new DateTime(2024, 10, 27, 1, 0, 0, DateTimeKind.Utc);
            writer.Write(local);
            writer.Write(utc);
            writer.Write(TimeSpan.FromTicks(-123456789));
            writer.WriteCompressedInt32(300);
            writer.WriteCompressedInt32(-1);

            stream.Position = 0;
            var reader = new BinaryReaderEx(stream, Encoding.Unicode);
            var readLocal = reader.ReadDateTime();
            var readUtc = reader.ReadDateTime();
            Assert.Equal(local.Ticks, readLocal.Ticks);
            Assert.Equal(DateTimeKind.Local, readLocal.Kind);
            Assert.Equal(utc.Ticks, readUtc.Ticks);
            Assert.Equal(DateTimeKind.Utc, readUtc.Kind);
            Assert.Equal(TimeSpan.FromTicks(-123456789), reader.ReadTimeSpan());
            Assert.Equal(300, reader.ReadCompressedInt32());
            Assert.Equal(-1, reader.ReadCompressedInt32());
            Assert.Equal(stream.Length, stream.Position);
        }

        [Fact]
        public void TypeSerializerRefusesAnUnknownSchemaVersion()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriterEx(stream, Encoding.Unicode);
            writer.Write(new SchemaVersion(2, 0, 0).ToDecimalForm());
            stream.Position = 0;

            var error = Assert.Throws<InvalidOperationException>(
                () => RegistrationToken.BinaryRead(new BinaryReaderEx(stream, Encoding.Unicode)));
            Assert.Equal("Schema version not supported.", error.Message);
        }
    }
}
