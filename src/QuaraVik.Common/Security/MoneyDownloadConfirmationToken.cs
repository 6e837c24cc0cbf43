/*
 * Carries an amount, a currency, contact and account details and an associated user ID as a
 * verification token. VerificationTokenBase writes the "MDC" type tag and the creation time, then
 * calls WriteData and ReadData, which delegate to the nested versioned serializer so the fields
 * follow that header in the payload. The static Decrypt and DecryptAndVerify helpers build a fresh
 * token, let the base class parse the string, and return the token only when the response is
 * valid. DecryptAndVerify also rejects tokens older than 24 hours. GetBinarySizeHint estimates the
 * size from the current layout.
 */
using System;
using QuaraVik.Common.IO;
using System.Security.Cryptography;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;

namespace QuaraVik.Common.Security
{
    [Serializable()]
    public class MoneyDownloadConfirmationToken : VerificationTokenBase
    {
        /// <summary>
        /// The tag is written at the start of every payload and compared on decode, so changing it
        /// makes existing token strings fail with a wrong-type response.
        /// </summary>
        public override string TokenType
        {
            get { return "MDC"; }
        }

        #region Properties

        public Double Amount { get; set; }
        public CurrencyCode Currency { get; set; }

        public String EmailAddress { get; set; }
        public String RequestTime { get; set; }

        public String FullName { get; set; }
        public String PaypalAccount { get; set; }
        public UserIdentifier AssociatedUserID { get; set; }
        public String AccountType { get; set; }

        #endregion

        #region Schema Serialization Synchronization Inner Abstract Static Utility Class

        private abstract class MoneyDownloadConfirmationSerializer : TypeSerializer<MoneyDownloadConfirmationToken>
        {
            public static readonly MoneyDownloadConfirmationSerializer CurrentVersion
                 = new Version100();

            private static readonly SerializerResolver Resolver = new SerializerResolver();

            private class SerializerResolver : ITypeSerializerResolver<MoneyDownloadConfirmationToken>
            {
                public TypeSerializer<MoneyDownloadConfirmationToken> CurrentVersion
                {
                    get { return MoneyDownloadConfirmationSerializer.CurrentVersion; }
                }

                /// <summary>
                /// Only schema 1.0.0 resolves; other versions throw InvalidOperationException,
                /// which the base class Decrypt catches and reports as an invalid token.
                /// </summary>
                public TypeSerializer<MoneyDownloadConfirmationToken> GetSerializer(SchemaVersion version)
                {
                    TypeSerializer<MoneyDownloadConfirmationToken> value = null;
                    if (version.Equals(1, 0, 0))
                        value = MoneyDownloadConfirmationSerializer.CurrentVersion;
                    else
                        throw new InvalidOperationException("Schema version not supported.");

                    return value;
                }
            }

            public static void FromByteArray(byte[] versionedData, MoneyDownloadConfirmationToken item)
            {
                Deserialize(Resolver, versionedData, item);
            }

            public static void BinaryWrite(BinaryWriterEx writer, MoneyDownloadConfirmationToken item)
            {
               MoneyDownloadConfirmationSerializer.CurrentVersion.Serialize(writer, item);
            }

            public static void BinaryRead(BinaryReaderEx reader, MoneyDownloadConfirmationToken item)
            {
                Deserialize(Resolver, reader, item);
            }
        }

        private class Version100 : MoneyDownloadConfirmationSerializer
        {
            public override SchemaVersion Version
            {
                get { return new SchemaVersion(1, 0, 0); }
            }

            /// <summary>
            /// Returns 0 for null; otherwise it sums the length hints for the amount's string form,
            /// the currency code and the five string fields, then adds a fixed 16.
            /// </summary>
            public override int GetBinarySizeHint(MoneyDownloadConfirmationToken item)
            {
                if (item == null)
                    return 0;

                return BinaryWriterEx.GetLengthHint(item.Amount.ToString())
                        + BinaryWriterEx.GetLengthHint(item.Currency.Code)
                        + BinaryWriterEx.GetLengthHint(item.EmailAddress)
                        + BinaryWriterEx.GetLengthHint(item.RequestTime)
                        + BinaryWriterEx.GetLengthHint(item.FullName)
                        + BinaryWriterEx.GetLengthHint(item.PaypalAccount)
                        + BinaryWriterEx.GetLengthHint(item.AccountType)
                        + 16;
            }

            /// <summary>
            /// The field order here is the wire layout and must match DeserializeData: Amount as a
            /// double, the currency code, the five strings, then the user ID. Null strings are
            /// written as "", so they read back as empty rather than null.
            /// </summary>
            public override void SerializeData(BinaryWriterEx writer, MoneyDownloadConfirmationToken item)
            {
                writer.Write(item.Amount);
                writer.Write(item.Currency.Code ?? "");
                writer.Write(item.EmailAddress ?? "");
                writer.Write(item.RequestTime ?? "");
                writer.Write(item.FullName ?? "");
                writer.Write(item.PaypalAccount ?? "");
                writer.Write(item.AccountType ?? "");
                item.AssociatedUserID.BinaryWrite(writer);             
        }

            /// <summary>
            /// The currency comes back as its code string and is assigned straight to Currency,
            /// which relies on a conversion from string to CurrencyCode.
            /// </summary>
            public override void DeserializeData(BinaryReaderEx reader, MoneyDownloadConfirmationToken item)
            {
                item.Amount = reader.ReadDouble();
                item.Currency = reader.ReadString();
                item.EmailAddress = reader.ReadString();
                item.RequestTime = reader.ReadString();
                item.FullName = reader.ReadString();
                item.PaypalAccount = reader.ReadString();
                item.AccountType = reader.ReadString();
                item.AssociatedUserID = UserIdentifier.BinaryRead(reader);
            }
        }
        #endregion

        #region Schema Serialization And Deserialization Utility Routines

        /// <summary>
        /// Hook called by VerificationTokenBase.Encrypt after the type tag and creation time, so
        /// the versioned fields sit right after that header.
        /// </summary>
        protected override void WriteData(BinaryWriterEx writer)
        {
            MoneyDownloadConfirmationToken.MoneyDownloadConfirmationSerializer.BinaryWrite(writer, this);
        }

        /// <summary>
        /// Hook called by VerificationTokenBase.Decrypt only after the type tag has matched and the
        /// creation time has been read.
        /// </summary>
        protected override void ReadData(BinaryReaderEx reader)
        {
            MoneyDownloadConfirmationToken.MoneyDownloadConfirmationSerializer.BinaryRead(reader, this);
        }

        /// <summary>
        /// Writes only the versioned fields, without the type tag and creation time that Encrypt
        /// puts in front of them.
        /// </summary>
        public void BinaryWrite(BinaryWriterEx writer)
        {
            MoneyDownloadConfirmationSerializer.BinaryWrite(writer, this);
        }

        public static MoneyDownloadConfirmationToken BinaryRead(BinaryReaderEx reader)
        {
            MoneyDownloadConfirmationToken result = new MoneyDownloadConfirmationToken();
            MoneyDownloadConfirmationSerializer.BinaryRead(reader, result);
            
            return result;
        }
        #endregion

        #region Static Utility Routines which allow Encryption/Decryption Ops.

        /// <summary>
        /// Parses without any age check. The result stays null unless the response is valid, so
        /// callers must test the response before using it.
        /// </summary>
        public static ServiceResponse Decrypt(string token, out MoneyDownloadConfirmationToken result)
        {
            result = null;
            var token_ = new MoneyDownloadConfirmationToken();
            var response = token_.Decrypt(token);

            if (response.IsValid)
                result = token_;
            return response;
        }

        public static ServiceResponse DecryptAndVerify(string token, out MoneyDownloadConfirmationToken result)
        {
            result = null;
            var token_ = new MoneyDownloadConfirmationToken();
            // Tokens are accepted for 24 hours from CreatedTime. For example, one encrypted at
            // 09:00 still passes at 09:00 the next day and is rejected at any later instant.
            var response = token_.DecryptAndVerify(token, TimeSpan.FromHours(24));

            if (response.IsValid)
                result = token_;
            return response;
        }

        #endregion

        #region Static Utility Routines for prepping serialization storage

        public static int GetBinarySizeHint(MoneyDownloadConfirmationToken token)
        {
            return MoneyDownloadConfirmationSerializer.CurrentVersion.GetBinarySizeHint(token);
        }
        #endregion
    }
}
