/*
 * Starts the Xamarin.Forms app as the launcher activity and routes unhandled exceptions into a
 * crash file plus the Android log. OnCreate runs base setup, hooks the two global exception
 * events, initialises Forms and ZXing, and builds the App with the screen size. It hands the App a
 * Compatibility before loading it. LogUnhandledException writes to ERROR_FILENAME inside the
 * folder Compatibility.Path returns.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Jalvezo.Ch.BookingEventLib;
using System;
using System.IO;
using System.Threading.Tasks;
using ZXing.Net.Mobile.Android;

namespace BookingEvent.Droid
{
    [Activity(Label = "BookingEvent"
         , Icon = "@drawable/icon"
         , Theme = "@style/MainTheme"
         , ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize
         , MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        internal static Context Context { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                TabLayoutResource = Resource.Layout.Tabbar;
                ToolbarResource = Resource.Layout.Toolbar;

                base.OnCreate(bundle);

                AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
                TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;

                global::Xamarin.Forms.Forms.Init(this, bundle);

                var app = new App();

                var metrics = Resources.DisplayMetrics;
                app.WidthPixels = metrics.WidthPixels;
                app.HeightPixels = metrics.HeightPixels;

                ZXing.Net.Mobile.Forms.Android.Platform.Init();

                // MyApp is assigned before InitApp and LoadApplication run, so it is already set
                // while they execute.
                BookingEventTool.MyApp = app;
                app.InitApp(new Compatibility());
                LoadApplication(app);

                // Set last, so if any step above throws, Context is not updated and the error only
                // reaches the crash log.
                Context = ApplicationContext;
            }
            catch (Exception ex)
            {
                LogUnhandledException(ex);
            }
        }

        static void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs unobservedTaskExceptionEventArgs)
        {
            var exception = new Exception("TaskSchedulerOnUnobservedTaskException", unobservedTaskExceptionEventArgs.Exception);
            LogUnhandledException(exception);
        }

        static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            // ExceptionObject may be an object that is not an Exception; the as cast then gives
            // null and the wrapper carries no inner exception.
            var exception = new Exception("CurrentDomainOnUnhandledException", unhandledExceptionEventArgs.ExceptionObject as Exception);
            LogUnhandledException(exception);
        }

        internal static void LogUnhandledException(Exception exception)
        {
            try
            {
                var path = new Compatibility().Path();
                var errorFilePath = System.IO.Path.Combine(path, BookingEventTool.ERROR_FILENAME);
                // WriteAllText replaces the file, so only the latest crash survives;
                // GetCrashReport and ClearCrashReport can read and remove it when given this path.
                var errorMessage = String.Format("Time: {0}\r\nError: Unhandled Exception\r\n{1}", DateTime.Now, exception.ToString());
                File.WriteAllText(errorFilePath, errorMessage);

                // Log to Android Device Logging.
                Android.Util.Log.Error("Crash Report", errorMessage);
            }
            catch
            {
                // just suppress any error logging exceptions
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // Forwards permission results to the ZXing handler so permission requests made through
            // ZXing get their answers; the base method is not called.
            PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
