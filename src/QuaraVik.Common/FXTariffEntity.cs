using System;

namespace QuaraVik.Common
{
    /// <summary>
    /// Carries a stored FX tariff and the period it is valid in.
    /// </summary>
    public class FXTariffEntity
    {
        /// <summary>
        /// Rate applies only to the SellCurrency and BuyCurrency pair between ValidFrom and
        /// ValidTo.
        /// </summary>
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public CurrencyCode SellCurrency { get; set; }
        public CurrencyCode BuyCurrency { get; set; }
        public decimal Rate { get; set; }
    }
}
