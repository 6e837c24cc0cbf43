using System;
using QuaraVik.Common.IO;

namespace QuaraVik.Common.Tickertape
{
    /// <summary>
    /// Mail payload carried on the tickertape, with a versioned binary form. PrincipalID is neither
    /// written nor read by the serializer, so a token from BinaryRead keeps its default
    /// PrincipalID.
    /// </summary>
    public class TickertapeMailToken
    {
        #region Properties
        /// <summary>
        /// Gets the principal unique identifier.
        /// </summary>
        /// <value>The principal unique identifier.</value>
        public UserIdentifier PrincipalID { get; set; }

        /// <summary>
        /// Gets or Sets the Sender Email
        /// </summary>
        public string SenderEmail { get; set; }

        /// <summary>
        /// Gets or sets the recipient email.
        /// </summary>
        /// <value>The recipient email.</value>
        public string RecipientEmail { get; set; }

        /// <summary>
        /// Gets or sets the name of the sender.
        /// </summary>
        /// <value>The name of the sender.</value>
        public string SenderName { get; set; }

        /// <summary>
        /// Gets or sets the name of the recipient.
        /// </summary>
        /// <value>The name of the recipient.</value>
        public string RecipientName { get; set; }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>The subject.</value>
        public string Subject { get; set; }

        /// <summary>
        /// Gets or sets the body.
        /// </summary>
        /// <value>The body.</value>
        public string Body { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Binaries the write.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public void BinaryWrite(BinaryWriterEx writer)
        {
            // Always writes with the current schema version, so only readers whose resolver knows
            // that version can read the output.
            TickertapeMailTokenDataSerializer.BinaryWrite(writer, this);
        }

        /// <summary>
        /// Binaries the read.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public static TickertapeMailToken BinaryRead(BinaryReaderEx reader)
        {
            // A fresh token is filled in place by the serializer picked for the stored version,
            // and every serialized string field is overwritten.
            TickertapeMailToken token = new TickertapeMailToken();
            TickertapeMailTokenDataSerializer.BinaryRead(reader, token);
            return token;
        }


        /// <summary>
        /// Gets the size of the binary size hint.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        public static int GetBinarySizeHint(TickertapeMailToken token)
        {
            // The hint comes from the current version only and counts just the six string fields.
            return TickertapeMailTokenDataSerializer.CurrentVersion.GetBinarySizeHint(token);
        }
        #endregion
        #region TickertapeMailTokenDataSerializer

        /// <summary>
        /// Represents the base TickertapeMailTokenDataSerializer object.
        /// </summary>
        private abstract class TickertapeMailTokenDataSerializer : TypeSerializer<TickertapeMailToken>
        {
            #region StaticMethods
            /// <summary>
            /// Froms the byte array.
            /// </summary>
            /// <param name="versionedData">The versioned data.</param>
            /// <param name="item">The item.</param>
            public static void FromByteArray(
                byte[] versionedData,
                TickertapeMailToken item)
            {
                // Resolver maps the stored schema version to the serializer that reads it.
                TypeSerializer<TickertapeMailToken>.Deserialize(Resolver, versionedData, item);
            }
            /// <summary>
            /// Binaries the write.
            /// </summary>
            /// <param name="writer">The writer.</param>
            /// <param name="item">The item.</param>
            public static void BinaryWrite(
                BinaryWriterEx writer,
                TickertapeMailToken item)
            {
                // Writing never consults Resolver; the current version is used unconditionally.
                CurrentVersion.Serialize(writer, item);
            }
            /// <summary>
            /// Binaries the read.
            /// </summary>
            /// <param name="reader">The reader.</param>
            /// <param name="item">The item.</param>
            public static void BinaryRead(
                BinaryReaderEx reader,
                TickertapeMailToken item)
            {
                TypeSerializer<TickertapeMailToken>.Deserialize(Resolver, reader, item);
            }
            #endregion

            /// <summary>
            /// Gets the current serializer.
            /// </summary>
            public static readonly TickertapeMailTokenDataSerializer CurrentVersion = new Version100();
            /// <summary>
            /// Gets the serializer resolver.
            /// </summary>
            private static readonly SerializerResolver Resolver = new SerializerResolver();
        }
        /// <summary>
        /// SerializerResolver
        /// </summary>
        private class SerializerResolver : 
            ITypeSerializerResolver<TickertapeMailToken>
        {
            /// <summary>
            /// Gets the current version.
            /// </summary>
            public TypeSerializer<TickertapeMailToken> CurrentVersion
            {
                get { return TickertapeMailTokenDataSerializer.CurrentVersion; }
            }
            /// <summary>
            /// Gets the serializer.
            /// </summary>
            /// <param name="version">The version.</param>
            /// <returns></returns>
            public TypeSerializer<TickertapeMailToken> GetSerializer(SchemaVersion version)
            {
                TypeSerializer<TickertapeMailToken> instance = null;

                // Only 1.0.0 is accepted and any other version throws, so each new schema version
                // needs its own serializer class and its own branch here.
                if (version.Equals(1, 0, 0))
                {
                    // This works only while Version100 is current. Once a newer serializer becomes
                    // CurrentVersion, 1.0.0 data must still map to Version100, or old data would
                    // be read with the new layout.
                    instance = CurrentVersion;
                }
                else
                {
                    throw new InvalidOperationException("Schema version not supported.");
                }

                return instance;
            }
        }
        /// <summary>
        /// Layout of schema 1.0.0: six length-prefixed strings in a fixed order, with no field
        /// tags.
        /// </summary>
        private class Version100 : TickertapeMailTokenDataSerializer
        {
            #region Overrides
            /// <summary>
            /// Gets the version.
            /// </summary>
            /// <value>The version.</value>
            public override SchemaVersion Version
            {
                get { return new SchemaVersion(1, 0, 0); }
            }
            #endregion
            /// <summary>
            /// Gets the size of the binary size hint.
            /// </summary>
            /// <param name="item">The item.</param>
            /// <returns></returns>
            public override int GetBinarySizeHint(TickertapeMailToken item)
            {
                // A null item gives a hint of 0 rather than throwing.
                if (item == null)
                    return 0;

                return
                    BinaryWriterEx.GetLengthHint(item.SenderEmail) +
                    BinaryWriterEx.GetLengthHint(item.RecipientEmail) +
                    BinaryWriterEx.GetLengthHint(item.SenderName) +
                    BinaryWriterEx.GetLengthHint(item.RecipientName) +
                    BinaryWriterEx.GetLengthHint(item.Subject) +
                    BinaryWriterEx.GetLengthHint(item.Body);
            }
            /// <summary>
            /// Serializes the data.
            /// </summary>
            /// <param name="writer">The writer.</param>
            /// <param name="item">The item.</param>
            public override void SerializeData(BinaryWriterEx writer, TickertapeMailToken item)
            {
                // Nulls are written as empty strings, so a null field comes back as "" after a
                // round trip.
                writer.Write(item.SenderEmail ?? "");
                writer.Write(item.RecipientEmail ?? "");
                writer.Write(item.SenderName ?? "");
                writer.Write(item.RecipientName ?? "");
                writer.Write(item.Subject ?? "");
                writer.Write(item.Body ?? "");
            }
            /// <summary>
            /// Deserializes the data.
            /// </summary>
            /// <param name="reader">The reader.</param>
            /// <param name="item">The item.</param>
            public override void DeserializeData(BinaryReaderEx reader, TickertapeMailToken item)
            {
                // The read order must match the write order in SerializeData exactly. With no
                // field tags, swapping two lines silently swaps the values.
                item.SenderEmail = reader.ReadString();
                item.RecipientEmail = reader.ReadString();
                item.SenderName = reader.ReadString();
                item.RecipientName = reader.ReadString();
                item.Subject = reader.ReadString();
                item.Body = reader.ReadString();
            }
        }
        #endregion
    }
}
