// Stand-in for Mono.Android, the Android API: only the members that BookingEvent.Droid calls.
// The device they talk to is AndroidStandIn.Phone (Phone.cs).
using System;
using System.IO;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Util;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public bool MainLauncher { get; set; }
    }

    public class Application
    {
        /// <summary>
        /// The context of the installed application, set by the device when it starts it.
        /// </summary>
        public static Context Context { get; internal set; }
    }
}

namespace Android.Content
{
    public class Context
    {
        /// <summary>
        /// The application context, made from the AndroidManifest.xml of the installed package.
        /// </summary>
        internal Context(XDocument manifest)
        {
            this.PackageManager = new PackageManager(manifest);
            this.Resources = new Resources();
        }

        /// <summary>
        /// An activity shares the package and resources of the application context.
        /// </summary>
        protected Context()
        {
            this.PackageManager = Android.App.Application.Context.PackageManager;
            this.Resources = Android.App.Application.Context.Resources;
        }

        public PackageManager PackageManager { get; }

        public string PackageName => this.PackageManager.Package.PackageName;

        public Resources Resources { get; }

        public Context ApplicationContext => Android.App.Application.Context;
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    public class PackageInfo
    {
        public string PackageName { get; internal set; }

        public string VersionName { get; internal set; }
    }

    public class PackageManager
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        internal PackageManager(XDocument manifest)
        {
            this.Package = new PackageInfo
            {
                PackageName = (string)manifest.Root.Attribute("package"),
                VersionName = (string)manifest.Root.Attribute(AndroidNs + "versionName")
            };
        }

        /// <summary>
        /// The one package installed on this device.
        /// </summary>
        internal PackageInfo Package { get; }

        /// <summary>
        /// The flags are ignored, and a package other than the installed one throws
        /// InvalidOperationException here, where Android's PackageManager throws
        /// NameNotFoundException.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            if (packageName != this.Package.PackageName)
            {
                throw new InvalidOperationException($"Package '{packageName}' is not installed");
            }
            return this.Package;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        /// <summary>
        /// The device's screen: 1080 x 1920 pixels.
        /// </summary>
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920 };
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        private readonly uint argb;

        private Color(uint argb)
        {
            this.argb = argb;
        }

        public static Color White => new Color(0xFFFFFFFF);

        /// <summary>
        /// "#RRGGBB" or "#AARRGGBB".
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            // Only the hex forms are handled here; Android's ParseColor also takes color names
            // such as "red".
            uint value = Convert.ToUInt32(colorString.Substring(1), 16);
            return new Color(colorString.Length == 7 ? 0xFF000000 | value : value);
        }

        public override string ToString()
        {
            return (this.argb >> 24) == 0xFF ? $"#{this.argb & 0xFFFFFF:X6}" : $"#{this.argb:X8}";
        }
    }

    public sealed class Bitmap : IDisposable
    {
        private readonly byte[] image;

        internal Bitmap(byte[] image)
        {
            this.image = image;
        }

        public enum CompressFormat
        {
            Png
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            // The format and quality are ignored: the bytes the bitmap was made from are written
            // back unchanged, where Android encodes the bitmap's pixels in the asked format.
            stream.Write(this.image, 0, this.image.Length);
            return true;
        }

        /// <summary>
        /// Empty here; in Mono.Android, Dispose releases the bitmap's Java peer.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeStream(Stream stream)
        {
            // The stream's bytes are kept as they are, with no decoding, so data that is not an
            // image still gives a bitmap; Android's DecodeStream returns null for it.
            using (var image = new MemoryStream())
            {
                stream.CopyTo(image);
                return new Bitmap(image.ToArray());
            }
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }

        public int HeightPixels { get; set; }
    }

    public static class Log
    {
        public static void Error(string tag, string msg)
        {
            // Writes to standard error instead of Android's logcat.
            Console.Error.WriteLine($"E/{tag}: {msg}");
        }
    }
}

namespace Android.Widget
{
    public class Button
    {
        public Button(Context context)
        {
        }

        public string Text { get; set; }

        /// <summary>
        /// Android's buttons show their text in capitals unless told otherwise.
        /// </summary>
        internal bool AllCaps { get; private set; } = true;

        internal Android.Graphics.Color TextColor { get; private set; } = Android.Graphics.Color.ParseColor("#000000");

        internal int BackgroundResource { get; private set; }

        public void SetAllCaps(bool allCaps)
        {
            this.AllCaps = allCaps;
        }

        public void SetTextColor(Android.Graphics.Color color)
        {
            this.TextColor = color;
        }

        public void SetBackgroundResource(int resid)
        {
            this.BackgroundResource = resid;
        }
    }
}

namespace Java.Util
{
    public sealed class Locale
    {
        private Locale(string language)
        {
            this.Language = language;
        }

        /// <summary>
        /// The device's language, from LANG ("fr_CH.UTF-8" gives "fr"); English when unset.
        /// </summary>
        public static Locale Default
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG");
                return new Locale(string.IsNullOrEmpty(lang) ? "en" : lang.Split('_', '.', '@')[0].ToLowerInvariant());
            }
        }

        public string Language { get; }
    }
}
