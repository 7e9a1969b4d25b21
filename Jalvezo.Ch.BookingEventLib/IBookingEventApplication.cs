/*
 * Lists what the booking library needs from its host application: the app and main page, JSON and
 * platform helpers, language, version, name and screen size.
 */
using System;
using Jalvezo.Ch.AppBase;
using Xamarin.Forms;

namespace Jalvezo.Ch.BookingEventLib
{
	public interface IBookingEventApplication
	{
		Application MyApp { get; }
		double NbDayLogin { get; }
		BookingEventPage BasePage { get; }
		BookingEventJsonManager JsonManager { get; }
		ICompatibility Compatibility { get; }
		string CurrentLang { get;  }
		string Version { get; }
		string ApplicationName { get; }
		int WidthPixels { get; }
		int HeightPixels { get; }
	}
}
