/*
 * Tests that each per-context cache hands back the entity it first loaded for as long as one
 * context lasts, reloads when asked, starts empty in a new context, and keeps contexts apart per
 * thread. Each test installs a fresh DefaultContextSource in IAConfig.Source and brackets its
 * lookups with EnsureContext and ReleaseContext. Values are put into the static stores on the
 * SqlServer provider classes, and the assertions show that the caches load from those stores on a
 * miss. Keys built from 9799 are never stored, so they act as unknown keys.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using QuaraVik.Common;
using QuaraVik.Common.Accounts;
using QuaraVik.Common.Cache;
using QuaraVik.Common.Config;
using QuaraVik.SqlServer;
using Xunit;

namespace QuaraVik.Tests
{
    public class ContextCacheTests
    {
        /// <summary>
        /// Shared by the user, userAccounts and both search-result cases; each result key pairs it
        /// with a service or provider ID.
        /// </summary>
        static readonly UserIdentifier User = new UserIdentifier(9701);

        /// <summary>
        /// Each closure passes Check a cache singleton, a stored key, an unknown 9799 key, and a
        /// setter that writes into the provider store that cache loads from, so the theory can pick
        /// a case by name.
        /// </summary>
        static readonly Dictionary<string, Action> Caches = new Dictionary<string, Action>
        {
            { "user", () => Check(ApplicationUserCache.Singleton, User, new UserIdentifier(9799), r => UserProvider.ApplicationUsers[User] = r) },
            { "accountState", () => Check(AccountStateCache.Singleton, new AccountIdentifier(9702), new AccountIdentifier(9799), r => AccountProvider.AccountStates[new AccountIdentifier(9702)] = r) },
            { "userAccounts", () => Check(UserAccountSetCache.Singleton, User, new UserIdentifier(9799), r => AccountProvider.UserAccountSets[User] = r) },
            { "companyAccounts", () => Check(CompanyAccountSetCache.Singleton, new CompanyIdentifier(9703), new CompanyIdentifier(9799), r => AccountProvider.CompanyAccountSets[new CompanyIdentifier(9703)] = r) },
            { "company", () => Check(CompanyCache.Singleton, new CompanyIdentifier(9704), new CompanyIdentifier(9799), r => ProviderProvider.Companies[new CompanyIdentifier(9704)] = r) },
            { "provider", () => Check(ProviderCache.Singleton, new ProviderIdentifier(9705), new ProviderIdentifier(9799), r => ProviderProvider.ServiceProviders[new ProviderIdentifier(9705)] = r) },
            { "service", () => Check(ServiceCache.Singleton, new ServiceIdentifier(9706), new ServiceIdentifier(9799), r => ProviderProvider.ServiceProfiles[new ServiceIdentifier(9706)] = r) },
            { "scheduleItem", () => Check(ScheduleItemCache.Singleton, new ScheduleItemIdentifier(9707), new ScheduleItemIdentifier(9799), r => ScheduleProvider.ScheduleItems[new ScheduleItemIdentifier(9707)] = r) },
            { "profileResult", () => { var key = new ServiceProfileResultItemCacheKey(User, new ServiceIdentifier(9708));
                // The search-result stores are keyed by a (user, id) tuple, so the setter rebuilds
                // that tuple from the parts of the cache key.
                Check(ServiceProfileResultItemCache.Singleton, key, new ServiceProfileResultItemCacheKey(User, new ServiceIdentifier(9799)), r => SearchProvider.ServiceProfileResults[(User, key.ServiceID)] = r); } },
            { "providerResult", () => { var key = new ServiceProviderResultItemCacheKey(User, new ProviderIdentifier(9709));
                Check(ServiceProviderResultItemCache.Singleton, key, new ServiceProviderResultItemCacheKey(User, new ProviderIdentifier(9799)), r => SearchProvider.ServiceProviderResults[(User, key.ProviderID)] = r); } },
        };

        // A stored entity is loaded once per context; useCache: false reloads and keeps the reload; a new context loads afresh; an unknown key fails.
        static void Check<TKey, TValue>(IAContextCache<TKey, TValue> cache, TKey key, TKey unknown, Action<TValue> store) where TValue : class, new()
        {
            // first and second are distinct instances, so Assert.Same shows which stored value the
            // cache returned, not just an equal one.
            TValue first = new TValue(), second = new TValue(), value;
            // A new source is installed before any context is opened, so this run does not start
            // from a context opened by an earlier case.
            IAConfig.Source = DefaultContextSource.Create();
            // The context has to exist before TryGet; the first lookup below misses and loads
            // first from the store.
            IAConfig.Source.EnsureContext();
            store(first);
            Assert.True(cache.TryGet(key, true, out value).IsValid);
            Assert.Same(first, value);
            // The store now holds second, but a cached lookup must still return first because it
            // was loaded earlier in this context.
            store(second);
            Assert.True(cache.TryGet(key, true, out value).IsValid);
            Assert.Same(first, value);
            // With useCache false the cache is bypassed and second is loaded; the next cached
            // lookup returning second shows the reload replaced the cached entry.
            Assert.True(cache.TryGet(key, false, out value).IsValid);
            Assert.Same(second, value);
            Assert.True(cache.TryGet(key, true, out value).IsValid);
            Assert.Same(second, value);
            // An unknown key fails with a response whose text is Validation_Failed, with or
            // without the cache.
            Assert.Equal("Validation_Failed", cache.TryGet(unknown, true, out value).ToString());
            Assert.Equal("Validation_Failed", cache.TryGet(unknown, false, out value).ToString());
            IAConfig.Source.ReleaseContext();

            // A new context starts empty: with first stored again, the cached lookup returns first
            // and not the second kept by the released context.
            IAConfig.Source.EnsureContext();
            store(first);
            Assert.True(cache.TryGet(key, true, out value).IsValid);
            Assert.Same(first, value);
            IAConfig.Source.ReleaseContext();
        }

        [Theory]
        [InlineData("user"), InlineData("accountState"), InlineData("userAccounts"), InlineData("companyAccounts"), InlineData("company")]
        [InlineData("provider"), InlineData("service"), InlineData("scheduleItem"), InlineData("profileResult"), InlineData("providerResult")]
        public void APerRequestCacheLoadsOncePerContext(string cache)
        {
            // Runs the named closure from Caches, so every cache goes through the same Check
            // sequence.
            Caches[cache]();
        }

        [Fact]
        public void EachThreadHasItsOwnContextFromTheSharedSource()
        {
            // onThread starts null, so if the thread's lookup failed to set it,
            // Assert.Same(second, onThread) would fail.
            ApplicationUser first = new ApplicationUser(), second = new ApplicationUser(), onThread = null, value;
            IAConfig.Source = DefaultContextSource.Create();
            IAConfig.Source.EnsureContext();
            UserProvider.ApplicationUsers[User] = first;
            Assert.True(ApplicationUserCache.Singleton.TryGet(User, true, out value).IsValid);
            // Changed after the main thread's context has cached first, so a thread that shares
            // that context would see first.
            UserProvider.ApplicationUsers[User] = second;

            var thread = new Thread(() =>
            {
                // The thread opens its own context from the same IAConfig.Source; it has nothing
                // cached yet, so it loads second from the store.
                IAConfig.Source.EnsureContext();
                ApplicationUserCache.Singleton.TryGet(User, true, out onThread);
                IAConfig.Source.ReleaseContext();
            });
            thread.Start();
            // Join before asserting so that onThread has been written.
            thread.Join();

            Assert.Same(second, onThread);
            // The main thread's context still holds first, so the thread's load did not reach it.
            Assert.True(ApplicationUserCache.Singleton.TryGet(User, true, out value).IsValid);
            Assert.Same(first, value);
            IAConfig.Source.ReleaseContext();
        }

        [Fact]
        public void TaxRateSetsAreLoadedOncePerContextByDate()
        {
            // TaxRateSets holds (company, set) rows; each set covers EffectiveTime up to
            // ExpiryTime, and lookups take a date.
            var company = new CompanyIdentifier(9710);
            var set2020 = new TaxRateSet { EffectiveTime = new DateTime(2020, 1, 1), ExpiryTime = new DateTime(2021, 1, 1) };
            var set2021 = new TaxRateSet { EffectiveTime = new DateTime(2021, 1, 1), ExpiryTime = new DateTime(2022, 1, 1) };
            ProviderProvider.TaxRateSets.Add((company, set2020));
            ProviderProvider.TaxRateSets.Add((company, set2021));
            TaxRateSet value;
            IAConfig.Source = DefaultContextSource.Create();
            IAConfig.Source.EnsureContext();

            // 2020-06-01 lies between 2020-01-01 and 2021-01-01, so set2020 is chosen; 2021-06-01
            // picks set2021.
            Assert.True(TaxRateSetCache.Singleton.TryGet(company, new DateTime(2020, 6, 1), true, out value).IsValid);
            Assert.Same(set2020, value);
            Assert.True(TaxRateSetCache.Singleton.TryGet(company, new DateTime(2021, 6, 1), true, out value).IsValid);
            Assert.Same(set2021, value);
            // After the rows are gone, 2020-07-01 was never asked for before, yet set2020 still
            // comes back, so cached sets are matched by their date range and not by the exact
            // date.
            ProviderProvider.TaxRateSets.RemoveAll(row => row.CompanyID == company);
            Assert.True(TaxRateSetCache.Singleton.TryGet(company, new DateTime(2020, 7, 1), true, out value).IsValid);
            Assert.Same(set2020, value);
            // Bypassing the cache goes to the emptied store and fails.
            Assert.Equal("Validation_Failed", TaxRateSetCache.Singleton.TryGet(company, new DateTime(2020, 7, 1), false, out value).ToString());
            // No cached set covers 2030 and the store is empty, so the lookup fails even with the
            // cache on.
            Assert.Equal("Validation_Failed", TaxRateSetCache.Singleton.TryGet(company, new DateTime(2030, 1, 1), true, out value).ToString());
            Assert.Equal("Validation_Failed", TaxRateSetCache.Singleton.TryGet(new CompanyIdentifier(9799), new DateTime(2020, 6, 1), true, out value).ToString());
            IAConfig.Source.ReleaseContext();
        }
    }
}
