/*
 * Main page of the booking app: it builds a header, content and footer inside one scroll view and
 * fills the content with the main menu. Other pages use its message helpers and its Config,
 * HasInternet and CurrentUserSettings state. On the first appearance after Build it removes old
 * local codebars, sets a default config, checks the connection and loads the server config and
 * local settings. On later appearances it retries the connection while offline. Each rebuild of
 * the menu may also send stored errors.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Jalvezo.Ch.AppBase;
using Jalvezo.Ch.StandardApp;

using Xamarin.Forms;

namespace Jalvezo.Ch.BookingEventLib
{
    public class BookingEventPage : BaseContentPage
    {
        #region vars

        private const string URL_BOOKING_EVENT = "http://www.ticket-portal.example";
        private const int FONT_SIZE_VERSION = 12;
        /// <summary>
        /// Minimum number of seconds between reconnection attempts while offline, measured from
        /// lastCheckInternet.
        /// </summary>
        private const double NB_SECONDS_TRY_CONNECTION = 30;
        private const int FONT_SIZE_WELCOME = 18;
        private const double NB_SECONDS_SEND_STORED_ERROR = 180; // trois minutes.

        /// <summary>
        /// DateTimeNull means "never stamped": the first check only records the time, and later
        /// checks compare against it.
        /// </summary>
        private DateTime lastCheckInternet = LibraryTool.DateTimeNull;
        private DateTime lastTrySendError = LibraryTool.DateTimeNull;

        /// <summary>
        /// Re-entrancy flags: a double tap on a menu button must not push two modal pages.
        /// </summary>
        private bool onCallingImport = false;
        private bool onCallingDisplay = false;

        private Label welcomeLabel;

        #endregion

        /// <summary>
        /// FirstTime stays false on this path, so OnAppearing skips the first-run cleanup and
        /// connection check.
        /// </summary>
        public BookingEventPage(BaseContentPage parent) : base(parent)
        {
            this.BuildComponents();
        }
        /// <summary>
        /// Passing false defers building to Build(), which also sets FirstTime.
        /// </summary>
        public BookingEventPage(bool withBuild) : base(null)
        {
            if (withBuild)
            {
                this.BuildComponents();
            }
        }

        internal AppConfig Config { get; private set; }
        internal Label Message { get; private set; }
        /// <summary>
        /// Written by JsonManager.CheckConnection. It controls whether the server config is loaded,
        /// whether import is enabled and whether stored errors are sent.
        /// </summary>
        internal bool HasInternet { get; set; }
        internal LocalSettings CurrentUserSettings { get; set; }
        private bool FirstTime { get; set; }
        internal StackLayout HeaderLayout { get; private set; }
        internal StackLayout ContentLayout { get; private set; }
        internal StackLayout FooterLayout { get; private set; }

        /// <summary>
        /// FirstTime is set before building so the next OnAppearing runs the first-run path.
        /// </summary>
        public void Build()
        {
            this.FirstTime = true;
            this.BuildComponents();
        }
        /// <summary>
        /// As async void it cannot report to its caller, so exceptions are caught and shown here.
        /// SetConfigParam(null) runs before any view is created.
        /// </summary>
        private async void BuildComponents()
        {
            try
            {
                this.SetConfigParam(null);

                this.HeaderLayout = new StackLayout() { Spacing = 20, VerticalOptions = LayoutOptions.Start };
                Label theMessage;
                // HeaderLayout must exist before this call, because BuildHeaderIntern clears it
                // and adds to it.
                this.BuildHeaderWelcome(out theMessage);
                this.Message = theMessage;

                this.ContentLayout = new StackLayout() { Spacing = 10, VerticalOptions = LayoutOptions.StartAndExpand };

                this.FooterLayout = new StackLayout() { Spacing = 10, VerticalOptions = LayoutOptions.EndAndExpand };
                // E.g. if GetVersion gives 2.1, the footer reads "Version 2.1.17"; the font is
                // scaled to the screen width.
                this.FooterLayout.Children.Add(new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.End,
                    Text = string.Format("Version {0}.{1}", BookingEventTool.Compatibility.GetVersion(), BookingEventTool.VERSION_SUFFIX),
                    FontSize = BookingEventTool.FontSizeConvert(FONT_SIZE_VERSION)
                });

                var theStandard = new StackLayout();
                theStandard.Children.Add(this.HeaderLayout);
                theStandard.Children.Add(this.ContentLayout);
                theStandard.Children.Add(this.FooterLayout);
                // EndAndExpand on the footer and StartAndExpand on the content push the footer to
                // the bottom when the content is short.
                base.Content = new ScrollView() { Content = theStandard };
            }
            catch (Exception ex)
            {
                await ParseException(ex, "BookingEventPage.BuildComponents", true);
            }
        }
        /// <summary>
        /// First run: old codebars are purged (failures ignored), the welcome label is removed if
        /// any codebar is stored, the default config is set and the connection is checked with
        /// errors shown. Later, while offline, it retries at most once per
        /// NB_SECONDS_TRY_CONNECTION. It always ends by rebuilding the menu so the import button
        /// matches HasInternet.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                if (this.FirstTime)
                {
                    // - Delete more than 6 months old.
                    try
                    {
                        // The cutoff is now minus MAX_MONTH_PAST months; a failed purge must not
                        // block startup.
                        LocalCodebar.DeleteOlderThan(DateTime.Now.AddMonths(-LocalCodebar.MAX_MONTH_PAST));
                    }
                    catch
                    {

                    }
                    if (LocalCodebar.GetAll().Count > 0)
                    {
                        this.RemoveWelcomeLabel();
                    }
                }

                if (this.FirstTime)
                {
                    this.FirstTime = false;
                    // The default is set before the check so Config is never null, even when the
                    // server config cannot be loaded.
                    this.Config = this.DefaultAppConfig();
                    await this.CheckInternetConnection(true);
                }
                else if (!this.HasInternet)
                {
                    if (LibraryTool.IsNull(lastCheckInternet))
                    {
                        lastCheckInternet = DateTime.Now;
                    }
                    else if (lastCheckInternet.AddSeconds(NB_SECONDS_TRY_CONNECTION) < DateTime.Now)
                    {
                        lastCheckInternet = DateTime.Now;
                        await this.CheckInternetConnection(false);
                    }
                }
                await this.GoMainMenu();

            }
            catch (Exception ex)
            {
                await ParseException(ex, "OnAppearing", true);
            }
        }
        internal async void ScanQrCode()
        {
            try
            {
                await Navigation.PushModalAsync(new CustomScanPage(this), false);
            }
            catch (Exception ex)
            {
                await ParseException(ex, "ScanQrCode", true);
            }
        }
        /// <summary>
        /// CheckConnection is called with false so its failure stays silent; displayErrorMessage
        /// only affects LoadSettings. Returns true when the connection succeeded, whatever the
        /// settings outcome.
        /// </summary>
        private async Task<bool> CheckInternetConnection(bool displayErrorMessage)
        {
            try
            {
                if (await BookingEventTool.JsonManager.CheckConnection(this, false))
                {
                    await this.LoadSettings(true, displayErrorMessage);
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }
        /// <summary>
        /// The server config is fetched only when online. A null result keeps the current Config,
        /// and local settings are loaded afterwards in every case that does not throw.
        /// </summary>
        private async Task<bool> LoadSettings(bool force, bool displayErrorMsg)
        {
            try
            {
                if (HasInternet)
                {
                    AppConfig appConfig = await BookingEventTool.JsonManager.LoadConfig(this, BookingEventTool.Version);
                    if (appConfig != null)
                    {
                        this.SetConfigParam(appConfig);
                        this.Config = appConfig;
                    }
                }
                return await LoadLocalSettings(force);
            }
            catch (Exception ex)
            {
                if (displayErrorMsg)
                {
                    await BookingEventTool.BasePage.ParseException(ex, "LoadSettings", true);
                }
            }
            return false;
        }
        /// <summary>
        /// Fallback config used until a server config arrives. CustomScanPage casts Config to
        /// AppConfig10, so this default must keep that type.
        /// </summary>
        private AppConfig10 DefaultAppConfig()
        {
            return new AppConfig10()
            {
                BgColor = BaseContentPage.DEFAULT_BG_COLOR,
                Color = "#000000",
                ColorWarning = "#aa0000",
                ColorSuccess = "#00aa00",
                ColorReadOnly = "#0000aa",
                BgColorListItem = "#ffffff",
                ColorListItem = "#000000",
                ColorListItem2 = "#333333",
                ColorListItem3 = "#a349a4",
                ColorListItem4 = "#156f30",
                ScanUseFrontCamera = false,
                ScanAutoRotate = false,
                ScanTryHarder = false,
                ScanTryInverted = false,
                ScanDelayMilliseconds = 1000,
                ScanAutoFocusMilliseconds = 3000
            };
        }
        /// <summary>
        /// Reloads when forced or when nothing is loaded yet; a failure is reported and the
        /// previous settings are kept.
        /// </summary>
        private async Task<bool> LoadLocalSettings(bool force)
        {
            try
            {
                if (force || this.CurrentUserSettings == null)
                {
                    this.CurrentUserSettings = new LocalSettings().Get();
                }
            }
            catch (Exception ex)
            {
                await BookingEventTool.BasePage.ParseException(ex, "Load current settings", true);
            }
            return false;
        }

        private void BuildHeaderWelcome(out Label message)
        {
            BuildHeaderIntern(this.HeaderLayout, true, false, out message);
        }
        internal void BuildHeaderStandard(StackLayout aLayout, bool withBtnBack, out Label message)
        {
            BuildHeaderIntern(aLayout, false, withBtnBack, out message);
        }
        /// <summary>
        /// The layout is cleared first so a rebuild never duplicates views. The banner becomes a
        /// back button wired to ActionCancel when withBtnBack is set. The welcome label is kept in
        /// a field for later removal. The message label starts hidden and is handed back through
        /// the out parameter.
        /// </summary>
        private void BuildHeaderIntern(StackLayout aLayout, bool withWelcome, bool withBtnBack, out Label message)
        {
            this.ClearLayout(aLayout);

            var img = new Image()
            {
                Source = ImageSource.FromFile(withBtnBack ? "BannerBack.png" : "Banner.png"),
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            if (IsIOS)
            {
                // Extra 20-unit top margin only on iOS.
                img.Margin = new Thickness(0, 20, 0, 0);
            }
            aLayout.Children.Add(img);
            if (withBtnBack)
            {
                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += ActionCancel;
                img.GestureRecognizers.Add(tapGestureRecognizer);
            }

            if (withWelcome)
            {
                this.welcomeLabel = new Label()
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = Text("WelcomeBookingEvent"),
                    FontSize = BookingEventTool.FontSizeConvert(FONT_SIZE_WELCOME),
                    FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
                    TextColor = GetReadOnlyColor()
                };
                aLayout.Children.Add(this.welcomeLabel);
            }
            message = new Label()
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = string.Empty,
                TextColor = GetSuccessColor(),
                IsVisible = false
            };
            aLayout.Children.Add(message);
        }
        private void RemoveWelcomeLabel()
        {
            // Removes the label from the most recent welcome header build.
            this.HeaderLayout.Children.Remove(this.welcomeLabel);
        }


        /// <summary>
        /// Rebuilds the whole content layout on each call, so handlers and the enabled state are
        /// recomputed from the current HasInternet.
        /// </summary>
        internal async Task GoMainMenu()
        {
            try
            {
                this.ClearLayout(this.ContentLayout);

                this.ContentLayout.Children.Add(new BoxView() { HeightRequest = BookingEventTool.FontSizeConvert(10) });

                var btnCheckCodebar = this.CreateMenuButton(Text("MnuCodebar"));
                btnCheckCodebar.Clicked += OnButtonDisplayTickets;
                this.ContentLayout.Children.Add(btnCheckCodebar);


                var btnImportCodebar = this.CreateMenuButton(Text("MnuImport"));
                // Offline, the import button is shown disabled with no handler.
                if (HasInternet)
                {
                    btnImportCodebar.Clicked += OnButtonImportTickets;
                }
                else
                {
                    btnImportCodebar.IsEnabled = false;
                }
                this.ContentLayout.Children.Add(btnImportCodebar);


                this.ContentLayout.Children.Add(new BoxView() { HeightRequest = BookingEventTool.FontSizeConvert(10) });

                var btnBookingEventWeb = this.CreateMenuButton(Text("MnuWebsite"));
                btnBookingEventWeb.Clicked += (sender, args) => Device.OpenUri(new Uri(URL_BOOKING_EVENT));
                this.ContentLayout.Children.Add(btnBookingEventWeb);

                // Check each 3 minutes if there is errors to send:
                if (HasInternet)
                {
                    if (LibraryTool.IsNull(lastTrySendError))
                    {
                        // At first time, try after 3 minutes.
                        lastTrySendError = DateTime.Now;
                    }
                    else if (lastTrySendError.AddSeconds(NB_SECONDS_SEND_STORED_ERROR) < DateTime.Now)
                    {
                        lastTrySendError = DateTime.Now;
                        try
                        {
                            await this.SendLocalErrors();
                        }
                        catch
                        {
                            // Nothing to do.
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                await BookingEventTool.BasePage.ParseException(ex, "GoMainMenu", true);
            }
        }
        private async void OnButtonDisplayTickets(object sender, EventArgs e)
        {
            // The flag is cleared in finally once the push completes, so it blocks taps only while
            // the modal page is being pushed.
            if (onCallingDisplay)
            {
                return;
            }
            try
            {
                this.onCallingDisplay = true;
                await Navigation.PushModalAsync(new DisplayTickets(this), false);
            }
            catch (Exception ex)
            {
                await BookingEventTool.BasePage.ParseException(ex, "OnButtonDisplayTickets", true);
            }
            finally
            {
                this.onCallingDisplay = false;
            }
        }
        private async void OnButtonImportTickets(object sender, EventArgs e)
        {
            if (onCallingImport)
            {
                return;
            }
            try
            {
                this.onCallingImport = true;
                await Navigation.PushModalAsync(new AskCodeReprisePage(this), false);
            }
            catch (Exception ex)
            {
                await BookingEventTool.BasePage.ParseException(ex, "OnButtonImportTickets", true);
            }
            finally
            {
                this.onCallingImport = false;
            }
        }

        /// <summary>
        /// Overloads without a label target the header Message. Warning and success set the text,
        /// the color and visibility; clearing empties and hides the label.
        /// </summary>
        internal void MessageWarning(string msg)
        {
            this.MessageWarning(this.Message, msg);
        }
        internal void MessageWarning(Label label, string msg)
        {
            label.Text = msg;
            label.TextColor = GetWarningColor();
            label.IsVisible = true;
        }
        internal void MessageSuccess(string msg)
        {
            this.MessageSuccess(this.Message, msg);
        }
        internal void MessageSuccess(Label label, string msg)
        {
            label.Text = msg;
            label.TextColor = GetSuccessColor();
            label.IsVisible = true;
        }
        internal void ClearMessage()
        {
            this.ClearMessage(this.Message);
        }
        internal void ClearMessage(Label label)
        {
            label.Text = string.Empty;
            label.IsVisible = false;
        }
    }
}
