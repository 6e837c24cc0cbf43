/*
 * Holds the sender, recipient, subject, body and friendly URL of a mail message and converts them
 * to and from a versioned binary form. The public BinaryWrite, BinaryRead and GetBinarySizeHint
 * methods all delegate to a private nested serializer. Its CurrentVersion instance (Version100)
 * writes seven strings in a fixed order. Reading goes through TypeSerializer.Deserialize with a
 * resolver that maps schema version 1.0.0 to that same instance and throws for any other version.
 * A round trip changes null strings to empty ones.
 */
using System;

namespace QuaraVik.Common.FriendlyUrl
{
    public partial class ProviderFriendlyUrlMailToken
    {
        /// <summary>
        /// Version100 neither writes nor reads this property, so a token returned by BinaryRead
        /// keeps its default PrincipalID.
        /// </summary>
        public UserIdentifier PrincipalID { get; set; }

        public string SenderEmail { get; set; }
        public string RecipientEmail { get; set; }
        public string SenderName { get; set; }
        public string RecipientName { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }

        public string friendlyUrl { get; set; }
    }

    public partial class ProviderFriendlyUrlMailToken
    {
        /// <summary>
        /// Always writes with CurrentVersion, whatever schema version the token was originally read
        /// from.
        /// </summary>
        public void BinaryWrite(QuaraVik.Common.IO.BinaryWriterEx writer)
        {
            ProviderFriendlyUrlMailTokenDataSerializer.BinaryWrite(writer, this);
        }

        /// <summary>
        /// Starts from an empty token. The resolver then picks the field layout from the schema
        /// version found in the reader, so data tagged with any version other than 1.0.0 raises
        /// InvalidOperationException.
        /// </summary>
        public static ProviderFriendlyUrlMailToken BinaryRead(QuaraVik.Common.IO.BinaryReaderEx reader)
        {
            ProviderFriendlyUrlMailToken token = new ProviderFriendlyUrlMailToken();
            ProviderFriendlyUrlMailTokenDataSerializer.BinaryRead(reader, token);
            return token;
        }

        /// <summary>
        /// Returns 0 for a null token; otherwise it is the sum of the hints for the seven written
        /// strings.
        /// </summary>
        public static int GetBinarySizeHint(ProviderFriendlyUrlMailToken token)
        {
            return ProviderFriendlyUrlMailTokenDataSerializer.CurrentVersion.GetBinarySizeHint(token);
        }

        #region PersistedAttribute Serialization

        private abstract class ProviderFriendlyUrlMailTokenDataSerializer : QuaraVik.Common.IO.TypeSerializer<ProviderFriendlyUrlMailToken>
        {

            /// <summary>
            /// Uses the same resolver as BinaryRead, for data already held in a byte array rather
            /// than a stream.
            /// </summary>
            public static void FromByteArray(byte[] versionedData, ProviderFriendlyUrlMailToken item)
            {
                QuaraVik.Common.IO.TypeSerializer<ProviderFriendlyUrlMailToken>.Deserialize(
                    Resolver,
                    versionedData,
                    item);
            }

            #region BinaryWriter/BinaryReader

            public static void BinaryWrite(QuaraVik.Common.IO.BinaryWriterEx writer, ProviderFriendlyUrlMailToken item)
            {
                CurrentVersion.Serialize(writer, item);
            }

            public static void BinaryRead(QuaraVik.Common.IO.BinaryReaderEx reader, ProviderFriendlyUrlMailToken item)
            {
                QuaraVik.Common.IO.TypeSerializer<ProviderFriendlyUrlMailToken>.Deserialize(
                    Resolver,
                    reader,
                    item);
            }

            #endregion

            protected ProviderFriendlyUrlMailTokenDataSerializer() { }

            /// <summary>
            /// Both writing and the 1.0.0 read branch use this single instance. To change the
            /// layout, add a new subclass and assign it here, and make the 1.0.0 branch return the
            /// old layout instead of CurrentVersion.
            /// </summary>
            public static readonly ProviderFriendlyUrlMailTokenDataSerializer CurrentVersion = new Version100();

            private static readonly SerializerResolver Resolver = new SerializerResolver();

            private class SerializerResolver : QuaraVik.Common.IO.ITypeSerializerResolver<ProviderFriendlyUrlMailToken>
            {
                public QuaraVik.Common.IO.TypeSerializer<ProviderFriendlyUrlMailToken> CurrentVersion
                {
                    get
                    {
                        return ProviderFriendlyUrlMailTokenDataSerializer.CurrentVersion;
                    }
                }

                public QuaraVik.Common.IO.TypeSerializer<ProviderFriendlyUrlMailToken> GetSerializer(SchemaVersion version)
                {
                    QuaraVik.Common.IO.TypeSerializer<ProviderFriendlyUrlMailToken> ret = null;
                    // The only version accepted; every other version reaches the throw below.
                    if (version.Equals(1, 0, 0))
                    {
                        ret = ProviderFriendlyUrlMailTokenDataSerializer.CurrentVersion;
                    }
                    else
                    {
                        throw new InvalidOperationException("Schema version not supported.");
                    }
                    return ret;
                }
            }

            private class Version100 : ProviderFriendlyUrlMailTokenDataSerializer
            {
                public override SchemaVersion Version { get { return new SchemaVersion(1, 0, 0); } }

                public override int GetBinarySizeHint(ProviderFriendlyUrlMailToken item)
                {
                    // A null item contributes nothing to a size estimate.
                    if (item == null) return 0;
                    return
                        QuaraVik.Common.IO.BinaryWriterEx.GetLengthHint(item.SenderEmail) +
                        QuaraVik.Common.IO.BinaryWriterEx.GetLengthHint(item.RecipientEmail) +
                        QuaraVik.Common.IO.BinaryWriterEx.GetLengthHint(item.SenderName) +
                        QuaraVik.Common.IO.BinaryWriterEx.GetLengthHint(item.RecipientName) +
                        QuaraVik.Common.IO.BinaryWriterEx.GetLengthHint(item.Subject) +
                        QuaraVik.Common.IO.BinaryWriterEx.GetLengthHint(item.Body) +
                        QuaraVik.Common.IO.BinaryWriterEx.GetLengthHint(item.friendlyUrl);
                }


                public override void SerializeData(QuaraVik.Common.IO.BinaryWriterEx writer, ProviderFriendlyUrlMailToken item)
                {
                    // Null strings are written as "". For example, a token with Subject null comes
                    // back from BinaryRead with Subject equal to "", not null.
                    writer.Write(item.SenderEmail ?? "");
                    writer.Write(item.RecipientEmail ?? "");
                    writer.Write(item.SenderName ?? "");
                    writer.Write(item.RecipientName ?? "");
                    writer.Write(item.Subject ?? "");
                    writer.Write(item.Body ?? "");
                    writer.Write(item.friendlyUrl ?? "");
                }


                /// <summary>
                /// The reads must keep exactly the order used in SerializeData, because the stream
                /// holds the strings without field names.
                /// </summary>
                public override void DeserializeData(QuaraVik.Common.IO.BinaryReaderEx reader, ProviderFriendlyUrlMailToken item)
                {
                    item.SenderEmail = reader.ReadString();
                    item.RecipientEmail = reader.ReadString();
                    item.SenderName = reader.ReadString();
                    item.RecipientName = reader.ReadString();
                    item.Subject = reader.ReadString();
                    item.Body = reader.ReadString();
                    item.friendlyUrl = reader.ReadString();
                }
            }
        }

        #endregion
    }
}
