using System;

namespace QuaraVik.Common.Security {
    /// <summary>
    /// Pairs a key identifier with its key bytes, and hands out the bytes only as copies.
    /// </summary>
    public class CryptoKey {
        // Internal State ////////////////////////////
        private BigIdentifier _ID;
        private byte[] _Data;

        // Constructors //////////////////////////////
        public CryptoKey(
                    BigIdentifier id,
                    byte[] data) {
            // Error-Checks //////////////////////////
            if (data == null)
                throw new ArgumentNullException("data");

            // Process ///////////////////////////////
            this.ID = id;
            // The array is kept as passed, not copied, so the caller must not change it
            // afterwards.
            this.Data = data; 
        }

        // Properties ////////////////////////////////
        /// <summary>
        /// Gets the ID of the key. This value can be serialized and used to retrieve the
        /// correct CryptoKey from the CryptoKeyCache in the future.
        /// </summary>
        public BigIdentifier ID {
            get { return _ID; }
            private set { _ID = value; }
        }
        
        private byte[] Data {
            get { return _Data; }
            set { _Data = value; }
        }

        // Instance Methods //////////////////////////
        public byte[] GetData() {
            // Returns a fresh copy each call, so changes by a caller never reach the stored key.
            byte[] buffer = new byte[this.Data.Length];

            this.Data.CopyTo(buffer, 0);

            return buffer;
        }

    }
}
