using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using NetworkException = Microsoft.Phone.Net.NetworkInformation.NetworkException;

namespace TalnoRix.ViewModels
{
    /// <summary>
    /// Base class for all view models
    /// </summary>
    public class BaseViewModel: INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the notify property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void RaiseNotifyPropertyChanged(string propertyName)
        {
            // The null check skips raising when no binding has subscribed yet.
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        public void ShowMessage(string message, string category = null)
        {
            // The caption is the ApplicationName resource, with " - category" appended only when a
            // non-blank category is given, e.g. "App - Error".
            string caption = Application.Current.Resources["ApplicationName"] + (String.IsNullOrWhiteSpace(category) ? String.Empty : " - " + category);
            // The dialog is modal and shows only an OK button.
            MessageBox.Show(message, caption, MessageBoxButton.OK);
        }
    }
}
