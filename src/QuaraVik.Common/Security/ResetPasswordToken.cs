/*
 * Carries a reset-password request id, a user name, a password and a creation time, and turns them
 * into a Base64 string and back. Encrypt writes the fields with a Unicode BinaryWriterEx and
 * Base64-encodes the bytes. Decrypt reverses that, and DecryptAndVerify adds an age check against
 * the creation time read from the string. A nested versioned serializer offers a second,
 * schema-versioned binary form through BinaryWrite and BinaryRead. In both forms the stored time
 * is the UTC clock at the moment of writing, not the CreatedTime property.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using QuaraVik.Common.IO;

namespace QuaraVik.Common.Security
{
    [Serializable]
    public class ResetPasswordToken
    {
        // Serialized fields
        private BigIdentifier m_ResetPasswordRequestID;
        private string m_UserName;
        private string m_Password;
        private DateTime m_CreatedTime;

        /// <summary>
        /// Gets or sets the reset password request ID of this token.
        /// </summary>
        public BigIdentifier ResetPasswordRequestID
        {
            get { return m_ResetPasswordRequestID; }
            set { m_ResetPasswordRequestID = value; }
        }

        /// <summary>
        /// Gets or sets the required username of this token.
        /// </summary>
        public String UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        /// <summary>
        /// Gets or sets the required password of this token.
        /// </summary>
        public String Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        /// <summary>
        /// Gets or sets the creation time for this token.
        /// </summary>
        public DateTime CreatedTime
        {
            get { return m_CreatedTime; }
            protected set { m_CreatedTime = value; }
        }

        /// <summary>
        /// The field order must match Decrypt: request id, user name, password, then the current
        /// UTC time, which becomes CreatedTime when read back. The stream starts at 80 bytes and
        /// grows as needed. An exception during Base64 conversion yields ServerError with result
        /// left null; exceptions thrown while writing the fields are not caught here.
        /// </summary>
        public static ServiceResponse Encrypt(ResetPasswordToken item, out String result)
        {
            result = null;
            MemoryStream output = new MemoryStream(80);

            BinaryWriterEx writer = new BinaryWriterEx(output, Encoding.Unicode);

            item.ResetPasswordRequestID.BinaryWrite(writer);
            writer.Write(item.UserName);
            writer.Write(item.Password);
            writer.Write(DateTime.UtcNow);

            ServiceResponse response = ServiceResponse.OK;
            try
            {
                result = Convert.ToBase64String(output.ToArray());
            }
            catch
            {
                response = ResponseCode.ServerError;
            }

            return response;
        }

        /// <summary>
        /// item is always a new instance, even when the response is an error, so callers must check
        /// the response rather than testing item for null.
        /// </summary>
        public static ServiceResponse Decrypt(String s, out ResetPasswordToken item)
        {
            // Create the new item in which to store the decrypted data.
            item = new ResetPasswordToken();

            // Assume that the operation will be successful
            ServiceResponse response = ResponseCode.OK;

            // Simply check that the input string isn't null
            if (String.IsNullOrWhiteSpace(s))
                return ResponseCode.ArgumentInvalid;

            // Attempt to convert the string into a byte[]
            try
            {
                MemoryStream input = new MemoryStream(Convert.FromBase64String(s));
                BinaryReaderEx reader = new BinaryReaderEx(input, Encoding.Unicode);

                // Reads in the order Encrypt wrote. A malformed Base64 string, truncated data or
                // any other read failure lands in the catch and becomes ServerError.
                item.ResetPasswordRequestID = BigIdentifier.BinaryRead(reader);
                item.UserName = reader.ReadString();
                item.Password = reader.ReadString();
                item.CreatedTime = reader.ReadDateTime();

                response = ResponseCode.OK;
            }
            catch
            {
                response = ResponseCode.ServerError;
            }

            return response;
        }

        /// <summary>
        /// Expiry is strict. With CreatedTime at 10:00 UTC and maximumAge of 1 hour, a check at
        /// 10:59 or at exactly 11:00 returns OK, and a check at 11:01 returns ExpirationFailed. A
        /// failed Decrypt response is returned unchanged.
        /// </summary>
        public static ServiceResponse DecryptAndVerify(String token, TimeSpan maximumAge, out ResetPasswordToken item)
        {
            ServiceResponse response = Decrypt(token, out item);

            if (response.IsValid)
            {
                response = (item.CreatedTime.Add(maximumAge) < DateTime.UtcNow) ? ResponseCode.ExpirationFailed : ResponseCode.OK;
            }
            return response;
        }

        #region BinaryWriter

        public void BinaryWrite(QuaraVik.Common.IO.BinaryWriterEx writer)
        {
            ResetPasswordTokenDataSerializer.BinaryWrite(writer, this);
        }

        public static ResetPasswordToken BinaryRead(QuaraVik.Common.IO.BinaryReaderEx reader)
        {
            ResetPasswordToken item = new ResetPasswordToken();
            ResetPasswordTokenDataSerializer.BinaryRead(reader, item);
            return item;
        }

        /// <summary>
        /// Writes with CurrentVersion and reads through Resolver, which accepts only 1.0.0 and
        /// throws InvalidOperationException for any other version.
        /// </summary>
        private abstract class ResetPasswordTokenDataSerializer : TypeSerializer<ResetPasswordToken>
        {
            public static readonly ResetPasswordTokenDataSerializer CurrentVersion = new Version100();
            private static readonly SerializerResolver Resolver = new SerializerResolver();

            private class SerializerResolver : ITypeSerializerResolver<ResetPasswordToken>
            {
                public TypeSerializer<ResetPasswordToken> CurrentVersion
                {
                    get { return ResetPasswordTokenDataSerializer.CurrentVersion; }
                }

                public TypeSerializer<ResetPasswordToken> GetSerializer(SchemaVersion version)
                {
                    TypeSerializer<ResetPasswordToken> serializer = null;

                    if (version.Equals(1, 0, 0))
                    {
                        serializer = CurrentVersion;
                    }

                    else
                    {
                        throw new InvalidOperationException("Schema version not supported.");
                    }

                    return serializer;
                }
            }

            public static void FromByteArray(Byte[] versionedData, ResetPasswordToken item)
            {
                Deserialize(Resolver, versionedData, item);
            }

            public static void BinaryWrite(BinaryWriterEx writer, ResetPasswordToken item)
            {
                CurrentVersion.Serialize(writer, item);
            }

            public static void BinaryRead(BinaryReaderEx reader, ResetPasswordToken item)
            {
                Deserialize(Resolver, reader, item);
            }

            private class Version100 : ResetPasswordTokenDataSerializer
            {
                public override SchemaVersion Version
                {
                    get
                    {
                        return new SchemaVersion(1, 0, 0);
                    }
                }

                /// <summary>
                /// Returns a fixed 250 whatever the item contains.
                /// </summary>
                public override int GetBinarySizeHint(ResetPasswordToken item)
                {
                    return 250;
                }

                /// <summary>
                /// Uses the same field order as Encrypt, but nulls become "". The time written is
                /// DateTime.UtcNow, so BinaryRead sets CreatedTime to the serialization time rather
                /// than to the item's CreatedTime.
                /// </summary>
                public override void SerializeData(BinaryWriterEx writer, ResetPasswordToken item)
                {
                    item.ResetPasswordRequestID.BinaryWrite(writer);
                    writer.Write(item.UserName ?? "");
                    writer.Write(item.Password ?? "");
                    writer.Write(DateTime.UtcNow);
                }

                /// <summary>
                /// CreatedTime has a protected setter, which is reachable here because this class
                /// is nested inside ResetPasswordToken.
                /// </summary>
                public override void DeserializeData(BinaryReaderEx reader, ResetPasswordToken item)
                {
                    item.ResetPasswordRequestID = BigIdentifier.BinaryRead(reader);
                    item.UserName = reader.ReadString();
                    item.Password = reader.ReadString();
                    item.CreatedTime = reader.ReadDateTime();
                }
            }
        }
        #endregion
    }
}
