/*
 * Supplies the Android side of the shared ICompatibility contract: platform flags, the package
 * version name, the device language, and file operations. Most file helpers go through PathDB,
 * which appends the EVE subfolder to the personal folder from Path and creates it on demand.
 * Listing, deleting and naming local files therefore all resolve against that one directory, while
 * the crash-report helpers take a full path from the caller and swallow their failures.
 */
using Android.Content.PM;
using Android.Graphics;
using Jalvezo.Ch.AppBase;
using Jalvezo.Ch.BookingEventLib;
using System.Collections.Generic;
using System.IO;

namespace BookingEvent.Droid
{
    public class Compatibility : ICompatibility
    {
        #region Properties

        public bool IsAndroid => true;

        public bool IsIOS => false;

        public bool IsWindows => false;

        #endregion

        #region Methods

        public string GetVersion()
        {
            Android.Content.Context context = Android.App.Application.Context;
            PackageManager pm = context.PackageManager;
            PackageInfo info = pm.GetPackageInfo(context.PackageName, 0);
            return info.VersionName;
        }

        public string Path()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        }

        public string PathDB()
        {
            // Creating the folder on each call lets callers enumerate or write into it without a
            // separate setup step; CreateDirectory is skipped once it exists.
            string pathDb = System.IO.Path.Combine(Path(), "EVE");

            if (!Directory.Exists(pathDb))
            {
                Directory.CreateDirectory(pathDb);
            }

            return pathDb;
        }

        public bool FileExist(string fullFilename)
        {
            return File.Exists(fullFilename);
        }

        public void DeleteFile(string fullFilename)
        {
            File.Delete(fullFilename);
        }

        public string GetCurrentLanguage()
        {
            return Java.Util.Locale.Default.Language;
        }

        /// <summary>
        /// Decodes the incoming image stream and re-encodes it as PNG at quality 100 into fileName.
        /// FileMode.CreateNew throws if the file already exists, so callers must delete first; the
        /// finally block closes the file and disposes the native bitmap whether or not encoding
        /// succeeded.
        /// </summary>
        public void SaveBitmap(string fileName, Stream stream)
        {
            Bitmap bitmap = null;
            FileStream filestream = null;

            try
            {
                bitmap = BitmapFactory.DecodeStream(stream);
                filestream = new FileStream(fileName, FileMode.CreateNew);

                bitmap.Compress(Bitmap.CompressFormat.Png, 100, filestream);
            }
            finally
            {
                if (filestream != null)
                {
                    filestream.Close();
                }

                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
            }
        }

        public List<string> GetAllLocalFiles(string pattern)
        {
            List<string> lstFileNames = new List<string>();

            string dir = PathDB();

            IEnumerable<string> files = Directory.EnumerateFiles(dir, pattern);

            foreach (string file in files)
            {
                // Strips the folder prefix so callers get names relative to the EVE folder, e.g.
                // dir + "/a.db" becomes "a.db", the form DeleteLocalFile takes.
                lstFileNames.Add(file.Replace(dir + "/", string.Empty));
            }

            return lstFileNames;
        }

        public bool DeleteAllLocalFiles(string pattern)
        {
            bool isAllDeleted = true;

            string dir = PathDB();

            IEnumerable<string> files = Directory.EnumerateFiles(dir, pattern);

            // Keeps going after a failure so one locked file does not stop the rest; the result is
            // false if any single delete threw.
            foreach (string file in files)
            {
                try
                {
                    File.Delete(file);
                }
                catch
                {
                    isAllDeleted = false;
                }
            }

            return isAllDeleted;
        }

        public bool DeleteLocalFile(string filename)
        {
            string pathToFile = PathDB() + "/" + filename;
            try
            {
                // File.Delete does not throw for a missing file, so a name that is not there still
                // yields true; only an exception gives false.
                File.Delete(pathToFile);
                return true;
            }
            catch
            {
            }
            return false;
        }

        public string GetCrashReport(string errorFilePath)
        {
            try
            {
                // A missing and an unreadable report both yield an empty string, so callers test
                // for empty.
                if (File.Exists(errorFilePath))
                {
                    return File.ReadAllText(errorFilePath);
                }
            }
            catch { }
            return string.Empty;
        }

        public void ClearCrashReport(string errorFilePath)
        {
            try
            {
                if (File.Exists(errorFilePath))
                {
                    File.Delete(errorFilePath);
                }
            }
            catch { }
        }

        #endregion
    }
}
