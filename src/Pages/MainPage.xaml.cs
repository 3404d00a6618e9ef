/*
 * Image search page bound to the shared ImageResultViewModel. Pressing Enter in the text box
 * starts a search, and scrolling the result list to its bottom loads the next page. Selecting a
 * result opens the preview page with that result's position. App bar handlers open settings, the
 * marketplace, a review, a feedback mail and a help message. Paging runs from the
 * ManipulationCompleted event of the list's inner ScrollViewer, which is found and hooked when the
 * list loads.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalnoRix.ViewModels;
using TalnoRix.Config;
using Microsoft.Phone.Tasks;
using System.Windows.Media;

namespace TalnoRix.Pages
{
    public partial class MainPage : PhoneApplicationPageBase
    {
        private ImageResultViewModel viewModelValue;

        private ScrollViewer resultScrollViewer;

        public MainPage()
        {
            // Reading ViewModel here creates it lazily, so the DataContext is already set when
            // InitializeComponent builds the XAML elements.
            DataContext = ViewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Falls back to ImageResultViewModel.Instance on first read, so every page shares that one
        /// view model unless the setter replaces it.
        /// </summary>
        public ImageResultViewModel ViewModel
        {
            get
            {
                if (viewModelValue == null)
                {
                    viewModelValue = ImageResultViewModel.Instance;
                }
                return viewModelValue;
            }
            set { viewModelValue = value; }
        }

        private void Results_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler hooked on the next line needs the list's template to contain a
            // ScrollViewer, because GetScrollViewer returns null when there is none.
            resultScrollViewer = GetScrollViewer(Results);
            resultScrollViewer.ManipulationCompleted += new EventHandler<System.Windows.Input.ManipulationCompletedEventArgs>(ResultScrollViewer_ManipulationCompleted);
        }

        private void ResultScrollViewer_ManipulationCompleted(object sender, System.Windows.Input.ManipulationCompletedEventArgs e)
        {
            // No further page is requested while memory use is outside the view model's limit.
            if (!ViewModel.IsMemoryConsumptionInLimit())
            {
                return;
            }
            ScrollViewer scrollViewer = sender as ScrollViewer;
            // Both values are truncated to int, and the next page is requested within 5 pixels of
            // the bottom; for example, a ScrollableHeight of 1200.7 gives 1200, so an offset of
            // 1195.4 (1195) qualifies. The IsLoading check keeps a second request from starting
            // while one is pending.
            if (!ViewModel.IsLoading && !ViewModel.IsEnd && (int)(scrollViewer.VerticalOffset) >= (int)scrollViewer.ScrollableHeight - 5)
            {
                ViewModel.SearchNext();
            }
        }

        private ScrollViewer GetScrollViewer(UIElement element)
        {
            // Searches the visual tree depth first for the first ScrollViewer; returns null if
            // there is none.
            int childrenCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < childrenCount; i++)
            {
                if (System.Windows.Media.VisualTreeHelper.GetChild(element, i) is ScrollViewer)
                {
                    return System.Windows.Media.VisualTreeHelper.GetChild(element, i) as ScrollViewer;
                }
                else
                {
                    // The method recurses into each child before trying the next sibling, so a
                    // ScrollViewer nested under an earlier child wins over one on a later sibling.
                    ScrollViewer found = GetScrollViewer(System.Windows.Media.VisualTreeHelper.GetChild(element, i) as UIElement);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        private void Results_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The position goes to the preview page as the Index query value; a cleared selection
            // also raises this event, with -1.
            string path = string.Format("/Pages/PreviewPage.xaml?Index={0}", Results.SelectedIndex);
            NavigationService.Navigate(new Uri(path, UriKind.Relative));
        }

        private void Settings_Click(object sender, System.EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Pages/SettingsPage.xaml", UriKind.Relative));
        }

        private void SearchText_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Blank or whitespace-only input is ignored; any other text is trimmed before the
                // search.
                if (string.IsNullOrWhiteSpace(SearchText.Text))
                {
                    return;
                }
                ViewModel.Search(SearchText.Text.Trim());
                Results.Focus();
            }
        }

        private void SearchText_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Selecting all the text on focus lets new typing replace the previous search term.
            SearchText.SelectAll();
        }

        private void Buy_Click(object sender, System.EventArgs e)
        {
            // The product page opened is the one whose identifier is stored in the
            // PremiumApplicationId resource.
            MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask()
             {
                 ContentIdentifier = PhoneConfig.GetResourceValue("PremiumApplicationId")
             };
            marketplaceDetailTask.Show();
        }

        private void Review_Click(object sender, System.EventArgs e)
        {
            new MarketplaceReviewTask().Show();
        }

        private void Feedback_Click(object sender, System.EventArgs e)
        {
            PhoneConfig.GetFeedbackEmailTask().Show();
        }

        private void Help_Click(object sender, System.EventArgs e)
        {
            StringBuilder helpText = new StringBuilder();
            helpText.AppendLine("Search: Type in search term and tap enter.");
            helpText.AppendLine("Scroll all the way down to load more images");
            helpText.AppendLine();
            helpText.AppendLine("Preview: Tap the image to navigate to preview");
            helpText.AppendLine();
            helpText.AppendLine(@"Download: In the preview screen, tap to select the image. You will see a solid border around the image when selected and then tap Download.");
            helpText.AppendLine("Saved images will be found in \"Saved Pictures\" of your album");
            // The help text goes out through the view model's ShowMessage, titled "Help".
            ViewModel.ShowMessage(helpText.ToString(), "Help");
        }
    }
}
