/*
 * Xamarin.Forms application object that also serves as the IBookingEventApplication host for the
 * booking pages. The constructor sets the Tool key connection and loads the XAML. The platform
 * project must then call InitApp with its compatibility layer, which creates the JSON manager and
 * builds and installs the main page. The current language is resolved lazily from that layer,
 * cached, and copied to Tool.
 */
using Jalvezo.Ch.AppBase;
using Jalvezo.Ch.BookingEventLib;

using Xamarin.Forms;

namespace BookingEvent
{
    public partial class App : Application, IBookingEventApplication
    {
        internal static string APP_VERSION = "1.1";
        internal static string APP_NAME = "Booking Event";

        private BookingEventPage _basePage;
        private BookingEventJsonManager _jsonManager;
        private ICompatibility _compatibility;

        private string _currentLanguage = null;

        #region Constructors and Destructors

        public App()
        {
            Tool.SetKeyConnection(0L, 0L);
            InitializeComponent();
        }

        #endregion

        # region Properties

        public Xamarin.Forms.Application MyApp => this;

        /// <summary>
        /// Constant zero; this class keeps no login-day count.
        /// </summary>
        public double NbDayLogin => 0;

        public BookingEventPage BasePage => _basePage;

        public BookingEventJsonManager JsonManager => _jsonManager;

        public ICompatibility Compatibility => _compatibility;

        public string CurrentLang
        {
            get
            {
                // A null value means the language is not resolved yet. Once it is set, later reads
                // skip the lookup for the rest of the run.
                if (_currentLanguage == null)
                {
                    // Any failure, including Compatibility still being null before InitApp runs,
                    // falls back to English.
                    try
                    {
                        // For example, a platform value "FR" becomes "fr" and is kept only if Tool
                        // accepts it.
                        _currentLanguage = Compatibility.GetCurrentLanguage().ToLower();
                        if (!Tool.IsAuthorizedLanguage(_currentLanguage))
                            _currentLanguage = "en";
                    }
                    catch
                    {
                        _currentLanguage = "en";
                    }
                    // This is written once, when the cache is filled.
                    Tool.CurrentLanguage = _currentLanguage;
                }

                return _currentLanguage;
            }
        }

        public string Version => APP_VERSION;

        public string ApplicationName => APP_NAME;

        /// <summary>
        /// Nothing in this class writes these sizes.
        /// </summary>
        public int WidthPixels { get; set; }

        public int HeightPixels { get; set; }

        # endregion

        #region Methods

        public void InitApp(ICompatibility compatibility)
        {
            // Stored before the page is created and built. A CurrentLang read before InitApp caches
            // "en" for the rest of the run.
            _compatibility = compatibility;
            _jsonManager = new BookingEventJsonManager();
            AddAppTexts();
            _basePage = new BookingEventPage(false);
            MainPage = _basePage;
            // Build runs after MainPage is assigned, so the page is already the app's root while
            // it builds.
            _basePage.Build();
        }

        private void AddAppTexts()
        {
        }

        protected override void OnStart()
        {

        }

        protected override void OnSleep()
        {

        }

        protected override void OnResume()
        {

        }

        # endregion
    }
}
