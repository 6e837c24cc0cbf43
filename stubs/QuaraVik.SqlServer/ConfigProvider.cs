// Stand-in for SQL Server: part of the in-memory QuaraVik.SqlServer assembly that replaces the SQL Server data access layer
// here. Its tables are plain public collections that the tests and the example fill; it is not the real database code.

using System;
using System.Collections.Generic;
using System.Linq;
using QuaraVik.Common;
using QuaraVik.Common.DAL;
using QuaraVik.Common.Policy;

namespace QuaraVik.SqlServer
{
    /// <summary>
    /// Reference data, policy settings, system properties and FX tariffs, by language and by date.
    /// </summary>
    public class ConfigProvider : IConfigProvider
    {
        /// <summary>
        /// These tables are keyed by the language code as a string and shared statically by all
        /// instances, in place of language-filtered database queries.
        /// </summary>
        public static readonly Dictionary<string, List<CountryStub>> Countries = new Dictionary<string, List<CountryStub>>();
        public static readonly Dictionary<string, List<LanguageStub>> Languages = new Dictionary<string, List<LanguageStub>>();
        public static readonly Dictionary<string, List<ISubject>> Subjects = new Dictionary<string, List<ISubject>>();
        public static readonly Dictionary<(string Language, string TimeZoneID), TimeZoneData> TimeZones = new Dictionary<(string, string), TimeZoneData>();
        public static readonly List<FXTariffEntity> FXTariffs = new List<FXTariffEntity>();
        public static readonly List<SystemPropertyEntity> SystemProperties = new List<SystemPropertyEntity>();
        public static List<PolicySettingEntity> PolicySettings = new List<PolicySettingEntity>();

        public ServiceResponse GetSubjects(LanguageCode languageCode, out SubjectList subjects)
        {
            subjects = new SubjectList();
            List<ISubject> rows;
            // An unknown language still returns OK with an empty list, not a not-found code.
            if (Subjects.TryGetValue(languageCode, out rows))
                subjects.AddRange(rows);
            return ServiceResponse.OK;
        }

        public ServiceResponse GetCountries(LanguageCode languageCode, out CountryStubCollection result)
        {
            result = new CountryStubCollection();
            List<CountryStub> rows;
            if (Countries.TryGetValue(languageCode, out rows))
                rows.ForEach(result.Add);
            return ServiceResponse.OK;
        }

        public ServiceResponse GetLanguages(LanguageCode languageCode, out LanguageStubCollection result)
        {
            result = new LanguageStubCollection();
            List<LanguageStub> rows;
            if (Languages.TryGetValue(languageCode, out rows))
                rows.ForEach(result.Add);
            return ServiceResponse.OK;
        }

        public ServiceResponse GetTimeZoneData(LanguageCode languageCode, String timeZoneID, out TimeZoneData result)
        {
            return TimeZones.TryGetValue((languageCode, timeZoneID), out result) ? ServiceResponse.OK : (ServiceResponse)ResponseCode.DatabaseNotFound;
        }

        public ServiceResponse GetSystemProperty(string propertyName, DateTime index, out SystemPropertyEntity result)
        {
            // Takes the first row in list order whose name matches and whose half-open range
            // ValidFrom to ValidTo covers index, so a row whose ValidTo equals index does not
            // match.
            result = SystemProperties.FirstOrDefault(row => row.Name == propertyName && row.ValidFrom <= index && index < row.ValidTo);
            return result != null ? ServiceResponse.OK : (ServiceResponse)ResponseCode.PolicyNotFound;
        }

        public ServiceResponse GetPolicySettings(out List<PolicySettingEntity> result)
        {
            // The field is writable and may be set to null, so it is read once; null gives
            // DatabaseNotFound, otherwise the caller gets a copy it can change without touching
            // the table.
            List<PolicySettingEntity> rows = PolicySettings;
            result = rows == null ? null : new List<PolicySettingEntity>(rows);
            return rows == null ? (ServiceResponse)ResponseCode.DatabaseNotFound : ServiceResponse.OK;
        }

        public ServiceResponse GetFXTariff(CurrencyCode sellCurrency, CurrencyCode buyCurrency, DateTime index, out FXTariffEntity result)
        {
            result = FXTariffs.FirstOrDefault(row => row.SellCurrency.Equals(sellCurrency) && row.BuyCurrency.Equals(buyCurrency) && row.ValidFrom <= index && index < row.ValidTo);
            return result != null ? ServiceResponse.OK : (ServiceResponse)ResponseCode.NoMatchingTariffRate;
        }

        /// <summary>
        /// The members below throw NotImplementedException in this stub.
        /// </summary>
        public ServiceResponse GetInternetLinkType(LanguageCode languageCode, out InternetLinkTypeStubCollection internetLinkTypeCollection) => throw new NotImplementedException();
        public ServiceResponse GetSupportedTimeZones(LanguageCode languageCode, out List<TimeZoneStub> result) => throw new NotImplementedException();
        public ServiceResponse GetSalesTaxZones(DateTime transactionTime, out SalesTaxZoneSet result) => throw new NotImplementedException();
        public ServiceResponse AddExchangeRateSet(ExchangeRateSet exchangeRateSet) => throw new NotImplementedException();
        public ServiceResponse GetExchangeRates(DateTime conversionTime, out ExchangeRateSet result) => throw new NotImplementedException();
        public ServiceResponse GetFXTariffRates(out List<FXTariffEntity> result) => throw new NotImplementedException();
        public ServiceResponse GetPriceLimit(SubjectCategoryIdentifier subjectCategoryId, CurrencyCode currencyCode, out PriceLimit result) => throw new NotImplementedException();
        public ServiceResponse GetPriceLimit(SubjectCategoryIdentifier subjectCategoryId, out List<PriceLimit> result) => throw new NotImplementedException();
        public ServiceResponse UpdatePriceLimit(PriceLimit priceLimit) => throw new NotImplementedException();
        public ServiceResponse GetResourceSetting(string resourceSettingName, ResourceInstanceType Type, out ResourceInstanceIdentifier result) => throw new NotImplementedException();
        public ServiceResponse GetAllResourceSetting(ResourceInstanceType Type, out List<ResourceSetting> results) => throw new NotImplementedException();
        public ServiceResponse SetResourceSettingResourceID(ResourceSetting resourceSetting) => throw new NotImplementedException();
        public ServiceResponse GetTermsAndCondition(TermsAndConditionType type, out TermsAndCondition result) => throw new NotImplementedException();
        public ServiceResponse TaxNomenclatureGetAll(out TaxNomenclatureCollection result) => throw new NotImplementedException();
        public ServiceResponse TaxNomenclatureGet(CountryCode countryCode, out TaxNomenclatureCollection result) => throw new NotImplementedException();
    }
}
