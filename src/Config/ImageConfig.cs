using System;
using System.Linq;

namespace TalnoRix.Config
{
    /// <summary>
    /// Contain the image filters of the search, kept in the phone storage
    /// </summary>
    public class ImageConfig
    {
        /// <summary>
        /// Keys that are sent as Bing image filters; "Adult:" and "Wallpaper:" are not filters
        /// </summary>
        private static readonly string[] FilterKeys = { "Size:", "Size:Height:", "Size:Width:", "Aspect:", "Color:", "Style:", "Face:" };

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static ImageConfig Instance = new ImageConfig();

        private ImageConfig()
        {
            // nothing stored yet, start with the defaults
            if (GetFilterValue("Adult:") == null)
                SetDefaults();
        }

        /// <summary>
        /// Gets a value indicating whether a custom width or height is stored.
        /// </summary>
        public bool IsCustomSize
        {
            get { return GetFilterValue("Size:Width:") != null || GetFilterValue("Size:Height:") != null; }
        }

        /// <summary>
        /// Gets the stored value of a filter, null when none is stored.
        /// </summary>
        /// <param name="key">The filter key, e.g. "Aspect:".</param>
        public string GetFilterValue(string key)
        {
            return PhoneConfig.GetStorageItem<string>(key);
        }

        /// <summary>
        /// Stores the value of a filter; null clears it.
        /// </summary>
        public void SetFilterValue(string key, string value)
        {
            PhoneConfig.SetStorageItem(key, value);
        }

        /// <summary>
        /// Restores the default filters: moderate adult filter, no wallpaper suffix, no image filters.
        /// </summary>
        public void SetDefaults()
        {
            SetFilterValue("Adult:", "Moderate");
            SetFilterValue("Wallpaper:", false.ToString());
            foreach (string key in FilterKeys)
                SetFilterValue(key, null);
        }

        /// <summary>
        /// Gets the image filters of the request, e.g. "Size:Width:480" or "Aspect:Wide".
        /// </summary>
        public string[] GetFilters()
        {
            return FilterKeys.Select(key => new { Key = key, Value = GetFilterValue(key) })
                             .Where(filter => !String.IsNullOrEmpty(filter.Value))
                             .Select(filter => filter.Key + filter.Value).ToArray();
        }
    }
}
