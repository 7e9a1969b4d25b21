/*
 * Modal QR-code scanner page that takes its settings from the base page's AppConfig10. Each
 * decoded code pauses analysis while OnGettingResult imports it through ImportForCode. The page
 * closes on success and resumes analysis otherwise. An optional timer keeps refocusing the camera,
 * an overlay offers a flash toggle, and a cancel button stops scanning and closes the page.
 * OnAppearing and OnDisappearing start and stop the camera.
 */
using System;
using System.Collections.Generic;
using ZXing;
using ZXing.Mobile;

using Jalvezo.Ch.StandardApp;

using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace Jalvezo.Ch.BookingEventLib
{
    public class CustomScanPage : BaseContentPage
    {
        private ZXingScannerView scannerView;
        private bool isCancelling = false;

        public CustomScanPage(BaseContentPage parent) : base(parent)
        {
            // The cast throws InvalidCastException if the base page holds a config of another
            // type; only QR codes are decoded.
            AppConfig10 config = (AppConfig10)BookingEventTool.BasePage.Config;
            var opts = new MobileBarcodeScanningOptions
            {
                UseFrontCameraIfAvailable = false,
                AutoRotate = config.ScanAutoRotate,
                TryHarder = config.ScanTryHarder,
                TryInverted = config.ScanTryInverted,
                DelayBetweenContinuousScans = config.ScanDelayMilliseconds,
                PossibleFormats = new List<ZXing.BarcodeFormat>
                        {
                            ZXing.BarcodeFormat.QR_CODE
                        }
            };

            this.scannerView = new ZXingScannerView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Options = opts,
                IsScanning = true,
                IsAnalyzing = true
            };
            // Results may arrive off the UI thread, so they are marshalled to it. Analysis is
            // switched off during the import so the same code is not processed again and again.
            this.scannerView.OnScanResult += (result) => Device.BeginInvokeOnMainThread(async () =>
            {
                if (result != null && !string.IsNullOrWhiteSpace(result.Text))
                {
                    this.scannerView.IsAnalyzing = false;
                    if (await this.OnGettingResult(result.Text))
                    {
                        await Navigation.PopModalAsync(false);
                    }
                    else
                    {
                        this.scannerView.IsAnalyzing = true;
                    }
                }
            });
            if (config.ScanAutoFocusMilliseconds > 0)
            {
                // Fires every ScanAutoFocusMilliseconds (3000 in the default config) and refocuses
                // only while scanning; returning false stops the timer.
                Device.StartTimer(new TimeSpan(0, 0, 0, 0, config.ScanAutoFocusMilliseconds), () =>
                {
                    if (this.scannerView.IsScanning)
                    {
                        this.scannerView.AutoFocus();
                    }
                    // The timer runs while the page is open; a closed page has lost its parent.
                    return this.Parent != null;
                });
            }

            var overlay = new ZXingDefaultOverlay
            {
                TopText = Text("HoldPhoneUpToBarcode"),
                BottomText = Text("ScanningStartAuto"),
                ShowFlashButton = scannerView.HasTorch
            };

            overlay.FlashButtonClicked += (sender, e) =>
            {
                this.scannerView.IsTorchOn = !this.scannerView.IsTorchOn;
            };

            var btnCancel = base.CreateStandardButton(Text("Cancel"), true, true);
            // isCancelling ignores extra taps while the pop is running; scanning stops before the
            // page leaves.
            btnCancel.Clicked += (sender, e) => Device.BeginInvokeOnMainThread(async () =>
            {
                if (this.isCancelling)
                {
                    return;
                }
                this.isCancelling = true;
                this.scannerView.IsScanning = false;
                // Navigate away
                await Navigation.PopModalAsync(false);
                this.isCancelling = false;
            });

            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Children added without row or column share one cell, so the overlay and the cancel
            // button sit on top of the camera view.
            grid.Children.Add(this.scannerView);
            grid.Children.Add(overlay);
            grid.Children.Add(btnCancel);
            base.Content = grid;
        }

        private async System.Threading.Tasks.Task<bool> OnGettingResult(string code)
        {
            try
            {
                code = code.Replace("http://", string.Empty);
                int nb = await this.ImportForCode(code);
                if (nb < 0)
                {
                    await DisplayAlert(TitleWarning(), Text("InvalidCode", code), "OK");
                    return false;
                }
                await DisplayAlert(TitleInformation(), Text("TicketAdded", nb), "OK");
                return true;
            }
            catch (Exception ex)
            {
                await BookingEventTool.BasePage.ParseException(ex, "OnGettingResult", true);
                return false;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Analysis is restarted each time the page shows, in case a previous result left it
            // paused; scanning stops while the page is hidden.
            this.scannerView.IsScanning = true;
            this.scannerView.IsAnalyzing = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Stopping the camera while hidden releases it until OnAppearing starts it again.
            this.scannerView.IsScanning = false;
        }
    }
}
