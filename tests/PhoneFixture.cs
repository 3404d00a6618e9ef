using System;
using System.IO;
using BingService;
using WindowsPhone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalnoRix.Tests
{
    /// <summary>One phone for the tests, as the phone host starts it, with its own home folder and Bing stand-in.</summary>
    public sealed class PhoneFixture : IDisposable
    {
        private readonly StringWriter output = new StringWriter();

        private readonly TextWriter console;

        public PhoneFixture()
        {
            // Property initializers run before this body, so Home already names the new temporary
            // folder here.
            Environment.SetEnvironmentVariable("HOME", Home);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            Directory.CreateDirectory(Catalogue);
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "images")))
                File.Copy(file, Path.Combine(Catalogue, Path.GetFileName(file)));
            StartBing();
            // TextWriter.Synchronized locks each write on the writer itself, so TakeOutput locks
            // the same object. Reading and clearing the buffer then can't interleave with a write
            // from the UI thread.
            console = TextWriter.Synchronized(output);
            Console.SetOut(console);
            Phone.Start(() => new App());
        }

        public string Home { get; } = Directory.CreateTempSubdirectory("talnorix").FullName;

        public string Catalogue => Path.Combine(Home, "images");

        public BingStandIn Bing { get; private set; }

        public void StartBing() => Bing = new BingStandIn(BingStandIn.DefaultPrefix, Catalogue);

        /// <summary>What the phone and the Bing stand-in printed since the last call.</summary>
        public string TakeOutput()
        {
            lock (console)
            {
                string text = output.ToString();
                output.GetStringBuilder().Clear();
                return text;
            }
        }

        public void Dispose() => Bing.Dispose();
    }
}
