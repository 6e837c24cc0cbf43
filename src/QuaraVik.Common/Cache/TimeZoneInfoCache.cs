/*
 * Serves TimeZoneInfo objects built from stored time-zone records, cached per language and
 * time-zone ID in one shared static cache. The three lookups differ only in the language placed in
 * the key: a fixed empty string, the current thread culture's two-letter ISO name, or an explicit
 * LanguageCode. On a miss the cache calls MasterCache.TryLoadItem, which reads the record from the
 * config provider and rebuilds the zone with that language's display names.
 */
using System;
using System.Threading;
using QuaraVik.Common.DAL;
using QuaraVik.Common.Policy;
using RenteNor.Library.Cache;

namespace QuaraVik.Common.Cache
{
    public static class TimeZoneInfoCache
    {
        private static MasterCache _master = new MasterCache();

        public static bool TryGetInvariantTimeZoneInfo(String timeZoneID, out TimeZoneInfo result)
        {
            return _master.TryGetValue(new CacheKey("", timeZoneID), out result);
        }

        public static bool TryGetTimeZoneInfo(String timeZoneID, out TimeZoneInfo result)
        {
            // The key follows the calling thread's culture, so threads with different cultures get
            // separately cached entries for the same ID.
            return _master.TryGetValue(new CacheKey(Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName, timeZoneID), out result);
        }

        /// <summary>
        /// Attempt to obtain the <see cref="TimeZoneInfo"/> value of the <see cref="TimeZoneData"/> with the specified language and key time-zone ID.
        /// </summary>
        /// <param name="language">The language of the requested <see cref="TimeZoneData"/></param>
        /// <param name="timeZoneID">The time-zone ID of the request <see cref="TimeZoneData"/></param>
        /// <param name="result">The <see cref="TimeZoneInfo"/> representation of the <see cref="TimeZoneData"/> record.</param>
        /// <returns>True if the identified record was found, otherwise false.</returns>
        public static bool TryGetTimeZoneInfo(LanguageCode language, String timeZoneID, out TimeZoneInfo result)
        {
            return _master.TryGetValue(new CacheKey(language, timeZoneID), out result);
        }

        private struct CacheKey : IEquatable<CacheKey>
        {
            private LanguageCode _language;
            private String _timeZoneID;

            public CacheKey(LanguageCode language, String timeZoneID)
            {
                _language = language;
                // Null IDs are stored as empty strings so Equals can call TimeZoneID.Equals
                // without a null check.
                _timeZoneID = timeZoneID ?? "";
            }

            public LanguageCode Language
            {
                get { return _language; }
            }
            public String TimeZoneID
            {
                get { return _timeZoneID; }
            }

            public bool Equals(CacheKey other)
            {
                // String.Equals here is ordinal and case-sensitive, so "UTC" and "utc" form
                // different keys.
                return Language == other.Language && TimeZoneID.Equals(other.TimeZoneID);
            }
        }

        private class MasterCache : ReactiveLoadingCache<CacheKey, TimeZoneInfo>
        {
            protected override bool TryLoadItem(CacheKey key, out ReactiveLoadingCacheItem<TimeZoneInfo> item)
            {
                item = new ReactiveLoadingCacheItem<TimeZoneInfo>();
                // Both policy values are nullable and read with .Value, so each must be set or the
                // load throws InvalidOperationException.
                item.AbsoluteExpiration = DateTime.Now.Add(PolicyCache.Current.TimeZoneAbsoluteExpiration.Value);
                item.SlidingExpiration = PolicyCache.Current.TimeZoneSlidingExpiration.Value;

                TimeZoneData tzdata;
                TimeZoneInfo tzValue;

                if (ProviderFactory.Singleton.ConfigProvider.GetTimeZoneData(key.Language, key.TimeZoneID, out tzdata).IsValid)
                {
                    // The stored data supplies the ID, base UTC offset and adjustment rules that
                    // are reused below.
                    tzValue = TimeZoneInfo.FromSerializedString(tzdata.Data);

                    // Compose a representation with language-specific displayname information
                    tzValue = TimeZoneInfo.CreateCustomTimeZone(tzValue.Id, tzValue.BaseUtcOffset, tzdata.DisplayName, tzdata.StandardName, tzdata.DaylightName, tzValue.GetAdjustmentRules());

                    item.Value = tzValue;
                }

                // A missing record still returns true, with IsValid false and a null Value, so the
                // miss reaches the cache as an item rather than as a failed load.
                item.IsValid = (item.Value != null);
                return true;
            }
        }
    }
}
