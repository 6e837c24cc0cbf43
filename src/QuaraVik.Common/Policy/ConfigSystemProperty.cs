/*
 * Connects named, date-ranged configuration values to the shared range cache and offers
 * currency-specific rate and limit lookups on top of them. A SystemProperty<T> lookup goes to
 * ValueCache. On a miss or expiry, PropertyValueCache.TryLoadItem asks the config provider for the
 * row valid at the requested time. It then caches the parsed value for the row's whole
 * ValidFrom–ValidTo window. The lookup helpers return a ServiceResponse code and pass the value
 * through an out parameter that defaults to CurrencyValue.Default.
 */
using System;
using QuaraVik.Common.DAL;
using RenteNor.Library.Cache;
using RenteNor.Library.Policy;

namespace QuaraVik.Common.Policy
{
    /// <summary>
    /// Shape of the row returned by ConfigProvider.GetSystemProperty. ValidFrom and ValidTo become
    /// the cached range, and the whole entity is handed to PropertyParser.Parse.
    /// </summary>
    public class SystemPropertyEntity
    {
        public string Name { get;set; }

        public DateTime ValidFrom { get;set;}

        public DateTime ValidTo { get;set;}

        public string PropertyTypeName { get;set;}

        public string ValueAsString {get;set;}
    }

    public static class SystemProperty
    {
        /// <summary>
        /// Shared by every property instance. It is built without a flush interval, so no timer
        /// runs and expired entries are replaced only when they are next requested.
        /// </summary>
        internal static readonly PropertyValueCache ValueCache = new PropertyValueCache();

        /// <summary>
        /// The string passed to each constructor is the lookup name. Equality is by that name, so
        /// any instance built with the same string shares these cache entries.
        /// </summary>
        public static readonly SystemProperty<TimeSpan> AppointmentCancellationPenaltyPeriod = new SystemProperty<TimeSpan>("AppointmentCancellationPenaltyPeriod");

        public static readonly SystemProperty<decimal> FailureToAttendTariffFactor = new SystemProperty<decimal>("FailureToAttendTariffFactor");

        /// <summary>
        /// These names follow the pattern that GetSystemTimeRate rebuilds from a time unit and a
        /// currency code.
        /// </summary>
        public static readonly SystemProperty<CurrencyValue> Prepay5RateEUR = new SystemProperty<CurrencyValue>("Prepay5RateEUR");
        public static readonly SystemProperty<CurrencyValue> Prepay5RateUSD = new SystemProperty<CurrencyValue>("Prepay5RateUSD");
        public static readonly SystemProperty<CurrencyValue> Prepay5RateGBP = new SystemProperty<CurrencyValue>("Prepay5RateGBP");
        public static readonly SystemProperty<CurrencyValue> Prepay20RateEUR = new SystemProperty<CurrencyValue>("Prepay20RateEUR");
        public static readonly SystemProperty<CurrencyValue> Prepay20RateUSD = new SystemProperty<CurrencyValue>("Prepay20RateUSD");
        public static readonly SystemProperty<CurrencyValue> Prepay20RateGBP = new SystemProperty<CurrencyValue>("Prepay20RateGBP");
        public static readonly SystemProperty<CurrencyValue> Prepay100RateEUR = new SystemProperty<CurrencyValue>("Prepay100RateEUR");
        public static readonly SystemProperty<CurrencyValue> Prepay100RateUSD = new SystemProperty<CurrencyValue>("Prepay100RateUSD");
        public static readonly SystemProperty<CurrencyValue> Prepay100RateGBP = new SystemProperty<CurrencyValue>("Prepay100RateGBP");

        public static readonly SystemProperty<CurrencyValue> PayAsYouGoRateEUR = new SystemProperty<CurrencyValue>("PayAsYouGoRateEUR");
        public static readonly SystemProperty<CurrencyValue> PayAsYouGoRateUSD = new SystemProperty<CurrencyValue>("PayAsYouGoRateUSD");
        public static readonly SystemProperty<CurrencyValue> PayAsYouGoRateGBP = new SystemProperty<CurrencyValue>("PayAsYouGoRateGBP");


        public static readonly SystemProperty<CurrencyValue> FeedbackLimitUSD = new SystemProperty<CurrencyValue>("FeedbackLimitUSD");
        public static readonly SystemProperty<CurrencyValue> FeedbackLimitGBP = new SystemProperty<CurrencyValue>("FeedbackLimitGBP");
        public static readonly SystemProperty<CurrencyValue> FeedbackLimitEUR = new SystemProperty<CurrencyValue>("FeedbackLimitEUR");


        public static readonly SystemProperty<decimal> VATRateStandard = new SystemProperty<decimal>("VATRateStandard");

        public static readonly SystemProperty<decimal> ServiceCommissionRateCasual = new SystemProperty<decimal>("ServiceCommissionRateCasual");
        public static readonly SystemProperty<decimal> ServiceCommissionRateAssociatedUser = new SystemProperty<decimal>("ServiceCommissionRateAssociatedUser");

        /// <summary>
        /// Returns PolicyNotFound when the time unit is null or no valid value exists at
        /// logicalTransactionTime, and Success otherwise.
        /// </summary>
        public static ServiceResponse GetSystemTimeRate(SystemTimeUnit time, CurrencyCode currency, DateTime logicalTransactionTime, out CurrencyValue result)
        {
            result = CurrencyValue.Default;
            ServiceResponse response = ResponseCode.PolicyNotFound;
            if (!time.IsNull)
            {
                // For example, 20 hours and currency "EUR" build "Prepay20RateEUR". That name
                // equals the static Prepay20RateEUR, so this new instance hits the same cache
                // entry.
                SystemProperty<CurrencyValue> prop = new SystemProperty<CurrencyValue>(String.Format("Prepay{0}Rate{1}", time.Hours, currency.Code));
                if (prop.TryGetValue(logicalTransactionTime, out result))
                    response = ResponseCode.Success;
            }

            return response;
        }

        /// <summary>
        /// Every switch branch assigns prop, so the result is Success or CouldNotRetrieveTariff.
        /// </summary>
        public static ServiceResponse GetPayAsYouGoRate(CurrencyCode currency, DateTime logicalTransactionTime, out CurrencyValue result)
        {
            result = CurrencyValue.Default;
            ServiceResponse response = ResponseCode.CurrencyNotSupported;
            SystemProperty<CurrencyValue> prop = null;
            switch (currency.Code)
            {
                case "EUR":
                    prop = SystemProperty.PayAsYouGoRateEUR;
                    break;
                case "GBP":
                    prop = SystemProperty.PayAsYouGoRateGBP;
                    break;
                case "USD":
                    prop = SystemProperty.PayAsYouGoRateUSD;
                    break;
                default:
                    // Any other currency code is looked up by name, for example
                    // "PayAsYouGoRateNOK" for code "NOK".
                    prop = new SystemProperty<CurrencyValue>("PayAsYouGoRate" + currency.Code);
                    break;
            }
            if (prop != null)
            {
                if (prop.TryGetValue(logicalTransactionTime, out result))
                    response = ResponseCode.Success;
                else
                    response = ResponseCode.CouldNotRetrieveTariff;
            }

            return response;
        }
       

        /// <summary>
        /// Same shape as GetPayAsYouGoRate. A missing limit is also reported as
        /// CouldNotRetrieveTariff.
        /// </summary>
        public static ServiceResponse GetFeedbackLimit(CurrencyCode currency, DateTime logicalTransactionTime, out CurrencyValue result)
        {
            result = CurrencyValue.Default;
            ServiceResponse response = ResponseCode.CurrencyNotSupported;
            SystemProperty<CurrencyValue> prop = null;
            switch (currency.Code)
            {
                case "EUR":
                    prop = SystemProperty.FeedbackLimitEUR;
                    break;
                case "GBP":
                    prop = SystemProperty.FeedbackLimitGBP;
                    break;
                case "USD":
                    prop = SystemProperty.FeedbackLimitUSD;
                    break;
                default:
                    prop = new SystemProperty<CurrencyValue>("FeedbackLimit" + currency.Code);
                    break;
            }
            if (prop != null)
            {
                if (prop.TryGetValue(logicalTransactionTime, out result))
                    response = ResponseCode.Success;
                else
                    response = ResponseCode.CouldNotRetrieveTariff;
            }

            return response;
        }


        /// <summary>
        /// Supplies the loading step for the range cache by reading one property row from the
        /// config provider.
        /// </summary>
        internal class PropertyValueCache : SystemPropertyValueCache
        {
            protected override bool TryLoadItem(RenteNor.Library.Policy.SystemProperty key, DateTime index, out RangeCacheItem<DateTime, SystemPropertyValue> item)
            {
                bool success = false;
                item = new RangeCacheItem<DateTime, SystemPropertyValue>();
                // Expiry settings are read from PolicyCache.Current on every load, so a changed
                // setting applies to newly loaded items only.
                item.AbsoluteExpiration = DateTime.Now.Add(PolicyCache.Current.SystemPropertyAbsoluteExpiration);
                item.SlidingExpiration = PolicyCache.Current.SystemPropertySlidingExpiration;
                SystemPropertyEntity entity;
                // The provider is asked for the row valid at index. The returned row may cover a
                // much wider window than that single instant.
                ServiceResponse response = ProviderFactory.Singleton.ConfigProvider.GetSystemProperty(key.Name, index, out entity);
                if (response.IsValid)
                {
                    // Caching the row's full validity window lets later requests at other times
                    // inside it be answered without another provider call.
                    item.Range = Range<DateTime>.CreateValue(entity.ValidFrom, entity.ValidTo);
                    item.Value = PropertyParser.Parse(key, entity);
                    // A value the parser returns as null is still cached, with IsValid false.
                    // Repeated requests then fail from the cache until the item expires, instead
                    // of calling the provider each time.
                    item.IsValid = item.Value != null;
                    success = true;
                }
                // When the provider response is not valid, nothing is cached, so the next request
                // tries the provider again.
                return success;
            }
        }
    }
}
