/*
 * Gives an appointment quote a versioned binary form. BinaryWrite writes through CurrentVersion,
 * which puts the 1.0.0 schema version first, and BinaryRead reads that version back and asks the
 * resolver for the matching serializer. Only 1.0.0 is accepted on read.
 */
using System;
using QuaraVik.Common.IO;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents the fees quoted to a seeker for an appointment.
    /// </summary>
    public class AppointmentQuote
    {
        public abstract class Serializer : TypeSerializer<AppointmentQuote>
        {
            public static readonly Serializer CurrentVersion = new Version100();
            private static readonly SerializerResolver Resolver = new SerializerResolver();

            private class SerializerResolver : ITypeSerializerResolver<AppointmentQuote>
            {
                public TypeSerializer<AppointmentQuote> CurrentVersion
                {
                    // Serializer.CurrentVersion is read at each call rather than captured, so the
                    // order of the two static fields does not matter.
                    get { return Serializer.CurrentVersion; }
                }

                public TypeSerializer<AppointmentQuote> GetSerializer(SchemaVersion version)
                {
                    // Any other version, older or newer, throws InvalidOperationException rather
                    // than being read with a guessed layout. Adding a version means a new
                    // Serializer subclass and a matching case here.
                    if (!version.Equals(1, 0, 0))
                        throw new InvalidOperationException(EnvironmentMessage.SchemaVersionNotSupported);
                    return CurrentVersion;
                }
            }

            public static void BinaryWrite(BinaryWriterEx writer, AppointmentQuote item)
            {
                CurrentVersion.Serialize(writer, item);
            }

            public static void BinaryRead(BinaryReaderEx reader, AppointmentQuote item)
            {
                // Fills the caller's existing item in place rather than returning a new one.
                Deserialize(Resolver, reader, item);
            }

            private class Version100 : Serializer
            {
                public override SchemaVersion Version
                {
                    get { return new SchemaVersion(1, 0, 0); }
                }

                public override int GetBinarySizeHint(AppointmentQuote item)
                {
                    return 8;
                }

                /// <summary>
                /// Writes nothing after the version, so a 1.0.0 record is the version alone.
                /// </summary>
                public override void SerializeData(BinaryWriterEx writer, AppointmentQuote item)
                {
                }

                public override void DeserializeData(BinaryReaderEx reader, AppointmentQuote item)
                {
                }
            }
        }
    }
}
