// Stand-in for Forms.Init of Xamarin.Forms' Android platform: the services that Xamarin.Forms asks
// of the phone, done on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(FormsAppCompatActivity activity, Bundle bundle)
        {
            UiThread.Start();
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertiesFile>();
        }
    }

    // What the app does not use on this stand-in throws NotSupportedException.
    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => Thread.CurrentThread != UiThread.Current.Thread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// The theme here is always Light, whereas Android's platform services report the device's
        /// light or dark mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => UiThread.Current.Post(_ => action(), null);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        /// <summary>
        /// Every NamedSize gives 14 here, whereas on Android each named size maps to its own font
        /// size.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public Color GetNamedColor(string name) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => new IsolatedStorage();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();

        public Ticker CreateTicker() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => throw new NotSupportedException();

        public void QuitApplication() => throw new NotSupportedException();
    }

    // Image sources ask for it when first used; nothing is kept in it.
    class IsolatedStorage : IIsolatedStorageFile
    {
        /// <summary>
        /// No directory is made here, and every directory is reported as existing, unlike the
        /// platform's isolated storage, which creates and checks real ones.
        /// </summary>
        public Task CreateDirectoryAsync(string path) => Task.CompletedTask;

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(true);

        public Task<bool> GetFileExistsAsync(string path) => throw new NotSupportedException();

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => throw new NotSupportedException();

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => throw new NotSupportedException();

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => throw new NotSupportedException();
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    // Keeps Application.Current.Properties in a file, with each value's type, so that they survive
    // a restart. The environment variable FISHSPECIES_PROPERTIES names the file.
    public class PropertiesFile : IDeserializer
    {
        static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        public static string Path => Environment.GetEnvironmentVariable("FISHSPECIES_PROPERTIES")
            ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FishSpecies", "properties.xml");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(Path))
                return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>());
            using (var file = File.OpenRead(Path))
                return Task.FromResult((IDictionary<string, object>)serializer.ReadObject(file));
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path)));
            using (var file = File.Create(Path))
                serializer.WriteObject(file, new Dictionary<string, object>(properties));
            return Task.CompletedTask;
        }
    }
}
