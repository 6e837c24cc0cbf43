/*
 * Holds a country code upper-cased with the invariant culture, so "no" and "NO" compare equal.
 * ToString, hashing and Equals all treat null and "" alike.
 */
using System;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents an ISO 3166 two-letter country code, held in upper case.
    /// </summary>
    [Serializable]
    public struct CountryCode
    {
        string _code;

        public CountryCode(string code)
        {
            // Null is kept as null, so Code returns null for Null but "" for new CountryCode("").
            _code = code == null ? null : code.ToUpperInvariant();
        }

        public string Code
        {
            get { return _code; }
        }

        /// <summary>
        /// Represents no country.
        /// </summary>
        public static readonly CountryCode Null = new CountryCode();

        public override string ToString()
        {
            return _code ?? "";
        }

        public override int GetHashCode()
        {
            return (_code ?? "").GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is CountryCode && (((CountryCode)obj)._code ?? "") == (_code ?? "");
        }

        /// <summary>
        /// No == operator is declared, so compare values with Equals.
        /// </summary>
        public static implicit operator CountryCode(string code)
        {
            return new CountryCode(code);
        }
    }
}
