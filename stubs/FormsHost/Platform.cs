// Stand-in for the phone's part of the app, as the Android head's activity would do it: a
// Xamarin.Forms platform without a screen. Pages get their appearing and disappearing as the
// NavigationPage pushes and pops, alerts are recorded and answered, and nothing is drawn.
using System;
using System.Collections.Generic;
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

        /// <summary>
        /// Shows the application's main page, as the phone does when the app starts.
        /// </summary>
        public static void Start(Application application)
        {
            var mainPage = application.MainPage;
            mainPage.IsPlatformEnabled = true;
            if (mainPage is NavigationPage navigationPage)
            {
                navigationPage.CurrentPage.IsPlatformEnabled = true;
                navigationPage.Pushed += (sender, e) =>
                {
                    var stack = navigationPage.Navigation.NavigationStack;
                    stack[stack.Count - 2].SendDisappearing();
                    e.Page.IsPlatformEnabled = true;
                    e.Page.SendAppearing();
                };
                navigationPage.Popped += (sender, e) =>
                {
                    e.Page.SendDisappearing();
                    navigationPage.CurrentPage.SendAppearing();
                };
            }
            mainPage.SendAppearing();
        }
    }

    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => false;

        public string RuntimePlatform => "FormsHost";

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => action();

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
            timer = new Timer(state => { if (!callback()) timer.Dispose(); }, null, interval, interval);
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
