/*
 * Replaces the Android renderer for every Xamarin.Forms Button through the assembly-level export.
 * It turns off all-caps text and uses white text on the button drawable when enabled, or grey text
 * on the ButtonDisabled drawable when disabled.
 */
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(Xamarin.Forms.Button), typeof(BookingEvent.Droid.CustomButtonRenderer))]

namespace BookingEvent.Droid
{
    public class CustomButtonRenderer : ButtonRenderer
    {
        public CustomButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            if (Control != null && Element != null)
            {
                Control.SetAllCaps(false);

                // The choice is made only when an element is attached, so it follows IsEnabled as
                // it was at that moment.
                if (Element.IsEnabled)
                {
                    Control.SetTextColor(Color.White);
                    Control.SetBackgroundResource(Resource.Drawable.button);
                }
                else
                {
                    Control.SetTextColor(Color.ParseColor("#858585"));
                    Control.SetBackgroundResource(Resource.Drawable.ButtonDisabled);
                }
            }
        }
    }
}
