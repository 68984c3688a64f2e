/*
 * Checks AsyncOperation's run cycle with Spinner, a worker that signals when it starts and then
 * loops until cancel is requested. The test expects CancelAndWait to be harmless before any start,
 * a second Start during a run to throw AlreadyRunningException, and Start to work again after
 * CancelAndWait.
 */
using System.Threading;
using EasyLearn.Game;
using Xunit;

namespace EasyLearn.Tests
{
    public class AsyncOperationTests
    {
        /// <summary>
        /// Works until it is asked to stop.
        /// </summary>
        private class Spinner : AsyncOperation
        {
            public ManualResetEvent Started = new ManualResetEvent(false);
            public bool Stopped;

            public Spinner() : base(null) { }

            protected override void DoWork()
            {
                Started.Set();
                while (!CancelRequested)
                    Thread.Sleep(5);
                Stopped = true;
            }
        }

        [Fact]
        public void SecondStartThrowsAndCancelAndWaitStopsTheRun()
        {
            Spinner spinner = new Spinner();
            // A cancel before any Start must return without error.
            spinner.CancelAndWait();
            spinner.Start();
            Assert.True(spinner.Started.WaitOne(5000));
            Assert.Throws<AlreadyRunningException>(() => spinner.Start());
            spinner.CancelAndWait();
            Assert.True(spinner.Stopped);
            // Cleared so that the wait below sees the second run's start rather than the first
            // run's signal.
            spinner.Started.Reset();
            spinner.Start();
            Assert.True(spinner.Started.WaitOne(5000));
            spinner.CancelAndWait();
        }
    }
}
