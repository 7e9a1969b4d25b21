/*
 * Static access point that forwards most members to the registered application object, MyApp.
 * MyApp must be set before any forwarding property or FontSizeConvert(double) is used, since each
 * one dereferences it. It also locates the crash report file, scales font sizes by screen width
 * and converts web hex colors.
 */
using System;
using System.IO;

using Jalvezo.Ch.AppBase;

namespace Jalvezo.Ch.BookingEventLib
{
    public class BookingEventTool
    {
        #region Static vars and functions.

        public const string ERROR_FILENAME = "Fatal.log";
        public const int VERSION_SUFFIX = 17;

        /// <summary>
        /// Every forwarding property reads this field directly, so it throws NullReferenceException
        /// while it is unset.
        /// </summary>
        private static IBookingEventApplication _app = null;
        public static IBookingEventApplication MyApp
        {
            get { return _app; }
            set { _app = value; }
        }

        /// <summary>
        /// Fixed to false here; when true, JsonManager throws a WebException before any network
        /// call.
        /// </summary>
        public static bool SimulateNoInternetConnection
        {
            get { return false; }
        }
        public static double NbDayLogin
        {
            get { return _app.NbDayLogin; }
        }
        public static BookingEventPage BasePage
        {
            get { return _app.BasePage; }
        }
        public static BookingEventJsonManager JsonManager
        {
            get { return _app.JsonManager; }
        }
        public static ICompatibility Compatibility
        {
            get { return _app.Compatibility; }
        }
        public static string CurrentLang
        {
            get { return _app.CurrentLang; }
        }
        public static string Version
        {
            get { return _app.Version; }
        }
        public static string ApplicationName
        {
            get { return _app.ApplicationName; }
        }
        /// <summary>
        /// The crash report is ERROR_FILENAME inside the folder that Compatibility.Path() returns.
        /// </summary>
        private static string GetCrashReportFilename()
        {
            return Path.Combine(BookingEventTool.Compatibility.Path(), BookingEventTool.ERROR_FILENAME);
        }
        public static string GetCrashReport()
        {
            return Compatibility.GetCrashReport(GetCrashReportFilename());
        }
        public static void ClearCrashReport()
        {
            Compatibility.ClearCrashReport(GetCrashReportFilename());
        }

        public static double FontSizeConvert(double fontSize)
        {
            return FontSizeConvert(fontSize, MyApp.WidthPixels);
        }
        /// <summary>
        /// Width bands: e.g. size 12 at width 2500 gives 24, at 1080 gives 15, at 900 stays 12 (800
        /// to 1020 inclusive is unchanged), and at 700 gives 9.
        /// </summary>
        public static double FontSizeConvert(double fontSize, int screenWidth)
        {
            double retour = fontSize;
            if (screenWidth > 2400)
            {
                retour = retour * 2;
            }
            else if (screenWidth > 1800)
            {
                retour = retour * 1.75;
            }
            else if (screenWidth > 1400)
            {
                retour = retour * 1.5;
            }
            else if (screenWidth > 1020)
            {
                retour = retour * 1.25;
            }
            else if (screenWidth < 800)
            {
                retour = retour * 0.75;
            }
            return retour;
        }
        /// <summary>
        /// Drops the first character, expected to be "#", so "#aa0000" becomes "aa0000" before
        /// FromHex.
        /// </summary>
        public static Xamarin.Forms.Color GetColor(string hexColorWeb)
        {
            return Xamarin.Forms.Color.FromHex(hexColorWeb.Substring(1));
        }

        #endregion
    }
}
