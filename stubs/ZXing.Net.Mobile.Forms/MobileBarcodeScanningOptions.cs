// Stand-in for ZXing.Net.Mobile's MobileBarcodeScanningOptions (ZXing.Net.Mobile is not served here):
// how ZXingScannerView reads the camera's frames.
using System.Collections.Generic;

namespace ZXing.Mobile
{
	public class MobileBarcodeScanningOptions
	{
		public bool UseFrontCameraIfAvailable { get; set; }

		public bool AutoRotate { get; set; }

		public bool TryHarder { get; set; }

		public bool TryInverted { get; set; }

		/// <summary>
		/// Milliseconds after a result during which the frames are not analysed.
		/// </summary>
		public int DelayBetweenContinuousScans { get; set; }

		public List<BarcodeFormat> PossibleFormats { get; set; }
	}
}
