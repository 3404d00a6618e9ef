using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Phone.Controls;
using TalnoRix.ViewModels;
using Microsoft.Xna.Framework.Media;

namespace TalnoRix.Pages
{
    public partial class PreviewPage : PhoneApplicationPageBase
    {
        /// <summary>
        /// preview page of a selected picture.
        /// </summary>
        public PreviewPage()
        {
            // DataContext is set before InitializeComponent so the list binds to the shared view
            // model as soon as it is created.
            DataContext = ViewModel;

            InitializeComponent();
        }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>
        /// The view model for this page.
        /// </value>
        public ImageResultViewModel ViewModel
        {
            get
            {
                return ImageResultViewModel.Instance;
            }
        }

        /// <summary>
        /// Gets the selected index.
        /// </summary>
        /// <value>
        /// The selected index.
        /// </value>
        private int SelectedIndex
        {
            get
            {
                // When the query has no "Index" key, TryGetValue sets indexItem to null and
                // Convert.ToInt16 of null gives 0, so the first item is selected.
                string indexItem = "-1";
                NavigationContext.QueryString.TryGetValue("Index", out indexItem);
                return Convert.ToInt16(indexItem);
            }
        }

        /// <summary>
        /// On navigated to of page
        /// </summary>
        /// <param name="e">On navigated arguments.</param>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // set the first load detection so that we can select the first item
            firstLoad = true;
        }

        /// <summary>
        /// The first load detector
        /// </summary>
        private bool firstLoad = false;

        /// <summary>
        /// Handles the Loaded event of the Results control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Results_Loaded(object sender, RoutedEventArgs e)
        {
            // if it is first time then set the selected index from query string
            if (firstLoad)
            {
                // Only the first Loaded after navigation applies the index; later Loaded events
                // keep the user's own selection.
                this.Results.SelectedIndex = SelectedIndex;
                firstLoad = false;
            }

            // setting the scroller for the Result list box and handling the manipulation event
            resultScrollViewer = GetScrollViewer(Results);
            // The viewer is found through the visual tree, which exists only after the template is
            // applied, hence this is done on Loaded.
            if (resultScrollViewer != null)
                resultScrollViewer.ManipulationCompleted += new EventHandler<ManipulationCompletedEventArgs>(ResultScrollViewer_ManipulationCompleted);

        }

        /// <summary>
        /// The result scroll viewer
        /// </summary>
        ScrollViewer resultScrollViewer;

        /// <summary>
        /// Handles the ManipulationCompleted event of the ResultScrollViewer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ManipulationCompletedEventArgs"/> instance containing the event data.</param>
        void ResultScrollViewer_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            // Check to see if memory consumption is in limit before doing anything
            if (!ViewModel.IsMemoryConsumptionInLimit())
            {
                return;
            }

            // The sender is the ScrollViewer this handler was attached to in Results_Loaded.
            var scrollViewer = sender as ScrollViewer;
            // following condition checks to see if the page is already not loading, if the page 
            // has not already reached its end and if the scroll in vertically done
            if (!ViewModel.IsLoading && !ViewModel.IsEnd && (int)scrollViewer.VerticalOffset >= (int)scrollViewer.ScrollableHeight - 5)
                ViewModel.SearchNext();
        }

        /// <summary>
        /// Gets the scroll viewer of the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        private ScrollViewer GetScrollViewer(UIElement element)
        {
            int childrenCount = VisualTreeHelper.GetChildrenCount(element);

            // Depth-first search: the first ScrollViewer found among the descendants is returned;
            // null when there is none.
            for (int i = 0; i < childrenCount; i++)
            {
                if (VisualTreeHelper.GetChild(element, i) is ScrollViewer)
                {
                    return VisualTreeHelper.GetChild(element, i) as ScrollViewer;
                }
                else
                {
                    ScrollViewer found = GetScrollViewer(VisualTreeHelper.GetChild(element, i) as UIElement);
                    if (found != null)
                        return found;
                }
            }

            return null;

        }

        /// <summary>
        /// Handles the Click event of the app bar Download control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Download_Click(object sender, EventArgs e)
        {
            // Saved pictures are scanned below to avoid duplicate names.
            using MediaLibrary library = new MediaLibrary();

            // Get the selected item
            DisplayImageViewModel imageItem = this.Results.SelectedValue as DisplayImageViewModel;
            if (imageItem == null)
            {
                ViewModel.ShowMessage("Select an image to download.");
                return;
            }

            // If the picture has not yet been loaded or saved then ask the user to wait.
            if (imageItem.IsLoading)
            {
                ViewModel.ShowMessage("Please wait till the picture downloads and then tap download.");
                return;
            }

            // A clash is renamed by inserting the current ticks before the extension, e.g.
            // "cat.jpg" becomes "cat634...jpg" with the ticks in between; a name without one ends
            // with them.
            string newFileName = imageItem.FileName;
            // Rename the picture if a picture with the same name already exists
            if (library.SavedPictures.Where(item => item.Name == newFileName).Count() != 0)
            {
                int extensionIndex = newFileName.LastIndexOf('.');
                newFileName = extensionIndex < 0 ? newFileName + DateTime.Now.Ticks : newFileName.Insert(extensionIndex, DateTime.Now.Ticks.ToString());
            }

            // Save the picture to library...
            using (System.IO.Stream picture = imageItem.GetStream())
                library.SavePicture(newFileName, picture);

            // ...and notify user
            ViewModel.ShowMessage("Image downloaded to library.");
        }

        /// <summary>
        /// Handles the SelectionChanged event of the Results control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void Results_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Deselection events carry no added items and leave the download button unchanged.
            if (e.AddedItems == null || e.AddedItems.Count == 0)
                return;

            DisplayImageViewModel imageItem = e.AddedItems[0] as DisplayImageViewModel;
            (base.ApplicationBar.Buttons[0] as Microsoft.Phone.Shell.ApplicationBarIconButton).IsEnabled = !imageItem.IsLoading;

        }
    }
}
