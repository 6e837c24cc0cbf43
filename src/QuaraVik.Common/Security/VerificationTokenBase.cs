/*
 * Supplies the shared string form for verification tokens. Encrypt writes the subclass's
 * TokenType, the current UTC creation time and the subclass data into a Unicode binary payload and
 * returns it as Base64. Decrypt reverses this and reports blank input, a mismatched type tag or
 * any parse error as a ServiceResponse code rather than an exception. DecryptAndVerify adds an age
 * limit measured from the decoded creation time.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using QuaraVik.Common.IO;

namespace QuaraVik.Common.Security
{
    [Serializable()]
    public abstract class VerificationTokenBase
    {
        #region Schema Abstraction

        public abstract string TokenType
        {
            get;
        }
        protected abstract void WriteData(BinaryWriterEx writer);

        protected abstract void ReadData(BinaryReaderEx reader);

        #endregion

        #region Generalized Encryption/Decryption Routines

        private DateTime _CreatedTime;
        public DateTime CreatedTime
        {
            get { return _CreatedTime; }
            protected set { _CreatedTime = value; }
        }
        public ServiceResponse Encrypt(out string result)
        {
            result = null;
            // CreatedTime is stamped on every call, so encoding the same token twice gives
            // different strings and restarts its age.
            this.CreatedTime = DateTime.UtcNow;
            MemoryStream payload = new MemoryStream(250);
            BinaryWriterEx writer = new BinaryWriterEx(payload, System.Text.Encoding.Unicode);

            writer.Write(this.TokenType);
            writer.Write(this.CreatedTime);
            WriteData(writer);

            var response = ServiceResponse.OK;

            try
            {
                result = Convert.ToBase64String(payload.ToArray());
            }
            catch
            {
                response = ResponseCode.ERR_SVR_UnknownInternalError;
            }

            return response;
        }

        protected ServiceResponse Decrypt(string s)
        {
            if (String.IsNullOrWhiteSpace(s))
                return ResponseCode.ERR_CLI_SignupTokenInvalid;
            ServiceResponse result = ResponseCode.OK;
            try
            {
                byte[] payload = Convert.FromBase64String(s);
                MemoryStream reader = new MemoryStream(payload);
                BinaryReaderEx br = new BinaryReaderEx(reader, System.Text.Encoding.Unicode);
                // The tag is checked first so that a token of another type is reported as the
                // wrong type instead of being misread as this type's fields.
                if (br.ReadString() == this.TokenType)
                {
                    this.CreatedTime = br.ReadDateTime();
                    ReadData(br);
                    result = ServiceResponse.OK;
                    
                }
                else
                {
                    result = ResponseCode.ERR_SVR_VerificationTokenWrongType;
                }
            }
            catch (Exception)
            {
                // Any failure, including bad Base64, a truncated payload or an unsupported schema
                // version thrown from ReadData, becomes ERR_CLI_SignupTokenInvalid.
                result = ResponseCode.ERR_CLI_SignupTokenInvalid;
            }
            return result;
        }

        protected ServiceResponse DecryptAndVerify(string token, TimeSpan maximumAge)
        {
            ServiceResponse result = Decrypt(token);
            if (result.IsValid)
            {
                // A token expires only when it is strictly past the limit: one created at 10:00
                // with 2 hours allowed still returns OK when checked at exactly 12:00.
                if ((CreatedTime.Add(maximumAge)) < DateTime.UtcNow)
                    result = ResponseCode.ERR_CLI_SignupTokenExpired;
                else
                    result = ServiceResponse.OK;
            }
            return result;
        }

        #endregion
    }
}
