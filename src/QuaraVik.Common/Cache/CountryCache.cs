/*
 * Serves country lists and single countries per UI language from two cache levels. MasterCache, a
 * ReactiveLoadingCache keyed by two-letter language code, loads each language from the config
 * provider and expires it by policy. Each entry is a DetailCache holding the list sorted by name
 * and a lookup by CountryCode. The invariant list under the empty key is the fallback for
 * languages without an entry and, when policy enables it, the master that localised lists are
 * completed from.
 */
namespace QuaraVik.Common.Cache
{
	using System;
	using System.Globalization;
	using System.Collections.Generic;
	using RenteNor.Library.Cache;
	using QuaraVik.Common;
	using QuaraVik.Common.DAL;
	using QuaraVik.Common.Policy;
	using CultureInfo = System.Globalization.CultureInfo;

	public static class CountryCache
	{
		private static MasterCache				_master				= new MasterCache();

		public static CountryStubCollection GetInvariantCountries()
		{
			DetailCache	cache	= GetCache("", false);	// Invariant does not Fallback

			if (cache == null)
				return new CountryStubCollection.ReadOnly();
			return cache.Countries;
		}

		public static CountryStubCollection GetCountries()
		{
			return GetCountries(true, CultureInfo.CurrentUICulture);
		}

		public static CountryStubCollection GetCountries(bool fallback)
		{
			return GetCountries(fallback, CultureInfo.CurrentUICulture);
		}

		public static CountryStubCollection GetCountries(bool fallback, CultureInfo culture)
		{
			if (culture == null)
				throw new ArgumentNullException("culture");

			// Only the two-letter language is used, so cultures sharing a language, such as en-GB
			// and en-US, share one cached list.
			DetailCache	cache	= GetCache(culture.TwoLetterISOLanguageName, fallback);
			if (cache == null)
				return new CountryStubCollection.ReadOnly();
			return cache.Countries;
		}

		public static CountryStub GetCountry(CountryCode countryCode)
		{
			return GetCountry(countryCode, true, CultureInfo.CurrentUICulture);
		}
		
		public static CountryStub GetCountry(CountryCode countryCode, bool fallback)
		{
			return GetCountry(countryCode, fallback, CultureInfo.CurrentUICulture);
		}
		
		public static CountryStub GetCountry(CountryCode countryCode, bool fallback, CultureInfo culture)
		{
			if (culture == null)
				throw new ArgumentNullException("culture");

			DetailCache	cache	= GetCache(culture.TwoLetterISOLanguageName, fallback);
			CountryStub	item	= null;

			if (cache != null)
				cache.TryGet(countryCode, out item);
			return item;
		}

		/// <summary>
		/// Tries the language's own entry first; the invariant entry is used only on a miss with
		/// fallback set, and only for a non-invariant language. A language whose load failed counts
		/// as a miss, since its stored value is null.
		/// </summary>
		private static DetailCache GetCache(string languageCode, bool fallback)
		{
			DetailCache	cache;

			if (!_master.TryGetValue(languageCode, out cache)
				&& fallback)
			{
				if (fallback && !LocalisationHelper.IsInvariantLanguage(languageCode))
					_master.TryGetValue(string.Empty, out cache);
			}

			return cache;
		}

		private class MasterCache : ReactiveLoadingCache<string, DetailCache>
		{
			protected override bool TryLoadItem(string language, out ReactiveLoadingCacheItem<DetailCache> item)
			{
				item					= new ReactiveLoadingCacheItem<DetailCache>();
				// The flush timer drops this entry once AbsoluteExpiration passes or once it goes
				// unrequested for longer than SlidingExpiration.
				item.AbsoluteExpiration	= DateTime.Now.Add(PolicyCache.Current.SubjectAbsoluteExpiration.Value);
				item.SlidingExpiration	= PolicyCache.Current.SubjectSlidingExpiration.Value;

				CountryStubCollection items;
				if (ProviderFactory.Singleton.ConfigProvider.GetCountries(language, out items).IsValid)
				{
					// Invariant lists, and any list while policy disables fallback, are kept as
					// loaded; a non-empty localised list is merged with the invariant master, and
					// an empty one leaves Value null.
					if (LocalisationHelper.IsInvariantLanguage(language) || !PolicyCache.Current.DoCountryFallback)
						item.Value = DetailCache.Create(items);					
					else if (items.Count > 0)
						item.Value = DetailCache.CreateWithFallback(items);
				}

				// Returning true stores failures too, so a language with no countries is not
				// reloaded until the flush removes its entry.
				item.IsValid = (item.Value != null);
				return true;
			}
		}

		private class DetailCache
		{
			Dictionary<CountryCode, CountryStub>	_lookup;
			CountryStubCollection					_items;

			private DetailCache(CountryStubCollection items)
			{
				_lookup					= new Dictionary<CountryCode, CountryStub>(items.Count);
		
				foreach(CountryStub item in items)
					_lookup[item.CountryCode] = item;

				_items					= items;
				_items.SortByName();
			}

			internal static DetailCache Create(CountryStubCollection items)
			{
				DetailCache	result	= null;

				if (items != null && items.Count > 0)
					result = new DetailCache(items);
				return result;
			}

			/// <summary>
			/// Rebuilds the localised list in the master's order: each master country takes the
			/// localised stub when one exists, else a new stub with the master's code and name.
			/// Localised countries absent from the master are dropped. Example: a master of Norway
			/// and Sweden, with a localised Norge for Norway's code, gives Norge and Sweden before
			/// sorting. An unavailable master leaves the list empty and the result null.
			/// </summary>
			internal static DetailCache CreateWithFallback(CountryStubCollection items)
			{
				DetailCache	result	= null;
				CountryStubCollection master = GetInvariantCountries();

				Dictionary<CountryCode, CountryStub>	lookup = new Dictionary<CountryCode, CountryStub>(items.Count);
		
				foreach(CountryStub item in items)
				{
					if (item != null)
						lookup[item.CountryCode] = item;
				}

				items.Clear();
				FallbackFromMaster(master, lookup, items);

				if (items != null && items.Count > 0)
					result = new DetailCache(items);
				return result;
			}

			private static void FallbackFromMaster(CountryStubCollection master, Dictionary<CountryCode, CountryStub> lookup, CountryStubCollection target)
			{
				foreach(CountryStub masterItem in master)
				{
					CountryStub	current;

					if (lookup.TryGetValue(masterItem.CountryCode, out current))
						target.Add(current);
					else
					{
						CountryStub	replacement	= new CountryStub();

						replacement.CountryCode	= masterItem.CountryCode;
						replacement.CountryName	= masterItem.CountryName;

						target.Add(replacement);
					}
				}
			}

			internal CountryStubCollection Countries
			{
				get
				{
					return _items;
				}
			}
			
			internal bool TryGet(CountryCode countryCode, out CountryStub item)
			{
				return _lookup.TryGetValue(countryCode, out item);
			}
		}
	}
}
