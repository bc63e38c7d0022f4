/*
 * Resolves which browser to use and where its executable lives, then passes URLs to OpenInBrowser.
 * TryGetBrowserPath chooses a path for each browser in a fixed order: an explicit argument, then
 * the path stored in Settings.Default, then a location built from a per-user folder. It can
 * optionally write the result back to settings. GetDefaultBrowser reads the stored choice and,
 * when no specific browser is named, matches GetDefaultBrowserPath against each browser's resolved
 * path. GetBrowserExecutable and ParseBrowser map between Browsers values and strings from
 * TrackerData, and both throw for anything they do not recognise.
 */
using System;
using System.IO;
using TelraRix;
using TelraRix.Extension;
using TelraRix.Properties;

namespace Views
{
    public static partial class AppActions
    {
        /// <summary>
        /// Return true if an executable path has been found for the browser
        /// </summary>
        /// <param name="browserSetting">Desired browser</param>
        /// <param name="executablePath">Browser executable path</param>
        /// <param name="defaultBrowser">Path used before the stored and the installed one</param>
        /// <param name="save">Store the found path in the settings</param>
        /// <returns></returns>
        public static bool TryGetBrowserPath(Browsers browserSetting, out string executablePath, string defaultBrowser, bool save)
        {
            // An out parameter must be assigned on every path. Starting at null is what makes the
            // method return false when no candidate applies.
            executablePath = null;

            // Browsers values without a case here, such as SystemDefault, skip the switch with
            // executablePath still null, so the method returns false.
            switch (browserSetting)
            {
                case Browsers.Chrome:
                    {
                        // A non-empty defaultBrowser wins with no File.Exists check. A stored
                        // setting is used only if that file still exists. Otherwise a location
                        // under LocalApplicationData and then one under GetHomeVariable are
                        // probed.
                        if (!string.IsNullOrEmpty(defaultBrowser)) executablePath = defaultBrowser;
                        else if (!string.IsNullOrEmpty(Settings.Default.Chrome) && File.Exists(Settings.Default.Chrome)) executablePath = Settings.Default.Chrome;
                        else if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + TrackerData.DecryptString(747579787))) executablePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + TrackerData.DecryptString4(481312229);
                        else if (File.Exists(GetHomeVariable() + TrackerData.DecryptString3(1354512636))) executablePath = GetHomeVariable() + TrackerData.DecodeString6(2142989908);

                        // Saving happens whenever any candidate was chosen, including a
                        // defaultBrowser argument stored exactly as given.
                        if (!string.IsNullOrEmpty(executablePath) && save)
                        {
                            Settings.Default.Chrome = executablePath;
                            // Settings are written once per successful lookup. GetDefaultBrowser
                            // passes save as false, so its probing never changes stored settings.
                            SaveSettings();
                        }
                        break;
                    }

                // Uses the same order as Chrome, but only one installed location, under
                // GetHomeVariable, is probed after the stored setting.
                case Browsers.Firefox:
                    {
                        if (!string.IsNullOrEmpty(defaultBrowser)) executablePath = defaultBrowser;
                        else if (!string.IsNullOrEmpty(Settings.Default.Firefox) && File.Exists(Settings.Default.Firefox)) executablePath = Settings.Default.Firefox;
                        else if (File.Exists(GetHomeVariable() + TrackerData.DecodeString(1703544221))) executablePath = GetHomeVariable() + TrackerData.DecryptString2(1140769286);

                        if (!string.IsNullOrEmpty(executablePath) && save)
                        {
                            Settings.Default.Firefox = executablePath;
                            SaveSettings();
                        }
                        break;
                    }

                case Browsers.Opera:
                    {
                        if (!string.IsNullOrEmpty(defaultBrowser)) executablePath = defaultBrowser;
                        else if (!string.IsNullOrEmpty(Settings.Default.Opera) && File.Exists(Settings.Default.Opera)) executablePath = Settings.Default.Opera;
                        else if (File.Exists(GetHomeVariable() + TrackerData.DecodeString4(1906302355))) executablePath = GetHomeVariable() + TrackerData.DecodeString2(306486619);

                        if (!string.IsNullOrEmpty(executablePath) && save)
                        {
                            Settings.Default.Opera = executablePath;
                            SaveSettings();
                        }
                        break;
                    }
                case Browsers.IE:
                    {
                        if (!string.IsNullOrEmpty(defaultBrowser)) executablePath = defaultBrowser;
                        else if (!string.IsNullOrEmpty(Settings.Default.IE) && File.Exists(Settings.Default.IE)) executablePath = Settings.Default.IE;
                        else if (File.Exists(GetHomeVariable() + TrackerData.DecodeString5(30271911))) executablePath = GetHomeVariable() + TrackerData.DecryptString(747579780);

                        if (!string.IsNullOrEmpty(executablePath) && save)
                        {
                            Settings.Default.IE = executablePath;
                            SaveSettings();
                        }
                        break;
                    }
                case Browsers.Safari:
                    {
                        if (!string.IsNullOrEmpty(defaultBrowser)) executablePath = defaultBrowser;
                        else if (!string.IsNullOrEmpty(Settings.Default.Safari) && File.Exists(Settings.Default.Safari)) executablePath = Settings.Default.Safari;
                        else if (File.Exists(GetHomeVariable() + TrackerData.DecryptString4(481312226))) executablePath = GetHomeVariable() + TrackerData.DecodeString3(361327520);

                        if (!string.IsNullOrEmpty(executablePath) && save)
                        {
                            Settings.Default.Safari = executablePath;
                            SaveSettings();
                        }
                        break;
                    }
            }

            // True only means a non-empty string was chosen. Only the stored-setting and probed
            // branches have checked that the file exists.
            return !string.IsNullOrEmpty(executablePath);

        }

        /// <summary>
        /// Maps each Browsers value to a TrackerData string. GetDefaultBrowser compares the stored
        /// Browser setting with the string returned here for SystemDefault.
        /// </summary>
        public static string GetBrowserExecutable(Browsers browser)
        {
            switch (browser)
            {
                case Browsers.Chrome: { return TrackerData.DecryptString2(1140769287); }
                case Browsers.Firefox: { return TrackerData.DecryptString2(1140769284); }
                case Browsers.IE: { return TrackerData.DecryptString2(1140769285); }
                case Browsers.Opera: { return TrackerData.DecryptString2(1140769282); }
                case Browsers.Safari: { return TrackerData.DecryptString2(1140769283); }
                case Browsers.SystemDefault: { return TrackerData.DecryptString2(1140769280); }
            }

            // Reached only for a value outside the listed cases, for example an integer cast to
            // Browsers that matches no member.
            throw new Exception(TrackerData.DecryptString(747579781));
        }

        /// <summary>
        /// Compares the input exactly, with case, against one TrackerData string per browser. A
        /// null input or any unmatched text reaches the throw.
        /// </summary>
        public static Browsers ParseBrowser(string value)
        {
            if (value == TrackerData.DecryptString3(1354512611)) return Browsers.Chrome;
            else if (value == TrackerData.DecodeString3(361327523)) return Browsers.Firefox;
            else if (value == TrackerData.DecryptString3(1354512610)) return Browsers.IE;
            else if (value == TrackerData.DecodeString3(361327522)) return Browsers.Opera;
            else if (value == TrackerData.DecryptString3(1354512609)) return Browsers.Safari;
            else if (value == TrackerData.DecodeString3(361327525)) return Browsers.SystemDefault;

            throw new Exception(TrackerData.DecodeString2(306486620));
        }

        /// <summary>
        /// Any stored value other than the three "no specific browser" forms must be an exact
        /// Browsers member name, or Enum.Parse in the final else throws.
        /// </summary>
        public static Browsers GetDefaultBrowser(bool useSystemDefaults = true)
        {
            // An empty setting, the SystemDefault string from GetBrowserExecutable, or the enum
            // name SystemDefault all mean no specific browser was chosen.
            if (string.IsNullOrEmpty(Settings.Default.Browser)
                || Settings.Default.Browser == GetBrowserExecutable(Browsers.SystemDefault)
                || Settings.Default.Browser == Browsers.SystemDefault.ToString())
            {
                // When useSystemDefaults is false, the system lookup is skipped and SystemDefault
                // is returned directly.
                if (useSystemDefaults)
                {
                    string path = GetDefaultBrowserPath();
                    string executablePath = null;

                    // Chrome, Firefox and Opera match when their resolved executable sits in the
                    // same directory as the system default path. The directory strings are
                    // compared exactly, with case. For example, two different file names in one
                    // folder still match.
                    if (TryGetBrowserPath(Browsers.Chrome, out executablePath, null, false) && Path.GetDirectoryName(executablePath) == Path.GetDirectoryName(path)) return Browsers.Chrome;
                    if (TryGetBrowserPath(Browsers.Firefox, out executablePath, null, false) && Path.GetDirectoryName(executablePath) == Path.GetDirectoryName(path)) return Browsers.Firefox;
                    if (TryGetBrowserPath(Browsers.Opera, out executablePath, null, false) && Path.GetDirectoryName(executablePath) == Path.GetDirectoryName(path)) return Browsers.Opera;
                    // IE and Safari instead require the whole path to match, with case ignored
                    // through SafeToLower on both sides.
                    if (TryGetBrowserPath(Browsers.IE, out executablePath, null, false) && StringExtension.SafeToLower(executablePath) == StringExtension.SafeToLower(path)) return Browsers.IE;
                    if (TryGetBrowserPath(Browsers.Safari, out executablePath, null, false) && StringExtension.SafeToLower(executablePath) == StringExtension.SafeToLower(path)) return Browsers.Safari;
                }

                // Also reached when none of the probed browsers matches the system path, so
                // callers get SystemDefault rather than an exception.
                return Browsers.SystemDefault;
            }
            else return (Browsers)Enum.Parse(typeof(Browsers), Settings.Default.Browser);
        }

        /// <summary>
        /// Always uses the browser resolved from settings or the system, with the system lookup
        /// enabled; the last argument is the only difference from OpenLinkInBrowser.
        /// </summary>
        public static void OpenPageInBrowser(string url)
        {
            OpenInBrowser(url, GetDefaultBrowser(true), true);
        }

        public static void OpenLinkInBrowser(string url)
        {
            // GetDefaultBrowser is evaluated again on each call, so a changed Browser setting
            // applies to the next link opened.
            OpenInBrowser(url, GetDefaultBrowser(true), false);
        }
    }
}
