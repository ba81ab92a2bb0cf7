/*
 * Tests the work tree rooted at AsyncWorker.Current. Child works run after the works they depend
 * on, and works created while a work is running join the tree. A work that outlives its time-out
 * fails the whole tree, and the work that depends on it never runs. A failing standalone work
 * surfaces its message at Join, and Clear cancels a running tree.
 */
using System.Collections.Generic;
using System.Threading;
using QuadeRia.Common;
using Xunit;

namespace Cubic.Tests.QuadeRiaCommon
{
    public class AsyncWorkerTests
    {
        [Fact]
        public void RunsChildWorksAfterTheirDependencies()
        {
            var order = new List<string>();
            // Resets Current; each test calls this before adding child works.
            AsyncWorker.Initialize();
            var reported = new List<string>();
            // Counts Info reports; the three works first, second and nested each report once.
            AsyncWorker.Current.Info += (d, e) => { lock (reported) reported.Add(((AsyncWorker)d).ActionDescription); };
            // The sleep makes first finish late, so second running after it proves the dependency
            // rather than luck of timing.
            var first = AsyncWorker.CreateChildWork(x => { Thread.Sleep(100); lock (order) order.Add("first"); }, "first");
            var second = AsyncWorker.CreateChildWork(x =>
            {
                lock (order) order.Add("second");
                AsyncWorker.CreateChildWork(y => { lock (order) order.Add("nested"); }, "nested");
            }, "second", 5, first);
            AsyncWorker.Current.Start(true);
            Assert.True(AsyncWorker.Current.Join(5000));
            Assert.Equal(new[] { "first", "second", "nested" }, order);
            Assert.True(second.IsFinishied);
            Assert.Equal(3, reported.Count);
        }

        [Fact]
        public void FailsTheTreeWhenAWorkOutlivesItsTimeOut()
        {
            AsyncWorker.Initialize();
            bool dependentRan = false;
            var slow = AsyncWorker.CreateChildWork(x => Thread.Sleep(3000), "slow", 1);
            AsyncWorker.CreateChildWork(x => dependentRan = true, "dependent", 0, slow);
            AsyncWorker.Current.Start(true);
            // Join rethrows the time-out as AsyncWorkerException, and its message names the slow
            // work.
            var ex = Assert.Throws<AsyncWorker.AsyncWorkerException>(() => AsyncWorker.Current.Join(10000));
            Assert.Contains("slow", ex.Message);
            Assert.False(dependentRan);
        }

        [Fact]
        public void JoinReportsAFailedStandaloneWorkAndClearCancels()
        {
            var task = new AsyncWorker("load", 0) { Action = d => { throw new System.InvalidOperationException("bad data"); }, Report = false };
            task.Start(true);
            // Join wraps the action's InvalidOperationException and keeps its message.
            Assert.Equal("bad data", Assert.Throws<AsyncWorker.AsyncWorkerException>(() => task.Join()).Message);

            AsyncWorker.Initialize();
            AsyncWorker.CreateChildWork(x => Thread.Sleep(3000), "long");
            AsyncWorker.Current.Start(true);
            // Clear right after Start cancels the 3-second work, so Join returns within 100 ms and
            // IsCanceled is set.
            AsyncWorker.Current.Clear();
            Assert.True(AsyncWorker.Current.Join(100));
            Assert.True(AsyncWorker.Current.IsCanceled);
        }
    }
}
