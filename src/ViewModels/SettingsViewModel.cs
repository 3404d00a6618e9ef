/*
 * Settings view model that exposes image search filters as bindable properties, each stored in
 * ImageConfig.Instance under a string key such as "Adult:" or "Size:Width:". Each setter writes
 * only when the value differs, then raises PropertyChanged. The object handles its own
 * PropertyChanged events, so each notification, including the one from SetDefaultSettings, calls
 * Dispose on ImageResultViewModel.Instance. Choosing a preset Size clears the custom width and
 * height. Switching custom size on clears Size and fills width and height from the current content
 * size.
 */
using System;
using TalnoRix.Config;
using Microsoft.Phone.Marketplace;
using System.Windows;

namespace TalnoRix.ViewModels
{
    /// <summary>
    /// This is the view model for SettingsPage
    /// </summary>
    public class SettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// One shared instance, created when the type is first used.
        /// </summary>
        public static SettingsViewModel Instance = new SettingsViewModel();

        static LicenseInformation licenseInfo = new LicenseInformation();

        public SettingsViewModel()
        {
            // Subscribing to its own event ties each settings notification to a Dispose call on
            // the shared result view model.
            PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(SettingsViewModel_PropertyChanged);
        }

        public bool IsTrial
        {
            get
            {
                return PhoneConfig.IsTrial;
            }
        }

        public string AdultFilter
        {
            get { return ImageConfig.Instance.GetFilterValue("Adult:"); }
            set
            {
                // Comparing with the stored value skips both the write and the notification when
                // nothing changed.
                if (AdultFilter != value)
                {
                    ImageConfig.Instance.SetFilterValue("Adult:", value);
                    RaiseNotifyPropertyChanged("AdultFilter");
                }
            }
        }

        public bool ShouldSuffixWallpaper
        {
            // Convert.ToBoolean turns a null stored value into false; the setter stores "True" or
            // "False", which read back unchanged.
            get { return Convert.ToBoolean(ImageConfig.Instance.GetFilterValue("Wallpaper:")); }
            set
            {
                if (ShouldSuffixWallpaper != value)
                {
                    ImageConfig.Instance.SetFilterValue("Wallpaper:", value.ToString());
                    RaiseNotifyPropertyChanged("ShouldSuffixWallpaper");
                }
            }
        }

        public string Aspect
        {
            get { return ImageConfig.Instance.GetFilterValue("Aspect:"); }
            set
            {
                if (Aspect != value)
                {
                    ImageConfig.Instance.SetFilterValue("Aspect:", value);
                    RaiseNotifyPropertyChanged("Aspect");
                }
            }
        }

        public string Size
        {
            get { return ImageConfig.Instance.GetFilterValue("Size:"); }
            set
            {
                if (Size != value)
                {
                    ImageConfig.Instance.SetFilterValue("Size:", value);
                    // Width and Height setters each raise their own notification, so one Size
                    // change can produce up to four notifications and as many Dispose calls.
                    Width = null;
                    Height = null;
                    // The custom size is cleared, so its check box must follow.
                    RaiseNotifyPropertyChanged("IsCustomSize");
                    RaiseNotifyPropertyChanged("Size");
                }
            }
        }

        public int? Height
        {
            get
            {
                int height;
                // A missing or non-numeric stored value gives null; "800" gives 800.
                if (Int32.TryParse(ImageConfig.Instance.GetFilterValue("Size:Height:"), out height))
                {
                    return height;
                }
                return null;
            }
            set
            {
                if (Height != value)
                {
                    // Clearing the height passes null to ImageConfig instead of a string.
                    ImageConfig.Instance.SetFilterValue("Size:Height:", (value == null ? null : value.ToString()));
                    RaiseNotifyPropertyChanged("Height");
                }
            }
        }

        public int? Width
        {
            get
            {
                int width;
                if (Int32.TryParse(ImageConfig.Instance.GetFilterValue("Size:Width:"), out width))
                {
                    return width;
                }
                return null;
            }
            set
            {
                if (Width != value)
                {
                    ImageConfig.Instance.SetFilterValue("Size:Width:", (value == null ? null : value.ToString()));
                    RaiseNotifyPropertyChanged("Width");
                }
            }
        }

        public bool IsCustomSize
        {
            get { return ImageConfig.Instance.IsCustomSize; }
            set
            {
                // The check reads ImageConfig directly, so setting the current state again does
                // nothing.
                if (ImageConfig.Instance.IsCustomSize != value)
                {
                    if (value)
                    {
                        // Size must be cleared first, because its setter nulls Width and Height
                        // when Size had a value, and doing it afterwards would wipe the screen
                        // dimensions set next.
                        Size = null;
                        // Content of 480.0 by 800.0 gives a width of 480 and a height of 800; the
                        // casts truncate any fractional pixels.
                        Width = (int)App.Current.Host.Content.ActualWidth;
                        Height = (int)App.Current.Host.Content.ActualHeight;
                    }
                    else
                    {
                        Width = null;
                        Height = null;
                    }
                    RaiseNotifyPropertyChanged("IsCustomSize");
                }
            }
        }

        public string Color
        {
            get { return ImageConfig.Instance.GetFilterValue("Color:"); }
            set
            {
                if (Color != value)
                {
                    ImageConfig.Instance.SetFilterValue("Color:", value);
                    RaiseNotifyPropertyChanged("Color");
                }
            }
        }

        public string Style
        {
            get { return ImageConfig.Instance.GetFilterValue("Style:"); }
            set
            {
                if (Style != value)
                {
                    ImageConfig.Instance.SetFilterValue("Style:", value);
                    RaiseNotifyPropertyChanged("Style");
                }
            }
        }

        public string Face
        {
            get { return ImageConfig.Instance.GetFilterValue("Face:"); }
            set
            {
                if (Face != value)
                {
                    ImageConfig.Instance.SetFilterValue("Face:", value);
                    RaiseNotifyPropertyChanged("Face");
                }
            }
        }

        public void SetDefaultSettings()
        {
            // ImageConfig resets its own stored filter values.
            ImageConfig.Instance.SetDefaults();
            // An empty name tells the bindings that every property has changed.
            RaiseNotifyPropertyChanged(String.Empty);
        }

        void SettingsViewModel_PropertyChanged(object sender, EventArgs e)
        {
            // Runs for every notification, so a single user change that touches several properties
            // disposes the result view model several times.
            ImageResultViewModel.Instance.Dispose();
        }
    }
}
