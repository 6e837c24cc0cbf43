/*
 * Holds the sender and recipient names and email addresses for a meeting-join token and converts
 * them to and from a versioned binary form. Instance BinaryWrite always goes through the nested
 * serializer's current version. BinaryRead instead hands the reader to a resolver that picks a
 * serializer by the stored schema version. Version100 fixes the field order as sender email,
 * recipient email, sender name, recipient name, and reading must follow that same order.
 * GetBinarySizeHint lets callers size a buffer before writing.
 */
using System;
using QuaraVik.Common.IO;
using System.Security.Cryptography;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;

namespace QuaraVik.Common.Appointments
{
    [Serializable()]
    public class JoinMeetingToken
    {
        /// <summary>
        /// The email address of the creator of the token.
        /// </summary>
        public string SenderEmail { get; set; }

        /// <summary>
        /// The email address of the recipient of the token.
        /// </summary>
        public string RecipientEmail { get; set; }

        /// <summary>
        /// The name of sender
        /// </summary>
        public string SenderName { get; set; }

        /// <summary>
        /// The name of recipient
        /// </summary>
        public string RecipientName { get; set; }

        #region Schema Serialization Synchronization Inner Abstract Static Utility Class

        /// <summary>
        /// Nested base that holds the static entry points and the single current-version instance.
        /// Concrete layouts derive from it, so a new schema needs a new subclass plus a matching
        /// branch in the resolver.
        /// </summary>
        private abstract class JoinMeetingTokenDataSerializer : TypeSerializer<JoinMeetingToken>
        {
            public static readonly JoinMeetingTokenDataSerializer CurrentVersion
                 = new Version100();

            private static readonly SerializerResolver Resolver = new SerializerResolver();

            private class SerializerResolver : ITypeSerializerResolver<JoinMeetingToken>
            {
                public TypeSerializer<JoinMeetingToken> CurrentVersion
                {
                    get { return JoinMeetingTokenDataSerializer.CurrentVersion; }
                }

                public TypeSerializer<JoinMeetingToken> GetSerializer(SchemaVersion version)
                {
                    TypeSerializer<JoinMeetingToken> value = null;
                    // Only 1.0.0 is accepted; any other stored version throws
                    // InvalidOperationException, so data written in another layout cannot be read
                    // until a matching branch exists.
                    if (version.Equals(1, 0, 0))
                        value = JoinMeetingTokenDataSerializer.CurrentVersion;
                    else
                        throw new InvalidOperationException("Schema version not supported.");

                    return value;
                }
            }

            public static void FromByteArray(byte[] versionedData, JoinMeetingToken item)
            {
                Deserialize(Resolver, versionedData, item);
            }

            public static void BinaryWrite(BinaryWriterEx writer, JoinMeetingToken item)
            {
                JoinMeetingTokenDataSerializer.CurrentVersion.Serialize(writer, item);
            }

            public static void BinaryRead(BinaryReaderEx reader, JoinMeetingToken item)
            {
                Deserialize(Resolver, reader, item);
            }
        }

        private class Version100 : JoinMeetingTokenDataSerializer
        {
            public override SchemaVersion Version
            {
                get { return new SchemaVersion(1, 0, 0); }
            }

            /// <summary>
            /// Returns 0 for a null token; otherwise it returns the sum of the per-string length
            /// hints of the four fields that SerializeData writes.
            /// </summary>
            public override int GetBinarySizeHint(JoinMeetingToken item)
            {
                if (item == null)
                    return 0;

                return BinaryWriterEx.GetLengthHint(item.SenderEmail)
                        + BinaryWriterEx.GetLengthHint(item.RecipientEmail)
                        + BinaryWriterEx.GetLengthHint(item.SenderName)
                        + BinaryWriterEx.GetLengthHint(item.RecipientName);

            }

            /// <summary>
            /// Null properties are written as empty strings, so a round trip turns null into "".
            /// The order here must match DeserializeData exactly.
            /// </summary>
            public override void SerializeData(BinaryWriterEx writer, JoinMeetingToken item)
            {
                writer.Write(item.SenderEmail ?? "");
                writer.Write(item.RecipientEmail ?? "");
                writer.Write(item.SenderName ?? "");
                writer.Write(item.RecipientName ?? "");
            }

            public override void DeserializeData(BinaryReaderEx reader, JoinMeetingToken item)
            {
                item.SenderEmail = reader.ReadString();
                item.RecipientEmail = reader.ReadString();
                item.SenderName = reader.ReadString();
                item.RecipientName = reader.ReadString();
            }
        }
        #endregion

        #region Schema Serialization And Deserialization Utility Routines

        /// <summary>
        /// Always writes with the current schema version, whatever version this instance was read
        /// from.
        /// </summary>
        public void BinaryWrite(BinaryWriterEx writer)
        {
            JoinMeetingTokenDataSerializer.BinaryWrite(writer, this);
        }

        /// <summary>
        /// Creates an empty token and fills it in place from the reader; an unsupported schema
        /// version surfaces as the resolver's InvalidOperationException.
        /// </summary>
        public static JoinMeetingToken BinaryRead(BinaryReaderEx reader)
        {
            JoinMeetingToken result = new JoinMeetingToken();
            JoinMeetingTokenDataSerializer.BinaryRead(reader, result);

            return result;
        }
        #endregion

        #region Static Utility Routines for prepping serialization storage

        public static int GetBinarySizeHint(JoinMeetingToken token)
        {
            return JoinMeetingTokenDataSerializer.CurrentVersion.GetBinarySizeHint(token);
        }
        #endregion
    }
}
