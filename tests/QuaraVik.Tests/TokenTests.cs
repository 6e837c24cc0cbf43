/*
 * Round-trips several kinds of token through their encrypt and decrypt methods and checks that
 * each field comes back. For the verification tokens it also checks the error codes for a token of
 * another type, for text that is not a token, for a truncated token, and for a token older than
 * the allowed age. To get tokens with a chosen creation time, the tests write the raw field layout
 * with Write and hand the result to Decrypt. The tests show that Decrypt only reads a token, while
 * DecryptAndVerify also rejects old ones.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using QuaraVik.Common;
using QuaraVik.Common.Appointments;
using QuaraVik.Common.FriendlyUrl;
using QuaraVik.Common.IO;
using QuaraVik.Common.Security;
using QuaraVik.Common.Tickertape;
using QuaraVik.SystemLibrary.Security;
using Xunit;

namespace QuaraVik.Tests
{
    public class TokenTests
    {
        /// <summary>
        /// Twenty-five hours before the class is loaded, which is older than the 24-hour limit
        /// given at the reset password check and old enough to be refused as expired by the other
        /// verification tokens.
        /// </summary>
        static readonly DateTime Old = DateTime.UtcNow.AddHours(-25);

        /// <summary>
        /// Returns base64 of the raw bytes that the callback writes with a Unicode writer, giving a
        /// token string whose fields the test controls.
        /// </summary>
        static string Write(Action<BinaryWriterEx> write)
        {
            var stream = new MemoryStream();
            write(new BinaryWriterEx(stream, Encoding.Unicode));
            return Convert.ToBase64String(stream.ToArray());
        }

        /// <summary>
        /// Currency and country are given in lower case; the round trip compares them with
        /// upper-case codes.
        /// </summary>
        static RegistrationToken NewRegistration()
        {
            return new RegistrationToken
            {
                Title = "Dr", GivenName = "Ada", FamilyName = "Lovelace", Currency = "eur", Country = "no",
                EmailAddress = "ada@example.org", Password = "s3cret", TimeZoneID = "W. Europe Standard Time",
                AssociatedUserID = new UserIdentifier(4711)
            };
        }

        static MoneyDownloadConfirmationToken NewMoneyDownload()
        {
            return new MoneyDownloadConfirmationToken
            {
                Amount = 125.75, Currency = "NOK", EmailAddress = "pay@example.org", RequestTime = "2024-05-01 10:00",
                FullName = "Ola Nordmann", PaypalAccount = "ola@paypal", AccountType = "Provider",
                AssociatedUserID = new UserIdentifier(815)
            };
        }

        [Fact]
        public void RegistrationTokenRoundTrips()
        {
            var token = NewRegistration();
            string s;
            // ResponseCode.OK is converted to ServiceResponse so that it can be compared with the
            // returned response.
            Assert.Equal<ServiceResponse>(ResponseCode.OK, token.Encrypt(out s));

            RegistrationToken read;
            Assert.Equal<ServiceResponse>(ResponseCode.OK, RegistrationToken.Decrypt(s, out read));
            // A token created just now is within its allowed age, so verification also succeeds.
            Assert.Equal<ServiceResponse>(ResponseCode.OK, RegistrationToken.DecryptAndVerify(s, out read));
            // The creation time is set when the token is made and travels inside the token string.
            Assert.Equal(token.CreatedTime, read.CreatedTime);
            Assert.Equal(new object[] { "Dr", "Ada", "Lovelace", new CurrencyCode("EUR"), new CountryCode("NO"), "ada@example.org", "s3cret", "W. Europe Standard Time", new UserIdentifier(4711) },
                new object[] { read.Title, read.GivenName, read.FamilyName, read.Currency, read.Country, read.EmailAddress, read.Password, read.TimeZoneID, read.AssociatedUserID });
        }

        [Fact]
        public void MoneyDownloadConfirmationTokenRoundTrips()
        {
            var token = NewMoneyDownload();
            string s;
            Assert.Equal<ServiceResponse>(ResponseCode.OK, token.Encrypt(out s));

            MoneyDownloadConfirmationToken read;
            Assert.Equal<ServiceResponse>(ResponseCode.OK, MoneyDownloadConfirmationToken.Decrypt(s, out read));
            Assert.Equal<ServiceResponse>(ResponseCode.OK, MoneyDownloadConfirmationToken.DecryptAndVerify(s, out read));
            Assert.Equal(token.CreatedTime, read.CreatedTime);
            Assert.Equal(new object[] { 125.75, new CurrencyCode("NOK"), "pay@example.org", "2024-05-01 10:00", "Ola Nordmann", "ola@paypal", "Provider", new UserIdentifier(815) },
                new object[] { read.Amount, read.Currency, read.EmailAddress, read.RequestTime, read.FullName, read.PaypalAccount, read.AccountType, read.AssociatedUserID });
        }

        [Fact]
        public void VerificationTokensRefuseOtherTypesGarbageAndOldTokens()
        {
            string registration, moneyDownload;
            NewRegistration().Encrypt(out registration);
            NewMoneyDownload().Encrypt(out moneyDownload);
            RegistrationToken r;
            MoneyDownloadConfirmationToken m;

            // Each type refuses the other type's token with WrongType, and the out value is left
            // null.
            Assert.Equal<ServiceResponse>(ResponseCode.ERR_SVR_VerificationTokenWrongType, RegistrationToken.DecryptAndVerify(moneyDownload, out r));
            Assert.Equal<ServiceResponse>(ResponseCode.ERR_SVR_VerificationTokenWrongType, MoneyDownloadConfirmationToken.Decrypt(registration, out m));
            Assert.Null(r);
            Assert.Null(m);

            // Keeps the first 20 decoded bytes and encodes them again, so the input is still valid
            // base64 and the failure comes from the token content.
            Func<string, string> truncate = t => Convert.ToBase64String(Convert.FromBase64String(t).Take(20).ToArray());
            // An empty string, whitespace, and text that is not valid base64 are all refused with
            // the same code.
            foreach (var bad in new[] { "", "  ", "not a token!" })
            {
                Assert.Equal<ServiceResponse>(ResponseCode.ERR_CLI_SignupTokenInvalid, RegistrationToken.Decrypt(bad, out r));
                Assert.Equal<ServiceResponse>(ResponseCode.ERR_CLI_SignupTokenInvalid, MoneyDownloadConfirmationToken.DecryptAndVerify(bad, out m));
            }
            Assert.Equal<ServiceResponse>(ResponseCode.ERR_CLI_SignupTokenInvalid, RegistrationToken.DecryptAndVerify(truncate(registration), out r));
            Assert.Equal<ServiceResponse>(ResponseCode.ERR_CLI_SignupTokenInvalid, MoneyDownloadConfirmationToken.Decrypt(truncate(moneyDownload), out m));

            // Layout as read by Decrypt: a type tag string, the creation time, then the token
            // body; the tag differs between the two types.
            string oldRegistration = Write(w => { w.Write("IART"); w.Write(Old); NewRegistration().BinaryWrite(w); });
            string oldMoneyDownload = Write(w => { w.Write("MDC"); w.Write(Old); NewMoneyDownload().BinaryWrite(w); });
            // Decrypt does not check age, so the old token reads back with its old creation time.
            Assert.Equal<ServiceResponse>(ResponseCode.OK, RegistrationToken.Decrypt(oldRegistration, out r));
            Assert.Equal(Old, r.CreatedTime);
            Assert.Equal<ServiceResponse>(ResponseCode.ERR_CLI_SignupTokenExpired, RegistrationToken.DecryptAndVerify(oldRegistration, out r));
            Assert.Equal<ServiceResponse>(ResponseCode.ERR_CLI_SignupTokenExpired, MoneyDownloadConfirmationToken.DecryptAndVerify(oldMoneyDownload, out m));
            // After an expired verification, the out value is null.
            Assert.Null(r);
            Assert.Null(m);
        }

        [Fact]
        public void ResetPasswordTokenRoundTripsAndRefusesGarbageAndOldTokens()
        {
            var token = new ResetPasswordToken { ResetPasswordRequestID = new BigIdentifier(9001), UserName = "kari", Password = "n3w" };
            string s;
            Assert.Equal<ServiceResponse>(ResponseCode.OK, ResetPasswordToken.Encrypt(token, out s));

            ResetPasswordToken read;
            // The freshly made token is well within the one-hour limit.
            Assert.Equal<ServiceResponse>(ResponseCode.OK, ResetPasswordToken.DecryptAndVerify(s, TimeSpan.FromHours(1), out read));
            Assert.Equal(new BigIdentifier(9001), read.ResetPasswordRequestID);
            Assert.Equal("kari", read.UserName);
            Assert.Equal("n3w", read.Password);
            Assert.True(DateTime.UtcNow - read.CreatedTime < TimeSpan.FromMinutes(1));

            // This token's layout puts the creation time last, after the request ID, user name and
            // password.
            string old = Write(w => { new BigIdentifier(9001).BinaryWrite(w); w.Write("kari"); w.Write("n3w"); w.Write(Old); });
            Assert.Equal<ServiceResponse>(ResponseCode.OK, ResetPasswordToken.Decrypt(old, out read));
            Assert.Equal(Old, read.CreatedTime);
            // Created 25 hours ago, against a 24-hour limit, so verification answers
            // ExpirationFailed.
            Assert.Equal<ServiceResponse>(ResponseCode.ExpirationFailed, ResetPasswordToken.DecryptAndVerify(old, TimeSpan.FromHours(24), out read));
            // Unlike the registration tokens, garbage input here gives ServerError.
            Assert.Equal<ServiceResponse>(ResponseCode.ServerError, ResetPasswordToken.DecryptAndVerify("not a token!", TimeSpan.FromHours(24), out read));
            // Three zero bytes are valid base64 but still fail to read as a token.
            Assert.Equal<ServiceResponse>(ResponseCode.ServerError, ResetPasswordToken.Decrypt(Convert.ToBase64String(new byte[3]), out read));
        }

        [Fact]
        public void ProviderProfileTokenRoundTripsAndRefusesGarbage()
        {
            var token = new ProviderProfileToken
            {
                ProviderUserID = new ProviderIdentifier(31), ServiceProfileID = new ServiceIdentifier(32),
                ResponseServiceId = new ResponseServiceIdentifier(33), FriendlyURL = true
            };
            string s;
            Assert.Equal<ServiceResponse>(ResponseCode.OK, ProviderProfileToken.Encrypt(token, out s));

            ProviderProfileToken read;
            Assert.Equal<ServiceResponse>(ResponseCode.OK, ProviderProfileToken.Decrypt(s, out read));
            Assert.Equal(new ProviderIdentifier(31), read.ProviderUserID);
            Assert.Equal(new ServiceIdentifier(32), read.ServiceProfileID);
            Assert.Equal(new ResponseServiceIdentifier(33), read.ResponseServiceId);
            Assert.True(read.FriendlyURL);

            // Both text that is not base64 and eight zero bytes give InternalServiceError.
            Assert.Equal<ServiceResponse>(ResponseCode.InternalServiceError, ProviderProfileToken.Decrypt("not a token!", out read));
            Assert.Equal<ServiceResponse>(ResponseCode.InternalServiceError, ProviderProfileToken.Decrypt(Convert.ToBase64String(new byte[8]), out read));
        }

        [Fact]
        public void MailTokensRoundTrip()
        {
            // The three mail tokens are written one after another into a single stream and read
            // back in the same order.
            var stream = new MemoryStream();
            var writer = new BinaryWriterEx(stream, Encoding.Unicode);
            new JoinMeetingToken { SenderEmail = "a@x.org", RecipientEmail = "b@x.org", SenderName = "A", RecipientName = "B" }.BinaryWrite(writer);
            new TickertapeMailToken { SenderEmail = "c@x.org", RecipientEmail = "d@x.org", SenderName = "C", RecipientName = "D", Subject = "News", Body = "Hello" }.BinaryWrite(writer);
            new ProviderFriendlyUrlMailToken { SenderEmail = "e@x.org", RecipientEmail = "f@x.org", SenderName = "E", RecipientName = "F", Subject = "Url", Body = "Hi", friendlyUrl = "/ada" }.BinaryWrite(writer);

            stream.Position = 0;
            var reader = new BinaryReaderEx(stream, Encoding.Unicode);
            var join = JoinMeetingToken.BinaryRead(reader);
            var tickertape = TickertapeMailToken.BinaryRead(reader);
            var friendly = ProviderFriendlyUrlMailToken.BinaryRead(reader);
            // The reads end exactly at the end of the stream, so each token reads back exactly the
            // bytes it wrote.
            Assert.Equal(stream.Length, stream.Position);
            Assert.Equal(new[] { "a@x.org", "b@x.org", "A", "B" }, new[] { join.SenderEmail, join.RecipientEmail, join.SenderName, join.RecipientName });
            Assert.Equal(new[] { "c@x.org", "d@x.org", "C", "D", "News", "Hello" },
                new[] { tickertape.SenderEmail, tickertape.RecipientEmail, tickertape.SenderName, tickertape.RecipientName, tickertape.Subject, tickertape.Body });
            Assert.Equal(new[] { "e@x.org", "f@x.org", "E", "F", "Url", "Hi", "/ada" },
                new[] { friendly.SenderEmail, friendly.RecipientEmail, friendly.SenderName, friendly.RecipientName, friendly.Subject, friendly.Body, friendly.friendlyUrl });
        }
    }
}
