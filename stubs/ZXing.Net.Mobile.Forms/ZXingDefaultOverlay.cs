// Stand-in for ZXing.Net.Mobile.Forms' ZXingDefaultOverlay (not served here): the texts over the
// camera view and the flash button.
using System;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
	public class ZXingDefaultOverlay : Grid
	{
		private readonly Label topText = new Label();
		private readonly Label bottomText = new Label();
		private readonly Button flashButton = new Button { Text = "Flash", IsVisible = false };

		public event EventHandler FlashButtonClicked;

		public ZXingDefaultOverlay()
		{
			this.flashButton.Clicked += (sender, e) => this.FlashButtonClicked?.Invoke(sender, e);
			// Unlike ZXing.Net.Mobile's overlay, which gives each text and the button its own grid
			// row, all three sit in the first cell here.
			this.Children.Add(this.topText);
			this.Children.Add(this.bottomText);
			this.Children.Add(this.flashButton);
		}

		public string TopText
		{
			get { return this.topText.Text; }
			set { this.topText.Text = value; }
		}

		public string BottomText
		{
			get { return this.bottomText.Text; }
			set { this.bottomText.Text = value; }
		}

		public bool ShowFlashButton
		{
			get { return this.flashButton.IsVisible; }
			set { this.flashButton.IsVisible = value; }
		}
	}
}
