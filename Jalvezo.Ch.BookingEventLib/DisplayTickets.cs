/*
 * Shows the locally stored tickets as a scrollable list of cards, each with its barcode image,
 * limited to a time window that starts NB_HOUR_BACK hours before now and ends NB_DAY_DISPLAY days
 * after now. The constructor sets the window and then builds the page once. BuildContent creates a
 * new layout each time and replaces the page content, then fills it with the header, the matching
 * tickets and a bottom spacer. The Previous and Next buttons open the window fully to the past or
 * the future and rebuild the page. If nothing falls inside the window, its end is moved just past
 * the next upcoming ticket.
 */
using System;
using System.Collections.Generic;
using Jalvezo.Ch.AppBase;
using Jalvezo.Ch.StandardApp;
using Xamarin.Forms;

namespace Jalvezo.Ch.BookingEventLib
{
	public class DisplayTickets : BaseContentPage
	{
		#region Attributes
		StackLayout layout;
		Button buttonPrevious;
		Button buttonNext;
		DateTime begin;
		DateTime end;
		Label Message { get; set; }

		const int FONT_SIZE_PLACE = 14;
		const int FONT_SIZE_SPECTACLE = 16;
		#endregion

		#region Contructors
		public DisplayTickets(BaseContentPage parent) : base(parent)
		{
			// Example: built at 20:00, the window runs from 18:00 today to 20:00 tomorrow.
			this.begin = DateTime.Now.AddHours(-LocalCodebar.NB_HOUR_BACK);
			this.end = DateTime.Now.AddDays(LocalCodebar.NB_DAY_DISPLAY);

			this.BuildComponents();
		}
		#endregion

		#region Create layout
		/// <summary>
		/// Because the method is async void, exceptions cannot reach the constructor, so they are
		/// passed to ParseException here. BuildContent is synchronous, so the whole page is built
		/// before the constructor returns.
		/// </summary>
		private async void BuildComponents()
		{
			try
			{
				this.SetConfigParam(BookingEventTool.BasePage.Config);

				this.BuildContent();
			}
			catch (Exception ex)
			{
				await BookingEventTool.BasePage.ParseException(ex, "DisplayTickets.BuildComponents", true);
			}
		}
		private void BuildContent()
		{
			// A new layout on every call means a rebuild after a button click replaces the old
			// buttons and cards instead of adding to them.
			this.layout = new StackLayout
			{
				VerticalOptions = LayoutOptions.Start
			};

			this.Content = new ScrollView { Content = this.layout };

			Label message;
			((BookingEventPage)ParentPage).BuildHeaderStandard(this.layout, true, out message);
			this.Message = message;

			this.DisplayTicketsAndBarcodes();

			this.layout.Children.Add(new BoxView
			{
				HeightRequest = BookingEventTool.FontSizeConvert(20)
			});
		}

		private void DisplayTicketsAndBarcodes()
		{
			var localCodebars = LocalCodebar.GetAll();

			// True only if some ticket is strictly earlier than begin, because Filter's upper
			// bound is exclusive.
			bool existEarlier = LocalCodebar.ExistBefore(localCodebars, this.begin);

			// A begin of MinValue means the past is already shown, so no Previous button is added.
			if (this.begin != DateTime.MinValue && existEarlier)
			{
				this.buttonPrevious = this.CreateMenuButton(this.Text("PreviousTickets"));
				this.buttonPrevious.Clicked += OnButtonGoInThePast;
				this.layout.Children.Add(this.buttonPrevious);
			}

			List<LocalCodebar> localCodebarSelecteds = LocalCodebar.Filter(localCodebars, this.begin, this.end);

			// If the window is empty and the future is not yet fully open, the window is stretched
			// to the earliest ticket after begin. Example: begin 18:00 today and the only ticket
			// is in three days at 19:30, so end becomes 19:31 on that day and that one ticket is
			// shown.
			if (localCodebarSelecteds.Count == 0 && this.end != DateTime.MaxValue)
			{
				DateTime nearestFromEnd = LibraryTool.DateTimeNull;
				foreach (LocalCodebar localCodebar in localCodebars)
				{
					if (localCodebar.DateAndTime > this.begin)
					{
						if (LibraryTool.IsNull(nearestFromEnd) || localCodebar.DateAndTime < nearestFromEnd)
							nearestFromEnd = localCodebar.DateAndTime;
					}
				}
				if (!LibraryTool.IsNull(nearestFromEnd))
				{
					// One minute is added because Filter excludes tickets at exactly the end time.
					this.end = nearestFromEnd.AddMinutes(1);
					localCodebarSelecteds = LocalCodebar.Filter(localCodebars, this.begin, this.end);
				}
			}

			if (localCodebarSelecteds.Count == 0)
			{
				this.Message.Text = this.Text("NoTicketFound");
				this.Message.IsVisible = true;
			}
			else
			{
				this.Message.IsVisible = false;
				this.BuildBarcodes(localCodebarSelecteds);
			}

			// ExistAfter counts tickets at exactly end, which Filter left out, so those are
			// reached through the Next button.
			if(this.end != DateTime.MaxValue && LocalCodebar.ExistAfter(localCodebars, this.end))
			{
				this.buttonNext = this.CreateMenuButton(this.Text("NextTickets"));
				this.buttonNext.Clicked += OnButtonGoInTheFuture;
				this.layout.Children.Add(this.buttonNext);
			}

		}

		private async void OnButtonGoInThePast(object sender, EventArgs e)
		{
			try
			{
				// Only begin changes, so an end that was stretched earlier stays in place after
				// the rebuild.
				this.begin = DateTime.MinValue;
				this.BuildContent();
			}
			catch (Exception ex)
			{
				await BookingEventTool.BasePage.ParseException(ex, "OnButtonGoInThePast", true);
			}
		}
		private async void OnButtonGoInTheFuture(object sender, EventArgs e)
		{
			try
			{
				// With end at MaxValue, the empty-window fallback and the Next button are both
				// skipped on the rebuild.
				this.end = DateTime.MaxValue;
				this.BuildContent();
			}
			catch (Exception ex)
			{
				await BookingEventTool.BasePage.ParseException(ex, "OnButtonGoInTheFuture", true);
			}
		}

		private void BuildBarcodes(List<LocalCodebar> items)
		{
			// The cast throws InvalidCastException if the config is another type. The exception
			// then reaches the caller's handler.
			var config = (AppConfig10)BookingEventTool.BasePage.Config;

			foreach (LocalCodebar codebar in items)
			{
				this.layout.Children.Add(this.CustomTicket(codebar, config));
			}
		}
		/// <summary>
		/// Builds one ticket card with five rows: date, place, gate and ID; hall; show text;
		/// barcode image; and a small blank gap.
		/// </summary>
		private StackLayout CustomTicket(LocalCodebar codebar, AppConfig10 config)
		{
			var layoutTicket = new StackLayout
			{
				BackgroundColor = BookingEventTool.GetColor(config.BgColorListItem),
				Margin = new Thickness(10, 0, 10, 10)
			};

			StackLayout layoutDateAndTime = new StackLayout();
			StackLayout layoutHall = new StackLayout();
			StackLayout layoutSpectacleText = new StackLayout();
			StackLayout layoutBarcode = new StackLayout();
			StackLayout layoutBlank = new StackLayout();

			// layoutBlank keeps the default vertical orientation; it only holds a spacer label.
			layoutDateAndTime.Orientation = layoutHall.Orientation = layoutSpectacleText.Orientation = layoutBarcode.Orientation = StackOrientation.Horizontal;
			layoutDateAndTime.HorizontalOptions = layoutHall.HorizontalOptions = layoutSpectacleText.HorizontalOptions = LayoutOptions.Fill;
			layoutBarcode.HorizontalOptions = LayoutOptions.Center;

			var labelDateAndTime = new Label {
				Style = new Style(typeof(Label))
				{
					BaseResourceKey = Device.Styles.ListItemTextStyleKey,
					Setters = {
						new Setter() { Property = Label.FontSizeProperty, Value = BookingEventTool.FontSizeConvert(FONT_SIZE_PLACE) },
						new Setter() { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center},
						new Setter() { Property = Label.LineBreakModeProperty, Value = LineBreakMode.NoWrap}
					}
				}
			};
			// The colour follows the ticket's time (past, far future or current). The show text
			// below always uses the plain list colour.
			labelDateAndTime.TextColor = codebar.GetTextColor(config);
			labelDateAndTime.Text = codebar.DateTimeAndPlaceGateAndID;
			layoutDateAndTime.Children.Add(labelDateAndTime);

			var labelHall = new Label
			{
				Style = new Style(typeof(Label))
				{
					BaseResourceKey = Device.Styles.ListItemTextStyleKey,
					Setters = {
						new Setter() { Property = Label.FontSizeProperty, Value = BookingEventTool.FontSizeConvert(FONT_SIZE_PLACE) },
						new Setter() { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center},
						new Setter() { Property = Label.LineBreakModeProperty, Value = LineBreakMode.NoWrap}
					}
				}
			};
			labelHall.TextColor = codebar.GetTextColor(config);
			labelHall.Text = codebar.Hall;
			layoutHall.Children.Add(labelHall);

			var labelSpectacleText = new Label
			{
				Style = new Style(typeof(Label))
				{
					BaseResourceKey = Device.Styles.ListItemTextStyleKey,
					Setters = {
						new Setter() { Property = Label.TextColorProperty, Value = BookingEventTool.GetColor(config.ColorListItem) },
						new Setter() { Property = Label.FontSizeProperty, Value = BookingEventTool.FontSizeConvert(FONT_SIZE_SPECTACLE) },
						new Setter() { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center},
						new Setter() { Property = Label.LineBreakModeProperty, Value = LineBreakMode.NoWrap}
					}
				}
			};
			labelSpectacleText.Text = codebar.SpectacleText;
			layoutSpectacleText.Children.Add(labelSpectacleText);

			Image image = new Image();
			// The image is read from the PNG saved by LoadAndSave, not fetched from the web.
			image.Source = codebar.BarcodeSourceFile;
			layoutBarcode.Children.Add(image);

			// A single space in a size-6 font leaves a small gap under the barcode.
			var labelBlank = new Label
			{
				Style = new Style(typeof(Label))
				{
					BaseResourceKey = Device.Styles.ListItemTextStyleKey,
					Setters = {
						new Setter() { Property = Label.FontSizeProperty, Value = BookingEventTool.FontSizeConvert(6) }
					}
				},
				Text = " "
			};
			layoutBlank.Children.Add(labelBlank);

			layoutTicket.Children.Add(layoutDateAndTime);
			layoutTicket.Children.Add(layoutHall);
			layoutTicket.Children.Add(layoutSpectacleText);
			layoutTicket.Children.Add(layoutBarcode);
			layoutTicket.Children.Add(layoutBlank);

			return layoutTicket;
		}

		#endregion
	}
}
