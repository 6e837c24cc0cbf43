/*
 * Holds an ordered currency pair, sell then buy. Equality needs each side to match in its own
 * place, so EUR to USD differs from USD to EUR.
 */
using System;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a currency pair: the currency sold and the currency bought.
    /// </summary>
    [Serializable]
    public struct FXTradeDefinition
    {
        CurrencyCode _sellCurrency;
        CurrencyCode _buyCurrency;

        public FXTradeDefinition(CurrencyCode sellCurrency, CurrencyCode buyCurrency)
        {
            _sellCurrency = sellCurrency;
            _buyCurrency = buyCurrency;
        }

        public CurrencyCode SellCurrency
        {
            get { return _sellCurrency; }
        }

        public CurrencyCode BuyCurrency
        {
            get { return _buyCurrency; }
        }

        public override int GetHashCode()
        {
            // Multiplying the buy hash by 31 makes the hash depend on which side each code is on;
            // plain XOR would give swapped pairs the same hash.
            return _sellCurrency.GetHashCode() ^ (_buyCurrency.GetHashCode() * 31);
        }

        public override bool Equals(object obj)
        {
            return obj is FXTradeDefinition && ((FXTradeDefinition)obj)._sellCurrency.Equals(_sellCurrency) && ((FXTradeDefinition)obj)._buyCurrency.Equals(_buyCurrency);
        }
    }
}
