// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android, not served here):
// Forms.Init, ExportRenderer, the activity that loads the application and the button renderer.
// The platform's work is done by AndroidStandIn.Phone (Phone.cs).
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidStandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// Gives Xamarin.Forms its platform: the services of the device, its system resources,
        /// alerts, and the renderers that the loaded assemblies export.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Phone.Current.InitForms(activity);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Context
    {
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        /// <summary>
        /// Called by the device when it starts the activity.
        /// </summary>
        internal void Create(Bundle bundle)
        {
            this.OnCreate(bundle);
        }

        protected virtual void OnCreate(Bundle bundle)
        {
        }

        protected void LoadApplication(Application application)
        {
            Phone.Current.Show(application);
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            this.OldElement = oldElement;
            this.NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public class ButtonRenderer : IRegisterable
    {
        private readonly Context context;

        public ButtonRenderer(Context context)
        {
            this.context = context;
        }

        public global::Android.Widget.Button Control { get; private set; }

        public Button Element { get; private set; }

        /// <summary>
        /// Called by the device when it first shows the button.
        /// </summary>
        internal void SetElement(Button element)
        {
            Button oldElement = this.Element;
            this.Element = element;
            this.OnElementChanged(new ElementChangedEventArgs<Button>(oldElement, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            if (this.Control == null && e.NewElement != null)
            {
                this.Control = new global::Android.Widget.Button(this.context) { Text = e.NewElement.Text };
            }
        }
    }
}
