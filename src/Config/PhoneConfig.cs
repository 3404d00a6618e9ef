/*
 * Static helpers for the phone app: they report the trial license state, read application
 * resources as strings, read and write typed values in isolated storage settings, and build a
 * prefilled feedback e-mail task.
 */
using Microsoft.Phone.Marketplace;
using Microsoft.Phone.Tasks;
using System;
using System.Windows;
using System.IO.IsolatedStorage;

namespace TalnoRix.Config
{
    public class PhoneConfig
    {
        public static bool IsTrial
        {
            // Reports the trial edition as the marketplace license tells it.
            get { return new LicenseInformation().IsTrial(); }
        }

        public static string GetResourceValue(string key)
        {
            return App.Current.Resources[key].ToString();
        }

        /// <summary>
        /// Returns the stored value only when its runtime type is exactly T, so a missing key, a
        /// null value or any other type gives default(T); a stored int read as long, for example,
        /// returns 0.
        /// </summary>
        public static T GetStorageItem<T>(string key)
        {
            object value;

            IsolatedStorageSettings.ApplicationSettings.TryGetValue<object>(key, out value);

            if (value != null && value.GetType() == typeof(T))
            {
                return (T)value;
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Adds the key or overwrites it, then saves the settings store at once, so each call
        /// writes to isolated storage.
        /// </summary>
        public static void SetStorageItem(string key, object value)
        {
            if (IsolatedStorageSettings.ApplicationSettings.Contains(key))
            {
                IsolatedStorageSettings.ApplicationSettings[key] = value;
            }
            else
            {
                IsolatedStorageSettings.ApplicationSettings.Add(key, value);
            }
            IsolatedStorageSettings.ApplicationSettings.Save();
        }

        /// <summary>
        /// The recipient comes from the FeedbackEmail resource, and the caller must call Show on
        /// the returned task.
        /// </summary>
        public static EmailComposeTask GetFeedbackEmailTask()
        {
            EmailComposeTask emailComposeTask = new EmailComposeTask()
            {
                To = PhoneConfig.GetResourceValue("FeedbackEmail"),
                Subject = "Feedback for TalnoRix",
                Body = "Your feedback is very precious for me. Write your feedback here."
            };
            return emailComposeTask;
        }
    }
}
