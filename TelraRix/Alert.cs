/*
 * Holds the notification settings for one alert (email, popup or tray popup, and the target
 * address) together with the object that raised it. The static helpers each forward to a single
 * call: reading the current thread, reading a registry value with a fallback, and reading the
 * Version inside a Version2.
 */
using System.Windows;
using System.Windows.Controls;

using TelraRix.Extension;

namespace TelraRix
{
    public class Alert
    {
        /// <summary>
        /// All three delivery flags start false, so a new alert notifies nothing until a caller
        /// turns one on.
        /// </summary>
        public bool EmailAlert = false;
        public bool PopupAlert = false;
        public bool TrayPopupAlert = false;
        public string EmailAddress;
        public object ObjectThatCausedAlert;

        /// <summary>
        /// Initializes a new instance of the Alert class
        /// </summary>
        /// <param name="objectThatCausedAlert">The object that caused the alert.</param>
        public Alert(object objectThatCausedAlert)
        {
            ObjectThatCausedAlert = objectThatCausedAlert;
        }

        internal static global::System.Threading.Thread GetCurrentThread(int key1, int key2)
        {
            return global::System.Threading.Thread.CurrentThread;
        }

        /// <summary>
        /// GetValue returns defaultValue when name is absent under key, and a null key throws
        /// before any lookup.
        /// </summary>
        internal static object GetRegistryValue(global::Microsoft.Win32.RegistryKey key, string name, object defaultValue, int key1, int key2)
        {
            return key.GetValue(name, defaultValue);
        }

        internal static global::System.Version GetVersion(global::TelraRix.Definition.Version2 version, int key1, int key2)
        {
            return version.Version;
        }
    }
}
