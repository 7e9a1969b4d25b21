/*
 * Base page for the booking screens. It keeps the parent page and builds buttons with shared font
 * sizes. It reads colours and the background from the AppConfig10 held by
 * BookingEventTool.BasePage, and looks up localized text for the current language. It also imports
 * a code's tickets from the server into LocalCodebar, dropping those older than
 * LocalCodebar.MAX_MONTH_PAST months and those whose DemandeId is already stored. Errors are shown
 * in an alert and sent to the server. When that send fails, the error is kept in LocalError, and
 * stored errors are sent and deleted after the next successful send.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalvezo.Ch.AppBase;
using Jalvezo.Ch.StandardApp;
using Xamarin.Forms;

namespace Jalvezo.Ch.BookingEventLib {
	public class BaseContentPage : ContentPage {
		#region constants
		/// <summary>
		/// Hex colour used when there is no config, or when an AppConfig10 has no known background
		/// image and no BgColor starting with "#".
		/// </summary>
		protected const string DEFAULT_BG_COLOR = "#fbeadb";

		private const int FONT_SIZE_BUTTON = 26;
		private const int FONT_SIZE_LITTLE_BUTTON = 16;
		#endregion

		#region members
		public BaseContentPage(BaseContentPage parent) {
			ParentPage = parent;
		}
		#endregion

		#region properties
		protected bool IsAndroid => BookingEventTool.Compatibility.IsAndroid;

		protected bool IsIOS => BookingEventTool.Compatibility.IsIOS;

		protected bool IsWindows => BookingEventTool.Compatibility.IsWindows;

		internal string CurrentLang => BookingEventTool.CurrentLang;

		public BaseContentPage ParentPage { get; set; }
		#endregion

		#region controls helper
		protected void ClearLayout(StackLayout layout) {
			if (layout.Children != null) {
				layout.Children.Clear();
			}
		}

		/// <summary>
		/// Never returns null; for example "  ab12 " gives "ab12".
		/// </summary>
		protected string GetStringEntry(Entry entry) {
			if (string.IsNullOrEmpty(entry.Text)) {
				return string.Empty;
			}
			return entry.Text.Trim();
		}

		/// <summary>
		/// Passes -1 as the fallback value to LibraryTool.IntegerFromString.
		/// </summary>
		protected int GetIntegerEntry(Entry entry) {
			return LibraryTool.IntegerFromString(GetStringEntry(entry), -1);
		}

		protected Button CreateMenuButton(string text) {
			Button button = new Button {
				Text = text,
				FontSize = BookingEventTool.FontSizeConvert(FONT_SIZE_BUTTON),
				FontAttributes = FontAttributes.Bold,
				BorderWidth = 4,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Margin = new Thickness(10, 0, 10, 0),
			};
			return button;
		}

		protected Button CreateStandardButton(string text) {
			return CreateStandardButton(text, false, false);
		}

		/// <summary>
		/// The text is padded with a space on each side. littleFont picks 16 instead of 26 before
		/// FontSizeConvert, and positionAtEnd pushes the button to the end of the layout.
		/// </summary>
		protected Button CreateStandardButton(string text, bool littleFont, bool positionAtEnd) {
			Button button = new Button {
				Text = " " + text + " ",
				FontSize = BookingEventTool.FontSizeConvert(littleFont ? FONT_SIZE_LITTLE_BUTTON : FONT_SIZE_BUTTON),
				FontAttributes = FontAttributes.Bold,
				BorderWidth = 4,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = positionAtEnd ? LayoutOptions.EndAndExpand : LayoutOptions.CenterAndExpand,
				Margin = new Thickness(10, 0, 10, 0),
			};
			return button;
		}

		/// <summary>
		/// Returns the number of recent tickets found for the code and newly stored, or -1 when the
		/// code length is not 8 or 9, the server returns null, or none is recent.
		/// </summary>
		protected async Task<int> ImportForCode(string code) {
			// Length is checked before any server call, so a seven-character code returns -1 with
			// no network use.
			if (code.Length < 8 || code.Length > 9) {
				return -1;
			}
			List<AppCodebar10> codes = await BookingEventTool.JsonManager.GetCodebar(BookingEventTool.BasePage, BookingEventTool.Version, code, 0);
			if (codes == null) {
				return -1;
			}
			// Walks backwards so RemoveAt does not shift items not yet visited. A ticket is
			// dropped when its date plus MAX_MONTH_PAST months is before now.
			for (int i = codes.Count - 1; i >= 0; i--) {
				if (codes[i].DateAndTime.AddMonths(LocalCodebar.MAX_MONTH_PAST) < DateTime.Now) {
					codes.RemoveAt(i);
				}
			}
			if (codes.Count == 0) {
				return -1;
			}
			// Stored tickets are read once and then compared against each server ticket.
			List<LocalCodebar> all = LocalCodebar.GetAll();
			int countAdded = 0;
			foreach (AppCodebar10 codebar in codes) {
				if (await AddIfNotExists(all, codebar)) {
					countAdded++;
				}
			}
			// Tickets already stored on the device are not counted.
			return countAdded;
		}

		/// <summary>
		/// Returns false when the DemandeId is already in the list, or when saving throws. In that
		/// case the error is shown and sent before returning.
		/// </summary>
		private async Task<bool> AddIfNotExists(List<LocalCodebar> list, AppCodebar10 codebar) {
			foreach (LocalCodebar lc in list) {
				if (lc.DemandeId == codebar.DemandeId) {
					return false;
				}
			}
			LocalCodebar lcAdd = new LocalCodebar();
			lcAdd.FillFromAppCodebar(codebar);
			try {
				// The bool from LoadAndSave decides whether ImportForCode counts the ticket.
				return lcAdd.LoadAndSave();
			} catch (Exception ex) {
				await ParseException(ex, "AddIfNotExists", true);
				return false;
			}
		}

		/// <summary>
		/// Falls back to black when the config is missing, is not an AppConfig10, or has an empty
		/// Color.
		/// </summary>
		internal Xamarin.Forms.Color GetDefaultColor() {
			if (BookingEventTool.BasePage.Config != null && BookingEventTool.BasePage.Config is AppConfig10) {
				AppConfig10 aConfig = (AppConfig10)BookingEventTool.BasePage.Config;
				if (!string.IsNullOrEmpty(aConfig.Color)) {
					return BookingEventTool.GetColor(aConfig.Color);
				}
			}
			return Xamarin.Forms.Color.Black;
		}

		/// <summary>
		/// Same lookup as GetDefaultColor but also checks BasePage for null. The fallback is red
		/// here, green for success and navy for read-only.
		/// </summary>
		internal Xamarin.Forms.Color GetWarningColor() {
			if (BookingEventTool.BasePage != null && BookingEventTool.BasePage.Config != null && BookingEventTool.BasePage.Config is AppConfig10) {
				AppConfig10 aConfig = (AppConfig10)BookingEventTool.BasePage.Config;
				if (!string.IsNullOrEmpty(aConfig.ColorWarning)) {
					return BookingEventTool.GetColor(aConfig.ColorWarning);
				}
			}
			return Xamarin.Forms.Color.Red;
		}

		internal Xamarin.Forms.Color GetSuccessColor() {
			if (BookingEventTool.BasePage != null && BookingEventTool.BasePage.Config != null && BookingEventTool.BasePage.Config is AppConfig10) {
				AppConfig10 aConfig = (AppConfig10)BookingEventTool.BasePage.Config;
				if (!string.IsNullOrEmpty(aConfig.ColorSuccess)) {
					return BookingEventTool.GetColor(aConfig.ColorSuccess);
				}
			}
			return Xamarin.Forms.Color.Green;
		}

		internal Xamarin.Forms.Color GetReadOnlyColor() {
			if (BookingEventTool.BasePage != null && BookingEventTool.BasePage.Config != null && BookingEventTool.BasePage.Config is AppConfig10) {
				AppConfig10 aConfig = (AppConfig10)BookingEventTool.BasePage.Config;
				if (!string.IsNullOrEmpty(aConfig.ColorReadOnly)) {
					return BookingEventTool.GetColor(aConfig.ColorReadOnly);
				}
			}
			return Xamarin.Forms.Color.Navy;
		}

		/// <summary>
		/// A null config gives the default colour. For an AppConfig10, "snowbg" selects an image,
		/// otherwise a BgColor starting with "#" is used, otherwise the default. Any other config
		/// type leaves the background unchanged.
		/// </summary>
		internal void SetConfigParam(AppConfig aConfig) {
			if (aConfig == null) {
				BackgroundColor = BookingEventTool.GetColor(DEFAULT_BG_COLOR);
			} else {
				if (aConfig is AppConfig10) {
					AppConfig10 aConfigH = (AppConfig10)aConfig;
					String imageFilename = null;
					if (!String.IsNullOrEmpty(aConfigH.Background)) {
						switch (aConfigH.Background) {
							case "snowbg":
								imageFilename = "snowbg.jpg";
								break;
						}
					}
					if (imageFilename != null) {
						BackgroundImage = imageFilename;
					} else if (aConfigH.BgColor != null && aConfigH.BgColor.StartsWith("#")) {
						BackgroundColor = BookingEventTool.GetColor(aConfigH.BgColor);
					} else {
						BackgroundColor = BookingEventTool.GetColor(DEFAULT_BG_COLOR);
					}
					UpdateChildrenLayout();
				}
			}
		}
		#endregion

		#region misc
		internal string Text(string resourceId) {
			return Tool.Text(resourceId, BookingEventTool.CurrentLang);
		}

		/// <summary>
		/// args fill the resource's format placeholders, so a text containing {0} formatted with 3
		/// shows 3 in that place.
		/// </summary>
		internal string Text(string resourceId, params object[] args) {
			string str = Text(resourceId);
			return string.Format(str, args);
		}

		internal string TitleInformation() {
			return Text("Info");
		}

		internal string TitleSuccess() {
			return Text("Success");
		}

		internal string TitleWarning() {
			return Text("Warning");
		}

		internal string TitleError() {
			return Text("Error");
		}

		internal string LoadLastVersion() {
			return Text("LoadLastVersion");
		}

		/// <summary>
		/// Swallows any exception from the full overload. Both overloads return an empty string.
		/// </summary>
		internal async Task<string> ParseException(Exception ex, string subject, bool sendError) {
			try {
				return await ParseException(ex, null, subject, sendError);
			} catch {
			}
			return string.Empty;
		}

		internal async Task<string> ParseException(Exception ex1, Exception ex2, string subject, bool sendError) {
			string message = ex1.Message;
			// Warnings get the warning title and are never sent, whatever sendError says.
			if (ex1 is WarningException) {
				sendError = false;
				await DisplayAlert(TitleWarning(), message, "OK");
			} else {
				await DisplayAlert(TitleError(), message, "OK");
			}
			if (sendError) {
				// Stays "?" if building the exception text throws before the send.
				string body = "?";
				try {
					if (ex2 == null) {
						body = ex1.ToString();
					} else {
						body = ex1.ToString() + "\n\n" + ex2.ToString();
					}
					await BookingEventTool.JsonManager.SendError(this, subject, body);
					try {
						// Stored errors are retried only after the current send has succeeded, and
						// failures while retrying are ignored.
						await SendLocalErrors();
					} catch {
					}
				} catch (Exception) {
					// A failed send is stored with its time for a later retry. A failed save is
					// ignored.
					try {
						LocalError lError = new LocalError {
							Subject = subject,
							Body = body,
							Timstp = DateTime.Now
						};
						lError.Save();
					} catch {
					}
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Each error is deleted only after its own send. A send that throws stops the loop and
		/// leaves that error and the rest stored. The body is prefixed with the time the error was
		/// stored.
		/// </summary>
		protected async Task SendLocalErrors() {
			List<LocalError> list = LocalError.GetAll();
			foreach (LocalError error in list) {
				string body = string.Format("Delayed from {0}\n{1}", LibraryTool.FormatDateTime(error.Timstp), error.Body);
				await BookingEventTool.JsonManager.SendError(this, error.Subject, body);
				error.Delete();
			}
		}

		/// <summary>
		/// Shared handler for cancel buttons. It closes the current modal without animation.
		/// </summary>
		protected async void ActionCancel(object sender, EventArgs args) {
			try {
				await Navigation.PopModalAsync(false);
			} catch (Exception ex) {
				await BookingEventTool.BasePage.ParseException(ex, "ActionCancel", true);
			}
		}
		#endregion
	}
}
