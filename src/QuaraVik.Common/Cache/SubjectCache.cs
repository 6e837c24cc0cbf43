/*
 * Serves the subject category tree for each two-letter language code, either as root lists, as a
 * name-sorted flattened list or as single subjects by ID, backed by a loading cache whose
 * expiration comes from policy. Each public getter turns a culture into its language code and asks
 * GetCache, which reads the master cache and, when allowed, falls back to the invariant entry. A
 * miss yields an empty read-only list or a null subject. When policy enables subject fallback, a
 * translated tree is rebuilt in the invariant tree's order, so loading a language also loads the
 * invariant list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using RenteNor.Library.Cache;

using QuaraVik.Common.Policy;
using QuaraVik.Common.DAL;

namespace QuaraVik.Common.Cache
{
	public static class SubjectCache
	{
		#region Annonymous methods

		public static SubjectCategoryItemList GetFlattenedList()
		{
			return GetFlattenedList(true, CultureInfo.CurrentUICulture);
		}

		public static SubjectCategoryItemList GetFlattenedList(CultureInfo culture)
		{
			return GetFlattenedList(true, culture);
		}

		/// <summary>
		/// With fallback true, a language with no cached entry is served the invariant list
		/// instead; culture must not be null.
		/// </summary>
		public static SubjectCategoryItemList GetFlattenedList(bool fallback, CultureInfo culture)
		{
			if (culture == null)
				throw new ArgumentNullException("culture");


			DetailCache detail = GetCache(culture.TwoLetterISOLanguageName, fallback);
			if (detail == null)
				return new SubjectCategoryItemList.ReadOnly();

			return detail.FlattenedSubjectList;
		}

		public static SubjectCategoryItemList GetInvariantFlattenedList()
		{
			// Invariant getters pass fallback false, so a missing invariant entry gives an empty
			// list rather than a second lookup.
			DetailCache detail = GetCache("", false);
			if (detail == null)
				return new SubjectCategoryItemList.ReadOnly();

			return detail.FlattenedSubjectList;
		}

		public static SubjectCategoryItemList GetInvariantSubjects()
		{
			DetailCache detail = GetCache("", false);
			if (detail == null)
				return new SubjectCategoryItemList.ReadOnly();

			return detail.RootSubjects;
		}

		public static SubjectCategoryItemList GetSubjects()
		{
			return GetSubjects(true, CultureInfo.CurrentUICulture);
		}

		public static SubjectCategoryItemList GetSubjects(bool fallback)
		{
			return GetSubjects(fallback, CultureInfo.CurrentUICulture);
		}

		public static SubjectCategoryItemList GetSubjects(bool fallback, CultureInfo culture)
		{
			if (culture == null)
				throw new ArgumentNullException("culture");


			DetailCache detail = GetCache(culture.TwoLetterISOLanguageName, fallback);
			if (detail == null)
				return new SubjectCategoryItemList.ReadOnly();

			return detail.RootSubjects;
		}

		public static ISubjectCategoryItem GetSubject(long subjectId)
		{
			return GetSubject(subjectId, true, CultureInfo.CurrentUICulture);
		}

		public static ISubjectCategoryItem GetSubject(long subjectId, bool fallback)
		{
			return GetSubject(subjectId, fallback, CultureInfo.CurrentUICulture);
		}

		public static ISubjectCategoryItem GetSubject(long subjectId, bool fallback, CultureInfo culture)
		{
			if (culture == null)
				throw new ArgumentNullException("culture");


			DetailCache detail = GetCache(culture.TwoLetterISOLanguageName, fallback);

			// Stays null when neither the language nor its fallback has a cache, or when the ID is
			// absent from it.
			ISubjectCategoryItem item = null;
			if (detail != null)
				detail.TryGet(subjectId, out item);

			return item;
		}
		#endregion

		#region Implementation


		static MasterCache _master = new MasterCache();
		/// <summary>
		/// Falls back only when the first lookup failed, fallback was requested and the code is not
		/// itself invariant, so the invariant entry is never looked up twice.
		/// </summary>
		private static DetailCache GetCache(string languageCode, bool fallback)
		{
			DetailCache cache;
			if (!_master.TryGetValue(languageCode, out cache) && fallback)
			{
				if (fallback && !LocalisationHelper.IsInvariantLanguage(languageCode))
					_master.TryGetValue("", out cache);                    
			}

			return cache;
		}
		#endregion

		private class MasterCache : ReactiveLoadingCache<string, DetailCache>
		{
			/// <summary>
			/// Always returns true and reports failure through IsValid. Value stays null when the
			/// provider call is not valid, when the list is empty, or when fallback building yields
			/// nothing. Invariant lists are cached as loaded, and so is any list while policy
			/// disables fallback; other languages are merged with the invariant tree.
			/// </summary>
			protected override bool TryLoadItem(string language, out ReactiveLoadingCacheItem<DetailCache> item)
			{
				item = new ReactiveLoadingCacheItem<DetailCache>();
				item.AbsoluteExpiration = DateTime.Now.Add(PolicyCache.Current.SubjectAbsoluteExpiration);
				item.SlidingExpiration = PolicyCache.Current.SubjectSlidingExpiration;

				SubjectList subjectList;
				if (ProviderFactory.Singleton.ConfigProvider.GetSubjects(language, out subjectList).IsValid)
				{
					if (LocalisationHelper.IsInvariantLanguage(language) || !PolicyCache.Current.DoSubjectFallback)
					{
						item.Value = DetailCache.Create(subjectList);
					}
					else if (subjectList.Count > 0)
					{
						item.Value = DetailCache.CreateWithFallback(subjectList);
					}
				}

				item.IsValid = item.Value != null;
				return true;
			}
		}

		private class DetailCache
		{
			Dictionary<long, ISubjectCategoryItem> _lookup;

			SubjectCategoryItemList _items;
			SubjectCategoryItemList _flattenedItems;

			/// <summary>
			/// Walks the tree depth-first once, filling the ID lookup and the flattened list
			/// together. It then sorts the flattened list by name and freezes it, and keeps the
			/// root list as given.
			/// </summary>
			private DetailCache(SubjectCategoryItemList items)
			{
				_lookup = new Dictionary<long, ISubjectCategoryItem>(items.Count);
				_flattenedItems = new SubjectCategoryItemList();

				FlattenRecursive(items);

				_items = items;
				_flattenedItems.SortByName();
				_flattenedItems = _flattenedItems.ToReadOnly();
			}

			private void FlattenRecursive(SubjectCategoryItemList items)
			{
				foreach (ISubjectCategoryItem item in items)
				{
					// A repeated ID keeps the last item in the lookup, while both copies stay in
					// the flattened list.
					_lookup[item.SubjectID] = item;
					_flattenedItems.Add(item);

					FlattenRecursive(item.Children);
				}
			}

			internal static DetailCache Create(SubjectList subjects)
			{
				DetailCache cache = null;

				if (subjects != null && subjects.Count > 0)
					cache = new DetailCache(SubjectCategoryItem.Create(subjects));

				return cache;
			}

			/// <summary>
			/// Rebuilds the translated list in the invariant tree's depth-first order. A subject
			/// with a translation keeps it, and one without gets a copy of the invariant entry;
			/// translated subjects whose IDs are absent from the invariant tree are dropped. For
			/// example, invariant 1 with child 2, plus a translation holding only 2, gives [copy of
			/// 1, translated 2]. An empty invariant tree yields null.
			/// </summary>
			internal static DetailCache CreateWithFallback(SubjectList subjects)
			{
				DetailCache cache = null;

				SubjectCategoryItemList master = GetInvariantSubjects();

				Dictionary<long, ISubject> lookup = new Dictionary<long, ISubject>(subjects.Count);
				foreach (ISubject s in subjects)
					if (s != null) lookup[s.SubjectID] = s;
				// The caller's list is emptied and refilled in place, so afterwards it no longer
				// holds the loaded order.
				subjects.Clear();

				FallbackFromMasterRecursive(master, lookup, subjects);

				if (subjects != null && subjects.Count > 0)
					cache = new DetailCache( SubjectCategoryItem.Create(subjects));

				return cache;
			}

			private static void FallbackFromMasterRecursive(SubjectCategoryItemList master, Dictionary<long, ISubject> lookup, SubjectList target)
			{
				foreach (ISubjectCategoryItem item in master)
				{
					ISubject inThisLanguage;
					if (lookup.TryGetValue(item.SubjectID, out inThisLanguage))
						target.Add(inThisLanguage);
					
					else
					{
						Subject fromMaster = new Subject();
						fromMaster.SubjectID = item.SubjectID;
						fromMaster.ParentSubjectID = item.ParentSubjectID;
						fromMaster.SubjectName = item.SubjectName;

						target.Add(fromMaster);
					}

					FallbackFromMasterRecursive(item.Children, lookup, target);
				}
			}

			internal SubjectCategoryItemList RootSubjects
			{
				get
				{
					return _items;
				}
			}

			internal SubjectCategoryItemList FlattenedSubjectList
			{
				get
				{
					return _flattenedItems;
				}
			}

			internal bool TryGet(long subjectID, out ISubjectCategoryItem item)
			{
				return _lookup.TryGetValue(subjectID, out item);
			}
		}
	}
}
