using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using TalnoRix.BingServices;
using System.Windows;
using TalnoRix.Config;

namespace TalnoRix.ViewModels
{
    /// <summary>
    /// View model that holds the data about various pictures grabbed from the search
    /// </summary>
    public class ImageResultViewModel : BaseViewModel, IDisposable
    {
        #region Singleton
        /// <summary>
        /// Singleton instance
        /// </summary>
        public static ImageResultViewModel Instance = new ImageResultViewModel(); 
        #endregion

        #region Members
        /// <summary>
        /// Whether a search is currently loading
        /// </summary>
        private bool isLoadingValue;

        /// <summary>
        /// List of Pictures displayed in a visual way
        /// </summary>
        private ObservableCollection<DisplayImageViewModel> displayImagesValue;

        /// <summary>
        /// Value indicating whether the search is completed
        /// </summary>
        private bool isEndValue;

        /// <summary>
        /// Bing client object
        /// </summary>
        private static BingPortTypeClient clientValue;
        #endregion

        /// <summary>
        /// Prevents a default instance of the <see cref="ImageResultViewModel" /> class from being created.
        /// </summary>
        private ImageResultViewModel()
        { }

        #region Properties
        /// <summary>
        /// Gets a value indicating whether this instance is loading.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is loading; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoading
        {
            get
            {
                return isLoadingValue;
            }
            private set
            {
                // Change notification is raised only when the value actually differs, so repeated
                // sets do not re-trigger bindings.
                if (isLoadingValue != value)
                {
                    isLoadingValue = value;
                    this.RaiseNotifyPropertyChanged("IsLoading");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [this is a trial version].
        /// </summary>
        /// <value>
        /// <c>true</c> if [this is a trial version]; otherwise, <c>false</c>.
        /// </value>
        public bool IsTrial
        {
            get
            {
                return PhoneConfig.IsTrial;
            }
        }

        /// <summary>
        /// Gets or sets the display images.
        /// </summary>
        /// <value>
        /// The display images.
        /// </value>
        public ObservableCollection<DisplayImageViewModel> DisplayImages
        {
            get
            {
                return displayImagesValue;
            }
            private set
            {
                if (displayImagesValue != value)
                {
                    displayImagesValue = value;
                    this.RaiseNotifyPropertyChanged("DisplayImages");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is end.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is end; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnd
        {
            get
            {
                return isEndValue;
            }
            private set
            {
                if (isEndValue != value)
                {
                    isEndValue = value;
                    this.RaiseNotifyPropertyChanged("IsEnd");
                }
            }
        }

        /// <summary>
        /// Gets the client.
        /// </summary>
        /// <value>
        /// The client.
        /// </value>
        private static BingPortTypeClient Client
        {
            get
            {
                // The client is created lazily once and shared by every search, so handlers
                // attached to it outlive a single request.
                if (clientValue == null)
                    clientValue = new BingPortTypeClient();
                return clientValue;
            }
        }

        /// <summary>
        /// Gets or sets the request.
        /// </summary>
        /// <value>
        /// The request.
        /// </value>
        private SearchRequest Request { get; set; }

        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        /// <value>
        /// The offset.
        /// </value>
        private int Offset { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Searches for images based on the specified search text.
        /// </summary>
        /// <param name="searchText">The search text.</param>
        public void Search(string searchText)
        {
            try
            {
                // Blank or whitespace text returns before Dispose, so the current results stay on
                // screen.
                if (String.IsNullOrWhiteSpace(searchText))
                { // no search text, do not search
                    return;
                }
                // disposing the data from any existing search
                Dispose();

                // IsLoading is set before the call so the page's scroll handler will not start
                // SearchNext while this first page is pending.
                IsLoading = true;
                IsEnd = false;

                // creating request and passing required parameters
                Request = new SearchRequest();
                Request.AppId = SearchConfig.BingApplicationId;
                // The filter text must match an AdultOption name, ignoring case, or Enum.Parse
                // throws and the catch below resets IsLoading.
                Request.Adult = (AdultOption)Enum.Parse(typeof(AdultOption), ImageConfig.Instance.GetFilterValue("Adult:"), true);
                Request.AdultSpecified = true;
                Request.Sources = new SourceType[] { SourceType.Image };

                // append wallpaper to the search text if wallpaper filter is enabled
                if (Convert.ToBoolean(ImageConfig.Instance.GetFilterValue("Wallpaper:")))
                    searchText = searchText.Trim() + " Wallpaper";
                // The query is trimmed again because the text is used untrimmed when the wallpaper
                // filter is off.
                Request.Query = searchText.Trim();

                // creating image request and passing required parameters
                Request.Image = new ImageRequest();
                Request.Image.Filters = ImageConfig.Instance.GetFilters();
                // SearchCompleted treats a page with fewer results than Count as the last page.
                Request.Image.Count = 15;
                Request.Image.CountSpecified = true;
                Request.Image.Offset = 0;
                Request.Image.OffsetSpecified = true;

                // A fresh collection is assigned before the request so results from the completed
                // handler have somewhere to be added.
                DisplayImages = new ObservableCollection<DisplayImageViewModel>();

                // removing existing search handler and adding it again
                Client.SearchCompleted -= SearchCompleted;
                // Removing first keeps exactly one subscription on the shared client; adding alone
                // would run SearchCompleted once per earlier search.
                Client.SearchCompleted += SearchCompleted;
                Client.SearchAsync(Request, Request);
            }
            catch (Exception)
            {
                // Any failure while building the request clears the loading flag before rethrowing
                // so the UI is not stuck in a loading state.
                IsLoading = false;
                throw;
            }
        }

        /// <summary>
        /// Searches the next result.
        /// </summary>
        public void SearchNext()
        {
            // if request object is empty or memory consumption cross limit then do not load next
            if (Request == null || Request.Image == null || !IsMemoryConsumptionInLimit())
                return;

            // Only SearchCompleted clears this flag again, in its finally block.
            IsLoading = true;

            // set the offset to the next page number
            Request.Image.Offset = Request.Image.Offset + Request.Image.Count;
            // With Count 15 the offset steps 0, 15, 30...
            Request.Image.OffsetSpecified = true;

            // The request object is reused, so only the offset differs between pages.
            Client.SearchAsync(Request, Request);
        }

        /// <summary>
        /// Determines whether [is memory consumption in limit].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is memory consumption in limit]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsMemoryConsumptionInLimit()
        {
            // Treat memory usage as a percentage
            double totalMemoryAvailable = Microsoft.Phone.Info.DeviceStatus.ApplicationMemoryUsageLimit / (1024 * 1024);
            // Both values are whole megabytes after integer division before conversion to double,
            // e.g. 90 MB used of 120 MB gives 75%.
            double currentMemoryUsage = Microsoft.Phone.Info.DeviceStatus.ApplicationCurrentMemoryUsage / (1024 * 1024);

            // Current memory consumption as a percentage of the total memory quota available to the app
            double percentageMemoryUsed = (currentMemoryUsage / totalMemoryAvailable) * 100.0;

            // If memory consumption is already at 75% or more stop the search next
            return percentageMemoryUsed < 75;
        }

        /// <summary>
        /// Handles the SearchCompleted event of the Client control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TalnoRix.BingServices.SearchCompletedEventArgs"/> instance containing the event data.</param>
        private void SearchCompleted(object sender, SearchCompletedEventArgs e)
        {
            // A response to an earlier search's request is dropped, so it neither adds to the new
            // results nor clears IsLoading while the new request is pending.
            if (e.UserState != Request)
                return;
            try
            {
                // A cancelled call returns without messages, but the finally block still clears
                // IsLoading.
                if (e.Cancelled)
                { // search has been cancelled
                    return;
                }

                // Network and communication errors are checked before the generic case so the user
                // gets a connection hint instead of a raw message.
                if (e.Error is Microsoft.Phone.Net.NetworkInformation.NetworkException || 
                    e.Error is System.ServiceModel.CommunicationException)
                { // network error show message
                    ShowMessage("Unable to connect to Bing. Check your internet connection.", "Error");
                    return;
                }
                else if (e.Error is TimeoutException)
                { // time out error show message
                    ShowMessage("Response from Bing timed out. Your internet connection might be too slow.", "Error");
                    return;
                }
                else if (e.Error != null)
                { // some error show message
                    ShowMessage(e.Error.Message, "Error");
                    return;
                }

                // An empty page past the last result ends the search; the message is shown only for
                // the first page.
                if (e.Result == null || e.Result.Image == null ||
                    e.Result.Image.Results == null || e.Result.Image.Results.Length == 0)
                { // no results
                    IsEnd = true;
                    if (Request.Image.Offset == 0)
                        ShowMessage("No search results.");
                    return;
                }

                // A short page marks the end so the scroll handler stops requesting more.
                if (e.Result.Image.Results.Length < Request.Image.Count)
                { // end of search
                    IsEnd = true;
                }

                // add each search result to display image
                e.Result.Image.Results.ToList().ForEach(item =>
                {
                    AddDisplayImageViewModel(item);
                });
                // Raised explicitly even though items are added to an ObservableCollection, so
                // bindings on the property itself refresh.
                RaiseNotifyPropertyChanged("DisplayImages");

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs on every path, including error and empty results, so paging is never
                // blocked by a stale flag.
                IsLoading = false;
            }
        }

        /// <summary>
        /// Handles the image load failed event.
        /// </summary>
        /// <param name="item">The item.</param>
        void ImageLoadFailed(DisplayImageViewModel item)
        {
            // Passed to each item as a callback so images that fail to load drop out of the list.
            DisplayImages.Remove(item);          
        }

        #region DisplayImageViewModel

        /// <summary>
        /// Adds the display image view model.
        /// </summary>
        /// <param name="item">The item.</param>
        private void AddDisplayImageViewModel(ImageResult item)
        { // add picture only if it is not a gif
            // GIF results are skipped, so a page can add fewer than the number of results
            // returned.
            if (!item.MediaUrl.ToLower().EndsWith(".gif"))
                DisplayImages.Add(new DisplayImageViewModel(item, ImageLoadFailed));
        }

        #endregion

        /// <summary>
        /// Perform application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Clearing Request makes SearchNext a no-op until the next Search.
            Request = null;
            if (DisplayImages != null)
            { // discard all the display images
                // Each item is disposed before the collection is dropped so per-image resources
                // are released.
                foreach (DisplayImageViewModel image in DisplayImages)
                    image.Dispose();
                DisplayImages = null;
            }
        }

        #endregion
    }
}
