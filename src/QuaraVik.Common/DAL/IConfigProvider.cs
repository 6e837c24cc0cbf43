/*
 * Declares read access to reference data such as subjects, countries, languages, time zones, tax
 * zones, exchange rates, system properties, policy settings, FX tariffs, price limits, resource
 * settings, terms and tax nomenclature. Lookups of display lists take a LanguageCode. Several
 * others take a DateTime alongside their key.
 */
using System;
using System.Collections.Generic;
using QuaraVik.Common.Policy;

namespace QuaraVik.Common.DAL
{
    public interface IConfigProvider
    {
     
        ServiceResponse GetSubjects(LanguageCode languageCode, out SubjectList subjects);
        ServiceResponse GetCountries(LanguageCode languageCode, out CountryStubCollection subjects);
        ServiceResponse GetLanguages(LanguageCode languageCode, out LanguageStubCollection result);
        ServiceResponse GetInternetLinkType(LanguageCode languageCode, out InternetLinkTypeStubCollection internetLinkTypeCollection);
      
        ServiceResponse GetSupportedTimeZones(LanguageCode languageCode, out List<TimeZoneStub> result);
        ServiceResponse GetTimeZoneData(LanguageCode languageCode, String timeZoneID, out TimeZoneData result);

        // tax
        ServiceResponse GetSalesTaxZones(DateTime transactionTime, out SalesTaxZoneSet result);

        // exchange rates
        ServiceResponse AddExchangeRateSet(ExchangeRateSet exchangeRateSet);
        /// <summary>
        /// Exchange rates are read as a whole ExchangeRateSet for one conversion time, which
        /// matches AddExchangeRateSet, since that method also stores a full set.
        /// </summary>
        ServiceResponse GetExchangeRates(DateTime conversionTime, out ExchangeRateSet result);

        ServiceResponse GetSystemProperty(string propertyName, DateTime index, out SystemPropertyEntity result);

        ServiceResponse GetPolicySettings(out List<PolicySettingEntity> result);

        /// <summary>
        /// GetFXTariff selects one tariff by sell currency, buy currency and index time.
        /// GetFXTariffRates takes no key and returns a list.
        /// </summary>
        ServiceResponse GetFXTariff(CurrencyCode sellCurrency, CurrencyCode buyCurrency, DateTime index, out FXTariffEntity result);
        ServiceResponse GetFXTariffRates(out List<FXTariffEntity> result);
        // price limits
        ServiceResponse GetPriceLimit(SubjectCategoryIdentifier subjectCategoryId, CurrencyCode currencyCode, out PriceLimit result);
        /// <summary>
        /// Without a CurrencyCode the lookup returns a list of PriceLimit for the category. With
        /// one, it returns a single PriceLimit.
        /// </summary>
        ServiceResponse GetPriceLimit(SubjectCategoryIdentifier subjectCategoryId, out List<PriceLimit> result);
        ServiceResponse UpdatePriceLimit(PriceLimit priceLimit);

        // resource settings
        ServiceResponse GetResourceSetting(string resourceSettingName, ResourceInstanceType Type, out ResourceInstanceIdentifier result);
        ServiceResponse GetAllResourceSetting(ResourceInstanceType Type, out List<ResourceSetting> results);
        ServiceResponse SetResourceSettingResourceID(ResourceSetting resourceSetting);

        // terms and conditions
        ServiceResponse GetTermsAndCondition(TermsAndConditionType type, out TermsAndCondition result);

        //Tax Nomenclature
        ServiceResponse TaxNomenclatureGetAll(out TaxNomenclatureCollection result);
        /// <summary>
        /// Filtering by CountryCode still yields a TaxNomenclatureCollection, the same type that
        /// TaxNomenclatureGetAll returns.
        /// </summary>
        ServiceResponse TaxNomenclatureGet(CountryCode countryCode, out TaxNomenclatureCollection result);
    }
}
