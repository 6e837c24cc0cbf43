using System;
using System.Linq;
using System.Text;

using QuaraVik.Common;
using QuaraVik.Common.IO;
using System.IO;

namespace QuaraVik.SystemLibrary.Security
{
    /// <summary>
    /// Carries the ids for a provider profile link; Encrypt and Decrypt turn it into a Base64
    /// string and back.
    /// </summary>
    public class ProviderProfileToken
    {
        #region Properties

        /// <summary>
        /// Gets the service profile ID.
        /// </summary>
        /// <value>The service profile ID.</value>
        public ServiceIdentifier ServiceProfileID { get; set; }

        /// <summary>
        /// Gets the provider user ID.
        /// </summary>
        /// <value>The provider user ID.</value>
        public ProviderIdentifier ProviderUserID { get; set; }

        /// <summary>
        /// Gets the response service id.
        /// </summary>
        /// <value>The response service id.</value>
        public ResponseServiceIdentifier ResponseServiceId { get; set; }

        /// <summary>
        /// Gets a value indicatin whether to attempt url friendly feature.
        /// </summary>
        /// <value><c>true</c> if [friendly URL]; otherwise, <c>false</c>.</value>
        public bool FriendlyURL { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The result is Base64 of the raw fields; Decrypt must read them in the same order and
        /// widths.
        /// </summary>
        public static ServiceResponse Encrypt(ProviderProfileToken item, out string result)
        {
            result = null;

            MemoryStream stream = new MemoryStream();
            BinaryWriterEx writer = new BinaryWriterEx(stream, Encoding.Unicode);
            // Field order is provider, service profile, response service, then the flag.
            // Reordering breaks decoding of strings made before the change.
            item.ProviderUserID.BinaryWrite(writer);
            item.ServiceProfileID.BinaryWrite(writer);
            item.ResponseServiceId.BinaryWrite(writer);
            // The flag is written as one trailing byte.
            writer.Write(item.FriendlyURL);

            ServiceResponse response = ServiceResponse.OK;
            try
            {
                // Only the Base64 step is guarded; exceptions while writing the fields propagate
                // to the caller.
                result = Convert.ToBase64String(stream.ToArray());
            }
            catch
            {
                response = ResponseCode.InternalServiceError;
            }

            return response;
        }

        public static ServiceResponse Decrypt(string s, out ProviderProfileToken item)
        {
            // item is never null on return, even on failure; after a failed read it may hold some
            // fields already set.
            item = new ProviderProfileToken();
            ServiceResponse response = ResponseCode.OK;
            // Null, empty or whitespace input is rejected before any decoding.
            if (string.IsNullOrWhiteSpace(s))
                return ResponseCode.UnpackingStreamDidNotMatchExpectation;

            // Malformed Base64 or a too-short stream ends as InternalServiceError; bytes after the
            // flag are ignored.
            try
            {
                MemoryStream stream = new MemoryStream(Convert.FromBase64String(s));
                BinaryReaderEx reader = new BinaryReaderEx(stream, Encoding.Unicode);

                item.ProviderUserID = ProviderIdentifier.BinaryRead(reader);
                item.ServiceProfileID = ServiceIdentifier.BinaryRead(reader);
                item.ResponseServiceId = ResponseServiceIdentifier.BinaryRead(reader);
                item.FriendlyURL = reader.ReadBoolean();

                response = ResponseCode.OK;
            }
            catch
            {
                response = ResponseCode.InternalServiceError;
            }

            return response;
        }
        #endregion

        #region ProviderProfileTokenDataSerializer
        /// <summary>
        /// Represents the base ProviderProfileTokenDataSerializer object.
        /// </summary>
        private abstract class ProviderProfileTokenDataSerializer : TypeSerializer<ProviderProfileToken>
        {
            #region StaticMethods
            /// <summary>
            /// Froms the byte array.
            /// </summary>
            /// <param name="versionedData">The versioned data.</param>
            /// <param name="item">The item.</param>
            public static void FromByteArray(
                byte[] versionedData,
                ProviderProfileToken item)
            {
                TypeSerializer<ProviderProfileToken>.Deserialize(Resolver, versionedData, item);
            }
            /// <summary>
            /// Binaries the write.
            /// </summary>
            /// <param name="writer">The writer.</param>
            /// <param name="item">The item.</param>
            public static void BinaryWrite(
                BinaryWriterEx writer,
                ProviderProfileToken item)
            {
                // Always writes with the current version; reads go through Resolver, which picks
                // by the stored version.
                CurrentVersion.Serialize(writer, item);
            }
            /// <summary>
            /// Binaries the read.
            /// </summary>
            /// <param name="reader">The reader.</param>
            /// <param name="item">The item.</param>
            public static void BinaryRead(
                BinaryReaderEx reader,
                ProviderProfileToken item)
            {
                TypeSerializer<ProviderProfileToken>.Deserialize(Resolver, reader, item);
            }
            #endregion

            /// <summary>
            /// Gets the current serializer.
            /// </summary>
            public static readonly ProviderProfileTokenDataSerializer CurrentVersion = new Version100();
            /// <summary>
            /// Gets the serializer resolver.
            /// </summary>
            private static readonly SerializerResolver Resolver = new SerializerResolver();
        }
        /// <summary>
        /// SerializerResolver
        /// </summary>
        private class SerializerResolver : ITypeSerializerResolver<ProviderProfileToken>
        {
            /// <summary>
            /// Gets the current version.
            /// </summary>
            public TypeSerializer<ProviderProfileToken> CurrentVersion
            {
                // Always hands back the Version100 instance held by the base class.
                get { return ProviderProfileTokenDataSerializer.CurrentVersion; }
            }
            /// <summary>
            /// Gets the serializer.
            /// </summary>
            /// <param name="version">The version.</param>
            /// <returns></returns>
            public TypeSerializer<ProviderProfileToken> GetSerializer(SchemaVersion version)
            {
                TypeSerializer<ProviderProfileToken> instance = null;

                // Only 1.0.0 is accepted; data tagged with any other version throws
                // InvalidOperationException.
                if (version.Equals(1, 0, 0))
                {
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
        /// Schema 1.0.0 holds provider id, service profile id and flag only. SerializeData and
        /// DeserializeData must keep the same order.
        /// </summary>
        private class Version100 : ProviderProfileTokenDataSerializer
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
            public override int GetBinarySizeHint(ProviderProfileToken item)
            {
                return 80;
            }
            /// <summary>
            /// Serializes the data.
            /// </summary>
            /// <param name="writer">The writer.</param>
            /// <param name="item">The item.</param>
            public override void SerializeData(BinaryWriterEx writer, ProviderProfileToken item)
            {
                item.ProviderUserID.BinaryWrite(writer);
                item.ServiceProfileID.BinaryWrite(writer);
                // ResponseServiceId is not part of this format, so DeserializeData leaves it as
                // the item already had it.
                writer.Write(item.FriendlyURL);
            }
            /// <summary>
            /// Deserializes the data.
            /// </summary>
            /// <param name="reader">The reader.</param>
            /// <param name="item">The item.</param>
            public override void DeserializeData(BinaryReaderEx reader, ProviderProfileToken item)
            {
                item.ProviderUserID = ProviderIdentifier.BinaryRead(reader);
                item.ServiceProfileID = ServiceIdentifier.BinaryRead(reader);
                item.FriendlyURL = reader.ReadBoolean();
            }
        }
        #endregion
    }
}
