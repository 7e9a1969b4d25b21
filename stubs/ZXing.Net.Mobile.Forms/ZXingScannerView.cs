// Stand-in for ZXing.Net.Mobile.Forms' ZXingScannerView (not served here): the camera view. The
// camera is the device's: it hands each frame to OnCameraFrame, which decodes it with ZXing.Net.
using System;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Net.Mobile.Forms
{
	public class ZXingScannerView : View
	{
		private DateTime lastResult = DateTime.MinValue;

		public event Action<Result> OnScanResult;

		public MobileBarcodeScanningOptions Options { get; set; } = new MobileBarcodeScanningOptions();

		public bool IsScanning { get; set; }

		public bool IsAnalyzing { get; set; }

		/// <summary>
		/// Set by the device when its camera has a torch.
		/// </summary>
		public bool HasTorch { get; set; }

		public bool IsTorchOn { get; set; }

		/// <summary>
		/// The device's camera focuses by itself; there is nothing to ask it.
		/// </summary>
		public void AutoFocus()
		{
		}

		/// <summary>
		/// One camera frame, one luminance byte a pixel, row after row: decoded while scanning and
		/// analysing, and OnScanResult raised with what was read.
		/// </summary>
		public void OnCameraFrame(byte[] luminance, int width, int height)
		{
			if (!this.IsScanning || !this.IsAnalyzing || DateTime.Now < this.lastResult.AddMilliseconds(this.Options.DelayBetweenContinuousScans))
			{
				return;
			}
			var reader = new BarcodeReaderGeneric { AutoRotate = this.Options.AutoRotate };
			reader.Options.PossibleFormats = this.Options.PossibleFormats;
			reader.Options.TryHarder = this.Options.TryHarder;
			reader.Options.TryInverted = this.Options.TryInverted;
			Result result = reader.Decode(new PlanarYUVLuminanceSource(luminance, width, height, 0, 0, width, height, false));
			if (result != null)
			{
				this.lastResult = DateTime.Now;
				this.OnScanResult?.Invoke(result);
			}
		}
	}
}
