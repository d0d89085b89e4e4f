// Stand-in for the phone's part of the app, as the Android head's activity would do it: a
// Xamarin.Forms platform without a screen. Pages get their appearing and disappearing as the
// NavigationPage pushes and pops, alerts are recorded and answered, and nothing is drawn.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsHost
{
    public static class Platform
    {
        static bool initialised;

        /// <summary>
        /// The texts the phone's SMS service has sent.
        /// </summary>
        public static SmsService Sms { get; } = new SmsService();

        /// <summary>
        /// The alerts that pages have shown, as title and message.
        /// </summary>
        public static List<(string Title, string Message)> Alerts { get; } = new List<(string, string)>();

        /// <summary>
        /// The button an alert's user taps: true for accept, false for cancel.
        /// </summary>
        public static bool AlertAnswer { get; set; }

        public static void Init()
        {
            if (initialised)
                return;
            initialised = true;
            Device.PlatformServices = new PlatformServices();
            Device.Info = new HostDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.RegisterSingleton<Instructor.Classes.ISmsService>(Sms);
            MessagingCenter.Subscribe<Page, AlertArguments>(Sms, Page.AlertSignalName, (page, alert) =>
            {
                lock (Alerts)
                    Alerts.Add((alert.Title, alert.Message));
                alert.SetResult(AlertAnswer);
            });
        }

        static MainLoop mainLoop;

        /// <summary>
        /// Shows the application's main page, as the phone does when the app starts. The calling
        /// thread becomes the main thread: what the app hands back to it (await continuations,
        /// BeginInvokeOnMainThread) runs there while RunUntil waits.
        /// </summary>
        public static void Start(Application application)
        {
            mainLoop = new MainLoop();
            SynchronizationContext.SetSynchronizationContext(mainLoop);
            application.MainPage.IsPlatformEnabled = true;
            if (application.MainPage is NavigationPage navigationPage)
            {
                var shown = navigationPage.CurrentPage;
                shown.IsPlatformEnabled = true;
                void Navigated(object sender, EventArgs e)
                {
                    shown.SendDisappearing();
                    shown = navigationPage.CurrentPage;
                    shown.IsPlatformEnabled = true;
                    shown.SendAppearing();
                }
                navigationPage.Pushed += Navigated;
                navigationPage.Popped += Navigated;
                navigationPage.PoppedToRoot += Navigated;
            }
            application.MainPage.SendAppearing();
        }

        /// <summary>
        /// Runs what is handed to the main thread until the condition holds or the time is up;
        /// tells which.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            return mainLoop.RunUntil(condition, timeout);
        }

        internal static bool OnMainThread => SynchronizationContext.Current == mainLoop;

        internal static void BeginInvokeOnMainThread(Action action)
        {
            if (OnMainThread)
                action();
            else
                mainLoop.Post(state => action(), null);
        }
    }

    /// <summary>
    /// The main thread's queue, as a phone's UI thread has one.
    /// </summary>
    class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue = new BlockingCollection<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > timeout)
                    return false;
                if (queue.TryTake(out var item, 10))
                    item.Callback(item.State);
            }
            return true;
        }
    }

    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Platform.OnMainThread;

        public string RuntimePlatform => "FormsHost";

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Platform.BeginInvokeOnMainThread(action);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return Convert.ToHexString(md5.ComputeHash(Encoding.UTF8.GetBytes(input)));
        }

        public Color GetNamedColor(string name) => Color.Default;

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 18;
                default: return 14;
            }
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(state => BeginInvokeOnMainThread(() => { if (!callback()) timer.Dispose(); }), null, interval, interval);
        }

        public Ticker CreateTicker() => throw new NotSupportedException("No screen to animate.");

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => throw new NotSupportedException();

        public void QuitApplication() => Environment.Exit(0);
    }

    class HostDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }

    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
