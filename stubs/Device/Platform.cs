// Stands in for the phone's platform: the services that Xamarin.Forms asks of a platform, and the
// app's own platform interfaces (progress indicator, closing the app, interstitial ads). No phone,
// renderer or ad network is rebuilt; each answers by printing what a phone would show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using test_sample;

namespace DeviceStandIn
{
    class PlatformServices : IPlatformServices
    {
        readonly Phone phone;
        public PlatformServices(Phone phone) { this.phone = phone; }

        public bool IsInvokeRequired => !phone.OnMainThread;
        public string RuntimePlatform => Xamarin.Forms.Device.Android;
        /// <summary>
        /// The theme is always Light here, whereas a phone reports the user's system setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => phone.Post(action);
        public void StartTimer(TimeSpan interval, Func<bool> callback) => phone.AddTimer(interval, callback);
        /// <summary>
        /// This ticker never fires, so Xamarin.Forms animations do not advance, unlike a phone's
        /// frame-driven ticker.
        /// </summary>
        public Ticker CreateTicker() => new IdleTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        public Color GetNamedColor(string name) => Color.Default;
        /// <summary>
        /// Only prints the address; a phone hands it to the system to open.
        /// </summary>
        public void OpenUriAction(Uri uri) => phone.Print("(opens " + uri + ")");
        public void QuitApplication() => phone.CloseApp();
        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage(Path.Combine(Path.GetTempPath(), "test_sample-device-store"));
        /// <summary>
        /// Every view measures a fixed 100 by 20, where a phone measures the native view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));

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

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
                return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
        }
    }

    /// <summary>The app's own storage (Xamarin.Forms keeps its image cache there): a folder.</summary>
    class AppStorage : IIsolatedStorageFile
    {
        readonly string root;
        public AppStorage(string root) { this.root = root; Directory.CreateDirectory(root); }
        string Full(string path) => Path.Combine(root, path);
        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    /// <summary>No animation runs on a text screen.</summary>
    class IdleTicker : Ticker
    {
        protected override void EnableTimer() { }
        protected override void DisableTimer() { }
    }

    class ScreenInfo : DeviceInfo
    {
        /// <summary>
        /// Fixed sizes of a 1080 by 1920 screen at scale 3, whatever the host.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Keeps Application.Properties in a file between runs, as a phone keeps them.</summary>
    class PropertiesStore : IDeserializer
    {
        readonly string path;
        public PropertiesStore(string path) { this.path = path; }

        DataContractSerializer Serializer() => new DataContractSerializer(typeof(Dictionary<string, object>));

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = new Dictionary<string, object>();
            if (File.Exists(path))
            {
                using (var stream = File.OpenRead(path))
                    properties = (Dictionary<string, object>)Serializer().ReadObject(stream);
            }
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (var stream = File.Create(path))
                Serializer().WriteObject(stream, new Dictionary<string, object>(properties));
            return Task.CompletedTask;
        }
    }

    class Progress : IProgressInterface
    {
        readonly Phone phone;
        public Progress(Phone phone) { this.phone = phone; }
        public void Show(string title = "Loading") => phone.Print("(progress indicator shows: " + title + ")");
        public void Hide() => phone.Print("(progress indicator hides)");
    }

    class AndroidMethods : IAndroidMethods
    {
        readonly Phone phone;
        public AndroidMethods(Phone phone) { this.phone = phone; }
        public void CloseApp() => phone.CloseApp();
    }

    class AdInterstitial : IAdInterstitial
    {
        readonly Phone phone;
        public AdInterstitial(Phone phone) { this.phone = phone; }
        public void ShowAd() => phone.Print("(an interstitial ad would show here)");
    }

    /// <summary>Posts await continuations back to the phone's main thread.</summary>
    class MainThreadContext : SynchronizationContext
    {
        readonly Phone phone;
        public MainThreadContext(Phone phone) { this.phone = phone; }
        public override void Post(SendOrPostCallback d, object state) => phone.Post(() => d(state));
        /// <summary>
        /// Throws when called off the main thread, where the base SynchronizationContext runs the
        /// callback directly on the calling thread.
        /// </summary>
        public override void Send(SendOrPostCallback d, object state)
        {
            if (phone.OnMainThread) d(state);
            else throw new NotSupportedException("Send from another thread");
        }
        public override SynchronizationContext CreateCopy() => this;
    }
}
