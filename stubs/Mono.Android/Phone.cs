// Stand-in for the Android device and for the work that Xamarin.Forms' Android platform does on it:
// it starts the MainLauncher activity, runs the one UI thread (Android's main looper), gives
// Xamarin.Forms its platform services, shows the page on top, its alerts and opened links on the
// console, takes touches as lines of text, and renders each Button through the renderer exported
// for it. An exception that nothing catches ends the app, after AppDomain.UnhandledException.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace AndroidStandIn
{
    /// <summary>
    /// The phone, with one application installed: the assembly that holds its activities.
    /// </summary>
    public sealed class Phone : IPlatformServices, ISystemResourcesProvider
    {
        private static readonly TimeSpan MaxBusy = TimeSpan.FromSeconds(30);

        private readonly Type drawables;
        private readonly TextWriter screen;
        private readonly Looper looper;
        private readonly List<Timer> timers = new List<Timer>();
        private readonly ConditionalWeakTable<Xamarin.Forms.Button, ButtonRenderer> renderers = new ConditionalWeakTable<Xamarin.Forms.Button, ButtonRenderer>();
        private Context activity;
        private Xamarin.Forms.Application app;

        private Phone(Assembly apk, TextWriter screen)
        {
            this.drawables = apk.GetTypes().FirstOrDefault(t => t.Name == "Drawable" && t.DeclaringType?.Name == "Resource");
            this.screen = screen;
            this.looper = new Looper(this.OnUncaughtException, this.OnIdle);
        }

        internal static Phone Current { get; private set; }

        /// <summary>
        /// What the screen shows now.
        /// </summary>
        public string Screen { get; private set; } = string.Empty;

        public bool HasEnded { get; private set; }

        public bool Crashed { get; private set; }

        public Page TopPage => this.app == null ? null : this.app.NavigationProxy.ModalStack.LastOrDefault() ?? this.app.MainPage;

        /// <summary>
        /// Starts the MainLauncher activity of the application, as Android does, and waits until
        /// its first screen is shown.
        /// </summary>
        public static Phone Start(Assembly apk, TextWriter screen)
        {
            Type launcher = apk.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            XDocument manifest;
            using (Stream stream = apk.GetManifestResourceStream("AndroidManifest.xml"))
            {
                manifest = XDocument.Load(stream);
            }
            // The personal folder of an Android app is its own home.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Environment.GetEnvironmentVariable("HOME"));
            Phone phone = new Phone(apk, screen);
            Current = phone;
            phone.Run(() =>
            {
                Android.App.Application.Context = new Context(manifest);
                var main = (FormsAppCompatActivity)Activator.CreateInstance(launcher);
                main.Create(new Bundle());
                if (phone.app != null)
                {
                    phone.app.SendStart();
                    phone.TopPage.SendAppearing();
                }
            });
            return phone;
        }

        /// <summary>
        /// One touch: a button's text taps it, an image's file name taps its gesture, "type TEXT"
        /// types into the page's entry, "back" is the back button.
        /// </summary>
        public void Touch(string line)
        {
            this.Run(() => this.OnTouch(line));
        }

        /// <summary>
        /// Runs the action on the UI thread and waits until that thread has nothing left to do.
        /// </summary>
        public void Run(Action action)
        {
            this.looper.Post(state => action(), null);
            this.WaitIdle();
        }

        public void WaitIdle()
        {
            if (!this.looper.WaitIdle(MaxBusy))
            {
                throw new TimeoutException("The UI thread is still busy");
            }
        }

        /// <summary>
        /// The activity finishes: nothing more runs on the UI thread.
        /// </summary>
        public void End()
        {
            if (this.HasEnded)
            {
                return;
            }
            this.HasEnded = true;
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            lock (this.timers)
            {
                this.timers.ForEach(timer => timer.Dispose());
            }
            this.looper.Quit();
        }

        internal void InitForms(Context mainActivity)
        {
            this.activity = mainActivity;
            Device.PlatformServices = this;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(this);
            // Only ExportRenderer attributes are registered here; Forms.Init on Android also
            // registers exported cells, image source handlers and fonts.
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
            {
                // On Android the alert is a dialog that waits for the user's tap; here it is
                // printed and answered at once, on a later turn of the UI thread, with true when
                // the alert has an accept button.
                this.screen.WriteLine($"ALERT {alert.Title}: {alert.Message}");
                // The user answers with its first button.
                this.looper.Post(state => alert.SetResult(alert.Accept != null), null);
            });
        }

        internal void Show(Xamarin.Forms.Application application)
        {
            this.app = application;
            Xamarin.Forms.Application.SetCurrentApplication(application);
            application.ModalPushing += (sender, e) =>
            {
                this.TopPage.SendDisappearing();
                e.Modal.IsPlatformEnabled = true;
            };
            application.ModalPushed += (sender, e) => e.Modal.SendAppearing();
            application.ModalPopped += (sender, e) =>
            {
                e.Modal.SendDisappearing();
                this.TopPage.SendAppearing();
            };
            application.MainPage.IsPlatformEnabled = true;
        }

        private void OnTouch(string line)
        {
            Page page = this.TopPage;
            if (line == "back")
            {
                if (page == null || !page.SendBackButtonPressed())
                {
                    this.End();
                }
                return;
            }
            if (line.StartsWith("type "))
            {
                Entry entry = Visible(page).OfType<Entry>().FirstOrDefault();
                if (entry != null)
                {
                    entry.Text = line.Substring(5);
                    return;
                }
            }
            foreach (Element element in Visible(page))
            {
                if (element is Xamarin.Forms.Button button && button.IsEnabled && string.Equals(button.Text?.Trim(), line.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    button.SendClicked();
                    return;
                }
                if (element is Image image && image.Source is FileImageSource file && Path.GetFileName(file.File) == line)
                {
                    foreach (TapGestureRecognizer tap in image.GestureRecognizers.OfType<TapGestureRecognizer>())
                    {
                        tap.SendTapped(image);
                    }
                    return;
                }
            }
            this.screen.WriteLine($"NOTHING TO TOUCH: {line}");
        }

        private static IEnumerable<Element> Visible(Element element)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
            {
                yield break;
            }
            yield return element;
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                foreach (Element descendant in Visible(child))
                {
                    yield return descendant;
                }
            }
        }

        private void OnIdle()
        {
            Page page = this.TopPage;
            if (page == null || this.HasEnded)
            {
                return;
            }
            var text = new StringBuilder().AppendLine($"== {page.GetType().Name}");
            foreach (Element element in Visible(page))
            {
                switch (element)
                {
                    case Label label:
                        text.AppendLine(label.TextColor == Color.Default ? label.Text : $"{label.Text}  ({label.TextColor.ToHex()})");
                        break;
                    case Xamarin.Forms.Button button:
                        text.AppendLine(this.Render(button));
                        break;
                    case Entry entry:
                        text.AppendLine($"<{entry.Placeholder}: {entry.Text}>");
                        break;
                    case Image image when image.Source is FileImageSource file:
                        text.AppendLine($"IMAGE {file.File}");
                        break;
                }
            }
            string shown = text.ToString();
            if (shown != this.Screen)
            {
                this.Screen = shown;
                this.screen.Write(shown);
            }
        }

        /// <summary>
        /// The button as its native control shows it.
        /// </summary>
        private string Render(Xamarin.Forms.Button button)
        {
            if (!this.renderers.TryGetValue(button, out ButtonRenderer renderer))
            {
                renderer = Registrar.Registered.GetHandlerForObject<ButtonRenderer>(button, this.activity) ?? new ButtonRenderer(this.activity);
                renderer.SetElement(button);
                this.renderers.Add(button, renderer);
            }
            Android.Widget.Button control = renderer.Control;
            FieldInfo background = this.drawables?.GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == control.BackgroundResource);
            return $"[{(control.AllCaps ? control.Text.ToUpperInvariant() : control.Text)}] {control.TextColor} on {(background == null ? "no background" : "@drawable/" + background.Name)}";
        }

        private void OnUncaughtException(Exception exception)
        {
            ExceptionHandling.RaiseAppDomainUnhandledExceptionEvent(exception);
            Console.Error.WriteLine($"Unhandled exception: {exception}");
            this.Crashed = true;
            this.End();
        }

        #region IPlatformServices

        bool IPlatformServices.IsInvokeRequired => !this.looper.IsCurrent;

        /// <summary>
        /// Fixed to Light here, where Xamarin.Forms on Android reads the device's night mode
        /// setting.
        /// </summary>
        OSAppTheme IPlatformServices.RequestedTheme => OSAppTheme.Light;

        string IPlatformServices.RuntimePlatform => Device.Android;

        void IPlatformServices.BeginInvokeOnMainThread(Action action)
        {
            this.looper.Post(state => action(), null);
        }

        /// <summary>
        /// Xamarin.Forms on Android returns a ticker that drives animations; here any animation
        /// started through the ticker throws.
        /// </summary>
        Ticker IPlatformServices.CreateTicker()
        {
            throw new NotSupportedException("The console screen shows no animation");
        }

        Assembly[] IPlatformServices.GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        string IPlatformServices.GetHash(string input)
        {
            return ((IPlatformServices)this).GetMD5Hash(input);
        }

        string IPlatformServices.GetMD5Hash(string input)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        }

        /// <summary>
        /// Every name gives Color.Default here, whereas Xamarin.Forms on Android looks the name up
        /// among the system's colors.
        /// </summary>
        Color IPlatformServices.GetNamedColor(string name)
        {
            return Color.Default;
        }

        double IPlatformServices.GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Large:
                    return 22;
                default:
                    return 14;
            }
        }

        /// <summary>
        /// Always a zero size here: no native view is measured as Xamarin.Forms on Android does, so
        /// a layout that relies on a view's measured size gets nothing from it.
        /// </summary>
        SizeRequest IPlatformServices.GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest(Size.Zero);
        }

        Task<Stream> IPlatformServices.GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            return new HttpClient().GetStreamAsync(uri, cancellationToken);
        }

        /// <summary>
        /// Throws here, where Xamarin.Forms on Android returns a store kept in the app's isolated
        /// storage.
        /// </summary>
        IIsolatedStorageFile IPlatformServices.GetUserStoreForApplication()
        {
            throw new NotSupportedException("The phone keeps no isolated storage");
        }

        /// <summary>
        /// The link is printed, where Android starts an activity to view it.
        /// </summary>
        void IPlatformServices.OpenUriAction(Uri uri)
        {
            this.screen.WriteLine($"OPEN {uri}");
        }

        void IPlatformServices.QuitApplication()
        {
            this.End();
        }

        void IPlatformServices.StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(state => this.looper.Post(s =>
            {
                if (callback())
                {
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                }
            }, null), null, interval, Timeout.InfiniteTimeSpan);
            lock (this.timers)
            {
                this.timers.Add(timer);
            }
        }

        /// <summary>
        /// An empty dictionary here; Xamarin.Forms on Android fills it with the platform styles
        /// behind Device.Styles, so those keys resolve to nothing.
        /// </summary>
        IResourceDictionary ISystemResourcesProvider.GetSystemResources()
        {
            return new ResourceDictionary();
        }

        #endregion

        /// <summary>
        /// Android's main looper: one UI thread and its SynchronizationContext.
        /// </summary>
        private sealed class Looper : SynchronizationContext
        {
            private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
            private readonly ManualResetEventSlim idle = new ManualResetEventSlim(false);
            private readonly object gate = new object();
            private readonly Thread thread;
            private int pending;

            internal Looper(Action<Exception> uncaught, Action onIdle)
            {
                this.thread = new Thread(() => this.Loop(uncaught, onIdle)) { Name = "main", IsBackground = true };
                this.thread.Start();
            }

            internal bool IsCurrent => Thread.CurrentThread == this.thread;

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (this.gate)
                {
                    if (this.queue.IsAddingCompleted)
                    {
                        return;
                    }
                    this.pending++;
                    this.idle.Reset();
                    this.queue.Add(() => d(state));
                }
            }

            internal bool WaitIdle(TimeSpan timeout)
            {
                return this.idle.Wait(timeout);
            }

            internal void Quit()
            {
                lock (this.gate)
                {
                    this.queue.CompleteAdding();
                    this.idle.Set();
                }
            }

            private void Loop(Action<Exception> uncaught, Action onIdle)
            {
                SetSynchronizationContext(this);
                foreach (Action work in this.queue.GetConsumingEnumerable())
                {
                    if (this.queue.IsAddingCompleted)
                    {
                        break;
                    }
                    try
                    {
                        work();
                        if (Volatile.Read(ref this.pending) == 1)
                        {
                            onIdle();
                        }
                    }
                    catch (Exception ex)
                    {
                        uncaught(ex);
                    }
                    lock (this.gate)
                    {
                        if (--this.pending == 0)
                        {
                            this.idle.Set();
                        }
                    }
                }
            }
        }
    }
}
