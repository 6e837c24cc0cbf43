/*
 * Drives a timer-based service base class through a test subclass whose Process records when it
 * ran and can be held at a gate or made to hang. The tests start, stop, restart and kill that
 * service and check its status and the order of reported status changes. Shared lists are locked
 * because Process and the StatusChanged handler run on other threads than the test. WaitFor polls
 * for a condition instead of sleeping a fixed time, which keeps the timing checks loose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using QuaraVik.SystemLibrary.Service;
using Xunit;

namespace QuaraVik.Tests
{
    public class ServiceBaseTests
    {
        /// <summary>
        /// Each Process run first records its start time, then signals Entered and waits on Gate,
        /// so a test can hold a run in progress.
        /// </summary>
        private class TestService : ServiceBase
        {
            public readonly List<ServiceStatus> Reported = new List<ServiceStatus>();
            public readonly List<TimeSpan> RunTimes = new List<TimeSpan>();
            public readonly Stopwatch Clock = new Stopwatch();
            /// <summary>
            /// Gate starts set, so Process returns at once unless a test resets it first.
            /// </summary>
            public readonly ManualResetEventSlim Gate = new ManualResetEventSlim(true);
            public readonly ManualResetEventSlim Entered = new ManualResetEventSlim();
            public readonly ManualResetEventSlim Aborted = new ManualResetEventSlim();
            /// <summary>
            /// When set, a run sleeps forever after passing the gate and can only end by being
            /// aborted.
            /// </summary>
            public bool Hang;

            public TestService(TimeSpan interval) : base(interval)
            {
                StatusChanged += (s, e) => { lock (Reported) Reported.Add(e.Status); };
            }

            protected override void Process()
            {
                // The time is recorded before the gate, so a blocked run already counts in Runs.
                lock (RunTimes) RunTimes.Add(Clock.Elapsed);
                try
                {
                    Entered.Set();
                    Gate.Wait();
                    if (Hang) Thread.Sleep(Timeout.Infinite);
                }
                catch (ThreadAbortException) { Aborted.Set(); }
            }

            /// <summary>
            /// Static, so every instance built in the test run adds to the same count.
            /// </summary>
            public static int FinalizedUnbuilt;

            protected override void OnDisposing(bool disposing)
            {
                if (!disposing && EventInterval == TimeSpan.Zero) Interlocked.Increment(ref FinalizedUnbuilt);   // its constructor threw
            }

            public int Runs { get { lock (RunTimes) return RunTimes.Count; } }
        }

        /// <summary>
        /// Checks every 10 ms for up to 30 seconds, then asserts once more, so a condition that
        /// never holds fails the test instead of hanging it.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition() && clock.Elapsed < TimeSpan.FromSeconds(30))
                Thread.Sleep(10);
            Assert.True(condition());
        }

        [Fact]
        public void StartRunsProcessAgainAfterTheInterval_AndReportsStartedAndStopped()
        {
            var service = new TestService(TimeSpan.FromMilliseconds(600));
            service.Clock.Start();
            Assert.True(service.Start());
            WaitFor(() => service.Runs >= 2);
            service.Stop();
            WaitFor(() => { lock (service.Reported) return service.Reported[service.Reported.Count - 1] == ServiceStatus.Stopped; });

            // The interval is 600 ms, so the second run must start at least 500 ms after the
            // first; the 100 ms gap allows for timer imprecision.
            Assert.True(service.RunTimes[1] - service.RunTimes[0] >= TimeSpan.FromMilliseconds(500));
            Assert.Equal(ServiceStatus.Stopped, service.Status);
            Assert.Equal(ServiceStatus.Started, service.Reported[0]);
        }

        [Fact]
        public void StopWhileBusyEndsStoppedAfterTheRun_KillAbortsAHungRun()
        {
            var busy = new TestService(TimeSpan.FromMinutes(1));
            // With the gate closed, the first run blocks inside Process and the service stays
            // busy.
            busy.Gate.Reset();
            busy.Start();
            Assert.True(busy.Entered.Wait(30000));   // at once, not after the interval
            busy.Stop();
            // A stop during a run leaves the status at Stopping; it becomes Stopped only once the
            // gate opens and the run returns.
            Assert.Equal(ServiceStatus.Stopping, busy.Status);
            busy.Gate.Set();
            WaitFor(() => busy.Status == ServiceStatus.Stopped);
            WaitFor(() => busy.Reported.Count == 3);
            Assert.Equal(new[] { ServiceStatus.Started, ServiceStatus.Stopping, ServiceStatus.Stopped }, busy.Reported.ToArray());

            var hung = new TestService(TimeSpan.FromMinutes(1)) { Hang = true };
            hung.Start();
            Assert.True(hung.Entered.Wait(30000));
            hung.Kill();
            // Kill reports Stopped at once, and the hung run ends through a ThreadAbortException,
            // which sets Aborted.
            Assert.Equal(ServiceStatus.Stopped, hung.Status);
            Assert.True(hung.Aborted.Wait(30000));
        }

        [Fact]
        public void StopThenStartLeavesNoEarlierTimerToRunAlongside()
        {
            var service = new TestService(TimeSpan.FromMilliseconds(300));
            service.Start();
            WaitFor(() => service.Runs == 1);
            service.Stop();
            WaitFor(() => service.Status == ServiceStatus.Stopped);
            // The second run will block at the gate; a timer left over from the first Start would
            // call Process again and push Runs to 3.
            service.Gate.Reset();
            service.Start();
            WaitFor(() => service.Runs == 2);
            Thread.Sleep(600);   // past the interval that the first run set going
            Assert.Equal(2, service.Runs);
            service.Gate.Set();
            service.Dispose();
        }

        [Fact]
        public void AZeroIntervalThrowsAndTheHalfBuiltServiceIsFinalizedWithoutError()
        {
            // Built on its own thread so that once the thread is joined nothing keeps the
            // half-built object alive and the collector can finalize it.
            var thread = new Thread(() => Assert.Throws<ArgumentOutOfRangeException>(() => new TestService(TimeSpan.Zero)));
            thread.Start();
            thread.Join();   // no reference stays on this thread's stack
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Equal(1, TestService.FinalizedUnbuilt);
        }
    }
}
