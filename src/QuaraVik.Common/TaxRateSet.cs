using System;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents the sales tax rates of a company for a period.
    /// </summary>
    public class TaxRateSet
    {
        /// <summary>
        /// Both start as DateTime.MinValue until set.
        /// </summary>
        public DateTime EffectiveTime { get; set; }
        public DateTime ExpiryTime { get; set; }
    }
}
