using System;
using System.ComponentModel;
using System.Threading;

namespace EasyLearn.Game
{
    /// <summary>
    /// Runs DoWork on a worker thread. Events are raised on the thread of the ISynchronizeInvoke
    /// (normally a form) without blocking the worker.
    /// </summary>
    public abstract class AsyncOperation
    {
        private ISynchronizeInvoke isi;
        private object stateLock = new object();
        private bool isRunning;
        private bool cancelRequested;

        public AsyncOperation(ISynchronizeInvoke isi)
        {
            this.isi = isi;
        }

        /// <summary>
        /// Throws AlreadyRunningException while an earlier Start is still working.
        /// </summary>
        public void Start()
        {
            lock (stateLock)
            {
                if (isRunning)
                {
                    throw new AlreadyRunningException();
                }
                isRunning = true;
                cancelRequested = false;
            }
            Thread thread = new Thread(run);
            thread.IsBackground = true;
            thread.Start();
        }

        private void run()
        {
            try
            {
                DoWork();
            }
            finally
            {
                AcknowledgeCancel();
            }
        }

        /// <summary>
        /// Asks the worker to stop and waits until it has; returns at once when none runs.
        /// </summary>
        public void CancelAndWait()
        {
            lock (stateLock)
            {
                cancelRequested = true;
                while (isRunning)
                {
                    Monitor.Wait(stateLock);
                }
            }
        }

        public bool CancelRequested
        {
            get
            {
                lock (stateLock)
                {
                    return cancelRequested;
                }
            }
        }

        /// <summary>
        /// Called by the worker when it has stopped; releases CancelAndWait.
        /// </summary>
        protected void AcknowledgeCancel()
        {
            lock (stateLock)
            {
                isRunning = false;
                Monitor.PulseAll(stateLock);
            }
        }

        protected abstract void DoWork();

        /// <summary>
        /// Raises the event on the ISynchronizeInvoke's thread without waiting for it; a null
        /// delegate (no subscriber) does nothing.
        /// </summary>
        protected void FireAsync(Delegate dlg, params object[] args)
        {
            if (dlg == null)
            {
                return;
            }
            if (isi != null && isi.InvokeRequired)
            {
                isi.BeginInvoke(dlg, args);
            }
            else
            {
                dlg.DynamicInvoke(args);
            }
        }
    }
}
