/*
 * Drives the TalnoRix app end to end through the in-process phone: controls are found by name and
 * worked with Phone.Type, Key, Tap, Click, Check and Scroll, Phone.WaitIdle lets background work
 * finish, and assertions read the fixture's captured text output and the view-model singletons.
 * The constructor gives every test default settings and a fresh MainPage, and empties the output
 * first. The fixture's fake Bing service answers from a catalogue folder of image files, which
 * some tests change, stop or restart. One test instead starts PhoneHost as a child process and
 * scripts it through standard input and output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Phone.Marketplace;
using Microsoft.Xna.Framework.Media;
using TalnoRix.Config;
using TalnoRix.Pages;
using TalnoRix.ViewModels;
using WindowsPhone;
using Xunit;

namespace TalnoRix.Tests
{
    /// <summary>The jobs, driven through the phone's screen and keys as the phone host drives them.</summary>
    public class JobTests : IClassFixture<PhoneFixture>
    {
        /// <summary>
        /// The fixture is shared by all tests in this class; it supplies the captured output, the
        /// Bing service and the catalogue folder.
        /// </summary>
        private readonly PhoneFixture phone;

        public JobTests(PhoneFixture phone)
        {
            this.phone = phone;
            // Settings live in singletons shared by all tests, so each test resets them to
            // defaults and reloads MainPage.
            Phone.Run(() =>
            {
                SettingsViewModel.Instance.SetDefaultSettings();
                Phone.Frame.Navigate(new Uri("/Pages/MainPage.xaml", UriKind.Relative));
            });
            // Drains output left by earlier tests and by this navigation, so that later Contains
            // and Matches checks see only this test's lines.
            phone.TakeOutput();
        }

        private static ImageResultViewModel Images => ImageResultViewModel.Instance;

        private static SettingsViewModel Settings => SettingsViewModel.Instance;

        private static void Search(string text)
        {
            Phone.Type("SearchText", text);
            Phone.Key("SearchText", Key.Enter);
            // A false result from WaitIdle fails the test here rather than letting later
            // assertions read half-finished results.
            Assert.True(Phone.WaitIdle());
        }

        /// <summary>
        /// Snapshots the shown file names inside Phone.Run, like the other view-model reads in
        /// these tests.
        /// </summary>
        private static List<string> FileNames() => Phone.Run(() => Images.DisplayImages.Select(i => i.FileName).ToList());

        private static string RunPhoneHost(string home, string input)
        {
            // The whole script is written and standard input closed before output is read, so the
            // host sees the end of its input and runs to exit.
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "PhoneHost.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
            // With XDG_DATA_HOME removed, .NET derives its user data folder from HOME, so both
            // runs in one test share the temporary folder.
            start.Environment["HOME"] = home;
            start.Environment.Remove("XDG_DATA_HOME");
            using (Process host = Process.Start(start))
            {
                host.StandardInput.Write(input);
                host.StandardInput.Close();
                string output = host.StandardOutput.ReadToEnd();
                host.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void PhoneHostStartsOnMainPageAndSettingsSurviveARestart()
        {
            string home = Directory.CreateTempSubdirectory("talnorix").FullName;
            // The first run's output begins with MainPage's type name; the second run shows the
            // settings, where "* [2] Strict" marks the selected item.
            Assert.StartsWith("TalnoRix.Pages.MainPage", RunPhoneHost(home, "click settings\ntap AdultFilterList 2\ncheck WallpaperCheck true\n"));
            string settings = RunPhoneHost(home, "click settings\nshow\n");
            Assert.Contains("  * [2] Strict", settings);
            Assert.Contains("add wallpaper to the search: checked", settings);
        }

        [Fact]
        public void SearchShowsAPageOfResultsWithoutGifs()
        {
            Search("flower");
            // The service returned 15 results for offset 0 and count 15, yet only 14 are shown and
            // none of them is a .gif.
            Assert.Contains("appid=YOUR_BING_APPLICATION_ID query=\"flower\" adult=Moderate offset=0 count=15 filters=[] -> 15 results", phone.TakeOutput());
            Assert.Equal(14, FileNames().Count);
            Assert.DoesNotContain(FileNames(), name => name.EndsWith(".gif"));
            Assert.All(Images.DisplayImages, image => Assert.False(image.IsLoading));
        }

        [Fact]
        public void BlankSearchTextStartsNothing()
        {
            Search("flower");
            Search("   ");
            // The blank search sends no second request and keeps the earlier 14 results.
            Assert.Single(Regex.Matches(phone.TakeOutput(), "search appid"));
            Assert.Equal(14, FileNames().Count);
        }

        [Fact]
        public void SearchShowsNoResultsAndConnectionMessages()
        {
            Search("zebra");
            Assert.Contains("No search results.", phone.TakeOutput());
            // Disposing the fake service makes the next search fail to connect; finally starts it
            // again so that later tests still have one.
            phone.Bing.Dispose();
            try
            {
                Search("flower");
                Assert.Contains("Unable to connect to Bing. Check your internet connection.", phone.TakeOutput());
                Assert.False(Images.IsLoading);
            }
            finally
            {
                phone.StartBing();
            }
        }

        [Fact]
        public void ScrollingToTheEndAppendsPagesUntilAShortOne()
        {
            Search("flower");
            Phone.Scroll("Results");
            // One scroll to the end loads every remaining page: the shown names must equal every
            // non-.gif "flower" file in ordinal order, and IsEnd must be set.
            Assert.True(Phone.WaitIdle());
            List<string> expected = Directory.GetFiles(phone.Catalogue, "flower*").Select(Path.GetFileName)
                .Where(name => !name.EndsWith(".gif")).OrderBy(name => name, StringComparer.Ordinal).ToList();
            Assert.Equal(expected, FileNames());
            Assert.True(Images.IsEnd);
            Phone.Scroll("Results");
            // The scroll after IsEnd sends nothing, so only two requests are logged: the first
            // page and the one appended page.
            Assert.Equal(2, Regex.Matches(phone.TakeOutput(), "search appid").Count);

            Search("flower");
            Phone.Run(() =>
            { // a new search while the next page is still on its way
                Phone.Scroll("Results");
                Phone.Type("SearchText", "beach");
                Phone.Key("SearchText", Key.Enter);
            });
            // Only beach results may remain, so the late flower page must not be appended to the
            // new search.
            Assert.True(Phone.WaitIdle());
            Assert.NotEmpty(FileNames());
            Assert.All(FileNames(), name => Assert.StartsWith("beach", name));
        }

        [Fact]
        public void TappingAResultPreviewsIt()
        {
            Search("flower");
            // Tapping index 3 opens PreviewPage with that same item selected in its Results list.
            Phone.Tap("Results", 3);
            Assert.IsType<PreviewPage>(Phone.Page);
            Assert.Equal(FileNames()[3], Phone.Run(() => ((DisplayImageViewModel)((ListBox)Phone.Page.FindName("Results")).SelectedItem).FileName));
        }

        [Fact]
        public void DownloadSavesTheSelectedPictureUnderItsName()
        {
            Search("flower");
            Phone.Tap("Results", 0);
            Assert.True(Phone.Click("download"));
            Assert.True(Phone.Click("download"));
            // Two downloads of one picture give two files, the second under a changed name, and
            // both hold the catalogue file's bytes.
            Assert.Contains("Image downloaded to library.", phone.TakeOutput());
            string[] saved = Directory.GetFiles(MediaLibrary.SavedPicturesFolder, "flower-01-red-color-photo*.png");
            Assert.Equal(2, saved.Length);
            byte[] original = File.ReadAllBytes(Path.Combine(phone.Catalogue, "flower-01-red-color-photo.png"));
            Assert.All(saved, file => Assert.Equal(original, File.ReadAllBytes(file)));

            // A name with no extension and one with an extra dot test how a changed name is built;
            // the service is restarted before the search that must find them.
            File.Copy(Path.Combine(phone.Catalogue, "flower-01-red-color-photo.png"), Path.Combine(phone.Catalogue, "tulip"));
            File.Copy(Path.Combine(phone.Catalogue, "flower-01-red-color-photo.png"), Path.Combine(phone.Catalogue, "tulip.red.png"));
            phone.Bing.Dispose();
            phone.StartBing();
            Phone.Back();
            Search("tulip");
            Phone.Tap("Results", 0);
            Assert.True(Phone.Click("download"));
            Assert.True(Phone.Click("download"));
            Phone.Tap("Results", 1);
            Assert.True(Phone.Click("download"));
            Assert.True(Phone.Click("download"));
            // Ordinal order puts "tulip", then "tulip.red.png", then "tulip.red<n>.png", then
            // "tulip<n>", so the number goes before the last extension, or at the end when there
            // is none.
            Assert.Collection(Directory.GetFiles(MediaLibrary.SavedPicturesFolder, "tulip*").Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal),
                name => Assert.Equal("tulip", name),
                name => Assert.Equal("tulip.red.png", name),
                name => Assert.Matches(@"^tulip\.red\d+\.png$", name),
                name => Assert.Matches(@"^tulip\d+$", name));
        }

        [Fact]
        public void DownloadNeedsALoadedSelection()
        {
            // Index=-1 opens the preview with nothing selected, so download only shows a message.
            Phone.Run(() => Phone.Frame.Navigate(new Uri("/Pages/PreviewPage.xaml?Index=-1", UriKind.Relative)));
            Phone.Click("download");
            Assert.Contains("Select an image to download.", phone.TakeOutput());

            Phone.Back();
            bool? enabledWhileLoading = null;
            PropertyChangedEventHandler resultsShown = (sender, e) =>
            {
                // The null check makes the handler act once, on the first non-empty result list,
                // and record Click's result while the search is still running.
                if (e.PropertyName == "DisplayImages" && Images.DisplayImages?.Count > 0 && enabledWhileLoading == null)
                { // still on the UI thread that added the results, so no picture has loaded yet
                    Phone.Tap("Results", 0);
                    enabledWhileLoading = Phone.Click("download");
                }
            };
            Images.PropertyChanged += resultsShown;
            Search("flower");
            Images.PropertyChanged -= resultsShown;
            Assert.False(enabledWhileLoading);
        }

        [Fact]
        public void AnImageThatFailsToLoadDropsOut()
        {
            // The one result names a deleted file, so it fails to load and leaves the list empty.
            File.Delete(Path.Combine(phone.Catalogue, "beach-sunset-color-photo.jpg"));
            Search("beach sunset");
            Assert.Contains("-> 1 results", phone.TakeOutput());
            Assert.Empty(FileNames());
        }

        [Fact]
        public void SettingsPageChangesTheSettingsBothWays()
        {
            Search("flower");
            Phone.Click("settings");
            Phone.Tap("SizeList", 1);
            Assert.Equal("Medium", Settings.Size);
            // Changing a setting drops the current results.
            Assert.Null(Images.DisplayImages);

            Phone.Check("CustomSizeCheck", true);
            // Checking custom size clears Size and gives width 480 and height 800; the expected
            // array is null, 480, 800.
            Assert.Equal(new int?[] { null, 480, 800 }, new[] { Settings.Size == null ? (int?)null : 0, Settings.Width, Settings.Height });
            Assert.Contains("CustomWidth: 480", Phone.Show());
            Phone.Type("CustomWidth", "300");
            Assert.Equal(300, Settings.Width);

            // Picking a listed size again clears the width and unchecks custom size.
            Phone.Tap("SizeList", 0);
            Assert.Null(Settings.Width);
            Assert.Contains("custom size: not checked", Phone.Show());

            Phone.Tap("AdultFilterList", 0);
            Phone.Click("restore defaults");
            // After restore defaults, the adult filter returns to Moderate at index 1 of its list.
            Assert.Contains("  * [1] Moderate", Phone.Show());
            Assert.Null(Settings.Size);
        }

        [Fact]
        public void SettingsReachTheNextSearch()
        {
            Phone.Click("settings");
            Phone.Tap("AdultFilterList", 2);
            Phone.Check("WallpaperCheck", true);
            Phone.Tap("AspectList", 2);
            Phone.Back();
            Search("flower");
            // The suffix turns the query into "flower Wallpaper", index 2 of the aspect list adds
            // Aspect:Tall, and only two files match.
            Assert.Contains("query=\"flower Wallpaper\" adult=Strict offset=0 count=15 filters=[Aspect:Tall] -> 2 results", phone.TakeOutput());
            Assert.Equal(new[] { "flower-04-pink-color-photo-wallpaper.jpg", "flower-10-black-monochrome-photo-wallpaper.png" }, FileNames());
        }

        [Fact]
        public void ImageFiltersFollowTheSettings()
        {
            Phone.Run(() =>
            {
                Settings.AdultFilter = "Off";
                Settings.ShouldSuffixWallpaper = true;
                Settings.Size = "Large";
                Settings.Aspect = "Wide";
                Settings.Color = "Monochrome";
                Settings.Style = "Photo";
                Settings.Face = "Other";
                // Filters come in the order Size, Aspect, Color, Style, Face; the adult filter and
                // the wallpaper suffix are not among them.
                Assert.Equal(new[] { "Size:Large", "Aspect:Wide", "Color:Monochrome", "Style:Photo", "Face:Other" }, ImageConfig.Instance.GetFilters());

                Settings.IsCustomSize = true;
                // Custom size replaces Size:Large with a height entry and then a width entry,
                // ahead of Aspect.
                Assert.Equal(new[] { "Size:Height:800", "Size:Width:480", "Aspect:Wide" }, ImageConfig.Instance.GetFilters().Take(3));
                Settings.Width = null;
                // With only Width cleared the size is still custom; clearing Height as well ends
                // it.
                Assert.True(ImageConfig.Instance.IsCustomSize);
                Settings.Height = null;
                Assert.False(ImageConfig.Instance.IsCustomSize);

                Settings.SetDefaultSettings();
                Assert.Empty(ImageConfig.Instance.GetFilters());
                Assert.Equal("Moderate", Settings.AdultFilter);
                Assert.False(Settings.ShouldSuffixWallpaper);
            });
        }

        [Theory]
        [InlineData("buy", "[marketplace] details of YOUR_PREMIUM_APPLICATION_ID")]
        [InlineData("review", "[marketplace] review of this application")]
        [InlineData("feedback", "[e-mail] to YOUR_FEEDBACK_EMAIL")]
        [InlineData("help", "[message] TalnoRix - Help")]
        public void MenuItemsOpenTheirTasks(string item, string shown)
        {
            // Each menu item's task shows as one line of output, checked against the expected
            // text.
            Assert.True(Phone.Click(item));
            Assert.Contains(shown, phone.TakeOutput());
        }

        [Fact]
        public void IsTrialReportsTheStoreLicence()
        {
            Assert.True(Images.IsTrial);
            // The store answers trial by default; the static flag is changed for this check and
            // restored in finally so that later tests see trial again.
            LicenseInformation.StoreAnswersTrial = false;
            try
            {
                Assert.False(Settings.IsTrial);
            }
            finally
            {
                LicenseInformation.StoreAnswersTrial = true;
            }
        }

        [Fact]
        public void MissingResourceIsAnError()
        {
            // An unknown resource key throws rather than returning null.
            Assert.Throws<KeyNotFoundException>(() => PhoneConfig.GetResourceValue("NoSuchResource"));
        }
    }
}
