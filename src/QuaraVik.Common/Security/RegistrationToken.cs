/*
 * Holds registration details (title, names, currency, country, email, password, time zone and an
 * associated user id) as a VerificationTokenBase whose payload is written and read by a nested,
 * versioned serializer. The base-class hooks WriteData and ReadData and the public BinaryWrite and
 * BinaryRead all go through RegistrationTokenDataSerializer. That serializer always writes with
 * CurrentVersion and reads through a resolver keyed by schema version. The static Decrypt and
 * DecryptAndVerify fill a fresh token through the base-class instance methods and hand it out only
 * when the response is valid.
 */
using System;
using System.IO;
using QuaraVik.Common.IO;

namespace QuaraVik.Common.Security
{
    [Serializable]
    public class RegistrationToken : VerificationTokenBase
    {
        // Serialized fields
        private string m_Title;
        private string m_GivenName;
        private string m_FamilyName;
        private CurrencyCode m_Currency;
        private CountryCode m_Country;
        private string m_EmailAddress;
        private string m_Password;
        private string m_TimeZoneID;
        private UserIdentifier m_AssociatedUserID;

        public override String TokenType
        {
            get { return "IART"; }
        }

        public String Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        public String GivenName
        {
            get { return m_GivenName; }
            set { m_GivenName = value; }
        }

        public String FamilyName
        {
            get { return m_FamilyName; }
            set { m_FamilyName = value; }
        }

        public CurrencyCode Currency
        {
            get { return m_Currency; }
            set { m_Currency = value; }
        }

        public CountryCode Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }


        public String EmailAddress
        {
            get { return m_EmailAddress; }
            set { m_EmailAddress = value; }
        }

        public String Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        public String TimeZoneID
        {
            get { return m_TimeZoneID; }
            set { m_TimeZoneID = value; }
        }

        public UserIdentifier AssociatedUserID
        {
            get { return m_AssociatedUserID; }
            set { m_AssociatedUserID = value; }
        }



        #region BinaryWriter

        /// <summary>
        /// Overrides the VerificationTokenBase hook and writes the same payload as BinaryWrite, so
        /// both paths produce identical bytes.
        /// </summary>
        protected override void WriteData(BinaryWriterEx writer)
        {
            RegistrationTokenDataSerializer.BinaryWrite(writer, this);
        }

        /// <summary>
        /// Reads fields into this instance in the order WriteData wrote them, going through the
        /// same resolver as BinaryRead.
        /// </summary>
        protected override void ReadData(BinaryReaderEx reader)
        {
            RegistrationTokenDataSerializer.BinaryRead(reader, this);
        }

        public void BinaryWrite(BinaryWriterEx writer)
        {
            RegistrationTokenDataSerializer.BinaryWrite(writer, this);
        }

        /// <summary>
        /// Builds an empty token and lets the serializer fill it. A stored schema version other
        /// than 1.0.0 makes the resolver throw InvalidOperationException, which reaches the caller.
        /// </summary>
        public static RegistrationToken BinaryRead(BinaryReaderEx reader)
        {
            RegistrationToken item = new RegistrationToken();
            RegistrationTokenDataSerializer.BinaryRead(reader, item);
            return item;
        }

        /// <summary>
        /// Delegates to the current-version serializer, which returns 0 for a null token.
        /// </summary>
        public static Int32 GetBinarySizeHint(RegistrationToken token)
        {
            return RegistrationTokenDataSerializer.CurrentVersion.GetBinarySizeHint(token);
        }

        /// <summary>
        /// Hides the base static Decrypt with a typed variant. The out value stays null unless
        /// response.IsValid, so callers must check the response before using result.
        /// </summary>
        public static new ServiceResponse Decrypt(string token, out RegistrationToken result)
        {
            result = null;
            RegistrationToken temp = new RegistrationToken();
            ServiceResponse response = temp.Decrypt(token);

            if (response.IsValid)
                result = temp;

            return response;
        }

        public static new ServiceResponse DecryptAndVerify(string token, out RegistrationToken result)
        {
            result = null;
            RegistrationToken temp = new RegistrationToken();
            // The maximum age of 24 hours is fixed here and passed to the base-class check, so
            // changing the allowed age of registration tokens means changing this value.
            ServiceResponse response = temp.DecryptAndVerify(token, TimeSpan.FromHours(24));

            if (response.IsValid)
                result = temp;

            return response;
        }

        /// <summary>
        /// Writing always uses CurrentVersion, while reading passes Resolver to Deserialize so the
        /// stored SchemaVersion selects the matching subclass. A new schema needs a new subclass,
        /// CurrentVersion pointing at it, and a branch in GetSerializer for each older version that
        /// must still be read.
        /// </summary>
        private abstract class RegistrationTokenDataSerializer : TypeSerializer<RegistrationToken>
        {
            public static readonly RegistrationTokenDataSerializer CurrentVersion = new Version100();
            private static readonly SerializerResolver Resolver = new SerializerResolver();

            private class SerializerResolver : ITypeSerializerResolver<RegistrationToken>
            {
                public TypeSerializer<RegistrationToken> CurrentVersion
                {
                    get { return RegistrationTokenDataSerializer.CurrentVersion; }
                }

                public TypeSerializer<RegistrationToken> GetSerializer(SchemaVersion version)
                {
                    TypeSerializer<RegistrationToken> serializer = null;

                    // Only 1.0.0 is accepted. Any other version throws rather than returning null,
                    // so data in an unknown format fails at once instead of being misread.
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

            /// <summary>
            /// Reads from a byte array that carries its own version data, using the same resolver
            /// as BinaryRead.
            /// </summary>
            public static void FromByteArray(Byte[] versionedData, RegistrationToken item)
            {
                Deserialize(Resolver, versionedData, item);
            }

            public static void BinaryWrite(BinaryWriterEx writer, RegistrationToken item)
            {
                CurrentVersion.Serialize(writer, item);
            }

            public static void BinaryRead(BinaryReaderEx reader, RegistrationToken item)
            {
                Deserialize(Resolver, reader, item);
            }

            private class Version100 : RegistrationTokenDataSerializer
            {
                public override SchemaVersion Version
                {
                    get
                    {
                        return new SchemaVersion(1, 0, 0);
                    }
                }

                /// <summary>
                /// Sums the length hints of the eight string fields, including the currency and
                /// country codes, and adds a fixed 16.
                /// </summary>
                public override int GetBinarySizeHint(RegistrationToken item)
                {
                    if (item == null)
                        return 0;

                    return BinaryWriterEx.GetLengthHint(item.Title) +
                            BinaryWriterEx.GetLengthHint(item.GivenName) +
                            BinaryWriterEx.GetLengthHint(item.FamilyName) +
                            BinaryWriterEx.GetLengthHint(item.Currency.Code) +
                            BinaryWriterEx.GetLengthHint(item.Country.Code) +
                            BinaryWriterEx.GetLengthHint(item.EmailAddress) +
                            BinaryWriterEx.GetLengthHint(item.Password) +
                            BinaryWriterEx.GetLengthHint(item.TimeZoneID) +
                            16;
                }

                /// <summary>
                /// The field order here is the wire format and must match DeserializeData exactly.
                /// Null strings are written as "", so a null Title comes back as an empty string
                /// after a round trip.
                /// </summary>
                public override void SerializeData(BinaryWriterEx writer, RegistrationToken item)
                {
                    writer.Write(item.Title ?? "");
                    writer.Write(item.GivenName ?? "");
                    writer.Write(item.FamilyName ?? "");
                    writer.Write(item.Currency.Code ?? "");
                    writer.Write(item.Country.Code ?? "");
                    writer.Write(item.EmailAddress ?? "");
                    writer.Write(item.Password ?? "");
                    writer.Write(item.TimeZoneID ?? "");
                    item.AssociatedUserID.BinaryWrite(writer);
                }

                public override void DeserializeData(BinaryReaderEx reader, RegistrationToken item)
                {
                    item.Title = reader.ReadString();
                    item.GivenName = reader.ReadString();
                    item.FamilyName = reader.ReadString();
                    // Assigning a string to Currency and Country relies on implicit conversions
                    // from string to CurrencyCode and CountryCode.
                    item.Currency = reader.ReadString();
                    item.Country = reader.ReadString();
                    item.EmailAddress = reader.ReadString();
                    item.Password = reader.ReadString();
                    item.TimeZoneID = reader.ReadString();
                    // Read last because SerializeData writes it last, using UserIdentifier's own
                    // binary format.
                    item.AssociatedUserID = UserIdentifier.BinaryRead(reader);
                }
            }
        }
        #endregion
    }
}
