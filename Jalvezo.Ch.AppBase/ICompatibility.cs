using System;
using System.Collections.Generic;
using System.IO;

namespace Jalvezo.Ch.AppBase
{
    //-<summary>
    //- Base interface to determine which platform we are running
    //- Also set all platform dependent methods, currently save bitmap
    //-</summary>
    /// <summary>
    /// Base interface to determine which platform we are running
    /// Also set all platform dependent methods, currently save bitmap
    /// </summary>
    public interface ICompatibility
    {
        //-<summary>
        //- Are we on Android
        //-</summary>
        /// <summary>
        /// Are we on Android
        /// </summary>
        bool IsAndroid { get; }
        //-<summary>
        //- Are we on IOS
        //-</summary>
        /// <summary>
        /// Are we on IOS
        /// </summary>
        bool IsIOS { get; }
        //-<summary>
        //- Are we on Windows
        //-</summary>
        /// <summary>
        /// Are we on Windows
        /// </summary>
        bool IsWindows { get; }
        //-<summary>
        //- Get the version of the app [as in csproj]
        //-</summary>
        //-<returns></returns>
        /// <summary>
        /// Get the version of the app [as in csproj]
        /// </summary>
        /// <returns></returns>
        string GetVersion();
        //-<summary>
        //- Get the path to store all local files
        //-</summary>
        //-<returns>path for local storage</returns>
        /// <summary>
        /// Get the path to store all local files
        /// </summary>
        /// <returns>path for local storage</returns>
        string Path();
        //-<summary>
        //- Get the path for the DB. This is usually the same as Path but not 
        //- on Windows where the user has no write access in program directory
        //-</summary>
        //-<returns>path for DB file</returns>
        /// <summary> 
        /// Get the path for the DB. This is usually the same as Path but not 
        /// on Windows where the user has no write access in program directory
        /// </summary> 
        /// <returns>path for DB file</returns>
        string PathDB();
        //-<summary>@deprecated
        //- Determines whether local file exists.
        //-</summary>
        //-<param name="fullFilename">The full filename including path.</param>
        //-<returns>
        //-  <c>true</c> if [is file exist] [the specified full filename]; otherwise, <c>false</c>.
        //-</returns>
        /// <summary>@deprecated
        /// Determines whether local file exists.
        /// </summary>
        /// <param name="fullFilename">The full filename including path.</param>
        /// <returns>
        ///   <c>true</c> if [is file exist] [the specified full filename]; otherwise, <c>false</c>.
        /// </returns>
        bool FileExist(String fullFilename);
        //-<summary>@deprecated
        //- Deletes the file.
        //-</summary>
        //-<param name="fullFilename">The full filename.</param>
        /// <summary>@deprecated
        /// Deletes the file.
        /// </summary>
        /// <param name="fullFilename">The full filename.</param>
        void DeleteFile(String fullFilename);
        //-<summary>
        //- Get the current language ISO-3
        //-</summary>
        //-<returns></returns>
        /// <summary>
        /// Get the current language ISO-3
        /// </summary>
        /// <returns></returns>
        string GetCurrentLanguage();
        //-<summary>
        //- Get the crash report. Named after Android version.
        //-</summary>
        //-<param name="errorFilePath">The error file path.</param>
        //-<returns></returns>
        /// <summary>
        /// Get the crash report. Named after Android version.
        /// </summary>
        /// <param name="errorFilePath">The error file path.</param>
        /// <returns></returns>
        string GetCrashReport(string errorFilePath);
        //-<summary>
        //- Clears the crash report. Named after Android version
        //-</summary>
        //-<param name="errorFilePath">The error file path.</param>
        /// <summary>
        /// Clears the crash report. Named after Android version
        /// </summary>
        /// <param name="errorFilePath">The error file path.</param>
        void ClearCrashReport(string errorFilePath);
        //-<summary>
        //- Platform specific saving of a bitmap
        //-</summary>
        //-<param name="fileName">Name of the file.</param>
        //-<param name="stream">The stream.</param>
        /// <summary>
        /// Platform specific saving of a bitmap
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="stream">The stream.</param>
        void SaveBitmap(string fileName, Stream stream);
        //-<summary>@deprecated
        //- Get a list of local files which start as per pattern. e.g. BOOKTOKEN to get all local help files
        //-</summary>
        /// <summary>@deprecated
        /// Get a list of local files which start as per pattern. e.g. BOOKTOKEN to get all local help files
        /// </summary>
        List<string> GetAllLocalFiles(string pattern);
        //-<summary>@deprecated
        //- Delete all local files which start as per pattern. e.g. BOOKAPP to delete all local help files. This should be called only once we are sure after an update that the content explorer is up and running
        //-</summary>
        /// <summary>@deprecated
        /// Delete all local files which start as per pattern. e.g. BOOKAPP to delete all local help files. This should be called only once we are sure after an update that the content explorer is up and running
        /// </summary>
        bool DeleteAllLocalFiles(string pattern);

        //-<summary>@deprecated
        //- Delete local help file. 
        //- this is read only, should never be deleted
        //-</summary>
        /// <summary>@deprecated
        /// Delete local help file. 
        /// this is read only, should never be deleted
        /// </summary>
        bool DeleteLocalFile(string filename);
    }
}
