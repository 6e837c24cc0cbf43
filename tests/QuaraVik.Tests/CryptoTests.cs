/*
 * Tests CryptoUtils symmetric encryption, salted hashing and byte comparison, the CryptoKeyCache
 * lookups, and PasswordGenerator's generation, assignment and checking of passwords. Each test
 * builds its own inputs and checks results through the public methods. The CryptoKeyCache test
 * depends on a current VerificationToken key being available.
 */
using System;
using System.Linq;
using System.Text;
using QuaraVik.Common;
using QuaraVik.Common.Security;
using Xunit;

namespace QuaraVik.Tests
{
    public class CryptoTests
    {
        const SymmetricEncryptionAlgorithm Aes = SymmetricEncryptionAlgorithm.AES256;

        [Fact]
        public void Aes256RoundTripsThroughAllThreeEncryptForms()
        {
            // The text is 32 ASCII characters, so it encodes to exactly two 16-byte AES blocks.
            var plain = Encoding.UTF8.GetBytes("thirty-two bytes of plain text!!");
            // A 32-byte key for AES-256 and a 16-byte IV, one AES block.
            var key = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
            var iV = Enumerable.Range(100, 16).Select(i => (byte)i).ToArray();
            byte[] keyIV, newIV, newKey;

            // Three forms: caller key and IV; caller key with the IV returned; key and IV both
            // generated and returned.
            var withKeyAndIV = CryptoUtils.Encrypt(Aes, key, iV, plain);
            var withKey = CryptoUtils.Encrypt(Aes, key, plain, out keyIV);
            var withNothing = CryptoUtils.Encrypt(Aes, plain, out newIV, out newKey);

            // 32 input bytes come out as 48, one whole extra 16-byte block.
            Assert.Equal(48, withKeyAndIV.Length);
            Assert.NotEqual(plain, withKeyAndIV.Take(32).ToArray());
            Assert.Equal(plain, CryptoUtils.Decrypt(Aes, withKeyAndIV, iV, key));
            Assert.Equal(plain, CryptoUtils.Decrypt(Aes, withKey, keyIV, key));
            Assert.Equal(32, newKey.Length);
            Assert.Equal(plain, CryptoUtils.Decrypt(Aes, withNothing, newIV, newKey));
            // Decrypting with a different IV must not give back the plaintext.
            Assert.NotEqual(plain, CryptoUtils.Decrypt(Aes, withKeyAndIV, new byte[16], key));
        }

        [Fact]
        public void SaltedHashVerifiesOnlyTheRightInput()
        {
            var hash = CryptoUtils.GenerateSaltedHash(HashAlgorithm.SHA512, "correct horse", Encoding.Unicode);
            var again = CryptoUtils.GenerateSaltedHash(HashAlgorithm.SHA512, "correct horse", Encoding.Unicode);

            // 80 bytes is a 16-byte salt plus the 64-byte SHA-512 digest.
            Assert.Equal(16 + 64, hash.Length);
            // Two hashes of the same input differ because each call salts differently, yet both
            // verify below.
            Assert.False(CryptoUtils.BinaryCompare(hash, again));
            Assert.True(CryptoUtils.VerifySaltedHash(HashAlgorithm.SHA512, "correct horse", Encoding.Unicode, hash));
            Assert.True(CryptoUtils.VerifySaltedHash(HashAlgorithm.SHA512, "correct horse", Encoding.Unicode, again));
            // A one-character case change fails, so the comparison is case-sensitive.
            Assert.False(CryptoUtils.VerifySaltedHash(HashAlgorithm.SHA512, "correct horsE", Encoding.Unicode, hash));
            // The byte overload with Unicode-encoded bytes matches the string form that used
            // Encoding.Unicode.
            Assert.True(CryptoUtils.VerifySaltedHash(HashAlgorithm.SHA512, Encoding.Unicode.GetBytes("correct horse"), hash));
        }

        [Fact]
        public void BinaryCompareComparesContentAndRanges()
        {
            Assert.True(CryptoUtils.BinaryCompare(new byte[] { 1, 2, 3 }, new byte[] { 1, 2, 3 }));
            Assert.False(CryptoUtils.BinaryCompare(new byte[] { 1, 2, 3 }, new byte[] { 1, 2, 4 }));
            // Arrays of different length are unequal even when one is a prefix of the other.
            Assert.False(CryptoUtils.BinaryCompare(new byte[] { 1, 2 }, new byte[] { 1, 2, 3 }));
            // Two nulls count as equal, but an empty array and null do not.
            Assert.True(CryptoUtils.BinaryCompare(null, null));
            Assert.False(CryptoUtils.BinaryCompare(new byte[0], null));
            // Compares 3 bytes starting at offset 1 of the first array and offset 0 of the second:
            // {1,2,3} against {1,2,3}.
            Assert.True(CryptoUtils.BinaryCompare(new byte[] { 9, 1, 2, 3 }, 1, new byte[] { 1, 2, 3, 8 }, 0, 3));
            Assert.False(CryptoUtils.BinaryCompare(new byte[] { 9, 1, 2, 3 }, 1, new byte[] { 1, 2, 4, 8 }, 0, 3));
            // Offset 1 plus count 3 runs past a 3-byte array, which throws instead of comparing
            // fewer bytes.
            Assert.Throws<ArgumentOutOfRangeException>(() => CryptoUtils.BinaryCompare(new byte[3], 1, new byte[3], 0, 3));
        }

        [Fact]
        public void CryptoKeyCacheServesTheCurrentKeyOnly()
        {
            CryptoKey current, byId;
            // ResponseCode values are compared as ServiceResponse, so they convert implicitly to
            // it.
            Assert.Equal<ServiceResponse>(ResponseCode.OK, CryptoKeyCache.GetCurrent(CryptoKeyType.VerificationToken, out current));
            Assert.Equal(32, current.GetData().Length);
            Assert.Equal<ServiceResponse>(ResponseCode.OK, CryptoKeyCache.Get(current.ID, out byId));
            // Looking up the current key by its ID returns the same instance.
            Assert.Same(current, byId);

            // The next ID is not a known key, and the out value is set to null on failure.
            Assert.Equal<ServiceResponse>(ResponseCode.KeyCacheInvalidIDSupplied, CryptoKeyCache.Get(new BigIdentifier(current.ID.NativeValue + 1), out byId));
            Assert.Null(byId);
            // 99 is not a defined key type; the failure code differs from the one for an unknown
            // ID.
            Assert.Equal<ServiceResponse>(ResponseCode.KeyCacheUnrecognizedKeytype, CryptoKeyCache.GetCurrent((CryptoKeyType)99, out current));
            Assert.Null(current);
        }

        [Fact]
        public void GeneratedPasswordsHaveTheLengthAndCharactersAsked()
        {
            var hex = PasswordGenerator.GeneratePassword(PasswordGenerator.HexCharacterMap, 200);
            var standard = PasswordGenerator.GeneratePassword(PasswordGenerator.MaxLength);

            Assert.Equal(200, hex.Length);
            Assert.All(hex, c => Assert.Contains(c, PasswordGenerator.HexCharacterMap));
            Assert.Equal(PasswordGenerator.MaxLength, standard.Length);
            Assert.All(standard, c => Assert.Contains(c, PasswordGenerator.DefaultCharacterMap));
            // More than 10 distinct characters in a MaxLength password is a loose check that the
            // output is not one repeated character.
            Assert.True(standard.Distinct().Count() > 10);
        }

        [Fact]
        public void GeneratePasswordHandlesZeroAndRefusesOutOfRangeLengths()
        {
            // Zero gives an empty string; below zero, above MaxLength, or a character map longer
            // than MaxCharacterMapLength throws.
            Assert.Equal("", PasswordGenerator.GeneratePassword(0));
            Assert.Throws<ArgumentOutOfRangeException>(() => PasswordGenerator.GeneratePassword(-1));
            Assert.Throws<ArgumentOutOfRangeException>(() => PasswordGenerator.GeneratePassword(PasswordGenerator.MaxLength + 1));
            Assert.Throws<ArgumentException>(() => PasswordGenerator.GeneratePassword(new string('x', PasswordGenerator.MaxCharacterMapLength + 1), 8));
        }

        [Fact]
        public void AssignedPasswordAuthenticates()
        {
            var principal = new ApplicationPrincipal();
            PasswordGenerator.AssignPassword(principal, "Tr0ub4dor&3");

            // AssignPassword stores the Salted scheme and its hash in the principal; the three
            // checks below read them back.
            Assert.Equal(PasswordScheme.Salted, principal.PasswordScheme);
            Assert.Equal<ServiceResponse>(ResponseCode.OK, PasswordGenerator.Authenticate(principal, "Tr0ub4dor&3"));
            Assert.Equal<ServiceResponse>(ResponseCode.OK, PasswordGenerator.VerifyPassword("Tr0ub4dor&3", principal));
            // The byte form is given Unicode-encoded bytes along with the stored scheme and
            // password.
            Assert.Equal<ServiceResponse>(ResponseCode.OK, PasswordGenerator.VerifyPassword(Encoding.Unicode.GetBytes("Tr0ub4dor&3"), principal.PasswordScheme, principal.Password));
        }

        [Fact]
        public void WrongPasswordAndLockedOutPrincipalAreRefused()
        {
            var principal = new ApplicationPrincipal();
            PasswordGenerator.AssignPassword(principal, "Tr0ub4dor&3");

            // A case change, an empty string and a wrong byte input all give PasswordMatchError.
            Assert.Equal<ServiceResponse>(ResponseCode.PasswordMatchError, PasswordGenerator.Authenticate(principal, "tr0ub4dor&3"));
            Assert.Equal<ServiceResponse>(ResponseCode.PasswordMatchError, PasswordGenerator.VerifyPassword("", principal));
            Assert.Equal<ServiceResponse>(ResponseCode.PasswordMatchError, PasswordGenerator.VerifyPassword(Encoding.Unicode.GetBytes("wrong"), principal.PasswordScheme, principal.Password));

            // With IsLockedOut set, even the right password is refused, with a lockout code
            // instead of a match error.
            principal.IsLockedOut = true;
            Assert.Equal<ServiceResponse>(ResponseCode.LockedOutAccountUnverified, PasswordGenerator.Authenticate(principal, "Tr0ub4dor&3"));
        }
    }
}
