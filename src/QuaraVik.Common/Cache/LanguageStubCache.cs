/*
 * Caches, per two-letter UI language name, the language stubs read from the configuration
 * provider. A master cache holds one DetailCache per key, each with a code-to-stub lookup and the
 * list sorted by name. The public getters turn a CultureInfo into its two-letter name and ask
 * GetCache for the entry; when their fallback argument allows it, they drop back to the entry
 * stored under the empty key. When policy enables language fallback, loading a non-invariant
 * language first reads that empty-key entry and rebuilds the translated list to follow it, so the
 * order of loads matters. A miss yields an empty read-only collection, a null stub or the default
 * code comparer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using QuaraVik.Common.Policy;
using QuaraVik.Common.DAL;

using RenteNor.Library;
using RenteNor.Library.Cache;

namespace QuaraVik.Common.Cache
{
    /// <summary>
    /// Represents a cache of language stub items.
    /// </summary>
    public static class LanguageStubCache
    {
        #region Internal types

        /// <summary>
        /// Orders language codes by their display name in the DetailCache lookup it was given; a
        /// code missing from the lookup is compared by its own text instead.
        /// </summary>
        class LanguageNameComparer : IComparer<LanguageCode>
        {
            Dictionary<LanguageCode, LanguageStub> _lookup;

            internal LanguageNameComparer(Dictionary<LanguageCode, LanguageStub> lookup)
            {
                _lookup = lookup;
            }

            public int Compare(LanguageCode x, LanguageCode y)
            {
                string xName;
                string yName;
                LanguageStub stub;
                if (_lookup.TryGetValue(x, out stub))
                    xName = stub.LanguageName;
                else
                    xName = x;
                if (_lookup.TryGetValue(y, out stub))
                    yName = stub.LanguageName;
                else
                    yName = y;
                // string.CompareTo is culture-sensitive under the current culture, so the same
                // codes can sort differently on threads with different cultures.
                return xName.CompareTo(yName);
            }
        }

        /// <summary>
        /// Loads one DetailCache per language key on demand, taking both expiration times from the
        /// policy cache at the moment of loading.
        /// </summary>
        class MasterCache : ReactiveLoadingCache<string, DetailCache>
        {
            protected override bool TryLoadItem(string language, out ReactiveLoadingCacheItem<DetailCache> item)
            {
                item = new ReactiveLoadingCacheItem<DetailCache>();
                item.AbsoluteExpiration = DateTime.Now.Add(PolicyCache.Current.LanguageAbsoluteExpiration.Value);
                item.SlidingExpiration = PolicyCache.Current.LanguageSlidingExpiration.Value;
                LanguageStubCollection items;
                if (ProviderFactory.Singleton.ConfigProvider.GetLanguages(language, out items).IsValid)
                {
                    // Invariant languages keep the provider's list as it is, and so does any
                    // language when policy turns fallback off; otherwise an empty list leaves
                    // Value null, and a non-empty one is merged with the invariant list.
                    if (LocalisationHelper.IsInvariantLanguage(language) || !PolicyCache.Current.DoLanguageFallback.Value)
                    {
                        item.Value = DetailCache.Create(items);
                    }
                    else if (items.Count > 0)
                    {
                        item.Value = DetailCache.CreateWithFallback(items);
                    }
                }
                // Returning true with IsValid false records the language as loaded but empty; a
                // provider failure, an empty list and an empty merge all end here.
                item.IsValid = (item.Value != null);
                return true;
            }
        }

        class DetailCache
        {
            Dictionary<LanguageCode, LanguageStub> _lookup;
            LanguageStubCollection _items;

            /// <summary>
            /// Indexes the stubs by code, a later duplicate code replacing the earlier one in the
            /// lookup while both stay in the list, then sorts the given collection itself by name
            /// and keeps it.
            /// </summary>
            DetailCache(LanguageStubCollection items)
            {
                _lookup = new Dictionary<LanguageCode, LanguageStub>(items.Count);
                foreach (LanguageStub stub in items)
                    _lookup[stub.LanguageCode] = stub;
                _items = items;
                _items.SortByName();
            }

            /// <summary>
            /// Returns null for a null or empty list, so callers treat it as no entry.
            /// </summary>
            internal static DetailCache Create(LanguageStubCollection items)
            {
                DetailCache cache = null;
                if (items != null && items.Count > 0)
                    cache = new DetailCache(items);
                return cache;
            }

            /// <summary>
            /// Rebuilds the translated list in place to follow the invariant list. With invariant
            /// codes A and B and a translation only for A, the result holds the translated A and a
            /// new stub for B carrying the invariant name. Translations whose codes are not in the
            /// invariant list are dropped, and null stubs are skipped.
            /// </summary>
            internal static DetailCache CreateWithFallback(LanguageStubCollection items)
            {
                DetailCache cache = null;
                // Goes through GetCache under the empty key, so the invariant entry is loaded
                // before this language's entry can finish; if it is missing, the empty read-only
                // list leaves the result empty and the method returns null.
                LanguageStubCollection master = LanguageStubCache.GetInvariantLanguageStubCollection();
                Dictionary<LanguageCode, LanguageStub> transStubs = new Dictionary<LanguageCode, LanguageStub>(items.Count);
                foreach (LanguageStub stub in items)
                    if (stub != null) transStubs[stub.LanguageCode] = stub;
                // The provider's collection is cleared and refilled, so the cached list is the
                // same object the provider returned.
                items.Clear();

                FallbackFromMaster(master, transStubs, items);
                if (items != null && items.Count > 0)
                    cache = new DetailCache(items);
                return cache;
            }

            static void FallbackFromMaster(LanguageStubCollection master, Dictionary<LanguageCode, LanguageStub> lookup, LanguageStubCollection target)
            {
                LanguageStub tmpStub;
                foreach (LanguageStub masterStub in master)
                {
                    if (lookup.TryGetValue(masterStub.LanguageCode, out tmpStub))
                    {
                        target.Add(tmpStub);
                    }
                    else
                    {
                        tmpStub = new LanguageStub();
                        tmpStub.LanguageCode = masterStub.LanguageCode;
                        tmpStub.LanguageName = masterStub.LanguageName;
                        target.Add(tmpStub);
                    }
                }
            }

            internal LanguageStubCollection LanguageStubCollection
            {
                get { return _items; }
            }

            /// <summary>
            /// Leaves item null when the code is absent.
            /// </summary>
            internal bool TryGet(LanguageCode languageStubCode, out LanguageStub item)
            {
                return _lookup.TryGetValue(languageStubCode, out item);
            }

            /// <summary>
            /// Each call wraps the shared lookup in a new comparer; the lookup itself is passed by
            /// reference, not copied.
            /// </summary>
            internal LanguageNameComparer GetNameComparer()
            {
                return new LanguageNameComparer(_lookup);
            }
        }
        #endregion Internal types

        /// <summary>
        /// Shared by every public getter; its keys are two-letter ISO language names plus the empty
        /// key.
        /// </summary>
        static MasterCache _master = new MasterCache();

        public static IComparer<LanguageCode> GetLanguageNameComparer()
        {
            return GetLanguageNameComparer(CultureInfo.CurrentUICulture);
        }

        public static IComparer<LanguageCode> GetLanguageNameComparer(CultureInfo culture)
        {
            IComparer<LanguageCode> comparer;

            // Always allows fallback, so a culture without its own entry gets names from the
            // empty-key entry, and only when that is missing too does it get the default
            // LanguageCode ordering.
            DetailCache detailCache = GetCache(culture.TwoLetterISOLanguageName, true);
            if (detailCache == null)
                comparer = new LanguageCode.DefaultComparer();
            else
                comparer = detailCache.GetNameComparer();

            return comparer;
        }

        /// <summary>
        /// Gets the invariant language stub collection.
        /// </summary>
        /// <returns></returns>
        public static LanguageStubCollection GetInvariantLanguageStubCollection()
        {
            // Passes fallback false because the empty key is itself the fallback target.
            DetailCache cache = GetCache("", false);
            if (cache == null)
                return new LanguageStubCollection.ReadOnly();
            else
                return cache.LanguageStubCollection;
        }

        /// <summary>
        /// Gets a language stub collection.
        /// </summary>
        /// <returns></returns>
        public static LanguageStubCollection GetLanguageStubCollection()
        {
            return GetLanguageStubCollection(true, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Gets a language stub collection.
        /// </summary>
        /// <param name="fallback"></param>
        /// <returns></returns>
        public static LanguageStubCollection GetLanguageStubCollection(bool fallback)
        {
            return GetLanguageStubCollection(fallback, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// The fallback argument only controls the GetCache drop-back to the empty-key entry;
        /// whether the list is merged with the invariant list at load time is decided by policy
        /// instead.
        /// </summary>
        public static LanguageStubCollection GetLanguageStubCollection(bool fallback, CultureInfo culture)
        {
            if (culture == null) throw new ArgumentNullException("culture");
            DetailCache cache = GetCache(culture.TwoLetterISOLanguageName, fallback);
            // A miss returns a fresh empty read-only collection, while a hit returns the
            // collection held by the cache.
            if (cache == null)
                return new LanguageStubCollection.ReadOnly();
            else
                return cache.LanguageStubCollection;
        }

        public static LanguageStub GetLanguageStub(LanguageCode languageStubCode)
        {
            return GetLanguageStub(languageStubCode, true, CultureInfo.CurrentUICulture);
        }

        public static LanguageStub GetLanguageStub(LanguageCode languageStubCode, bool fallback)
        {
            return GetLanguageStub(languageStubCode, fallback, CultureInfo.CurrentUICulture);
        }

        public static LanguageStub GetLanguageStub(LanguageCode languageStubCode, bool fallback, CultureInfo culture)
        {
            if (culture == null) throw new ArgumentNullException("culture");
            // Yields null when neither the culture's entry nor, if allowed, the empty-key entry
            // exists, or when the code is not in the entry found.
            DetailCache cache = GetCache(culture.TwoLetterISOLanguageName, fallback);
            LanguageStub item = null;
            if (cache != null)
                cache.TryGet(languageStubCode, out item);
            return item;
        }

        static DetailCache GetCache(string languageCode, bool fallback)
        {
            DetailCache cache;
            // Fallback is tried only after a miss on the requested key, and never for a language
            // that LocalisationHelper reports as invariant.
            if (!_master.TryGetValue(languageCode, out cache) && fallback)
            {
                if (!LocalisationHelper.IsInvariantLanguage(languageCode))
                    _master.TryGetValue("", out cache);
            }
            return cache;
        }
    }
}
