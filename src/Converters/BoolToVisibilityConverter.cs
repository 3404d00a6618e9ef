namespace TalnoRix.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// This is the converter used to convert the bool value to a visibility
    /// </summary>
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or false maps to Collapsed; only true maps to Visible.
            return (value != null && (bool)value == true) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; two-way bindings through this converter throw.
            throw new NotSupportedException();
        }
    }
}
