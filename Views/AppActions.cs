/*
 * Static helpers on the partial AppActions class that read process and machine memory, sort a path
 * into UNC, lettered-drive or other, and read or repair values in the shared Settings.Default
 * store. Failures are mostly absorbed: the memory readers return -1, and the settings reader and
 * UI-thread disposal log through DispatchEvent instead of throwing. AttachSettingsProvider moves
 * every setting onto a PortableSettingsProvider and tries a save. QueueSettingsMigration hands
 * MigrateLegacySettings to the app's worker pool, which rewrites outdated values in
 * Settings.Default and then calls SaveSettings.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using Amib.Threading;
using TelraRix;
using TelraRix.Extension;
using TelraRix.Properties;

namespace Views
{
    public static partial class AppActions
    {
        /// <summary>
        /// Gets the working set of the specified process in bytes.
        /// </summary>
        public static long GetProcessMemory(Process process)
        {
            // Holds the result so the catch can replace it with -1, the sentinel callers see when
            // the platform cannot report a working set.
            long cache;
            try
            {
                // Only PlatformNotSupportedException is caught here; any other exception from
                // reading the property reaches the caller.
                cache = (long) process.WorkingSet64;
            }
            catch (PlatformNotSupportedException)
            {
                cache = -1;
            }
            return cache;
        }

        /// <summary>
        /// Calculates total physical memory.
        /// </summary>
        public static long GetTotalPhysicalMemory()
        {
            // Stays -1 when the query fails, returns nothing, or no object has a usable value,
            // since the empty catch swallows every error.
            long totalMemory = -1;
            try
            {
                // The query text comes from TrackerData; each returned object is checked until one
                // yields a value.
                var query = new ManagementObjectSearcher(TrackerData.DecodeString5(30271969));
                ManagementObjectCollection queryCollection = query.Get();
                foreach (ManagementObject mo in queryCollection)
                {
                    // Objects whose first checked property is null are skipped instead of failing
                    // on ToString below.
                    if (mo[TrackerData.DecodeString4(1906302418)] == null) continue;
                    if (!string.IsNullOrEmpty(mo[TrackerData.DecodeString2(306486552)].ToString().Trim()))
                    {
                        // The property text is parsed as a whole number and multiplied by 1024, so
                        // a reading of 8388608 becomes 8589934592; a non-numeric value throws and
                        // ends in the empty catch with -1.
                        totalMemory = Convert.ToInt64(mo[TrackerData.DecryptString(747579893)].ToString().SafeTrim())*1024;
                        // The first usable object decides the result; later objects are ignored.
                        break;
                    }
                }
            }
            catch
            {
            }
            return totalMemory;
        }

        /// <summary>
        /// Parses the specified path for drive letter or UNC path.
        /// </summary>
        public static string ParsePathLocation(string path, out LocationTypes type)
        {
            string p = default(string);
            // Set before any branch so the out parameter is assigned on every path; a null path
            // throws at StartsWith before reaching a branch.
            type = LocationTypes.Unknown;

            if (path.StartsWith(TrackerData.DecodeString(1703544283)))
            {
                // Keeps everything before the first backslash found from index 2 onward; if no
                // such backslash exists IndexOf gives -1 and Substring throws
                // ArgumentOutOfRangeException.
                p = path.Substring(0, path.IndexOf('\\', 2));
                type = LocationTypes.UncPath;
            }
            else if (Regex.IsMatch(path, TrackerData.DecodeString6(2142989835),
                                   RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant))
            {
                // Keeps the first three characters as the drive root.
                p = path.Substring(0, 3);
                type = LocationTypes.LetteredDrive;
            }
            else
            {
                // Paths matching neither pattern give a null root with type Other.
                p = null;
                type = LocationTypes.Other;
            }
            return p;
        }

        /// <summary>
        /// Gets the TRF torrent information is to be added to.
        /// </summary>
        public static string GetTrfToActivate()
        {
            string tip;

            try
            {
                // Reading the setting can throw; the catch logs it and returns null instead.
                tip = Settings.Default.TrfToActivate;
            }
            catch (Exception ex)
            {
                // Logged as event 2112 at Log level with the exception attached, then null is
                // returned to the caller.
                DispatchEvent(new Event(2112, TrackerData.DecryptString4(481312160), EventLevels.Log,
                                        TrackerData.DecodeString(1703544280), TrackerData.DecodeString6(2142989834),
                                        null, ex, null, null, null, null), true, false, true);
                tip = null;
            }
            return tip;
        }

        /// <summary>
        /// Runs the pending action on the UI thread.
        /// </summary>
        public static void DisposeTrayIconOnUiThread()
        {
            Action action = default(Action);

            try
            {
                // DisposeResources is wrapped in a delegate so the same call can run directly or
                // be marshalled through the dispatcher.
                action = DisposeResources;

                // With no current Application nothing runs and no event is logged.
                if (Application.Current != null)
                {
                    // On the dispatcher thread the action runs at once; otherwise Invoke blocks
                    // until it has run on that thread at Send priority.
                    if (Application.Current.Dispatcher.CheckAccess())
                        action();
                    else
                        Application.Current.Dispatcher.Invoke(action, DispatcherPriority.Send, new object[0]);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one thrown inside DisposeResources, is logged as event
                // 2016 at Debug level and not rethrown.
                DispatchEvent(new Event(2016, TrackerData.DecodeString2(306486553), EventLevels.Debug,
                                        TrackerData.DecodeString3(361327449), null, null, ex, null, null, null, null),
                              true, false, false);
            }
        }

        /// <summary>
        /// Links up the portable settings provider.
        /// </summary>
        public static void AttachSettingsProvider(ApplicationSettingsBase settings)
        {
            var provider = new PortableSettingsProvider();
            // Clearing first leaves the portable provider as the only registered provider.
            settings.Providers.Clear();
            settings.Providers.Add(provider);

            // Each property carries its own Provider reference, so registering alone would not
            // redirect existing settings; the query only casts the untyped collection.
            foreach (SettingsProperty setting in (from SettingsProperty s in settings.Properties select s))
            {
                setting.Provider = provider;
            }

            // Runs after every property points at the new provider, so the save goes through it.
            TrySaveSettings();
        }

        /// <summary>
        /// Queues the settings correction on the worker pool.
        /// </summary>
        public static void QueueSettingsMigration()
        {
            ((TelraRixApp) Application.Current).WorkerPool.QueueWorkItem(
                new WorkItemCallback(MigrateLegacySettings), WorkItemPriority.Lowest);
        }

        /// <summary>
        /// Corrects known bad settings.
        /// </summary>
        public static object MigrateLegacySettings(object state)
        {
            #region Property switchers: moving settings to new ones

            // Moves the old value into Proxy only when Proxy is empty, then clears the old slot so
            // the move happens once; the Proxy remapping further down also sees the moved value.
            if (string.IsNullOrEmpty(Settings.Default.Proxy) && !string.IsNullOrEmpty(Settings.Default.Anonymouse))
            {
                Settings.Default.Proxy = Settings.Default.Anonymouse;
                Settings.Default.Anonymouse = null;
            }
            // Removes exactly one trailing character when the value ends with the checked text; a
            // null Resolution would throw here.
            if (Settings.Default.Resolution.EndsWith(TrackerData.DecryptString4(481312161)))
                Settings.Default.Resolution = Settings.Default.Resolution.Substring(0,Settings.Default.Resolution.Length - 1);
            if (Settings.Default.ResolutionQuick.EndsWith(TrackerData.DecryptString(747579680)))
                Settings.Default.ResolutionQuick = Settings.Default.ResolutionQuick.Substring(0,Settings.Default.ResolutionQuick.Length - 1);

            // Default bad saves to defaults.
            if (Settings.Default.Resolution == TrackerData.DecryptString4(481312158))
                Settings.Default.Resolution = TrackerData.DecodeString2(306486571);
            // Exact-match values are replaced with fixed defaults; other values stay as they are.
            if (Settings.Default.ResolutionQuick == TrackerData.DecodeString2(306486554))
                Settings.Default.ResolutionQuick = TrackerData.DecodeString4(1906302417);

            #endregion

            #region Enforce new defaults

            // Known old labels map to their replacements; any other label not accepted by
            // CategoryLabels falls back to the same default as the last named group.
            if (Settings.Default.Label == TrackerData.DecodeString4(1906302416))
                Settings.Default.Label = TrackerData.DecodeString6(2142989845);
            else if (Settings.Default.Label == TrackerData.DecodeString(1703544281))
                Settings.Default.Label = TrackerData.DecodeString3(361327592);
            else if (Settings.Default.Label == TrackerData.DecryptString3(1354512562))
                Settings.Default.Label = TrackerData.DecryptString(747579894);
            else if (Settings.Default.Label == TrackerData.DecodeString2(306486676)
                     || Settings.Default.Label == TrackerData.DecryptString2(1140769406)
                     || Settings.Default.Label == TrackerData.DecodeString6(2142989844))
                Settings.Default.Label = TrackerData.DecryptString3(1354512468);
            else if (!CategoryLabels.SafeContains(Settings.Default.Label, true))
                Settings.Default.Label = TrackerData.DecryptString3(1354512468);

            // Same pattern as Label: three named old values, one group sharing a replacement, and
            // any label CategoryLabels does not accept falls back to that group's replacement.
            if (Settings.Default.QuickSearchLabel == TrackerData.DecryptString3(1354512561))
                Settings.Default.QuickSearchLabel = TrackerData.DecryptString(747579895);
            else if (Settings.Default.QuickSearchLabel == TrackerData.DecryptString4(481312159))
                Settings.Default.QuickSearchLabel = TrackerData.DecodeString2(306486555);
            else if (Settings.Default.QuickSearchLabel == TrackerData.DecodeString5(30271968))
                Settings.Default.QuickSearchLabel = TrackerData.DecryptString2(1140769407);
            else if (Settings.Default.QuickSearchLabel == TrackerData.DecodeString6(2142989847)
                     || Settings.Default.QuickSearchLabel == TrackerData.DecodeString3(361327595)
                     || Settings.Default.QuickSearchLabel == TrackerData.DecryptString(747579888))
                Settings.Default.QuickSearchLabel = TrackerData.DecodeString5(30271809);
            else if (!CategoryLabels.SafeContains(Settings.Default.QuickSearchLabel, true))
                Settings.Default.QuickSearchLabel = TrackerData.DecodeString5(30271809);

            // Only two old Action values are remapped; any other value is kept.
            if (Settings.Default.Action == TrackerData.DecodeString5(30271971))
                Settings.Default.Action = TrackerData.DecryptString2(1140769404);
            else if (Settings.Default.Action == TrackerData.DecodeString6(2142989846))
                Settings.Default.Action = TrackerData.DecryptString3(1354512480);

            // A stored closed item is added to the recent list once and then cleared, so later
            // runs do not add it again.
            if (!string.IsNullOrEmpty(Settings.Default.LastTrfClosed))
            {
                AddRecentItem(Settings.Default.LastTrfClosed);
                Settings.Default.LastTrfClosed = null;
            }

            // Three exact old proxy values are swapped for their replacements; anything else is
            // left unchanged.
            if (Settings.Default.Proxy == TrackerData.DecodeString6(2142989841))
                Settings.Default.Proxy = TrackerData.DecryptString3(1354512560);
            else if (Settings.Default.Proxy == TrackerData.DecryptString4(481312156))
                Settings.Default.Proxy = TrackerData.DecodeString2(306486556);
            else if (Settings.Default.Proxy == TrackerData.DecryptString2(1140769405))
                Settings.Default.Proxy = TrackerData.DecodeString(1703544286);

            // Empty values, the system default's executable path and the enum name all become
            // null; a known browser's executable path becomes its enum name, and unmatched paths
            // are kept.
            if (string.IsNullOrEmpty(Settings.Default.Browser)
                || Settings.Default.Browser == GetBrowserExecutable(Browsers.SystemDefault)
                || Settings.Default.Browser == Browsers.SystemDefault.ToString())
            {
                Settings.Default.Browser = null;
            }
            else if (Settings.Default.Browser == GetBrowserExecutable(Browsers.Chrome))
            {
                Settings.Default.Browser = Browsers.Chrome.ToString();
            }
            else if (Settings.Default.Browser == GetBrowserExecutable(Browsers.Firefox))
            {
                Settings.Default.Browser = Browsers.Firefox.ToString();
            }
            else if (Settings.Default.Browser == GetBrowserExecutable(Browsers.Opera))
            {
                Settings.Default.Browser = Browsers.Opera.ToString();
            }
            else if (Settings.Default.Browser == GetBrowserExecutable(Browsers.IE))
            {
                Settings.Default.Browser = Browsers.IE.ToString();
            }
            else if (Settings.Default.Browser == GetBrowserExecutable(Browsers.Safari))
            {
                Settings.Default.Browser = Browsers.Safari.ToString();
            }

            #endregion

            // Saves all changes made above at once; null is returned because the worker pool
            // callback must produce an object.
            SaveSettings();
            return null;
        }
    }
}
