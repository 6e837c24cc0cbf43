/*
 * Checks that reading a registration token from a stream whose first value is schema version 2.0.0
 * fails with an InvalidOperationException carrying a fixed message.
 */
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
        public void TypeSerializerRefusesAnUnknownSchemaVersion()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriterEx(stream, Encoding.Unicode);
            // Only the version is written, so the assertion on the message shows that the version
            // check is what throws.
            writer.Write(new SchemaVersion(2, 0, 0).ToDecimalForm());
            // Rewinds the stream so the reader starts at the version that was just written.
            stream.Position = 0;

            var error = Assert.Throws<InvalidOperationException>(
                () => RegistrationToken.BinaryRead(new BinaryReaderEx(stream, Encoding.Unicode)));
            Assert.Equal("Schema version not supported.", error.Message);
        }
    }
}
