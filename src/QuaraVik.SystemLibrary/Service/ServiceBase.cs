/*
 * Runs the abstract Process method again and again on background threads and tracks a Stopped,
 * Starting, Started, Stopping status guarded by LockTarget. Start queues one immediate run on the
 * thread pool. After that, each run comes from a single-shot timer that BrokerProcess restarts
 * only while the status is still Started, so the interval counts from the end of the previous run.
 * Stop during a run only marks Stopping, and BrokerProcess completes the move to Stopped when
 * Process returns. Status changes are announced through StatusChanged outside the lock, and
 * derived classes hook in through OnBeforeStart, OnAfterStop, HandleForcedAbort and OnDisposing.
 */
using System;
using System.Linq;
using System.Threading;

namespace QuaraVik.SystemLibrary.Service
{
    public abstract class ServiceBase : IDisposable
    {
        /// <summary>
        /// Single-shot timer: with AutoReset off it fires once per Start of the timer, and
        /// BrokerProcess starts it again after each finished run.
        /// </summary>
        private System.Timers.Timer _timer;
        private TimeSpan _eventInterval;
        private ServiceStatusHander _statusChanged;
        private object _lockTarget;
        private bool _disposed;
        
        public event ServiceStatusHander StatusChanged
        {
            add { _statusChanged += value; }
            remove { _statusChanged -= value; }
        }
        
        /// <summary>
        /// Uses a 30 second gap between runs.
        /// </summary>
        public ServiceBase()
            : this(TimeSpan.FromSeconds(30.0))
        {
        }

        private ServiceStatus _status = ServiceStatus.Stopped;
        /// <summary>
        /// Zero or negative intervals throw. The timer is created here but not started; nothing
        /// runs until Start is called.
        /// </summary>
        public ServiceBase(TimeSpan eventInterval)
        {
            LockTarget = new object();
            if (eventInterval <= TimeSpan.Zero)
                throw new ArgumentOutOfRangeException("eventInterval", "The value of eventInterval must be greater than TimeSpan.Zero.");

            _eventInterval = eventInterval;
            _timer = new System.Timers.Timer(eventInterval.TotalMilliseconds);
            _timer.AutoReset = false;
            _timer.Elapsed += new System.Timers.ElapsedEventHandler(_timer_Elapsed);
        }

        ~ServiceBase()
        {
            Dispose(false);
        }

        public ServiceStatus Status
        {
            // The getter locks, but the setter does not. Every write in this class happens while
            // the caller already holds LockTarget, and Monitor locks are reentrant, so reading
            // Status inside those locks is fine.
            get { lock (LockTarget) { return _status; } }
            private set { _status = value; }
        }

        /// <summary>
        /// Returns true if this call moved the service from Stopped to Starting, or if it was
        /// already Starting or Started. Returns false while Stopping, that is, while a stopped run
        /// has yet to finish.
        /// </summary>
        public bool Start()
        {
            bool returnValue = false;
            ServiceStatusEventArgs args = null;

            bool startsOK = false;
            lock (LockTarget)
            {
                switch (Status)
                {
                    case ServiceStatus.Stopped:
                        Status = ServiceStatus.Starting;
                        startsOK = true;
                        returnValue = true;
                        break;

                    case ServiceStatus.Stopping:
                        returnValue = false;
                        break;

                    case ServiceStatus.Started:
                    case ServiceStatus.Starting:
                        returnValue = true;
                        break;
                }
            }

            if (startsOK)
            {
                bool newStop = false;
                // OnBeforeStart runs outside the lock. Status is checked again below because Kill
                // may have changed it in the meantime.
                OnBeforeStart();

                lock (LockTarget)
                {
                    try
                    {
                        if (Status == ServiceStatus.Starting)
                        {
                            Status = ServiceStatus.Started;
                            args = new ServiceStatusEventArgs(this.Status);

                            //Start a work item to initialaize the service.
                            ThreadPool.QueueUserWorkItem(HandleInitialProcess);
                        }
                    }
                    catch
                    {
                        // If queuing the first run throws, the status goes back to Stopped and
                        // OnAfterStop runs, so derived code sees a matching stop.
                        args = null;
                        Status = ServiceStatus.Stopped;
                        newStop = true;
                    }
                }


                if (newStop)
                {
                    OnAfterStop();
                }
            }

            // The event is raised after the lock is released, so handlers do not run while
            // LockTarget is held.
            if (args != null)
            {
                OnStatusChanged(args);
            }

            return returnValue;
        }

        /// <summary>
        /// Acts only from Started; Starting, Stopping and Stopped are left as they are. With a run
        /// in progress, the status only becomes Stopping and BrokerProcess finishes the move to
        /// Stopped. Otherwise the timer stops, the status becomes Stopped and OnAfterStop runs
        /// here.
        /// </summary>
        public void Stop()
        {
            ServiceStatusEventArgs args = null;
            bool newStoppedTransition = false;

            lock (LockTarget)
            {
                if (Status == ServiceStatus.Started)
                {
                    if (_processing)
                    {
                        Status = ServiceStatus.Stopping;
                        args = new ServiceStatusEventArgs(this.Status);
                    }
                    else
                    {
                        _timer.Stop();
                        Status = ServiceStatus.Stopped;
                        newStoppedTransition = true;
                        args = new ServiceStatusEventArgs(this.Status);
                    }
                }
            }

            if (newStoppedTransition)
            {
                OnAfterStop();
            }

            if (args != null)
            {
                OnStatusChanged(args);
            }
        }

        private bool _processing = false;
        private Thread _currentThread = null;
        /// <summary>
        /// Stops the timer and aborts the thread running Process, if there is one. It ends in
        /// Stopped without calling OnAfterStop and without raising StatusChanged.
        /// </summary>
        public void Kill()
        {
            Thread thread;

            lock (LockTarget)
            {
                _timer.Stop();
                Status = ServiceStatus.Stopping;
                thread = _currentThread;
                _currentThread = null;
            }

            if (thread != null)
            {
                try
                {
                    thread.Abort();
                }
                catch { }

                try
                {
                    this.HandleForcedAbort();
                }
                catch { }
            }

            lock (LockTarget)
            {
                Status = ServiceStatus.Stopped;
            }
        }

        /// <summary>
        /// Called by Kill only when it found a running thread to abort. Exceptions from it are
        /// swallowed.
        /// </summary>
        protected virtual void HandleForcedAbort()
        {
        }

        /// <summary>
        /// The value is read only when BrokerProcess restarts the timer, so a change takes effect
        /// from the next scheduled run; the countdown already in progress keeps the old interval.
        /// </summary>
        protected TimeSpan EventInterval
        {
            get { return _eventInterval; }
            set
            {
                if (value <= TimeSpan.Zero)
                    throw new ArgumentOutOfRangeException("EventInterval", "The value of EventInterval must be greater than TimeSpan.Zero.");

                _eventInterval = value;
            }
        }

        protected object LockTarget
        {
            get { return this._lockTarget; }
            private set { this._lockTarget = value; }
        }

        protected bool Disposed
        {
            get { return this._disposed; }
            private set { this._disposed = value; }
        }

        protected virtual void OnBeforeStart() { }
        protected virtual void OnAfterStop() { }

        /// <summary>
        /// Exceptions from subscribers are swallowed so that a failing handler cannot interrupt
        /// Start, Stop or a run.
        /// </summary>
        private void OnStatusChanged(ServiceStatusEventArgs args)
        {
            if (this._statusChanged != null)
            {
                try
                {
                    this._statusChanged(this, args);
                }
                catch
                {
                    //exception from event.
                }
            }
        }

        protected abstract void Process();

        protected virtual void OnDisposing(bool disposing)
        {
        }

        /// <summary>
        /// The first run after Start, queued on the thread pool; BrokerProcess checks the status
        /// again under the lock.
        /// </summary>
        private void HandleInitialProcess(object state)
        {
            if (Status == ServiceStatus.Started)
            {
                BrokerProcess();
            }
        }

        private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (Status == ServiceStatus.Started)
            {
                BrokerProcess();
            }
        }

        /// <summary>
        /// Runs Process once and then either finishes a pending stop or restarts the timer.
        /// </summary>
        private void BrokerProcess()
        {
            lock (LockTarget)
            {
                if (Status != ServiceStatus.Started)
                    return;
                // Set under the lock so that Stop sees a run in progress and only moves to
                // Stopping instead of Stopped.
                _processing = true;
            }
            ServiceStatusEventArgs args = null;

            bool newStoppedTransition = false;
            bool restartTimer = false;

            try
            {
                try
                {
                    _currentThread = Thread.CurrentThread;
                    Process();
                }
                finally
                {
                    lock (LockTarget)
                    {
                        // Stopping here means Stop or Kill was called during the run; this run
                        // completes that move to Stopped.
                        if (Status == ServiceStatus.Stopping)
                        {
                            newStoppedTransition = true;
                            Status = ServiceStatus.Stopped;
                            args = new ServiceStatusEventArgs(this.Status);
                        }
                        else if(Status == ServiceStatus.Started)
                        {
                            restartTimer = true;
                        }
                    }
                }

                if (newStoppedTransition)
                {
                    OnAfterStop();
                }

                if (args != null)
                {
                    OnStatusChanged(args);
                }
            }
            finally
            {
                _processing = false;
                _currentThread = null;
                lock (LockTarget)
                {
                    // a Stop or Kill since the run keeps the timer stopped
                    if (restartTimer && Status == ServiceStatus.Started)
                    {
                        _timer.Interval = this.EventInterval.TotalMilliseconds;
                        _timer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Disposed makes later calls do nothing. Stop runs on both the Dispose and the finalizer
        /// path.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                //Stop the service first.
                Stop();
                // The timer is disposed only on an explicit Dispose; the finalizer path leaves
                // managed objects alone.
                if (disposing)
                    _timer.Dispose();

                OnDisposing(disposing);
                Disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
