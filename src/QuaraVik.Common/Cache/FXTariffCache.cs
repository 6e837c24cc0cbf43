/*
 * Resolves the FX tariff for a currency pair at a given transaction time, loading it on demand
 * from the config provider through one shared static range cache. Both public overloads make a
 * single TryGet call on that cache, using an FXTradeDefinition key and the time as the index.
 * Success becomes ServiceResponse.OK and any miss becomes ResponseCode.NoMatchingTariffRate. On a
 * miss the cache calls InnerCache.TryLoadItem, which fetches the tariff valid at that time and
 * records its validity period as the item's range.
 */
using System;
using QuaraVik.Common.DAL;
using QuaraVik.Common.Policy;
using RenteNor.Library.Cache;

namespace QuaraVik.Common.Cache
{
    public class FXTariffCache
    {
        private static readonly InnerCache TariffCache = new InnerCache();

        public static ServiceResponse GetFxTariffFactorRate(CurrencyCode sellCurrency, CurrencyCode buyCurrency, DateTime logicalTransactionTime, out FXTariff result)
        {
            ServiceResponse iResponse;
            // Builds the key from the two currencies; the other overload takes a ready-made
            // definition.
            if (TariffCache.TryGet(new FXTradeDefinition(sellCurrency, buyCurrency), logicalTransactionTime, out result))
                iResponse = ServiceResponse.OK;
            else
                iResponse = ResponseCode.NoMatchingTariffRate;
            return iResponse;
        }

        public static ServiceResponse GetFxTariffFactorRate(FXTradeDefinition trade, DateTime logicalTransactionTime, out FXTariff result)
        {
            ServiceResponse iResponse;
            if (TariffCache.TryGet(trade, logicalTransactionTime, out result))
                iResponse = ServiceResponse.OK;
            else
                iResponse = ResponseCode.NoMatchingTariffRate;
            return iResponse;
        }

        private class InnerCache : KeyedRangeCache<FXTradeDefinition, DateTime, FXTariff>
        {
            protected override bool TryLoadItem(FXTradeDefinition key, DateTime index, out RangeCacheItem<DateTime, FXTariff> item)
            {
                bool rvalue = false;

                item = new RangeCacheItem<DateTime, FXTariff>();
                // Expiry settings are read from the current policy on each load, so a policy
                // change affects only items loaded afterwards.
                item.AbsoluteExpiration = DateTime.Now.Add(PolicyCache.Current.FXTariffAbsoluteExpiration);
                item.SlidingExpiration = PolicyCache.Current.FXTariffSlidingExpiration;

                FXTariffEntity tariffEntity;
                if (ProviderFactory.Singleton.ConfigProvider.GetFXTariff(key.SellCurrency, key.BuyCurrency, index, out tariffEntity).IsValid)
                {
                    item.Range = RenteNor.Library.Cache.Range<DateTime>.CreateValue(tariffEntity.ValidFrom, tariffEntity.ValidTo);
                    item.Value = new FXTariff(tariffEntity.SellCurrency, tariffEntity.BuyCurrency, tariffEntity.Rate);
                    item.IsValid = true;
                    rvalue = true;
                }

                return rvalue;
            }
        }
    }
}
