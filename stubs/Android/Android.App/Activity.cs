// Stand-in for Android.App (Activity, Dialog, Application, ActivityAttribute) of Mono.Android. The
// stand-in's activity manager (Android.StandIn.Host) creates activities and calls their lifecycle;
// SetContentView builds the layout's views into the activity's window; dialogs show over the activity.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.StandIn;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [Register("android/app/Application", DoNotGenerateAcw = true)]
    public class Application : Context
    {
        private static Application instance;

        public Application() { }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The application context.</summary>
        public static Context Context => instance ?? (instance = new Application());

        public override Context ApplicationContext => Context;
    }

    [Register("android/app/Activity", DoNotGenerateAcw = true)]
    public class Activity : Context
    {
        private Window window;
        private Intent intent;

        public Activity() { }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Intent Intent
        {
            get => intent ?? (intent = new Intent(this, GetType()));
            set => intent = value;
        }

        public virtual Window Window => window ?? (window = new Window(this));

        public virtual ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;

        public bool IsFinishing { get; internal set; }

        public View CurrentFocus => Window.CurrentFocus;

        /// <summary>The options menu made after the first resume (OnCreateOptionsMenu).</summary>
        internal IMenu OptionsMenu { get; set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        internal void PerformCreate(Bundle b) => OnCreate(b);

        /// <summary>Called each time the activity comes to the top: after OnCreate and on return to it.</summary>
        protected virtual void OnResume() { }

        internal void PerformResume() => OnResume();

        /// <summary>Called once when the activity is taken off the stack.</summary>
        protected virtual void OnDestroy() { }

        internal void PerformDestroy() => OnDestroy();

        public virtual void OnBackPressed() => Finish();

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public virtual void SetContentView(View view) => Window.SetContentView(view);

        public View FindViewById(int id) => Window.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);

        /// <summary>Runs the action now when on the main thread, else posts it to the main loop.</summary>
        public void RunOnUiThread(Action action) => MainLoop.RunOrPost(action);

        public virtual void Finish() => Host.Finish(this);
    }

    [Register("android/app/Dialog", DoNotGenerateAcw = true)]
    public class Dialog : Java.Lang.Object
    {
        private Window window;

        public Dialog(Context context)
        {
            Context = context;
        }

        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }

        /// <summary>The activity this dialog shows over.</summary>
        internal Activity OwnerActivity => Context as Activity;

        public virtual Window Window => window ?? (window = new Window(Context));

        public bool IsShowing { get; private set; }

        private bool cancelable = true;

        public event EventHandler DismissEvent;

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public virtual void SetContentView(View view) => Window.SetContentView(view);

        public View FindViewById(int id) => Window.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);

        public void SetCancelable(bool flag) => cancelable = flag;

        public virtual void Show()
        {
            if (IsShowing)
                return;
            IsShowing = true;
            Host.DialogShown(this);
        }

        public virtual void Hide()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            Host.DialogHidden(this, false);
        }

        public virtual void Dismiss()
        {
            bool was = IsShowing;
            IsShowing = false;
            if (Host.DialogHidden(this, true) || was)
                DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel() => Dismiss();

        /// <summary>Back over a showing dialog cancels it when it is cancelable.</summary>
        public virtual void OnBackPressed()
        {
            if (cancelable)
                Cancel();
        }
    }
}
