using System.Windows;
using TalnoRix.ViewModels;

namespace TalnoRix.Pages
{
    public partial class SettingsPage : PhoneApplicationPageBase
    {
        public SettingsPage()
        {
            // DataContext is set before InitializeComponent so the controls bind to the shared
            // settings as soon as they are created.
            DataContext = SettingsViewModel.Instance;
            InitializeComponent();
        }

        private void DefaultsButton_Click(object sender, RoutedEventArgs e)
        {
            SettingsViewModel.Instance.SetDefaultSettings();
        }
    }
}
