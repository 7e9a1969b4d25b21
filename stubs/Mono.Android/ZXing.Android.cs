// Stand-in for the Android parts of ZXing.Net.Mobile (not served here). The device's camera hands
// its frames to ZXingScannerView.OnCameraFrame itself and grants the camera without asking, so
// neither has anything to do.
using Android.Content.PM;

namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        public static void Init()
        {
        }
    }
}

namespace ZXing.Net.Mobile.Android
{
    public static class PermissionsHandler
    {
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}
