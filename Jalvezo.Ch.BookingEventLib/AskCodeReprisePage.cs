/*
 * A modal page where the user brings tickets onto the device, either by typing a reprise code or
 * by closing itself and asking the parent page to scan a QR code. Typed text is checked when
 * Validate is pressed, or as soon as the entry holds text that AppCodebar.IsValidRepriseCode
 * accepts with a control character. Both paths share the isCodeValidating flag. ValidateCode first
 * handles a few maintenance keywords that list local files or drop local tables, then imports
 * through ImportForCode, and the modal is popped when it returns true. The parent page must be a
 * BookingEventPage, since it is cast to one for the header and the scan.
 */
using System;
using System.Threading.Tasks;
using Jalvezo.Ch.AppBase;
using Jalvezo.Ch.StandardApp;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace Jalvezo.Ch.BookingEventLib {
	public class AskCodeReprisePage : BaseContentPage {
		private const int FONT_SIZE_TEXT = 16;
		private const int FONT_SIZE_INPUT = 48;

		private Label Message { get; set; }
		private Entry entryCode;
		/// <summary>
		/// Set while a validation runs from either the button or the text handler, so a second
		/// trigger in that time returns at once.
		/// </summary>
		private bool isCodeValidating = false;
		/// <summary>
		/// Ignores repeated Scan taps while the modal is being popped.
		/// </summary>
		private bool isCallingScan = false;

		public AskCodeReprisePage(BaseContentPage parent) : base(parent) {
			BuildComponents();
		}

		/// <summary>
		/// Runs from the constructor as async void, so failures, including a failed cast of
		/// ParentPage, are only reported through BasePage.ParseException.
		/// </summary>
		private async void BuildComponents() {
			try {
				// The background comes from the global config on BookingEventTool.BasePage, not
				// from the parent page.
				SetConfigParam(BookingEventTool.BasePage.Config);
				StackLayout layoutStd = new StackLayout { Spacing = 10 };
				layoutStd.VerticalOptions = LayoutOptions.Start;
				base.Content = new ScrollView { Content = layoutStd };
				((BookingEventPage)this.ParentPage).BuildHeaderStandard(layoutStd, true, out var labelMessage);
				Message = labelMessage;

				layoutStd.Children.Add(new Label {
					Text = Text("EnterInfo"),
					TextColor = GetDefaultColor(),
					FontSize = BookingEventTool.FontSizeConvert(FONT_SIZE_TEXT),
					FontAttributes = FontAttributes.Bold,
					HorizontalOptions = LayoutOptions.Center,
					Margin = new Thickness(10, 0, 10, 0),
				});

				layoutStd.Children.Add(new Label {
					Text = "1. " + Text("EnterRepriseCode"),
					TextColor = GetDefaultColor(),
					FontSize = BookingEventTool.FontSizeConvert(FONT_SIZE_TEXT),
					HorizontalOptions = LayoutOptions.Center,
					Margin = new Thickness(10, 0, 10, 0),
				});

				entryCode = new Entry {
					Keyboard = Keyboard.Text,
					Placeholder = Text("Code"),
					BackgroundColor = Color.White,
					TextColor = Color.Black,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					FontSize = BookingEventTool.FontSizeConvert(FONT_SIZE_INPUT)
				};
				entryCode.TextChanged += EntryCodeTextChanged;
				layoutStd.Children.Add(entryCode);

				Button buttonValidate = CreateStandardButton(Text("Validate"));
				buttonValidate.Clicked += OnButtonValidateCode;
				layoutStd.Children.Add(buttonValidate);

				layoutStd.Children.Add(new Label {
					Text = "\n2. " + Text("EnterQrCode"),
					TextColor = GetDefaultColor(),
					FontSize = BookingEventTool.FontSizeConvert(FONT_SIZE_TEXT),
					HorizontalOptions = LayoutOptions.Center,
					Margin = new Thickness(10, 0, 10, 0),
				});

				Button buttonScan = CreateStandardButton(Text("Scan"));
				buttonScan.Clicked += OnButtonScanCode;
				layoutStd.Children.Add(buttonScan);

				layoutStd.Children.Add(new BoxView { HeightRequest = BookingEventTool.FontSizeConvert(20) });
			} catch (Exception ex) {
				await BookingEventTool.BasePage.ParseException(ex, "AskCodeReprisePage.BuildComponents", true);
			}
		}

		private async void OnButtonValidateCode(object sender, EventArgs e) {
			if (isCodeValidating) {
				return;
			}
			try {
				isCodeValidating = true;
				if (await ValidateCode(GetStringEntry(entryCode))) {
					await Navigation.PopModalAsync(false);
				}
			} catch (Exception ex) {
				await BookingEventTool.BasePage.ParseException(ex, "OnButtonValidateCode", true);
			} finally {
				isCodeValidating = false;
			}
		}

		private async void OnButtonScanCode(object sender, EventArgs e) {
			if (isCallingScan) {
				return;
			}
			try {
				isCallingScan = true;
				// This page is closed before the parent's ScanQrCode is called.
				await Navigation.PopModalAsync(false);
				((BookingEventPage)ParentPage).ScanQrCode();
			} catch (Exception ex) {
				await BookingEventTool.BasePage.ParseException(ex, "OnButtonScanCode", true);
			} finally {
				isCallingScan = false;
			}
		}

		private async void EntryCodeTextChanged(object sender, TextChangedEventArgs e) {
			// The same flag as the Validate button, so only one validation runs at a time.
			if (isCodeValidating) {
				return;
			}
			try {
				isCodeValidating = true;
				// Text that is valid without a control character is left for the Validate button.
				// With one, its last character is dropped, so a nine-character entry is validated
				// as its first eight characters.
				if (!string.IsNullOrEmpty(e.NewTextValue) && AppCodebar.IsValidRepriseCode(e.NewTextValue, out bool withControlChar)) {
					if (withControlChar) {
						if (await ValidateCode(e.NewTextValue.Substring(0, e.NewTextValue.Length - 1))) {
							await Navigation.PopModalAsync(false);
						}
					}
				}
			} catch (Exception ex) {
				await BookingEventTool.BasePage.ParseException(ex, "EntryCodeTextChanged", true);
			} finally {
				isCodeValidating = false;
			}
		}

		private async Task<bool> ValidateCode(string code) {
			// The code comes trimmed from GetStringEntry or from non-empty entry text, so it is
			// never null here. Empty text returns false without an alert.
			if (code == string.Empty) {
				return false;
			}
			// Maintenance keywords are matched case-insensitively. Each shows an alert and returns
			// false, so the page stays open.
			if (code.Equals("#files", StringComparison.CurrentCultureIgnoreCase)) {
				var all = BookingEventTool.Compatibility.GetAllLocalFiles("*.*");
				var str = string.Empty;
				foreach (var s in all) {
					if (str != string.Empty) {
						str += "\n";
					}
					str += s;
				}
				await DisplayAlert("All files", str, "OK");
				return false;
			}
			if (code.Equals("#delerror", StringComparison.CurrentCultureIgnoreCase)) {
				new LocalError().DropTable();
				entryCode.Text = string.Empty;
				await DisplayAlert(TitleWarning(), "Table LocalError dropped", "OK");
				return false;
			}
			if (code.Equals("#delsettings", StringComparison.CurrentCultureIgnoreCase)) {
				new LocalSettings().DropTable();
				entryCode.Text = string.Empty;
				await DisplayAlert(TitleWarning(), "Table LocalSettings dropped", "OK");
				return false;
			}
			if (code.Equals("#delcodebar", StringComparison.CurrentCultureIgnoreCase)) {
				new LocalCodebar().DropTable();
				entryCode.Text = string.Empty;
				await DisplayAlert(TitleWarning(), "Table LocalCodebar dropped", "OK");
				return false;
			}
			// Only -1 counts as invalid. A result of 0, meaning every recent ticket was already
			// stored, still returns true and closes the page.
			int added = await ImportForCode(code);
			if (added < 0) {
				await DisplayAlert(TitleWarning(), Text("InvalidCode", code), "OK");
				return false;
			}
			await DisplayAlert(TitleInformation(), Text("TicketAdded", added), "OK");
			return true;
		}
	}
}
