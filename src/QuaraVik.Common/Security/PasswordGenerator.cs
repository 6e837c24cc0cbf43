using System;
using System.Text;
using System.Security.Cryptography;

namespace QuaraVik.Common.Security {
	/// <summary>
	/// Random password generator
	/// </summary>
    public static class PasswordGenerator {
		// Consts ///////////////////////////////////
		/// <summary>
		/// Minimum length required for generated password
		/// </summary>
		public const int MinLength = 0;

		/// <summary>
		/// Maximum length allowed for generated password
		/// </summary>
		public const int MaxLength = 1024;

		/// <summary>
		/// Maximum length of a character map string.
		/// </summary>
		public const int MaxCharacterMapLength = 255;

		/// <summary>
		/// Default valid characters for a password.
		/// </summary>
		public const string DefaultCharacterMap = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

		/// <summary>
		/// Default valid '(0-9) and (A-F)' characters.
		/// </summary>
		public const string HexCharacterMap = "0123456789ABCDEF";

		// Statics //////////////////////////////////
		private static RandomNumberGenerator _RNG;

		private static RandomNumberGenerator RNG {
			get { return _RNG; }
			set { _RNG = value; }
		}

		// Constructor //////////////////////////////
		static PasswordGenerator() {
			// One generator shared by the whole class; GenerateRandomBytes locks it before every
			// use.
			RNG = new RNGCryptoServiceProvider();
		}

		// Public Methods ///////////////////////////
		/// <summary>
		/// Determines whether or not the supplied password matches the principal
		/// </summary>
		/// <param name="principal"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public static ServiceResponse Authenticate(ApplicationPrincipal principal, string password) {
			// Lockout is checked first, so a locked principal gets LockedOutAccountUnverified even
			// with the right password.
			if (principal.IsLockedOut)
				return ResponseCode.LockedOutAccountUnverified;

			return VerifyPassword(password, principal.PasswordScheme, principal.Password);
		}

		public static ServiceResponse VerifyPassword(string password, ApplicationPrincipal principal) {
			if (password == null)
				throw new ArgumentNullException("password");
			if (principal == null)
				throw new ArgumentNullException("principal");

			return VerifyPassword(password, principal.PasswordScheme, principal.Password);
		}

		/// <summary>
		/// Encodes a string-based password on the specified principal
		/// </summary>
		/// <param name="principal"></param>
		/// <param name="password"></param>
		public static void AssignPassword(ApplicationPrincipal principal, string password) {
			if (principal == null)
				throw new ArgumentNullException("principal");
			if (password == null)
				throw new ArgumentNullException("password");

			byte[] encodedPassword;

			// Scheme and hash are stored together; VerifyPassword chooses its check from the
			// scheme.
			principal.PasswordScheme = EncodePassword(password, out encodedPassword);
			principal.Password = encodedPassword;
		}

		/// <summary>
		/// Always SHA-512 over UTF-16 text; VerifyPassword must use the same algorithm and
		/// encoding, or stored hashes stop matching.
		/// </summary>
		public static PasswordScheme EncodePassword(string password, out byte[] encodedPassword) {
			// First, generate a new hash using the default algorithm
			 encodedPassword = CryptoUtils.GenerateSaltedHash(
							   QuaraVik.Common.Security.HashAlgorithm.SHA512,
						       password, Encoding.Unicode);

			 return PasswordScheme.Salted;
		}

		/// <summary>
		/// Verify that a supplied password is correct for the specified scheme and stored password
		/// </summary>
		/// <param name="password"></param>
		/// <param name="scheme"></param>
		/// <param name="systemPassword"></param>
		/// <returns></returns>
        public static ServiceResponse VerifyPassword(string password, PasswordScheme scheme, byte[] systemPassword) {
			// Error Checks /////////////////////////
			if (password == null)
				throw new ArgumentNullException("password");

			// Any scheme other than Salted leaves this mismatch result.
			ServiceResponse response = ResponseCode.PasswordMatchError;

			switch (scheme) {
				case PasswordScheme.Salted:
					if (CryptoUtils.VerifySaltedHash(
						QuaraVik.Common.Security.HashAlgorithm.SHA512, 
						password, 
						Encoding.Unicode, 
						systemPassword)) response = ResponseCode.OK; break;
			}

			return response;
		}

		/// <summary>
		/// Verify that a supplied password is correct for the specified scheme and stored password
		/// </summary>
		/// <param name="password"></param>
		/// <param name="scheme"></param>
		/// <param name="systemPassword"></param>
		/// <returns></returns>
		public static ServiceResponse VerifyPassword(byte[] password, PasswordScheme scheme, byte[] systemPassword) {
			// Error Checks /////////////////////////
			if (password == null)
				throw new ArgumentNullException("password");

			// Only a Salted scheme whose hash verifies turns this into OK.
			ServiceResponse response = ResponseCode.PasswordMatchError;

			switch (scheme) {
				case PasswordScheme.Salted:
					if (CryptoUtils.VerifySaltedHash(
						QuaraVik.Common.Security.HashAlgorithm.SHA512, 
						password,
						systemPassword)) response = ResponseCode.OK; break;
			}

			return response;
		}

		/// <summary>
		/// Generates a random alpha numeric password whose length is specified
		/// by the caller.
		/// </summary>
		public static string GeneratePassword(int passwordLength) {
			return GeneratePassword(DefaultCharacterMap, passwordLength);
		}

        /// <summary>
        /// Generates a randomized password bsaed on a set of character values, and a length.
        /// </summary>
        /// <param name="characterMap"></param>
        /// <param name="passwordLength"></param>
        /// <returns></returns>
		public static string GeneratePassword(string characterMap, int passwordLength) {
			// Error Checks /////////////////////////
			if (passwordLength < PasswordGenerator.MinLength || passwordLength > PasswordGenerator.MaxLength)
				throw new ArgumentOutOfRangeException("passwordLength");

			// guard - degenerate cases /////////////
			if (passwordLength == 0) return "";
			// Zero length has already returned an empty string; a null or empty map gives that
			// many spaces, e.g. length 4 gives four spaces.
			if (characterMap == null || characterMap.Length == 0)
				return new string(' ', passwordLength);
			// guard - error checks /////////////////
			if (characterMap.Length > PasswordGenerator.MaxCharacterMapLength)
				throw new ArgumentException("characterMap");

			// Process //////////////////////////////
			byte[] buffer = GenerateRandomBytes(passwordLength);
			// Capacity equals the final length, one character per random byte.
			StringBuilder pw = new StringBuilder(passwordLength);

			// build a random password
			for (int i = 0; i < buffer.Length; i++) {
				// Each byte (0 to 255) is reduced by the map length: with the 62-character
				// default, byte 200 gives 200 % 62 = 14, which is 'e'. 256 is a multiple of 16, so
				// each hex digit is equally likely.
				int mapIndex = buffer[i] % characterMap.Length;
				pw.Append(characterMap[mapIndex]);
			}

			return pw.ToString();
		}

        /// <summary>
        /// Generates a random sequence of bytes in an array
        /// </summary>
		private static byte[] GenerateRandomBytes(int length) {
			// A zero length gives an empty array; the lock serializes threads on the shared
			// generator.
			byte[] buffer = new byte[length];

			lock (RNG) {
				RNG.GetBytes(buffer);
			}

			return buffer;
		}
	}
}
