/*
 * Exercises the cache base classes through small subclasses whose load hooks count their calls and
 * build items on demand. The counts show which requests were hits and which caused a load. The
 * caches covered are range caches, keyed range caches, a reactive loading cache, an instance
 * cache, a snapshot cache and per-context caches. Expiry is driven by real Thread.Sleep calls, so
 * the gaps between the sleeps and the expiry times are what decide each result. The context caches
 * need EnsureContext before they are used, and ReleaseContext followed by EnsureContext starts
 * them empty again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuaraVik.Common.Config;
using RenteNor.Library.Cache;
using Xunit;

namespace QuaraVik.Tests
{
    public class CacheTests
    {
        // Each cache counts its loads; the test's Make builds the item (null: the load fails).
        class Ranges : RangeCache<int, string>
        {
            public int Loads;
            public Func<int, RangeCacheItem<int, string>> Make;
            /// <summary>
            /// Each call is counted, including failed loads, so the tests can see whether a failure
            /// or an invalid item was remembered.
            /// </summary>
            protected override bool TryLoadItem(int index, out RangeCacheItem<int, string> item)
            {
                Loads++;
                item = Make(index);
                return item != null;
            }
        }

        class KeyedRanges : KeyedRangeCache<string, int, string>
        {
            public int Loads;
            public Func<int, RangeCacheItem<int, string>> Make;
            protected override bool TryLoadItem(string key, int index, out RangeCacheItem<int, string> item)
            {
                Loads++;
                item = Make(index);
                // The key is prefixed to the value so an answer shows which key's item served it;
                // Make must return an item here because its Value is read.
                item.Value = key + item.Value;
                return true;
            }
        }

        // The range of ten holding index, valued "v" + index / 10.
        static RangeCacheItem<int, string> Tens(int index, TimeSpan sliding, DateTime absolute)
        {
            // Integer division picks the range of ten. For example, index 25 gives the range
            // 20..29 with the value "v2".
            return new RangeCacheItem<int, string> { Range = Range<int>.CreateValue(index / 10 * 10, index / 10 * 10 + 9),
                Value = "v" + index / 10, SlidingExpiration = sliding, AbsoluteExpiration = absolute };
        }

        static string Get(Ranges cache, int index)
        {
            string value;
            // A miss and a failed load both come back as null.
            return cache.TryGet(index, out value) ? value : null;
        }

        [Fact]
        public void RangeCacheServesARangeFromOneLoadUntilItExpires()
        {
            // Indexes in the 20s get a 290 ms sliding expiry and every other index gets 5 minutes.
            // Indexes below 30 have no absolute expiry, while 30 and above expire 150 ms after
            // their load.
            var cache = new Ranges { Make = i => Tens(i, TimeSpan.FromMilliseconds(i / 10 == 2 ? 290 : 300000),
                i < 30 ? RangeCacheItem<int, string>.NoAbsoluteExpiration : DateTime.Now.AddMilliseconds(150)) };
            Assert.Equal("v0", Get(cache, 3));
            Assert.Equal("v0", Get(cache, 9));
            Assert.Equal("v1", Get(cache, 10));
            // Index 9 is served by the range 0..9 loaded for index 3, so only 10 needed a second
            // load.
            Assert.Equal(2, cache.Loads);

            Get(cache, 25);
            Get(cache, 35);
            Thread.Sleep(150);
            // Without this hit, index 25 would sit idle for 300 ms before the next read, which is
            // past its 290 ms, and would be reloaded there.
            Get(cache, 25);     // within its sliding expiry: a hit that slides it
            Thread.Sleep(150);
            Assert.Equal("v2", Get(cache, 25));
            Assert.Equal("v3", Get(cache, 35));   // past its absolute expiry: reloaded
            // Loads 3 and 4 were ranges 20..29 and 30..39, and load 5 is the reload of 30..39.
            Assert.Equal(5, cache.Loads);
            Thread.Sleep(350);
            // Index 25 has now been idle 350 ms, which is more than its 290 ms sliding expiry.
            Assert.Equal("v2", Get(cache, 25));   // idle past its sliding expiry: reloaded
            Assert.Equal(6, cache.Loads);
        }

        [Fact]
        public void RangeCacheRetriesAFailedLoadAndKeepsAnInvalidItem()
        {
            // Indexes below 10 fail every time. From 10 upward the load succeeds but returns an
            // item marked invalid for the range 10..19.
            var cache = new Ranges { Make = i => i < 10 ? null : new RangeCacheItem<int, string> {
                Range = Range<int>.CreateValue(10, 19), IsValid = false } };
            Assert.Null(Get(cache, 5));
            Assert.Null(Get(cache, 5));
            // A failed load is not remembered, so each of the two calls loads again.
            Assert.Equal(2, cache.Loads);
            Assert.Null(Get(cache, 15));
            Assert.Null(Get(cache, 15));
            // The invalid item is cached: the second call for 15 answers null without a load,
            // giving 1 + 1 + 1 loads.
            Assert.Equal(3, cache.Loads);
        }

        [Fact]
        public void RangeCacheKeepsAnItemWithNoSlidingExpiration()
        {
            // No sliding expiry and an absolute expiry of DateTime.MaxValue keep the range for the
            // whole test.
            var cache = new Ranges { Make = i => Tens(i, RangeCacheItem<int, string>.NoSlidingExpiration, DateTime.MaxValue) };
            Assert.Equal("v0", Get(cache, 1));
            Assert.Equal("v0", Get(cache, 2));
            Assert.Equal(1, cache.Loads);
        }

        [Fact]
        public void KeyedRangeCacheLoadsEachKeysRangeOnce()
        {
            // Indexes below 10 expire 150 ms after loading, and the rest last 5 minutes.
            var cache = new KeyedRanges { Make = i => Tens(i, TimeSpan.FromMinutes(5), DateTime.Now.AddMilliseconds(i < 10 ? 150 : 300000)) };
            string value;
            Assert.True(cache.TryGet("a", 13, out value) && value == "av1");
            Assert.True(cache.TryGet("a", 17, out value) && value == "av1");
            Assert.True(cache.TryGet("b", 17, out value) && value == "bv1");
            Assert.True(cache.TryGet("a", 3, out value) && value == "av0");
            // The three loads are "a" 10..19, "b" 10..19 and "a" 0..9; a range cached under one
            // key never serves another key.
            Assert.Equal(3, cache.Loads);
            Thread.Sleep(200);
            Assert.True(cache.TryGet("a", 3, out value) && value == "av0");
            Assert.True(cache.TryGet("a", 13, out value) && value == "av1");
            // After 200 ms only "a" 0..9 has expired and is reloaded; "a" 10..19 is still a hit.
            Assert.Equal(4, cache.Loads);
        }

        [Fact]
        public void KeyedRangeCacheKeepsAnItemWithNoSlidingExpiration()
        {
            var cache = new KeyedRanges { Make = i => Tens(i, RangeCacheItem<int, string>.NoSlidingExpiration, DateTime.MaxValue) };
            string value;
            Assert.True(cache.TryGet("n", 1, out value));
            Assert.True(cache.TryGet("n", 2, out value) && value == "nv0");
            Assert.Equal(1, cache.Loads);
        }

        /// <summary>
        /// The load hook signals Entered and then blocks on Gate, so a test can hold a load
        /// part-way through. Gate starts set, so loads pass through unless a test resets it.
        /// </summary>
        class Reactive : ReactiveLoadingCache<string, string>
        {
            public int Loads;
            public Func<string, ReactiveLoadingCacheItem<string>> Make = key => new ReactiveLoadingCacheItem<string> { Value = "v" + key };
            public ManualResetEvent Entered = new ManualResetEvent(false), Gate = new ManualResetEvent(true);
            public Reactive(int flushMilliseconds, TimeSpan requestTimeout)
                : base(TimeSpan.FromMilliseconds(flushMilliseconds), requestTimeout)
            {
            }
            protected override bool TryLoadItem(string key, out ReactiveLoadingCacheItem<string> item)
            {
                // The count is incremented with Interlocked because loads run on task threads.
                Interlocked.Increment(ref Loads);
                Entered.Set();
                Gate.WaitOne();
                item = Make(key);
                return item != null;
            }
        }

        static string Get(Reactive cache, string key)
        {
            string value;
            return cache.TryGetValue(key, out value) ? value : null;
        }

        // A second caller asks while the first one's load is held; both answers are returned.
        static string[] TwoCallers(Reactive cache, string key)
        {
            // Resetting both events makes the next load signal Entered and then wait.
            cache.Entered.Reset();
            cache.Gate.Reset();
            var first = Task.Run(() => Get(cache, key));
            // This waits until the first caller is inside TryLoadItem, bounded at 30 seconds so a
            // hang fails the test.
            Assert.True(cache.Entered.WaitOne(30000));
            var second = Task.Run(() => Get(cache, key));
            // The pause gives the second caller time to arrive while the load is still held.
            Thread.Sleep(300);
            cache.Gate.Set();
            return new[] { first.Result, second.Result };
        }

        [Fact]
        public void ReactiveLoadingCacheSharesOneLoadAndFlushesExpiredItems()
        {
            // The first argument is a 20 ms flush interval and the second a 30 second request
            // timeout.
            var cache = new Reactive(20, TimeSpan.FromSeconds(30));
            Assert.Equal(new[] { "vk", "vk" }, TwoCallers(cache, "k"));
            Assert.Equal("vk", Get(cache, "k"));
            // Two concurrent callers and one later read were all answered by a single load.
            Assert.Equal(1, cache.Loads);

            cache.Make = key => new ReactiveLoadingCacheItem<string> { Value = key, SlidingExpiration = TimeSpan.FromMilliseconds(100) };
            Get(cache, "s");
            cache.Make = key => new ReactiveLoadingCacheItem<string> { Value = key, AbsoluteExpiration = DateTime.Now.AddMilliseconds(100) };
            Get(cache, "a");
            Thread.Sleep(400);
            Assert.Equal("s", Get(cache, "s"));
            Assert.Equal("a", Get(cache, "a"));
            // "s" idled past its 100 ms sliding expiry and "a" passed its absolute time, so both
            // were reloaded: 1 + 2 + 2 = 5.
            Assert.Equal(5, cache.Loads);
        }

        [Fact]
        public void ReactiveLoadingCacheFlushesBesideAnItemWithNoSlidingExpiration()
        {
            var cache = new Reactive(20, TimeSpan.FromSeconds(30));
            cache.Make = key => new ReactiveLoadingCacheItem<string> { Value = key, SlidingExpiration = ReactiveLoadingCacheItem<string>.NoSlidingExpiration };
            Get(cache, "n");
            cache.Make = key => new ReactiveLoadingCacheItem<string> { Value = key, AbsoluteExpiration = DateTime.Now.AddMilliseconds(50) };
            Get(cache, "a");
            Thread.Sleep(300);
            Assert.Equal("a", Get(cache, "a"));
            Assert.Equal("n", Get(cache, "n"));
            // The loads are "n", "a" and the reload of "a"; the item that never slides out stays
            // cached beside the expired one.
            Assert.Equal(3, cache.Loads);
        }

        [Fact]
        public void ReactiveLoadingCacheRetriesAfterAFailedLoad()
        {
            // A one minute flush interval keeps flushing out of this test.
            var cache = new Reactive(60000, TimeSpan.FromSeconds(30));
            var make = cache.Make;
            cache.Make = key => { throw new InvalidOperationException(); };
            // An exception thrown by the load reaches the caller as a CacheLoadException.
            Assert.Throws<CacheLoadException>(() => Get(cache, "f"));
            cache.Make = key => null;
            Assert.Null(Get(cache, "f"));
            cache.Make = make;
            // A later call loads again, so neither the exception nor the null result was kept.
            Assert.Equal("vf", Get(cache, "f"));
        }

        [Fact]
        public void ReactiveLoadingCacheWithZeroRequestTimeoutWaitsForTheLoad()
        {
            var cache = new Reactive(60000, TimeSpan.Zero);
            // With a zero timeout the second caller still gets "vz" after the 300 ms hold, so it
            // waited for the load.
            Assert.Equal(new[] { "vz", "vz" }, TwoCallers(cache, "z"));
        }

        class Instance : InstanceCache<string>
        {
            public int Loads;
            public bool Fail;
            public TimeSpan Life = TimeSpan.FromMinutes(5);
            protected override bool TryCreateInstance(out string result, out DateTime expires)
            {
                // Loads only increases on a successful create, because the conditional evaluates
                // only one branch; this is why the instance after the failure is "i3" and not
                // "i4".
                result = Fail ? null : "i" + ++Loads;
                expires = DateTime.Now.Add(Life);
                return !Fail;
            }
        }

        [Fact]
        public void InstanceCacheCreatesOnceUntilClearedOrExpired()
        {
            var cache = new Instance();
            string value;
            Assert.True(cache.TryGet(out value) && value == "i1");
            Assert.True(cache.TryGet(out value) && value == "i1");
            cache.Life = TimeSpan.FromMilliseconds(100);
            // Clear drops "i1" even though it has not expired, so the next TryGet creates "i2",
            // which has the new 100 ms life.
            cache.Clear();
            Assert.True(cache.TryGet(out value) && value == "i2");
            Assert.True(cache.TryGet(out value) && value == "i2");
            Thread.Sleep(150);
            cache.Fail = true;
            // "i2" has expired, and the failing create leaves TryGet with nothing to return.
            Assert.False(cache.TryGet(out value));
            cache.Fail = false;
            Assert.True(cache.TryGet(out value) && value == "i3");
        }

        class Snapshot : SnapshotCache<string, int>
        {
            public int Loads;
            public bool Fail;
            public Snapshot(TimeSpan refreshInterval) : base(refreshInterval) { }
            protected override bool Refresh(IDictionary<string, int> snapshot)
            {
                // The refresh writes its number before it reports failure, so the test can tell
                // whether a failed refresh's writes were kept.
                snapshot["n"] = ++Loads;
                return !Fail;
            }
        }

        [Fact]
        public void SnapshotCacheRefreshesAfterItsInterval()
        {
            var cache = new Snapshot(TimeSpan.FromMilliseconds(150));
            int value;
            Assert.True(cache.TryGetValue("n", out value) && value == 1);
            Assert.True(cache.TryGetValue("n", out value) && value == 1);
            Assert.False(cache.TryGetValue("x", out value));
            Thread.Sleep(200);
            Assert.True(cache.TryGetValue("n", out value) && value == 2);
            cache.Fail = true;
            Thread.Sleep(200);
            // The failed third refresh wrote 3 and returned false, yet 2 is still served, so the
            // writes of a failed refresh are not served.
            Assert.True(cache.TryGetValue("n", out value) && value == 2);   // a failed refresh keeps the snapshot
            Assert.Equal(3, cache.Loads);
        }

        [Fact]
        public void SnapshotCacheWithZeroIntervalNeverRefreshes()
        {
            var cache = new Snapshot(TimeSpan.Zero);
            int value;
            Assert.True(cache.TryGetValue("n", out value));
            Assert.True(cache.TryGetValue("n", out value) && value == 1);
            // With a zero interval only the first read refreshes.
            Assert.Equal(1, cache.Loads);
        }

        [Fact]
        public void SnapshotCacheAnswersFalseWhenTheFirstRefreshFails()
        {
            var cache = new Snapshot(TimeSpan.Zero) { Fail = true };
            int value;
            // Refresh wrote "n" but reported failure, so with no snapshot yet the read answers
            // false.
            Assert.False(cache.TryGetValue("n", out value));
        }

        [Fact]
        public void SnapshotCacheReadsSurviveAConcurrentClear()
        {
            var cache = new Snapshot(TimeSpan.Zero);
            int value;
            bool done = false;
            // A second thread keeps clearing the cache while the main thread reads. The done flag
            // is read and written through Volatile so the loop sees the stop signal.
            var clearing = Task.Run(() => { while (!Volatile.Read(ref done)) { cache.Clear(); Thread.SpinWait(50); } });
            try
            {
                // the race is narrow: it takes a few seconds of reads to land in it
                for (var clock = System.Diagnostics.Stopwatch.StartNew(); clock.ElapsedMilliseconds < 3000; )
                    cache.TryGetValue("n", out value);
            }
            finally
            {
                Volatile.Write(ref done, true);
                // Waiting ends the clearing task before the test returns, and rethrows anything
                // Clear threw.
                clearing.Wait();
            }
        }

        class Context : ContextCache<int, string>
        {
            public readonly DefaultContextSource Source = DefaultContextSource.Create();
            public int Loads;
            protected override IDictionary ContextDictionary { get { return Source.ContextDictionary; } }
            // A negative key fails to load; key 0 loads an invalid item.
            protected override bool TryLoadItem(int key, out ContextCacheItem<string> item)
            {
                Loads++;
                // Key 1 loads a valid item, key 0 loads an item marked invalid, and a negative key
                // reports a failed load.
                item = new ContextCacheItem<string> { IsValid = key > 0, Value = "c" + key };
                return key >= 0;
            }
        }

        [Fact]
        public void ContextCacheLoadsOncePerContext()
        {
            var cache = new Context();
            cache.Source.EnsureContext();
            string value;
            Assert.True(cache.TryGet(1, out value) && value == "c1");
            Assert.True(cache.TryGet(1, out value) && value == "c1");
            // Key 0's invalid item is cached, so its two calls make one load; key -1 fails and
            // loads on each call. This gives 1 + 1 + 2 = 4 loads.
            Assert.False(cache.TryGet(0, out value) || cache.TryGet(0, out value));
            Assert.False(cache.TryGet(-1, out value) || cache.TryGet(-1, out value));
            Assert.Equal(4, cache.Loads);
            cache.Source.ReleaseContext();
            cache.Source.EnsureContext();
            Assert.True(cache.TryGet(1, out value) && value == "c1");
            // The new context starts empty, so key 1 is loaded again.
            Assert.Equal(5, cache.Loads);
            cache.Source.ReleaseContext();
        }

        class ContextRanges : ContextRangeCache<string, int, string>
        {
            public readonly DefaultContextSource Source = DefaultContextSource.Create();
            public int Loads;
            protected override IDictionary ContextDictionary { get { return Source.ContextDictionary; } }
            protected override bool TryLoadItem(string key, int index, out ContextRangeCacheItem<int, string> item)
            {
                Loads++;
                // The item covers the range of ten holding the index, and its value is the key
                // followed by the tens digit.
                item = new ContextRangeCacheItem<int, string>(Range<int>.CreateValue(index / 10 * 10, index / 10 * 10 + 9), key + index / 10) { IsValid = true };
                return true;
            }
        }

        [Fact]
        public void ContextRangeCacheLoadsEachKeysRangeOncePerContext()
        {
            var cache = new ContextRanges();
            cache.Source.EnsureContext();
            string value;
            Assert.True(cache.TryGet("a", 13, out value) && value == "a1");
            Assert.True(cache.TryGet("a", 19, out value) && value == "a1");
            Assert.True(cache.TryGet("a", 3, out value) && value == "a0");
            Assert.True(cache.TryGet("b", 13, out value) && value == "b1");
            Assert.True(cache.TryGet("a", 5, out value) && value == "a0");
            // The loads are "a" 10..19, "a" 0..9 and "b" 10..19; indexes 19 and 5 are hits in
            // ranges already loaded.
            Assert.Equal(3, cache.Loads);
            cache.Source.ReleaseContext();
            cache.Source.EnsureContext();
            Assert.True(cache.TryGet("a", 13, out value) && value == "a1");
            // Releasing the context dropped its items, so "a" 10..19 is loaded a fourth time.
            Assert.Equal(4, cache.Loads);
            cache.Source.ReleaseContext();
        }
    }
}
