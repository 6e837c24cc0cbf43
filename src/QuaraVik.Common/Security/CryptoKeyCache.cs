namespace QuaraVik.Common.Security {
	/// <summary>
	/// Container to aid in the retrieval of keys from the server.
	/// The keys provided by this shared library are hard-coded.
	/// </summary>
    public static class CryptoKeyCache {
        // Private Members ///////////////////////////
		/// <summary>
		/// Only version 1.0 of the key data is supported. 
		/// </summary>
        private static readonly CryptoKey CurrentKey;

        // Constructors //////////////////////////////
        static CryptoKeyCache() {
			byte[] keySource = new byte[32]; // KEY_PLACEHOLDER
			 
			// Get matches against this ID, so IDs serialized earlier only resolve while this value
			// stays the same.
			CurrentKey = new CryptoKey((BigIdentifier)514530769790457638, keySource);
        }

        // Static Properties /////////////////////////
        /// <summary>
		/// Gets the latest keyset in memory.
        /// </summary>
		/// <param name="keyType">The type of key requested.</param>
		/// <param name="result">Out parameter containing a reference to the current valid in-memory key.</param>
		/// <returns>ServiceResponse</returns>
        public static ServiceResponse GetCurrent(CryptoKeyType keyType, out CryptoKey result) {
            result = null;
            ServiceResponse response;

            // Only VerificationToken is served. Any other type returns KeyCacheUnrecognizedKeytype
            // with result left null.
            switch (keyType) {
                case CryptoKeyType.VerificationToken:
                    // Every caller gets the same shared instance. GetData copies, so its bytes
                    // cannot be altered through it.
                    result = CurrentKey;
                    response = ServiceResponse.OK;
                    break;

                default:
                    response = ResponseCode.KeyCacheUnrecognizedKeytype;
                    break;
            }

            return response;
        }

		/// <summary>
		/// Attempts to retrieve the cryptographic key associated with the specified
		/// (serialized) key identifier.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="result"></param>
		/// <returns></returns>
        public static ServiceResponse Get(BigIdentifier id, out CryptoKey result) {
            ServiceResponse response;

            // Only one key is held, so any other ID returns KeyCacheInvalidIDSupplied and a null
            // result.
            if (id == CurrentKey.ID) {
                result = CurrentKey;
                response = ServiceResponse.OK;
            } else {
                result = null;
                response = ResponseCode.KeyCacheInvalidIDSupplied;
            }

            return response;
        }

    }
}
