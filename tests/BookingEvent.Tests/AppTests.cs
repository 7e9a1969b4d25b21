using System;
using System.IO;
using System.Linq;
using AndroidStandIn;
using BookingEvent.Droid;
using Jalvezo.Ch.BookingEventLib;
using Xamarin.Forms;
using Xunit;
using ZXing;
using ZXing.Net.Mobile.Forms;
using ZXing.QrCode;

namespace BookingEvent.Tests
{
    /// <summary>
    /// The app as the phone runs it: MainActivity started on the Android stand-in, touched as a user
    /// would.
    /// </summary>
    public sealed class AppTests : IDisposable
    {
        /// <summary>
        /// The refusal alert in French; the tests expect it twice, ahead of any warning of their
        /// own.
        /// </summary>
        private const string Refused = "ALERT Erreur: You are not authorized to use AppBase";

        private readonly string home = Directory.CreateTempSubdirectory("phone").FullName;
        private readonly StringWriter output = new StringWriter();
        private Phone phone;

        public AppTests()
        {
            // xUnit builds a new instance for each test, so every test gets its own folder and
            // tables never carry over.
            Environment.SetEnvironmentVariable("HOME", this.home);
            Environment.SetEnvironmentVariable("LANG", "fr_CH.UTF-8");
        }

        /// <summary>
        /// Folder under HOME that holds the tables and barcode images.
        /// </summary>
        private string Eve => Path.Combine(this.home, "EVE");

        /// <summary>
        /// Only the printed lines that start with ALERT, in the order they were shown.
        /// </summary>
        private string[] Alerts => this.output.ToString().Split(Environment.NewLine).Where(line => line.StartsWith("ALERT")).ToArray();

        public void Dispose()
        {
            // The phone is null when a test never started it.
            this.phone?.End();
            Directory.Delete(this.home, true);
        }

        [Fact]
        public void StartShowsTheMenuInTheDeviceLanguage()
        {
            this.StoreTickets(5);
            this.Start();
            // Three buttons in French, of which the second, importing, is disabled.
            Assert.Equal(new[] { "Afficher les billets", "Importer des billets", "Réserver des nouveaux billets" }, this.phone.TopPage.Descendants().OfType<Xamarin.Forms.Button>().Select(b => b.Text));
            Assert.False(this.phone.TopPage.Descendants().OfType<Xamarin.Forms.Button>().ElementAt(1).IsEnabled);
            Assert.Contains("Version 1.1.17", this.phone.Screen);
            Assert.DoesNotContain("Bienvenue", this.phone.Screen);
            Assert.Empty(this.Alerts);
        }

        [Fact]
        public void FreshPhoneShowsTheRefusalAndStaysUp()
        {
            // Without LANG the texts come out in English.
            Environment.SetEnvironmentVariable("LANG", null);
            // The collections run pending finalizers, so the file checks that follow also cover
            // anything written by them.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            this.Start();
            // A phone with no tables gets the refusal twice and still shows the welcome text.
            Assert.Equal(new[] { "ALERT Error: You are not authorized to use AppBase", "ALERT Error: You are not authorized to use AppBase" }, this.Alerts);
            Assert.Contains("WELCOME to Booking Event App", this.phone.Screen);
            // Neither an error table nor a crash log is created.
            Assert.False(File.Exists(Path.Combine(this.Eve, "eve_errors.xml")));
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.False(File.Exists(Path.Combine(this.home, "Fatal.log")));
            // Back then closes the app normally, not as a crash.
            this.phone.Touch("back");
            Assert.True(this.phone.HasEnded);
            Assert.False(this.phone.Crashed);
        }

        [Fact]
        public void ButtonsLookAsTheRendererSetsThem()
        {
            Environment.SetEnvironmentVariable("LANG", "en_GB.UTF-8");
            this.StoreTickets(5);
            this.Start();
            // Each button line shows its text, text colour and background drawable; the disabled
            // one is grey on its own drawable.
            Assert.Equal(
                new[] { "== BookingEventPage", "IMAGE Banner.png", "[Display tickets] #FFFFFF on @drawable/button", "[Importing tickets] #858585 on @drawable/ButtonDisabled", "[Book New Tickets] #FFFFFF on @drawable/button", "Version 1.1.17" },
                this.phone.Screen.TrimEnd().Split(Environment.NewLine));
        }

        [Fact]
        public void DisplayTicketsShowsTheWindowAndWidensIt()
        {
            // Tickets at -24, 1, 5 and 240 hours from now become Show 0 to Show 3, and the first
            // view holds only Show 1 and Show 2.
            this.StoreTickets(-24, 1, 5, 240);
            this.Start();
            this.phone.Touch("Afficher les billets");
            Assert.Equal(new[] { "Show 1", "Show 2" }, this.Shows());
            // Each ticket is drawn as place, gate and DemandeId, then hall, show and its image
            // cb_<DemandeId>.png, each text with a colour; Show 2 is black while Show 1 has
            // another colour.
            Assert.Contains($"Place 2 Gate 2 (ID: 102)  (#FF000000){Environment.NewLine}Hall 2  (#FF000000){Environment.NewLine}Show 2  (#FF000000){Environment.NewLine}IMAGE {this.Eve}/cb_102.png", this.phone.Screen);
            Assert.Contains("Place 1 Gate 1 (ID: 101)  (#FFA349A4)", this.phone.Screen);

            // Next widens the window forward to Show 3, ten days ahead; Previous then widens it
            // back to Show 0 of a day ago, keeping what was already shown.
            this.phone.Touch("Billets suivants");
            Assert.Equal(new[] { "Show 1", "Show 2", "Show 3" }, this.Shows());
            Assert.Contains("Hall 3  (#FF156F30)", this.phone.Screen);
            this.phone.Touch("Billets précédents");
            Assert.Equal(new[] { "Show 0", "Show 1", "Show 2", "Show 3" }, this.Shows());

            // The back banner returns to the main page.
            this.phone.Touch("BannerBack.png");
            Assert.IsType<BookingEventPage>(this.phone.TopPage);
        }

        [Fact]
        public void AnEmptyWindowStretchesToTheNextTicketOrSaysNoneFound()
        {
            // With a single ticket ten days ahead, the window stretches to it and no Next button
            // remains.
            this.StoreTickets(240);
            this.Start();
            this.phone.Touch("Afficher les billets");
            Assert.Equal(new[] { "Show 0" }, this.Shows());
            Assert.DoesNotContain("Billets suivants", this.phone.Screen);
            // The phone is ended and started again on a ticket table with no rows.
            this.phone.End();

            this.StoreTickets();
            this.Start();
            this.phone.Touch("Afficher les billets");
            Assert.Contains("Aucun billet n'a été trouvé", this.phone.Screen);
        }

        [Fact]
        public void ImportByCodeEndsAtTheRefusal()
        {
            this.StoreTickets(5);
            this.Start();
            // Import by code, opened directly as a modal over the main page.
            this.Open(main => new AskCodeReprisePage(main));
            // A code ending in '#' validates itself, without Valider; the refusal comes twice
            // before the code is declared invalid.
            this.phone.Touch("type 1234.5678#");
            Assert.Equal(new[] { Refused, Refused, "ALERT Avertissement: Le code '1234.5678' est invalide" }, this.Alerts);

            // A code that is too short gets only the warning, and the page stays open for another
            // try.
            this.phone.Touch("type 123");
            this.phone.Touch("Valider");
            Assert.Equal("ALERT Avertissement: Le code '123' est invalide", this.Alerts.Skip(3).Single());
            Assert.IsType<AskCodeReprisePage>(this.phone.TopPage);

            Page page = this.phone.TopPage;
            // Setting the entry and clicking directly on the phone's thread must lead to the same
            // three alerts as typing.
            this.phone.Run(() =>
            {
                page.Descendants().OfType<Entry>().Single().Text = "1234.5678#";
                page.Descendants().OfType<Xamarin.Forms.Button>().First(button => button.Text.Trim() == "Valider").SendClicked();
            });
            Assert.Equal(new[] { Refused, Refused, "ALERT Avertissement: Le code '1234.5678' est invalide" }, this.Alerts.Skip(4));
        }

        [Fact]
        public void CodeCommandsListFilesAndDropTables()
        {
            this.StoreTickets(5);
            this.Start();
            this.Open(main => new AskCodeReprisePage(main));
            // '#files' lists every file in one alert.
            this.phone.Touch("type #files");
            this.phone.Touch("Valider");
            Assert.StartsWith("ALERT All files: ", this.Alerts.Single());
            Assert.Contains("eve_errors.xml", this.output.ToString());
            Assert.Contains("cb_100.png", this.output.ToString());

            // '#delcodebar' drops the ticket table: afterwards the folder holds only the error
            // table, so the barcode images are gone too, and the code entry is empty.
            this.phone.Touch("type #delcodebar");
            this.phone.Touch("Valider");
            Assert.Equal("ALERT Avertissement: Table LocalCodebar dropped", this.Alerts.Last());
            Assert.Equal(new[] { Path.Combine(this.Eve, "eve_errors.xml") }, Directory.GetFiles(this.Eve));
            Assert.Contains("<Code: >", this.phone.Screen);
        }

        [Fact]
        public void ScannedQrCodeIsImportedAndCancelCloses()
        {
            this.StoreTickets(5);
            this.Start();
            this.Open(main => new CustomScanPage(main));
            Assert.Contains("Maintenez votre téléphone à l'emplacement du code barre", this.phone.Screen);

            // A 200 by 200 QR code of a well-formed code, turned into a grey frame of one byte per
            // pixel.
            var qr = new QRCodeWriter().encode("1234.5678", BarcodeFormat.QR_CODE, 200, 200);
            byte[] frame = new byte[200 * 200];
            for (int y = 0; y < 200; y++)
            {
                for (int x = 0; x < 200; x++)
                {
                    // Row-major order, y * 200 + x; dark modules are 0 and light ones 255.
                    frame[y * 200 + x] = qr[x, y] ? (byte)0 : (byte)255;
                }
            }
            // The frame goes straight to the scanner view, and WaitIdle lets the decoding and its
            // alerts finish before the check.
            this.phone.TopPage.Descendants().OfType<ZXingScannerView>().Single().OnCameraFrame(frame, 200, 200);
            this.phone.WaitIdle();
            Assert.Equal(new[] { Refused, Refused, "ALERT Avertissement: Le code '1234.5678' est invalide" }, this.Alerts);

            // Cancel closes the scan page.
            this.phone.Touch("Abandonner");
            Assert.IsType<BookingEventPage>(this.phone.TopPage);
        }

        [Fact]
        public void BookNewTicketsOpensTheWebsite()
        {
            this.StoreTickets(5);
            this.Start();
            this.phone.Touch("Réserver des nouveaux billets");
            // Opening a link is printed as an OPEN line.
            Assert.Contains("OPEN http://www.ticket-portal.example/", this.output.ToString());
        }

        [Fact]
        public void UnhandledExceptionWritesTheCrashReport()
        {
            this.StoreTickets(5);
            this.Start();
            // An exception left uncaught on the phone's thread ends the app as a crash and fills
            // the crash report.
            this.phone.Run(() => throw new InvalidOperationException("Camera gone"));
            Assert.True(this.phone.Crashed);
            Assert.Contains("Error: Unhandled Exception", BookingEventTool.GetCrashReport());
            Assert.Contains("Camera gone", BookingEventTool.GetCrashReport());
            // Clearing deletes Fatal.log under HOME and leaves an empty report.
            BookingEventTool.ClearCrashReport();
            Assert.False(File.Exists(Path.Combine(this.home, "Fatal.log")));
            Assert.Equal(string.Empty, BookingEventTool.GetCrashReport());
        }

        [Fact]
        public void LookFollowsTheDefaultConfigAndTheScreenWidth()
        {
            this.StoreTickets(5);
            this.Start();
            Assert.Equal(Color.FromHex("#fbeadb"), this.phone.TopPage.BackgroundColor);
            // With no stored config, the default background applies and the first button's font
            // size is 32.5.
            Assert.Equal(32.5, this.phone.TopPage.Descendants().OfType<Xamarin.Forms.Button>().First().FontSize);
            // From base 12, widths 2401, 1801, 1401 and 1021 give 24, 21, 18 and 15; width 800
            // keeps 12 and 799 drops to 9.
            Assert.Equal(new double[] { 24, 21, 18, 15, 12, 9 }, new[] { 2401, 1801, 1401, 1021, 800, 799 }.Select(width => BookingEventTool.FontSizeConvert(12, width)));
        }

        private void Start()
        {
            // Replaces the phone that Dispose will end; tests write their tables before calling
            // it.
            this.phone = Phone.Start(typeof(MainActivity).Assembly, this.output);
        }

        private void Open(Func<BaseContentPage, Page> page)
        {
            // The top page must be the main page, which the new page receives.
            var main = (BaseContentPage)this.phone.TopPage;
            // Pushed without animation, on the phone's thread.
            this.phone.Run(() => main.Navigation.PushModalAsync(page(main), false));
        }

        private string[] Shows()
        {
            // Keeps the first six characters, e.g. 'Show 2' out of 'Show 2  (#FF000000)'.
            return this.phone.Screen.Split(Environment.NewLine).Where(line => line.StartsWith("Show ")).Select(line => line.Substring(0, 6)).ToArray();
        }

        /// <summary>
        /// The tables as a phone holds them from before: one ticket at each of these hours from
        /// now, its barcode image, and no stored error.
        /// </summary>
        private void StoreTickets(params double[] hoursFromNow)
        {
            Directory.CreateDirectory(this.Eve);
            // Row i gets id i+1, DemandeId 100+i, group 1 and texts ending in i, with its time in
            // sortable form; with no hours the table has no rows.
            string rows = string.Concat(hoursFromNow.Select((hours, i) =>
                $"<LocalCodebar id=\"{i + 1}\" version=\"1.0\"><DemandeId>{100 + i}</DemandeId><GrpId>1</GrpId><SpectacleText>Show {i}</SpectacleText>" +
                $"<DateAndTime>{DateTime.Now.AddHours(hours):s}</DateAndTime><Place>Place {i}</Place><Gate>Gate {i}</Gate><Hall>Hall {i}</Hall></LocalCodebar>"));
            File.WriteAllText(Path.Combine(this.Eve, "eve_codes.xml"), $"<ArrayOfLocalCodebar>{rows}</ArrayOfLocalCodebar>");
            // An empty error table, so no earlier errors are found.
            File.WriteAllText(Path.Combine(this.Eve, "eve_errors.xml"), "<ArrayOfLocalError />");
            for (int i = 0; i < hoursFromNow.Length; i++)
            {
                // A one-byte file per ticket, named cb_ plus its DemandeId.
                File.WriteAllBytes(Path.Combine(this.Eve, $"cb_{100 + i}.png"), new byte[] { 0x89 });
            }
        }
    }
}
