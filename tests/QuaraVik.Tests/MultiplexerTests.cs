/*
 * Checks that RequestMultiplexer makes the first token for a key its root and later tokens for
 * that key joiners. Whatever the root completes with (a value, an exception or an assigned Result)
 * must reach each joiner. The blocking overloads must return a root at once for an idle key, and
 * otherwise wait for and return the finished root's result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RenteNor.Library.IO;
using Xunit;

namespace QuaraVik.Tests
{
    public class MultiplexerTests
    {
        [Fact]
        public void ConcurrentTokensShareTheRootsResultOrException()
        {
            var multiplexer = new RequestMultiplexer<string, string>();
            var root = multiplexer.ObtainToken("r");
            var joiner = multiplexer.ObtainToken("r");
            Assert.True(root.IsRoot);
            Assert.False(joiner.IsRoot);
            // The joiner waits on a worker thread so this thread can complete the root afterwards;
            // waiting.Result then blocks until the shared value arrives.
            var waiting = Task.Run(() => { joiner.Wait(TimeSpan.FromSeconds(30), false); return joiner.Result; });
            root.SetResult("done");
            Assert.Equal("done", waiting.Result);
            Assert.True(multiplexer.ObtainToken("r").IsRoot);   // a finished request is not joined

            root = multiplexer.ObtainToken("e");
            joiner = multiplexer.ObtainToken("e");
            root.SetResult(new InvalidOperationException());
            joiner.Wait();
            Assert.True(joiner.HasException);
            Assert.Throws<InvalidOperationException>(() => joiner.Result);

            root = multiplexer.ObtainToken("s");
            joiner = multiplexer.ObtainToken("s");
            // Assigning Result is expected to complete the request just as SetResult does, or the
            // joiner's wait would time out.
            root.Result = "set";
            joiner.Wait(TimeSpan.FromSeconds(5), false);
            Assert.Equal("set", joiner.Result);
        }

        [Fact]
        public void BlockingObtainTokenReturnsTheRootAtOnce()
        {
            var multiplexer = new RequestMultiplexer<string, string>();
            var root = Task.Run(() => multiplexer.ObtainToken("t", TimeSpan.FromSeconds(30), false));
            Assert.True(root.Wait(30000) && root.Result.IsRoot);
            Task.Run(() => { Thread.Sleep(300); root.Result.SetResult("shared"); });
            // The root for "t" is still unfinished, so this second blocking call must wait for the
            // value set 300 ms later instead of becoming a root.
            Assert.Equal("shared", multiplexer.ObtainToken("t", TimeSpan.FromSeconds(30), false).Result);

            var blocked = Task.Run(() => multiplexer.ObtainToken("b", true));
            Assert.True(blocked.Wait(30000) && blocked.Result.IsRoot);
        }
    }
}
