using System.IO.IsolatedStorage;
using System.Windows;
using Microsoft.Phone.Info;

namespace TalnoRix.Config
{
    /// <summary>
    /// Contain configuaration details about Bing
    /// </summary>
    class SearchConfig
    {
        /// <summary>
        /// Gets the Bing application id.
        /// </summary>
        /// <value>
        /// The Bing application id.
        /// </value>
        public static string BingApplicationId
        {
            get
            {
                // The id is read from the phone configuration resources by key, so the request
                // cannot be built if that resource is absent.
                return PhoneConfig.GetResourceValue("BingApplicationId");
            }
        }
    }
}
