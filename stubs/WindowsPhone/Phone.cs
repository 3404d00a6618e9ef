// Stand-in for the Windows Phone 7.1 device and its services (Microsoft.Phone, XNA's MediaLibrary, the ad control,
// IsolatedStorageSettings): what the phone would show is written to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : Page
    {
        public ApplicationBar ApplicationBar { get; set; }
    }

    /// <summary>The frame maps a page uri to the page whose XAML is embedded under that path.</summary>
    public class PhoneApplicationFrame : ContentControl
    {
        private readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public void Navigate(Uri source)
        {
            string[] parts = source.OriginalString.Split('?');
            var assembly = Application.Current.GetType().Assembly;
            string className;
            using (Stream xaml = assembly.GetManifestResourceStream(parts[0].TrimStart('/')) ?? throw new ArgumentException("No page at " + source))
                className = XElement.Load(xaml).Attribute(XamlLoader.X + "Class").Value;
            var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(className));
            page.NavigationService = new NavigationService(this);
            foreach (string pair in parts.Skip(1).SelectMany(query => query.Split('&')))
                page.NavigationContext.QueryString[Uri.UnescapeDataString(pair.Split('=')[0])] = Uri.UnescapeDataString(pair.Split('=').Last());
            if (Content is PhoneApplicationPage current)
                backStack.Push(current);
            Show(page, source);
        }

        public void GoBack()
        {
            PhoneApplicationPage page = backStack.Pop();
            // The event's Uri holds only the page's class name, so the path and query string of
            // the first navigation are lost; on the phone, going back reports the page's own uri.
            Show(page, new Uri(page.GetType().Name, UriKind.Relative));
        }

        private void Show(PhoneApplicationPage page, Uri source)
        {
            Content = page;
            page.NavigatedTo(new NavigationEventArgs(source));
            page.RaiseLoaded();
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class ApplicationBar
    {
        public IList Buttons { get; } = new List<object>();

        public IList MenuItems { get; } = new List<object>();

        public bool IsVisible { get; set; } = true;

        public bool IsMenuEnabled { get; set; } = true;
    }

    public class ApplicationBarMenuItem
    {
        public string Text { get; set; }

        public bool IsEnabled { get; set; } = true;

        public event EventHandler Click;

        internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// This derives from ApplicationBarMenuItem here, so a button also matches menu-item lookups;
    /// in the phone SDK the two classes are separate and share only the IApplicationBarMenuItem
    /// interface.
    /// </summary>
    public class ApplicationBarIconButton : ApplicationBarMenuItem
    {
        public Uri IconUri { get; set; }
    }
}

namespace Microsoft.Phone.Tasks
{
    public class MarketplaceDetailTask
    {
        public string ContentIdentifier { get; set; }

        /// <summary>
        /// This prints a line and returns at once; on the phone, Show opens the store and the app
        /// is deactivated.
        /// </summary>
        public void Show() => Console.WriteLine("[marketplace] details of " + ContentIdentifier);
    }

    public class MarketplaceReviewTask
    {
        public void Show() => Console.WriteLine("[marketplace] review of this application");
    }

    public class EmailComposeTask
    {
        public string To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public void Show() => Console.WriteLine("[e-mail] to " + To + Environment.NewLine + "subject: " + Subject + Environment.NewLine + Body);
    }
}

namespace Microsoft.Phone.Marketplace
{
    /// <summary>The store's licence of this application: a trial, since nothing here was bought.</summary>
    public class LicenseInformation
    {
        /// <summary>What the store answers; only a test's own call may change it.</summary>
        public static bool StoreAnswersTrial = true;

        public bool IsTrial() => StoreAnswersTrial;
    }
}

namespace Microsoft.Phone.Info
{
    public static class DeviceStatus
    {
        /// <summary>The app's limit on a 7.1 phone, 90 MB.</summary>
        public static long ApplicationMemoryUsageLimit => 90L * 1024 * 1024;

        public static long ApplicationCurrentMemoryUsage => GC.GetTotalMemory(false);
    }
}

namespace Microsoft.Phone.Net.NetworkInformation
{
    public class NetworkException : Exception
    {
    }
}

namespace Microsoft.Advertising.Mobile.UI
{
    /// <summary>The ad control shows no ads here.</summary>
    public class AdControl : FrameworkElement
    {
        public string ApplicationId { get; set; }

        public string AdUnitId { get; set; }
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public class Picture
    {
        public string Name { get; internal set; }
    }

    /// <summary>The picture library; saved pictures go to "Saved Pictures" in the user's pictures folder.</summary>
    public class MediaLibrary : IDisposable
    {
        /// <summary>Holds no open handle here: each call reads or writes the folder and closes it.</summary>
        public void Dispose() { }

        public static string SavedPicturesFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures, Environment.SpecialFolderOption.Create), "Saved Pictures");

        public IEnumerable<Picture> SavedPictures =>
            Directory.Exists(SavedPicturesFolder) ? Directory.GetFiles(SavedPicturesFolder).Select(f => new Picture { Name = Path.GetFileName(f) }) : Enumerable.Empty<Picture>();

        public Picture SavePicture(string name, Stream source)
        {
            Directory.CreateDirectory(SavedPicturesFolder);
            using (FileStream file = File.Create(Path.Combine(SavedPicturesFolder, name)))
                source.CopyTo(file);
            return new Picture { Name = name };
        }
    }
}

namespace System.IO.IsolatedStorage
{
    /// <summary>The application's settings, kept in its isolated storage.</summary>
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "__ApplicationSettings";

        private static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static readonly IsolatedStorageSettings ApplicationSettings = new IsolatedStorageSettings();

        private IsolatedStorageSettings()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                if (store.FileExists(FileName))
                    using (Stream file = store.OpenFile(FileName, FileMode.Open))
                        values = (Dictionary<string, object>)Serializer.ReadObject(file);
        }

        public object this[string key]
        {
            // Only a setter here; the library's indexer also reads, throwing KeyNotFoundException
            // for a key that is absent.
            set { values[key] = value; }
        }

        public bool Contains(string key) => values.ContainsKey(key);

        public void Add(string key, object value) => values.Add(key, value);

        public bool TryGetValue<T>(string key, out T value)
        {
            bool found = values.TryGetValue(key, out object stored) && stored is T;
            value = found ? (T)stored : default(T);
            return found;
        }

        public void Save()
        {
            // Only an explicit Save writes the file; on the phone the settings are also saved when
            // the app closes.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream file = store.CreateFile(FileName))
                Serializer.WriteObject(file, values);
        }
    }
}
