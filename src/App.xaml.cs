using System.Windows;
using Microsoft.Phone.Controls;

namespace TalnoRix
{
    public partial class App : Application
    {
        /// <summary>
        /// Gets the root frame of the phone application.
        /// </summary>
        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            InitializeComponent();

            // The host navigates this frame to the start page named in WMAppManifest.xml.
            RootFrame = new PhoneApplicationFrame();
            RootVisual = RootFrame;
        }
    }
}
