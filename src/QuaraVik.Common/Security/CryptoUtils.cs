/*
 * Provides salted hashing and verification, AES-256 CBC encryption and decryption, and byte-array
 * comparison. A salted hash is laid out as the salt followed by the digest of salt plus input.
 * Verification takes the salt back from the front of a stored hash, rehashes, and compares the
 * result with the stored digest tail. The three Encrypt overloads differ only in whether the
 * caller supplies the IV and key or receives generated ones. The two factory methods map selector
 * values to framework instances, which each caller disposes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using QuaraVik.Common.IO;

namespace QuaraVik.Common.Security
{
    public static class CryptoUtils
    {
        // Private Constants
        //
        //   a) SaltSize: size for salted-hash SALT in bytes

        private const int SaltSize = 16;


        // Public Methods
        //
        // [GenerateSaltedHash]
        //   1) Generate a salt of saltSize.
        //   2) Create byte array of size <salt.length + input.length>
        //   3) Copy salt to byte-array
        //   4) Hash byte-array
        //   5) Copy hash to byte-array

        /// <summary>
        /// Hashes the  <see cref="input"/> using the specified <see cref="algorithm"/> encoded with <see cref="encoding"/>.
        /// </summary>
        /// <param name="algorithm">Hash algorithm to use</param>
        /// <param name="input">String to hash</param>
        /// <param name="encoding">Encoding of string</param>
        /// <returns>Hash of string</returns>
        public static byte[] GenerateSaltedHash(HashAlgorithm algorithm, String input, Encoding encoding)
        {
            // Encodes the string and hands the temporary byte array to the byte overload, which
            // zeroes it.
            return GenerateSaltedHash(algorithm, encoding.GetBytes(input));
        }

        public static byte[] GenerateSaltedHash(HashAlgorithm algorithm, byte[] input)
        {
            byte[] salt = new byte[SaltSize];
            using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
            {
                // GetNonZeroBytes fills all 16 salt bytes with random values and leaves none of
                // them zero.
                random.GetNonZeroBytes(salt);
            }

            byte[] saltedInput = new byte[salt.Length + input.Length];
            salt.CopyTo(saltedInput, 0);
            // The next statement zeroes the caller's input array after this copy, so its contents
            // are gone once the method returns.
            input.CopyTo(saltedInput, salt.Length);
            // Clear raw input from memory
            Array.Clear(input, 0, input.Length); 

            using (System.Security.Cryptography.HashAlgorithm hashAlgorithm = GetHashAlgorithm(algorithm))
            {
                // The input variable is reused for the digest, and saltedInput is rebuilt as salt
                // plus digest, which is the returned value.
                input = hashAlgorithm.ComputeHash(saltedInput);

                saltedInput = new byte[salt.Length + input.Length];
                salt.CopyTo(saltedInput, 0);
                input.CopyTo(saltedInput, salt.Length);
            }

            return saltedInput;
        }

        // [VerifySaltedHash]
        //   1) Create byte array of size <salt.length + input.length>
        //   2) Copy salt from original hash to new byte-array
        //   3) Hash new byte-array with salt
        //   4) Compare result with original hash

        /// <summary>
        /// Attempts to verify the <see cref="input"/> when hashed with the specified <see cref="algorithm"/> and encoded with <see cref="encoding"/> 
        /// equal to the specified byte-array hash.
        /// </summary>
        /// <param name="algorithm">Algorithm to use</param>
        /// <param name="input">String to hash</param>
        /// <param name="encoding">Encoding of string</param>
        /// <param name="hash">Hash to verify as equal</param>
        /// <returns>True if the <paramref name="input"/> generates an equal <paramref name="hash"/>, otherwise false</returns>
        public static bool VerifySaltedHash(HashAlgorithm algorithm, String input, Encoding encoding, byte[] hash)
        {
            return VerifySaltedHash(algorithm, encoding.GetBytes(input), hash);
        }

        public static bool VerifySaltedHash(HashAlgorithm algorithm, byte[] input, byte[] hash)
        {
            byte[] verificationHash = null;
            int saltStart;

            using (System.Security.Cryptography.HashAlgorithm hashAlgorithm = GetHashAlgorithm(algorithm))
            {
                // HashSize is in bits, so >> 3 gives bytes; for an 80-byte SHA512 hash, saltStart
                // = 80 - 64 = 16, the salt length.
                saltStart = hash.Length - (hashAlgorithm.HashSize >> 3);
                verificationHash = new byte[saltStart + input.Length];
                // Copies the leading saltStart bytes, which are the salt, then appends the
                // candidate input; the caller's input array is zeroed afterwards, as in
                // GenerateSaltedHash.
                Array.Copy(hash, verificationHash, saltStart);
                Array.Copy(input, 0, verificationHash, saltStart, input.Length);
                // Clear raw input from memory
                Array.Clear(input, 0, input.Length);
                verificationHash = hashAlgorithm.ComputeHash(verificationHash);
            }

            // Compares the stored digest, which begins at saltStart, with the fresh digest over
            // the full digest length.
            return CryptoUtils.BinaryCompare(hash, saltStart, verificationHash, 0, verificationHash.Length);
        }

        public static byte[] Encrypt(SymmetricEncryptionAlgorithm algorithm, byte[] key, byte[] iV, byte[] input)
        {
            byte[] output;

            using (SymmetricAlgorithm symmetricAlgorithm = GetSymmetricAlgorithm(algorithm, iV, key))
            {
                // BlockSize is in bits; for AES it is 128, so blockBytes is 16.
                int blockBytes = symmetricAlgorithm.BlockSize >> 3;
                // With the default PKCS7 padding the ciphertext fills whole blocks, with an extra
                // full block when the input is already aligned: 20 bytes gives 1 + 1 = 2 blocks
                // (32 bytes), 16 bytes also gives 2 blocks, and 0 bytes gives 1.
                int blocks = 1 + (input.Length / blockBytes);
                output = new byte[blocks * blockBytes];

                // The stream wraps the preallocated array at a fixed size, so the encryptor writes
                // directly into output.
                MemoryStream ms = new MemoryStream(output);
                using (CryptoStream cs = new CryptoStream(ms, symmetricAlgorithm.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                    cs.FlushFinalBlock();
                    cs.Clear();
                }
                symmetricAlgorithm.Clear();
            }
            return output;
        }

        public static byte[] Encrypt(SymmetricEncryptionAlgorithm algorithm, byte[] key, byte[] input, out byte[] iV)
        {
            byte[] output;

            using (SymmetricAlgorithm symmetricAlgorithm = GetSymmetricAlgorithm(algorithm, null, key))
            {
                // The algorithm generates an IV when none was supplied, and it is returned so the
                // caller can pass it to Decrypt with the same key.
                iV = symmetricAlgorithm.IV;
                symmetricAlgorithm.Key = key;

                int blockBytes = symmetricAlgorithm.BlockSize >> 3;
                int blocks = 1 + (input.Length / blockBytes);

                output = new byte[blocks * blockBytes];

                MemoryStream ms = new MemoryStream(output);
                using (CryptoStream cs = new CryptoStream(ms, symmetricAlgorithm.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                    cs.FlushFinalBlock();
                    cs.Clear();
                }

                symmetricAlgorithm.Clear();
            }
            return output;
        }

        public static byte[] Encrypt(SymmetricEncryptionAlgorithm algorithm, byte[] input, out byte[] iV, out byte[] key)
        {
            byte[] output;

            using (SymmetricAlgorithm symmetricAlgorithm = GetSymmetricAlgorithm(algorithm, null, null))
            {
                // Both the IV and the key are generated by the algorithm and handed back; the
                // caller needs both to call Decrypt.
                iV = symmetricAlgorithm.IV;
                key = symmetricAlgorithm.Key;

                int blockBytes = symmetricAlgorithm.BlockSize >> 3;
                int blocks = 1 + (input.Length / blockBytes);
                output = new byte[blocks * blockBytes];

                MemoryStream ms = new MemoryStream(output);
                using (CryptoStream cs = new CryptoStream(ms, symmetricAlgorithm.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                    cs.FlushFinalBlock();
                    cs.Clear();
                }
                symmetricAlgorithm.Clear();
            }
            return output;
        }

        public static byte[] Decrypt(SymmetricEncryptionAlgorithm algorithm, byte[] input, byte[] iV, byte[] key)
        {
            byte[] output;

            using (SymmetricAlgorithm symmetricAlgorithm = GetSymmetricAlgorithm(algorithm, iV, key))
            {
                // The stream starts with input.Length as its capacity and can grow; plaintext
                // after padding removal is never longer than the ciphertext.
                MemoryStream ms = new MemoryStream(input.Length);
                using (CryptoStream cs = new CryptoStream(ms, symmetricAlgorithm.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                    cs.FlushFinalBlock();
                    cs.Clear();
                }

                symmetricAlgorithm.Clear();

                // ToArray still works after the CryptoStream has closed the MemoryStream, and it
                // returns only the bytes written, with the padding already removed.
                output = ms.ToArray();
            }

            return output;
        }

        // Factories

        private static System.Security.Cryptography.HashAlgorithm GetHashAlgorithm(HashAlgorithm algorithm)
        {
            // The HashAlgorithm parameter is a selector switched on here, and the framework type
            // is written with its full namespace to tell the two apart. Only SHA512 is mapped;
            // every other value throws ArgumentException.
            switch (algorithm)
            {
                case HashAlgorithm.SHA512:
                    return new SHA512Managed();

                default:
                    throw new ArgumentException(string.Format("PasswordHashAlgorithm \"{0}\" not supported.", algorithm), "algorithm");
            }
        }

        private static SymmetricAlgorithm GetSymmetricAlgorithm(SymmetricEncryptionAlgorithm algorithm, byte[] iV, byte[] key)
        {
            switch (algorithm)
            {
                case SymmetricEncryptionAlgorithm.AES256:
                    // KeySize and CBC mode are set before any supplied IV or key is applied; a
                    // null IV or key leaves the value the algorithm generates itself.
                    SymmetricAlgorithm symmetricAlgorithm = new AesManaged();
                    symmetricAlgorithm.KeySize = 256;
                    symmetricAlgorithm.Mode = CipherMode.CBC;

                    if (iV != null) symmetricAlgorithm.IV = iV;
                    if (key != null) symmetricAlgorithm.Key = key;

                    return symmetricAlgorithm;

                default:
                    throw new ArgumentException(string.Format("SymmetricEncryptionAlgorithm \"{0}\" not supported.", algorithm));
            }
        }

        public static bool BinaryCompare(byte[] array1, byte[] array2)
        {
            // Two null arrays are equal, and a null array paired with a non-null one is not;
            // arrays of different length are unequal without comparing any bytes.
            if (array1 == null) return array2 == null;
            else if (array2 == null) return false;
            else
            {
                bool rvalue = false;
                if (array1.Length == array2.Length)
                {
                    rvalue = true;
                    // The loop stops at the first differing byte, leaving rvalue false.
                    for (int bx = 0; rvalue && bx < array1.Length; bx++) rvalue = (array1[bx] == array2[bx]);
                }

                return rvalue;
            }
        }
        public static bool BinaryCompare(byte[] array1, int offset1, byte[] array2, int offset2, int length)
        {
            if (array1 == null) throw new ArgumentNullException("array1");
            if (array2 == null) throw new ArgumentNullException("array2");
            // Each offset must point inside its array, so an empty array fails here even when
            // length is 0.
            if (offset1 < 0 || offset1 >= array1.Length) throw new ArgumentOutOfRangeException("offset1");
            if (offset2 < 0 || offset2 >= array2.Length) throw new ArgumentOutOfRangeException("offset2");
            if ((array1.Length - offset1) < length) throw new ArgumentOutOfRangeException("length");
            if ((array2.Length - offset2) < length) throw new ArgumentOutOfRangeException("length");

            // At this point we can be sure (assuming the lengths are sane)
            // that it is safe to compare the two arrays

            bool rvalue = true;
            // bx is the end index offset1 + length, and offset2 advances with start; for offset1
            // 16, offset2 0 and length 64, it pairs array1[16..79] with array2[0..63].
            for (int bx = offset1 + length, start = offset1; rvalue && start < bx; start++) rvalue = (array1[start] == array2[offset2++]);
            return rvalue;
        }
    }
}
