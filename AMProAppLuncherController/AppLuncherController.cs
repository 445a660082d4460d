/*
 * Forwards change notifications from a DeviceCommunicationController to subscribers of Change,
 * through one shared instance. Communication_Change turns each incoming notification into an
 * AppLuncherControllerChangeEventArgs and puts it on a concurrent queue, so the communication side
 * can report from any thread. A Windows Forms timer ticking every 10 ms takes one queued item per
 * tick and raises Change on the thread that owns the timer. Dispose stops the timer, drops the
 * queue and disposes the communication controller.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;

namespace AMProAppLuncherController
{
    public class AppLuncherController : IDisposable
    {
        public event EventHandler<AppLuncherControllerChangeEventArgs> Change;
        private void InvokeChange(AppLuncherControllerChangeEventArgs e)
        {
            Change?.Invoke(this, e);
        }
        private void EnqueueChange(AppLuncherControllerChangeEventArgs e)
        {
            EventQueue.Enqueue(e);
        }

        /// <summary>
        /// Created on the first read of Instance; later reads return the same object.
        /// </summary>
        private static AppLuncherController instance;

        public DeviceCommunicationController Communication { get; set; }

        public AppLuncherController()
        {
            Communication = new DeviceCommunicationController();
            Communication.Change += Communication_Change;

            EventQueue = new ConcurrentQueue<AppLuncherControllerChangeEventArgs>();
            // The Timer from System.Windows.Forms is created in the constructor, so Instance
            // should first be read from the UI thread.
            EventTimer = new Timer();
            // One event is dispatched per tick, so at most about 100 events per second reach
            // subscribers.
            EventTimer.Interval = 10;
            EventTimer.Tick += EventTimer_Tick;
            EventTimer.Start();
            IsReadyForRunEvent = true;
        }

        /// <summary>
        /// Msg and Option are copied by type: Log copies Msg only; the open, setting and version
        /// types copy Option only; sync, IP config and error copy both. Types not listed are
        /// dropped.
        /// </summary>
        private void Communication_Change(object sender, DeviceCommunicationControllerChangeEventArgs e)
        {
            switch (e.Type)
            {
                case DeviceCommunicationControllerChangeEventArgs.Types.Log:
                    this.EnqueueChange(new AppLuncherControllerChangeEventArgs()
                    {
                        Type = AppLuncherControllerChangeEventArgs.Types.Log,
                        Msg = e.Msg
                    });
                    break;
                case DeviceCommunicationControllerChangeEventArgs.Types.OpenPreferences:
                    this.EnqueueChange(new AppLuncherControllerChangeEventArgs()
                    {
                        Type = AppLuncherControllerChangeEventArgs.Types.OpenPreferences,
                        Option = e.Option
                    });
                    break;
                case DeviceCommunicationControllerChangeEventArgs.Types.OpenAboutUs:
                    this.EnqueueChange(new AppLuncherControllerChangeEventArgs()
                    {
                        Type = AppLuncherControllerChangeEventArgs.Types.OpenAboutUs,
                        Option = e.Option
                    });
                    break;
                case DeviceCommunicationControllerChangeEventArgs.Types.SettingChange:
                    this.EnqueueChange(new AppLuncherControllerChangeEventArgs()
                    {
                        Type = AppLuncherControllerChangeEventArgs.Types.SettingChange,
                        Option = e.Option
                    });
                    break;
                case DeviceCommunicationControllerChangeEventArgs.Types.NeedVersionUpdate:
                    {
                        this.EnqueueChange(new AppLuncherControllerChangeEventArgs()
                        {
                            Type = AppLuncherControllerChangeEventArgs.Types.NeedVersionUpdate,
                            Option = e.Option
                        });
                        break;
                    }
                case DeviceCommunicationControllerChangeEventArgs.Types.SyncRecieved:
                    this.EnqueueChange(new AppLuncherControllerChangeEventArgs()
                    {
                        Type = AppLuncherControllerChangeEventArgs.Types.SyncRecieved,
                        Msg = e.Msg,
                        Option = e.Option
                    });
                    break;
                case DeviceCommunicationControllerChangeEventArgs.Types.IPConfig:
                    this.EnqueueChange(new AppLuncherControllerChangeEventArgs()
                    {
                        Type = AppLuncherControllerChangeEventArgs.Types.IPConfig,
                        Msg = e.Msg,
                        Option = e.Option
                    });
                    break;
                case DeviceCommunicationControllerChangeEventArgs.Types.ErrorFromDevice:
                    this.EnqueueChange(new AppLuncherControllerChangeEventArgs()
                    {
                        Type = AppLuncherControllerChangeEventArgs.Types.ErrorFromDevice,
                        Msg = e.Msg,
                        Option = e.Option
                    });
                    break;
            }
        }

        public static AppLuncherController Instance
        {
            get
            {
                return instance ?? (instance = new AppLuncherController());
            }
        }


        #region New

        public ConcurrentQueue<AppLuncherControllerChangeEventArgs> EventQueue { get; set; }
        public Timer EventTimer { get; set; }
        public bool IsReadyForRunEvent { get; set; }

        #endregion

        /// <summary>
        /// The flag is cleared and the timer stopped before the queue is dropped, so Tick never
        /// reads a null queue.
        /// </summary>
        public void Dispose()
        {
            IsReadyForRunEvent = false;
            EventTimer.Stop();
            EventQueue = null;
            Communication.Dispose();
        }

        #region New
        /// <summary>
        /// The flag is cleared while a handler runs because a handler that pumps messages, such as
        /// a modal dialog, lets the timer tick again; without it events would be dispatched inside
        /// one another.
        /// </summary>
        private void EventTimer_Tick(object sender, EventArgs e)
        {
            if (IsReadyForRunEvent && !EventQueue.IsEmpty)
            {
                IsReadyForRunEvent = false;
                AppLuncherControllerChangeEventArgs args;
                if (EventQueue.TryDequeue(out args))
                {
                    InvokeChange(args);
                }

                IsReadyForRunEvent = true;
            }
        }
        #endregion

        public void SettingsChanged()
        {
            // Goes through Instance rather than this, so it always updates the shared controller.
            Instance.Communication.DateTimeOfChangeSWS = DateTime.Now;
        }
    }

    /// <summary>
    /// The values from ServerStatusErrorMessageText onward are never produced by
    /// Communication_Change.
    /// </summary>
    public class AppLuncherControllerChangeEventArgs : EventArgs
    {
        public enum Types
        {
            Log,
            OpenPreferences,
            SyncRecieved,
            IPConfig,
            NeedVersionUpdate,
            ErrorFromDevice,
            OpenAboutUs,
            SettingChange,
            ServerStatusErrorMessageText,
            ServerInductionCodeText,
            ServerConnectButtonCaption,
            LatestProductVersion,
            EducationStartLINKCaption,
            CurrentVersionInfo
        }

        public Types Type { get; set; }
        public string Msg { get; set; }
        public string Option { get; internal set; }
    }
}
