using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Media.Imaging;
using TalnoRix.BingServices;

namespace TalnoRix.ViewModels
{
    /// <summary>
    /// View model of one picture of the search results, downloaded as soon as it is created
    /// </summary>
    public class DisplayImageViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Called when the picture fails to load
        /// </summary>
        private Action<DisplayImageViewModel> imageLoadFailed;

        private WebClient client = new WebClient();

        private byte[] imageData;

        private bool isLoadingValue;

        private BitmapImage imageValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayImageViewModel" /> class and starts the download.
        /// </summary>
        /// <param name="imageResult">The Bing image result.</param>
        /// <param name="imageLoadFailed">Called when the picture fails to load.</param>
        public DisplayImageViewModel(ImageResult imageResult, Action<DisplayImageViewModel> imageLoadFailed)
        {
            this.imageLoadFailed = imageLoadFailed;
            FileName = new Uri(imageResult.MediaUrl).Segments.Last();
            IsLoading = true;
            client.DownloadDataCompleted += Client_DownloadDataCompleted;
            client.DownloadDataAsync(new Uri(imageResult.MediaUrl));
        }

        /// <summary>
        /// Gets the file name of the picture, the last segment of its url.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the picture is still downloading.
        /// </summary>
        public bool IsLoading
        {
            get { return isLoadingValue; }
            private set
            {
                isLoadingValue = value;
                RaiseNotifyPropertyChanged("IsLoading");
            }
        }

        /// <summary>
        /// Gets the picture shown in the lists.
        /// </summary>
        public BitmapImage Image
        {
            get { return imageValue; }
            private set
            {
                imageValue = value;
                RaiseNotifyPropertyChanged("Image");
            }
        }

        /// <summary>
        /// Gets the downloaded picture, from its start.
        /// </summary>
        public Stream GetStream()
        {
            return new MemoryStream(imageData, false);
        }

        private void Client_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Cancelled)
                return;
            if (e.Error != null)
            { // the picture could not be loaded
                imageLoadFailed(this);
                return;
            }
            imageData = e.Result;
            BitmapImage image = new BitmapImage();
            image.SetSource(GetStream());
            Image = image;
            IsLoading = false;
        }

        /// <summary>
        /// Stops the download and releases the picture.
        /// </summary>
        public void Dispose()
        {
            client.CancelAsync();
            client.Dispose();
            Image = null;
            imageData = null;
        }
    }
}
