/*
 * Checks the cached reference lists for countries, languages, subjects, time zones and FX tariffs.
 * They are read from ConfigProvider tables keyed by culture name, with "" holding the invariant
 * rows. A localized list takes its names from the culture's rows and, when asked, fills the
 * missing entries from the invariant list. A culture without rows yields the invariant list
 * instances, or an empty list when filling is off. Test rows use Q, q, Qv, 91xx and XQ keys so
 * filters can pick them out among other rows.
 */
using System;
using System.Globalization;
using System.Linq;
using QuaraVik.Common;
using QuaraVik.Common.Cache;
using QuaraVik.SqlServer;
using Xunit;

namespace QuaraVik.Tests
{
    public class ReferenceCacheTests
    {
        static readonly CultureInfo De = new CultureInfo("de"), Fr = new CultureInfo("fr");

        // The invariant lists are shared and stay cached once loaded: add all invariant rows before the first load.
        static ReferenceCacheTests()
        {
            Rows(ConfigProvider.Countries, "", Country("Q1", "Qv Alpha"), Country("Q2", "Qv Beta"), Country("Q3", "Qv Gamma"));
            Rows(ConfigProvider.Languages, "", Language("qa", "Qv Alpha"), Language("qb", "Qv Beta"));
            Rows<ISubject>(ConfigProvider.Subjects, "", Subject(9101, 0, "Qv Music"), Subject(9102, 9101, "Qv Piano"), Subject(9103, 9101, "Qv Guitar"));
        }

        /// <summary>
        /// Creates the culture's list on first use and then appends, so several tests can add rows
        /// for the same culture.
        /// </summary>
        static void Rows<T>(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<T>> table, string language, params T[] rows)
        {
            if (!table.ContainsKey(language))
                table[language] = new System.Collections.Generic.List<T>();
            table[language].AddRange(rows);
        }

        static CountryStub Country(string code, string name) => new CountryStub { CountryCode = code, CountryName = name };
        static LanguageStub Language(string code, string name) => new LanguageStub { LanguageCode = code, LanguageName = name };
        static Subject Subject(long id, long parent, string name) => new Subject { SubjectID = id, ParentSubjectID = parent, SubjectName = name };

        [Fact]
        public void CountriesAreSortedByNameAndATranslationIsCompletedFromTheInvariantNames()
        {
            Rows(ConfigProvider.Countries, "de", Country("Q3", "Qv Aaa"), Country("Q1", "Qv Zulu"));

            // The invariant list is sorted by name, and the names Alpha, Beta and Gamma put the
            // codes in the order Q1, Q2, Q3.
            Assert.Equal(new[] { "Q1", "Q2", "Q3" }, CountryCache.GetInvariantCountries().Select(c => c.CountryCode.Code).Where(c => c.StartsWith("Q")));
            // Under de, Q3 and Q1 take their de names while Q2 keeps its invariant one, and the
            // merged list is sorted again: Qv Aaa (Q3), Qv Beta (Q2), Qv Zulu (Q1).
            Assert.Equal(new[] { "Qv Aaa", "Qv Beta", "Qv Zulu" },
                CountryCache.GetCountries(true, De).Where(c => c.CountryCode.Code.StartsWith("Q")).Select(c => c.CountryName));
            Assert.Equal("Qv Beta", CountryCache.GetCountry("Q2", true, De).CountryName);
            // Without filling, a country that has a de row is still found under its de name.
            Assert.Equal("Qv Zulu", CountryCache.GetCountry("Q1", false, De).CountryName);
        }

        [Fact]
        public void LanguagesAreSortedByLocalisedNameAndTheComparerUsesThoseNames()
        {
            Rows(ConfigProvider.Languages, "de", Language("qb", "Qv Aaa"));

            Assert.Equal(new[] { "Qv Aaa", "Qv Alpha" },
                LanguageStubCache.GetLanguageStubCollection(true, De).Where(l => ((string)l.LanguageCode).StartsWith("q")).Select(l => l.LanguageName));
            Assert.Equal("Qv Alpha", LanguageStubCache.GetLanguageStub("qa", true, De).LanguageName);
            // The comparer orders language codes by their names in the given culture. Under de, qb
            // is named Qv Aaa and sorts before qa. Under fr, which has no rows, the invariant
            // names Qv Beta and Qv Alpha reverse that.
            Assert.True(LanguageStubCache.GetLanguageNameComparer(De).Compare("qb", "qa") < 0);
            Assert.True(LanguageStubCache.GetLanguageNameComparer(Fr).Compare("qb", "qa") > 0);
        }

        [Fact]
        public void SubjectsFormATreeFromTheirParentsAndAFlattenedReadOnlyListSortedByName()
        {
            Rows<ISubject>(ConfigProvider.Subjects, "de", Subject(9102, 9101, "Qv Klavier"));

            // Children are linked through ParentSubjectID: 9102 and 9103 name 9101, so they appear
            // under it, 9102 with its de name.
            ISubjectCategoryItem music = SubjectCache.GetSubjects(true, De).Single(s => s.SubjectID == 9101);
            // The expected children are not in name order but follow the invariant rows, 9102 then
            // 9103.
            Assert.Equal(new[] { "Qv Klavier", "Qv Guitar" }, music.Children.Select(s => s.SubjectName));
            SubjectCategoryItemList flat = SubjectCache.GetFlattenedList(true, De);
            // The flattened list holds parents and children alike and is sorted by name; SubjectID
            // / 100 == 91 keeps only the 91xx test subjects.
            Assert.Equal(new[] { "Qv Guitar", "Qv Klavier", "Qv Music" }, flat.Where(s => s.SubjectID / 100 == 91).Select(s => s.SubjectName));
            // The flattened list is read-only: Add throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => flat.Add(music));
            Assert.Equal(9101, SubjectCache.GetSubject(9102, true, De).ParentSubjectID);
            Assert.Equal("Qv Klavier", SubjectCache.GetSubject(9102, true, De).SubjectName);
        }

        [Fact]
        public void ATimeZoneComesBackWithItsStoredNames()
        {
            // The rule moves clocks an hour forward from the last Sunday of March to the last
            // Sunday of October, so a July time falls in daylight time.
            var rule = TimeZoneInfo.AdjustmentRule.CreateAdjustmentRule(DateTime.MinValue.Date, DateTime.MaxValue.Date, TimeSpan.FromHours(1),
                TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 2, 0, 0), 3, 5, DayOfWeek.Sunday),
                TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 3, 0, 0), 10, 5, DayOfWeek.Sunday));
            TimeZoneInfo zone = TimeZoneInfo.CreateCustomTimeZone("Qv Zone", TimeSpan.FromHours(3), "Qv Zone", "Qv Standard", "Qv Daylight", new[] { rule });
            // Rows are keyed by culture and zone id, and the stored names differ from those inside
            // the serialized zone, which shows which source wins.
            ConfigProvider.TimeZones[("de", "Qv Zone")] = new TimeZoneData { Data = zone.ToSerializedString(), DisplayName = "Qv Zone de", StandardName = "Qv Normalzeit", DaylightName = "Qv Sommerzeit" };

            TimeZoneInfo result;
            Assert.True(TimeZoneInfoCache.TryGetTimeZoneInfo("de", "Qv Zone", out result));
            // Id comes from the serialized data, while the display, standard and daylight names
            // come from the stored row.
            Assert.Equal(new[] { "Qv Zone", "Qv Zone de", "Qv Normalzeit", "Qv Sommerzeit" }, new[] { result.Id, result.DisplayName, result.StandardName, result.DaylightName });
            // A base offset of 3 hours plus the 1-hour daylight delta gives 4 hours in July.
            Assert.Equal(TimeSpan.FromHours(4), result.GetUtcOffset(new DateTime(2024, 7, 1)));
        }

        [Fact]
        public void AnFxTariffIsTheOneWhoseRangeHoldsTheTime()
        {
            // Two validity ranges for the same currency pair meet at one boundary, and each lookup
            // must pick the rate of the range that holds its time.
            ConfigProvider.FXTariffs.Add(new FXTariffEntity { SellCurrency = "XQA", BuyCurrency = "XQB", Rate = 1.5m, ValidFrom = new DateTime(2020, 1, 1), ValidTo = new DateTime(2021, 1, 1) });
            ConfigProvider.FXTariffs.Add(new FXTariffEntity { SellCurrency = "XQA", BuyCurrency = "XQB", Rate = 1.7m, ValidFrom = new DateTime(2021, 1, 1), ValidTo = new DateTime(2022, 1, 1) });

            FXTariff tariff;
            // The third time goes back to the first range after the second lookup, so each answer
            // is checked against its own time and not against the previous one.
            foreach (var (month, rate) in new[] { (new DateTime(2020, 6, 1), 1.5m), (new DateTime(2021, 6, 1), 1.7m), (new DateTime(2020, 7, 1), 1.5m) })
            {
                Assert.True(FXTariffCache.GetFxTariffFactorRate("XQA", "XQB", month, out tariff).IsValid);
                Assert.Equal(rate, tariff.Rate);
            }
        }

        [Fact]
        public void ACultureWithoutRowsFallsBackToTheInvariantList()
        {
            // fr has no rows in any table. With filling, the caches must return the same invariant
            // instances (Assert.Same); without it, an empty list.
            Assert.Same(CountryCache.GetInvariantCountries(), CountryCache.GetCountries(true, Fr));
            Assert.Empty(CountryCache.GetCountries(false, Fr));
            Assert.Same(LanguageStubCache.GetInvariantLanguageStubCollection(), LanguageStubCache.GetLanguageStubCollection(true, Fr));
            Assert.Empty(LanguageStubCache.GetLanguageStubCollection(false, Fr));
            Assert.Same(SubjectCache.GetInvariantSubjects(), SubjectCache.GetSubjects(true, Fr));
            Assert.Same(SubjectCache.GetInvariantFlattenedList(), SubjectCache.GetFlattenedList(true, Fr));
            Assert.Empty(SubjectCache.GetSubjects(false, Fr));
            // With filling, a subject looked up under fr carries its invariant name.
            Assert.Equal("Qv Piano", SubjectCache.GetSubject(9102, true, Fr).SubjectName);
        }

        [Fact]
        public void UnknownKeysAreNotFound()
        {
            TimeZoneInfo zone;
            FXTariff tariff;
            Assert.Null(CountryCache.GetCountry("QZ", true, Fr));
            Assert.Null(LanguageStubCache.GetLanguageStub("qz", true, Fr));
            Assert.Null(SubjectCache.GetSubject(9199, true, Fr));
            Assert.False(TimeZoneInfoCache.TryGetTimeZoneInfo("de", "Qv No Zone", out zone));
            // A time after every stored range answers NoMatchingTariffRate, and so does the
            // reversed currency pair: a tariff is not inverted to serve the opposite direction.
            Assert.Equal("NoMatchingTariffRate", FXTariffCache.GetFxTariffFactorRate("XQA", "XQB", new DateTime(2030, 1, 1), out tariff).ToString());
            Assert.Equal("NoMatchingTariffRate", FXTariffCache.GetFxTariffFactorRate("XQB", "XQA", new DateTime(2020, 6, 1), out tariff).ToString());
        }
    }
}
