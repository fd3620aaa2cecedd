/*
 * Runs acquisition on a background thread that creates its data provider through the init
 * delegate, then polls it and forwards each non-null batch to the update delegate. ResumeThread
 * starts or wakes the thread, StopThread pauses forwarding and Exit ends it for good; all three
 * share flags guarded by mLock, and Monitor pulses wake the waiting thread. Errors on the thread
 * are printed and retried after a delay.
 */
using System;
using System.Threading;

namespace RaltaLia.Acq
{
    /// <summary>
    /// Acquisition client: its own background thread gets a data provider from the init delegate,
    /// then waits for records and passes them to the update delegate on that same thread.
    /// </summary>
    public class LVAcqClient
    {
        private const int WAIT_DATA_TIMEOUT = 200;
        private const int RETRY_DELAY = 1000;

        private readonly string mName;
        private readonly InitializeAcq mInitializeAcq;
        private readonly UpdateData mUpdateData;
        private readonly object mLock = new object();
        private Thread mThread;
        private IAcqDataProvider mProvider;
        private bool mRunning;
        private bool mExit;

        public LVAcqClient(string name, InitializeAcq initializeAcq, UpdateData updateData)
        {
            mName = name;
            mInitializeAcq = initializeAcq;
            mUpdateData = updateData;
        }

        /// <summary>
        /// Starts the thread, or resumes it after StopThread.
        /// </summary>
        public void ResumeThread()
        {
            lock (mLock)
            {
                // After Exit the client cannot be restarted; a later ResumeThread does nothing.
                if (mExit)
                    return;
                mRunning = true;
                if (mThread == null)
                {
                    mThread = new Thread(Run);
                    mThread.Name = mName;
                    mThread.IsBackground = true;
                    mThread.Start();
                }
                // Wakes Run if it is blocked waiting for mRunning or mExit to change.
                Monitor.PulseAll(mLock);
            }
        }

        /// <summary>
        /// Pauses the thread; records arriving meanwhile are not passed on.
        /// </summary>
        public void StopThread()
        {
            lock (mLock)
            {
                // No pulse is needed, because Run checks mRunning before forwarding a batch and
                // again at the top of its loop.
                mRunning = false;
            }
        }

        /// <summary>
        /// Ends the thread and releases the data provider.
        /// </summary>
        public void Exit()
        {
            IAcqDataProvider provider;
            lock (mLock)
            {
                mExit = true;
                mRunning = false;
                // The provider is taken out under the lock and disposed outside it, so Dispose
                // does not run while the lock is held.
                provider = mProvider;
                mProvider = null;
                Monitor.PulseAll(mLock);
            }
            DisposeProvider(provider);
        }

        private void Run()
        {
            while (true)
            {
                IAcqDataProvider provider;
                lock (mLock)
                {
                    while (!mRunning && !mExit)
                        Monitor.Wait(mLock);
                    if (mExit)
                        return;
                    provider = mProvider;
                }

                try
                {
                    if (provider == null)
                    {
                        // The provider is built outside the lock; if Exit ran meanwhile, it is
                        // disposed here instead of being kept.
                        provider = mInitializeAcq();
                        bool exited;
                        lock (mLock)
                        {
                            exited = mExit;
                            if (!exited)
                                mProvider = provider;
                        }
                        if (exited)
                            DisposeProvider(provider);
                        // Returns to the top so the run and exit flags are checked again before
                        // the first wait.
                        continue;
                    }

                    LVAcqData[] acqData = provider.WaitData(WAIT_DATA_TIMEOUT);
                    if (acqData == null)
                        continue;
                    lock (mLock)
                    {
                        // A batch that arrives after StopThread is dropped rather than forwarded.
                        if (!mRunning)
                            continue;
                    }
                    mUpdateData(acqData);
                }
                catch (Exception e) when (!(e is ThreadAbortException))
                {
                    Console.WriteLine(mName + ": " + e.Message);
                    // The 1000 ms pause means a failing provider, or an init delegate that throws,
                    // is retried about once a second.
                    Thread.Sleep(RETRY_DELAY);
                }
            }
        }

        private void DisposeProvider(IAcqDataProvider provider)
        {
            if (provider == null)
                return;
            try
            {
                provider.Dispose();
            }
            catch (Exception e)
            {
                Console.WriteLine(mName + ": " + e.Message);
            }
        }
    }
}
