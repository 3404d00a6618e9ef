// Stand-in for the phone itself, for the phone host and the tests: the UI thread with its own SynchronizationContext,
// the start of the application, and the touches and keys of the user.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace WindowsPhone
{
    public sealed class Phone : SynchronizationContext
    {
        private static readonly Phone UiContext = new Phone();

        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        private int pendingOperations;

        private Phone()
        {
            var thread = new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (Action action in queue.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        /// <summary>Completions of WCF calls and WebClient downloads come back on the UI thread; an error there is shown as the phone would end the app.</summary>
        public override void Post(SendOrPostCallback d, object state) => queue.Add(() =>
        {
            try
            {
                d(state);
            }
            catch (Exception e)
            {
                Console.WriteLine("[unhandled exception] " + e);
            }
        });

        public override void OperationStarted() => Interlocked.Increment(ref pendingOperations);

        public override void OperationCompleted() => Interlocked.Decrement(ref pendingOperations);

        /// <summary>Runs on the UI thread and returns its result; an exception is thrown again here.</summary>
        public static T Run<T>(Func<T> func)
        {
            if (Current == UiContext)
                return func();
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                UiContext.queue.Add(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = e; }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
                throw error;
            return result;
        }

        public static void Run(Action action) => Run(() => { action(); return 0; });

        /// <summary>Waits until the searches and downloads in flight are done and the UI thread is idle; false after the timeout.</summary>
        public static bool WaitIdle(int timeoutMilliseconds = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMilliseconds);
            while (Run(() => UiContext.pendingOperations > 0 || UiContext.queue.Count > 0))
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>Creates the application and navigates its frame to the start page named in its WMAppManifest.xml.</summary>
        public static void Start(Func<Application> createApp)
        {
            Run(() =>
            {
                Application app = createApp();
                using (var manifest = app.GetType().Assembly.GetManifestResourceStream("Properties/WMAppManifest.xml"))
                    Frame.Navigate(new Uri("/" + XDocument.Load(manifest).Descendants("DefaultTask").First().Attribute("NavigationPage").Value, UriKind.Relative));
            });
        }

        public static PhoneApplicationFrame Frame => (PhoneApplicationFrame)Application.Current.RootVisual;

        public static PhoneApplicationPage Page => (PhoneApplicationPage)Frame.Content;

        private static T Find<T>(string name) where T : FrameworkElement =>
            Page.Descendants().OfType<T>().FirstOrDefault(e => e.Name == name) ?? throw new ArgumentException("No " + typeof(T).Name + " named " + name + " on this page");

        /// <summary>Taps the text box and types into it.</summary>
        public static void Type(string name, string text) => Run(() => Find<TextBox>(name).Type(text));

        public static void Key(string name, Key key) => Run(() => Find<TextBox>(name).Press(key));

        /// <summary>Taps an item of a list, which selects it.</summary>
        public static void Tap(string name, int index) => Run(() => { Find<ListBox>(name).SelectedIndex = index; });

        /// <summary>Drags a list to its end and lifts the finger.</summary>
        public static void Scroll(string name) => Run(() => Find<ListBox>(name).ScrollViewer.ScrollToEnd());

        public static void Check(string name, bool isChecked) => Run(() => { Find<CheckBox>(name).IsChecked = isChecked; });

        public static void Back() => Run(() => Frame.GoBack());

        /// <summary>Clicks an app bar button, a menu item or a button by its text; false when it is disabled.</summary>
        public static bool Click(string text) => Run(() =>
        {
            ApplicationBar bar = Page.ApplicationBar;
            ApplicationBarMenuItem item = (bar == null ? new object[0] : bar.Buttons.Cast<object>().Concat(bar.MenuItems.Cast<object>()))
                .OfType<ApplicationBarMenuItem>().FirstOrDefault(i => i.Text == text);
            if (item != null)
            {
                if (item.IsEnabled)
                    item.RaiseClick();
                return item.IsEnabled;
            }
            Button button = Page.Descendants().OfType<Button>().FirstOrDefault(b => (b.Content as string) == text) ?? throw new ArgumentException("Nothing to click named " + text);
            if (button.IsEnabled)
                button.RaiseClick();
            return button.IsEnabled;
        });

        /// <summary>The page as the user sees it: its named elements with their values, then the app bar.</summary>
        public static string Show() => Run(() =>
        {
            string text = Page.GetType().FullName;
            foreach (FrameworkElement e in Page.Descendants().Where(e => e.Name != null && e.Describe() != null && Shown(e)))
                text += Environment.NewLine + e.Name + ": " + e.Describe();
            ApplicationBar bar = Page.ApplicationBar;
            if (bar != null)
                text += Environment.NewLine + "app bar: " + String.Join(", ", bar.Buttons.Cast<ApplicationBarMenuItem>().Select(b => b.Text + (b.IsEnabled ? "" : " (disabled)")))
                    + Environment.NewLine + "menu: " + String.Join(", ", bar.MenuItems.Cast<ApplicationBarMenuItem>().Select(m => m.Text));
            return text;
        });

        private static bool Shown(FrameworkElement element) => element == null || (element.Visibility == Visibility.Visible && Shown(element.Parent));
    }
}
