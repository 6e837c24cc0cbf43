/*
 * Pairs a currency code with a decimal amount. Equality needs both to match, and the binary form
 * is the code string followed by the amount.
 */
using System;
using QuaraVik.Common.IO;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents an amount of a currency.
    /// </summary>
    [Serializable]
    public struct CurrencyValue
    {
        CurrencyCode _currency;
        decimal _amount;

        public CurrencyValue(CurrencyCode currency, decimal amount)
        {
            _currency = currency;
            _amount = amount;
        }

        /// <summary>
        /// Represents no amount of no currency.
        /// </summary>
        public static readonly CurrencyValue Default = new CurrencyValue();

        public void BinaryWrite(BinaryWriterEx writer)
        {
            // A null code is written as "", which reads back as a code of "" and still equals the
            // original under CurrencyCode.Equals, so Default round-trips equal.
            writer.Write(_currency.Code ?? "");
            writer.Write(_amount);
        }

        public static CurrencyValue BinaryRead(BinaryReaderEx reader)
        {
            // Reads in the order written: the code first, then the 16-byte decimal.
            CurrencyCode currency = reader.ReadString();
            return new CurrencyValue(currency, reader.ReadDecimal());
        }

        public override int GetHashCode()
        {
            return _currency.GetHashCode() ^ _amount.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Amounts compare by numeric value, so 1.0 and 1.00 of the same currency are equal.
            return obj is CurrencyValue && ((CurrencyValue)obj)._currency.Equals(_currency) && ((CurrencyValue)obj)._amount == _amount;
        }
    }
}
