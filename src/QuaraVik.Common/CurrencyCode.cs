/*
 * Holds a currency code upper-cased with the invariant culture. TryParse admits only three-letter
 * strings, while the implicit string conversion admits anything; CreateValue pairs the code with
 * an amount.
 */
using System;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents an ISO 4217 currency code, held in upper case.
    /// </summary>
    [Serializable]
    public struct CurrencyCode
    {
        string _code;

        public CurrencyCode(string code)
        {
            _code = code == null ? null : code.ToUpperInvariant();
        }

        public string Code
        {
            get { return _code; }
        }

        /// <summary>
        /// Parses a three-letter code.
        /// </summary>
        public static bool TryParse(string s, ref CurrencyCode result)
        {
            // Char.IsLetter accepts any Unicode letter, so "usd" passes and becomes "USD", while
            // "US1", "EURO" and null fail.
            bool success = s != null && s.Length == 3 && Char.IsLetter(s[0]) && Char.IsLetter(s[1]) && Char.IsLetter(s[2]);
            // On failure result keeps whatever the caller passed in, since it is a ref parameter
            // rather than out.
            if (success)
                result = new CurrencyCode(s);
            return success;
        }

        public CurrencyValue CreateValue(decimal amount)
        {
            return new CurrencyValue(this, amount);
        }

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
            return obj is CurrencyCode && (((CurrencyCode)obj)._code ?? "") == (_code ?? "");
        }

        public static implicit operator CurrencyCode(string code)
        {
            return new CurrencyCode(code);
        }
    }
}
