namespace QuaraVik.Common
{
    /// <summary>
    /// Represents the rate at which one currency is exchanged for another.
    /// </summary>
    public class FXTariff
    {
        public FXTariff(CurrencyCode sellCurrency, CurrencyCode buyCurrency, decimal rate)
        {
            SellCurrency = sellCurrency;
            BuyCurrency = buyCurrency;
            Rate = rate;
        }

        public CurrencyCode SellCurrency { get; private set; }
        public CurrencyCode BuyCurrency { get; private set; }
        public decimal Rate { get; private set; }
    }
}
