/*
 * Holds a language code lower-cased with the invariant culture. Null and "" both mean the
 * invariant language for equality, hashing and the implicit string conversion, and DefaultComparer
 * orders codes ordinally.
 */
using System;
using System.Collections.Generic;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents an ISO 639-1 two-letter language code, held in lower case; "" is the invariant language.
    /// </summary>
    [Serializable]
    public struct LanguageCode
    {
        string _code;

        public LanguageCode(string code)
        {
            // "EN" becomes "en", so codes from differing sources compare equal.
            _code = code == null ? null : code.ToLowerInvariant();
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
            return obj is LanguageCode && ((LanguageCode)obj) == this;
        }

        public static implicit operator LanguageCode(string code)
        {
            return new LanguageCode(code);
        }

        public static implicit operator string(LanguageCode code)
        {
            // Null converts to "", so callers and DefaultComparer never see a null string.
            return code._code ?? "";
        }

        public static bool operator ==(LanguageCode x, LanguageCode y)
        {
            return (x._code ?? "") == (y._code ?? "");
        }

        public static bool operator !=(LanguageCode x, LanguageCode y)
        {
            return !(x == y);
        }

        /// <summary>
        /// Orders language codes by the codes themselves.
        /// </summary>
        public class DefaultComparer : IComparer<LanguageCode>
        {
            public int Compare(LanguageCode x, LanguageCode y)
            {
                // Both arguments convert to strings first; ordinal comparison puts "" first and
                // "de" before "en".
                return String.CompareOrdinal(x, y);
            }
        }
    }
}
