using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using TalnoRix.ViewModels;

namespace TalnoRix.Pages
{
    /// <summary>
    /// Base page that contains the bind able properties that pages can subscribe to
    /// </summary>
    public class PhoneApplicationPageBase : PhoneApplicationPage, INotifyPropertyChanged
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
            // Nothing is raised when no listener is attached.
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
