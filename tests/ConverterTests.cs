/*
 * Checks that BoolToVisibilityConverter gives Visible only for true, Collapsed for false and null,
 * and throws NotSupportedException when asked to convert back.
 */
using System;
using System.Windows;
using TalnoRix.Converters;
using Xunit;

namespace TalnoRix.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void OnlyTrueIsVisibleAndThereIsNoWayBack()
        {
            var converter = new BoolToVisibilityConverter();
            Assert.Equal(Visibility.Visible, converter.Convert(true, typeof(Visibility), null, null));
            Assert.Equal(Visibility.Collapsed, converter.Convert(false, typeof(Visibility), null, null));
            // Null is not a bool, yet it still yields Collapsed rather than an exception.
            Assert.Equal(Visibility.Collapsed, converter.Convert(null, typeof(Visibility), null, null));
            Assert.Throws<NotSupportedException>(() => converter.ConvertBack(Visibility.Visible, typeof(bool), null, null));
        }
    }
}
