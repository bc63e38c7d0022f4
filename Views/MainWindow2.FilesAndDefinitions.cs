/*
 * Loads and saves the encrypted definitions (sites, formats, plugins and proxies) kept in
 * application settings, opens one file into the model, saves rovers under a chosen name, and
 * reports failures. Each failure is logged through AppActions.DispatchEvent. Where the user must
 * be told, a message is queued on the dispatcher through a small context object that carries the
 * values the message needs. OpenFile checks the path, shows the busy overlay and hands the file to
 * AppActions.OpenTrfFiles. OpenFileContext then moves the result to the UI thread, installs the
 * rovers and activates the file. Both LoadDefinitions() and SaveDefinitions use app.ReleaseNotes
 * as the key source for the stored text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using TelraRix;
using TelraRix.Definition;
using TelraRix.Extension;
using TelraRix.Properties;

namespace Views
{
    public partial class MainWindow2 : MainWindow5
    {
        #region Error Handling

        /// <summary>
        /// The context is filled in before the Application.Current check, so the queued message
        /// later reads the path and owner from this call. A disk-full exception gets its own event
        /// code (2073) and message; any other exception gets 2052 and the general load message.
        /// </summary>
        private void HandleLoadError(bool isStartup, Exception ex, string path)
        {
            SearchPathContext context = new SearchPathContext();
            context.Path = path;
            context.Owner = this;

            if (Application.Current == null)
                return;

            // OpenFileContext passes its Flag here as isStartup. When it is false, the failure is
            // only logged at Debug level and the user sees nothing.
            if (!isStartup)
            {
                AppActions.DispatchEvent(new Event(2031, TrackerData.DecodeString2(306486508), EventLevels.Debug,
                                                   TrackerData.DecodeString3(361327449),
                                                   TrackerData.DecryptString3(1354512690), null, ex, null, null, null,
                                                   null), false, false, true);
                return;
            }

            if (AppActions.IsDiskFullException(ex))
            {
                AppActions.DispatchEvent(new Event(2073, TrackerData.DecryptString3(1354512691), EventLevels.Error,
                                                   TrackerData.DecodeString4(1906302331),
                                                   TrackerData.DecryptString2(1140769769), null, ex, null, null, null,
                                                   null), false, false, true);

                // BeginInvoke queues the message, so it appears after the current dispatcher work
                // has finished rather than in the middle of it.
                if (Application.Current != null)
                    Application.Current.Dispatcher.BeginInvoke(new Action(context.ShowDiskFullError), new object[0]);
            }
            else
            {
                AppActions.DispatchEvent(new Event(2052, TrackerData.DecryptString2(1140769782), EventLevels.Error,
                                                   TrackerData.DecryptString(747579751),
                                                   TrackerData.DecryptString4(481311792), null, ex, null, null, null,
                                                   null), false, false, true);

                if (Application.Current != null)
                    Application.Current.Dispatcher.BeginInvoke(new Action(context.ShowLoadError), new object[0]);
            }
        }

        /// <summary>
        /// Follows the same disk-full versus other split as HandleLoadError, but every call shows a
        /// message, because there is no startup flag. Only the non-disk-full event appends detail
        /// to its status text. For example, detail "x.trf" gives that event's status text plus
        /// "x.trf". Both queued messages append the detail.
        /// </summary>
        public void HandleDispatchError(Exception ex, string detail)
        {
            DispatchErrorContext context = new DispatchErrorContext();
            context.Detail = detail;
            context.Owner = this;

            if (Application.Current == null)
                return;

            if (AppActions.IsDiskFullException(ex))
            {
                AppActions.DispatchEvent(new Event(2072, TrackerData.DecodeString3(361327218), EventLevels.Error,
                                                   TrackerData.DecryptString2(1140769479),
                                                   TrackerData.DecodeString4(1906302384), null, ex, null, null, null,
                                                   null), false, false, true);

                if (Application.Current != null)
                    Application.Current.Dispatcher.BeginInvoke(new Action(context.ShowDiskFullError), new object[0]);
            }
            else
            {
                AppActions.DispatchEvent(new Event(2074, TrackerData.DecodeString4(1906302383), EventLevels.Error,
                                                   TrackerData.DecryptString4(481312048),
                                                   TrackerData.DecryptString(747579511) + context.Detail, null, ex,
                                                   null, null, null, null), false, false, true);

                if (Application.Current != null)
                    Application.Current.Dispatcher.BeginInvoke(new Action(context.ShowError), new object[0]);
            }
        }

        #endregion

        #region Load Settings

        /// <summary>
        /// Set just before CheckForUpdates starts and cleared in its callback. While it is set,
        /// another call to LoadDefinitions(onComplete) returns at once, and that caller's
        /// onComplete is never invoked.
        /// </summary>
        private bool loadingDefinitions;

        /// <summary>
        /// While no site or format definitions are loaded, fetches them from the server (one
        /// request at a time); onComplete gets the outcome. With definitions loaded it is told of
        /// success at once.
        /// </summary>
        public void LoadDefinitions(QuickDelegate onComplete)
        {
            TelraRixApp app = (TelraRixApp)Application.Current;
            // Both sites and formats must be non-null and non-empty to count as loaded; plugins
            // and proxies are not checked. Calling onComplete(null) reports success with no error.
            if (app.SearchSites != null && app.SearchSites.Count > 0 && app.FormatEndings != null && app.FormatEndings.Count > 0)
            {
                if (onComplete != null)
                    onComplete(null);
                return;
            }
            if (loadingDefinitions)
                return;
            loadingDefinitions = true;
            CheckForUpdates(true, this, null, true, error =>
            {
                // The flag is cleared before onComplete runs, so onComplete can call
                // LoadDefinitions again without being ignored.
                loadingDefinitions = false;
                if (onComplete != null)
                    onComplete(error);
            });
        }

        /// <summary>
        /// Restores definitions from the settings store without using the network. With no stored
        /// text, it returns and leaves the app's lists as they were.
        /// </summary>
        public void LoadDefinitions()
        {
            TelraRixApp app = (TelraRixApp) Application.Current;

            //load trackers
            string definitionsstr = Settings.Default.Definitions;
            if (string.IsNullOrEmpty(definitionsstr))
                return;

            // Stored text containing this marker is discarded. The setting is cleared and saved,
            // so later loads find nothing and return at the empty check above.
            if (definitionsstr.SafeContains(TrackerData.DecodeString5(30271608), true))
            {
                Settings.Default.Definitions = null;
                AppActions.SaveSettings();
                return;
            }

            try
            {
                // SaveDefinitions encrypts with the same app.ReleaseNotes and the same 2 and 256
                // arguments. If this decryption fails, the stored value is left in place and only
                // a Debug event is logged.
                definitionsstr = CryptoHelper.DecryptAes(definitionsstr, app.ReleaseNotes,
                                                      TrackerData.DecryptString2(1140769783),
                                                      TrackerData.DecodeString4(1906302382), 2,
                                                      TrackerData.DecryptString4(481311793), 256);
            }
            catch (Exception ex)
            {
                AppActions.DispatchEvent(new Event(2068, TrackerData.DecodeString4(1906302381), EventLevels.Debug,
                                                   TrackerData.DecryptString4(481312048),
                                                   TrackerData.DecryptString(747579504),
                                                   TrackerData.DecryptString4(481311790), ex, null, null, null, null),
                                         false, false, true);
                return;
            }

            Definitions definitions = null;

            try
            {
                definitions = definitionsstr.DeserializeFromString<Definitions>();
            }
            catch (Exception ex)
            {
                AppActions.DispatchEvent(new Event(2086, TrackerData.DecodeString(1703543883), EventLevels.Debug,
                                                   TrackerData.DecodeString5(30271862),
                                                   TrackerData.DecodeString2(306486509),
                                                   TrackerData.DecodeString5(30271611), ex, null, null, null, null),
                                         true, false, true);
                return;
            }

            // Each list is replaced only when its section is non-null, so a missing section keeps
            // the app's current value. SyncSitesToApplication runs once, after all four lists are
            // assigned.
            if (definitions != null)
            {
                if (definitions.Sites != null)
                    app.SearchSites = definitions.Sites;

                if (definitions.Formats != null)
                    app.FormatEndings = definitions.Formats;

                if (definitions.Plugins != null)
                    app.PluginSites = definitions.Plugins;

                if (definitions.Proxies != null)
                    app.ProxySites = definitions.Proxies;

                AppActions.SyncSitesToApplication();
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Writes the app's four current lists back to settings. With now true, success is logged
        /// at Information level and an outer failure also shows a notice. With now false, both
        /// outcomes are logged at Debug level only.
        /// </summary>
        public void SaveDefinitions(bool now)
        {
            TelraRixApp app = (TelraRixApp) Application.Current;

            // Without ReleaseNotes there is no key to encrypt with, so nothing is saved and
            // nothing is logged.
            if (string.IsNullOrEmpty(app.ReleaseNotes))
                return;

            try
            {
                Definitions definition = new Definitions
                                             {
                                                 Sites = app.SearchSites,
                                                 Formats = app.FormatEndings,
                                                 Plugins = app.PluginSites,
                                                 Proxies = app.ProxySites
                                             };

                string definitions = definition.SerializeToString<Definitions>();

                try
                {
                    definitions = CryptoHelper.EncryptAes(definitions, app.ReleaseNotes,
                                                       TrackerData.DecodeString6(2142989990),
                                                       TrackerData.DecodeString(1703544172), 2,
                                                       TrackerData.DecodeString5(30271610), 256);
                }
                catch (Exception ex)
                {
                    // An encryption failure is caught here and returns before settings are
                    // touched, so the previously stored definitions stay intact. The outer catch
                    // never sees this failure.
                    AppActions.DispatchEvent(new Event(2094, TrackerData.DecodeString(1703543880), EventLevels.Debug,
                                                       TrackerData.DecodeString5(30271862),
                                                       TrackerData.DecodeString2(306486510), null, ex, null, null,
                                                       null, TrackerData.DecodeString2(306486511)),
                                             true, false, true);
                    return;
                }

                // Save the application settings.
                Settings.Default.Definitions = definitions;
                // The outer catch covers failures in serialization, in storing the setting and in
                // SaveSettings.
                AppActions.SaveSettings();

                if (now)
                    AppActions.DispatchEvent(new Event(2062, TrackerData.DecodeString(1703543880),
                                                       EventLevels.Information, TrackerData.DecodeString5(30271862),
                                                       TrackerData.DecodeString2(306486496), null, null, null, null,
                                                       null, null), false, false, true);
                else
                    AppActions.DispatchEvent(new Event(2063, TrackerData.DecryptString2(1140769780),
                                                       EventLevels.Debug, TrackerData.DecryptString(747579751),
                                                       TrackerData.DecryptString4(481311791), null, null, null, null,
                                                       null, null), false, false, true);
            }
            catch (Exception ex)
            {
                if (now)
                {
                    AppActions.DispatchEvent(new Event(2064, TrackerData.DecryptString2(1140769780), EventLevels.Error,
                                                       TrackerData.DecryptString(747579751),
                                                       TrackerData.DecryptString4(481311788), null, ex, null, null,
                                                       null, null), true, false, true);

                    if (Application.Current != null)
                        Application.Current.Dispatcher.BeginInvoke(new Action(ShowDefinitionsSaveFailedNotice), new object[0]);
                }
                else
                {
                    AppActions.DispatchEvent(new Event(2065, TrackerData.DecodeString6(2142990212), EventLevels.Debug,
                                                       TrackerData.DecodeString2(306486693),
                                                       TrackerData.DecodeString5(30271605), null, ex, null, null,
                                                       null, null), true, false, true);
                }
            }
        }

        #endregion

        #region Open File

        /// <summary>
        /// The checks run in order: empty path, rejected suffix, required suffix, already open,
        /// then missing file. Each rejection calls callback once and returns. The only return that
        /// skips callback is the one when Application.Current is null.
        /// </summary>
        private void OpenFile(string path, bool flag, Action callback)
        {
            OpenFileContext context = new OpenFileContext();
            context.Path = path;
            context.Flag = flag;
            context.Callback = callback;
            context.Owner = this;

            if (Application.Current == null)
                return;

            if (string.IsNullOrEmpty(path))
            {
                if (callback != null)
                    callback();
                return;
            }

            // The path is lowercased only for the suffix tests; the original path is what gets
            // checked against the open list, checked on disk, logged and opened.
            string directory = path.SafeToLower();

            if (directory != null && directory.EndsWith(TrackerData.DecodeString2(306486497)))
            {
                MessageWindow.Show(this, TrackerData.DecryptString4(481311789), TrackerData.DecryptString(747579505),
                                   MessageBoxImage.Warning, null, null, null, TrackerData.DecodeString6(2142990215),
                                   null, false);
                if (callback != null)
                    callback();
                return;
            }

            if (directory == null || !directory.EndsWith(TrackerData.DecodeString4(1906302380)))
            {
                MessageWindow.Show(this, TrackerData.DecodeString2(306486498), TrackerData.DecodeString5(30271604),
                                   MessageBoxImage.Warning, null, null, null, null, null, false);
                if (callback != null)
                    callback();
                return;
            }

            // A path already in the open list is refused with a warning, so the same file is not
            // loaded twice.
            if (StringExtension.SafeContains(AppActions.LoadOpenList(), path, false))
            {
                MessageWindow.Show(this, TrackerData.DecryptString3(1354512689), TrackerData.DecodeString3(361327221),
                                   MessageBoxImage.Warning, null, null, null, null, null, false);
                if (callback != null)
                    callback();
                return;
            }

            // A missing file is skipped silently, with no message and no event.
            if (!File.Exists(path))
            {
                if (callback != null)
                    callback();
                return;
            }

            AppActions.DispatchEvent(new Event(2033, TrackerData.DecodeString2(306486499), EventLevels.Log,
                                               TrackerData.DecodeString3(361327449),
                                               TrackerData.DecryptString3(1354512688), null, null, null, null, null,
                                               TrackerData.DecryptString3(1354512695) + path), false, false, true);

            // The busy overlay and IsMinimized stay set until OpenFileContext.Apply clears them on
            // the UI thread.
            BusyText.Text = TrackerData.DecodeString4(1906302379);
            BusyGrid.Visibility = Visibility.Visible;
            BusyGrid.Focus();
            ((TelraRixApp) Application.Current).IsMinimized = true;

            AppActions.OpenTrfFiles(new string[] {path}, new OpenTrfFileDelegate(context.OnTrfFileOpened), -1);
        }

        #endregion

        #region Save File

        /// <summary>
        /// The list copy holds the model's current rovers, so changes to app.model.Rovers after
        /// this call do not alter which rovers are passed on. The active file name serves as both
        /// the default and the comparison name.
        /// </summary>
        public void SaveAllRoversAs(bool torrentFile, string data, Action callback)
        {
            TelraRixApp app = (TelraRixApp) Application.Current;
            SaveRoversAs(torrentFile, data, new List<RoverData>(app.model.Rovers), app.GetActiveTrfName(), true,
                        callback);
        }

        public void SaveRoversAs(bool torrentFile, string data, List<RoverData> Rovers, string selectedTracker,
                                bool sync, Action callback)
        {
            if (Application.Current == null)
                return;

            // An empty data value is passed as null.
            string fileName = AppActions.PromptSaveFile(selectedTracker, string.IsNullOrEmpty(data) ? null : data);

            if (sync)
            {
                // Choosing a different name makes the new file the open, active one before saving.
                // For example, with selectedTracker "a" and chosen name "b": "a" is removed from
                // the open list, "b" is added and activated, and the rovers are saved to "b".
                if (fileName != selectedTracker)
                {
                    AppActions.RemoveOpenItem(selectedTracker);
                    AppActions.AddOpenItem(fileName);
                    ((TelraRixApp) Application.Current).ActivateTrf(fileName);
                    SaveRoversToFile(torrentFile, true, Rovers, fileName, sync, callback, false);
                    return;
                }

                // When the same name comes back and this is not a torrent file, a Yes answer
                // prompts again with the returned name as the new default. Each Yes adds one level
                // of recursion. Any other answer just calls callback.
                if (!torrentFile &&
                    MessageWindow.ShowDialog(this, TrackerData.DecodeString4(1906302378),
                                             TrackerData.DecryptString2(1140769781), MessageBoxImage.Question,
                                             MessageBoxButton.YesNo, MessageBoxResult.Yes, null, null, null, false) ==
                    MessageResult.Yes)
                {
                    SaveRoversAs(torrentFile, data, Rovers, fileName, sync, callback);
                    return;
                }

                if (callback != null)
                    callback();
                return;
            }

            // Without sync, the open list and the active file are left unchanged. Rovers are saved
            // only when the returned name differs; otherwise only callback runs.
            if (fileName != selectedTracker)
            {
                SaveRoversToFile(torrentFile, true, Rovers, fileName, sync, callback, false);
                return;
            }

            if (callback != null)
                callback();
        }


        #region Callback state

        /// <summary>
        /// Holds the detail and owner from one HandleDispatchError call, so the message queued on
        /// the dispatcher shows that call's values when it runs later.
        /// </summary>
        private sealed class DispatchErrorContext
        {
            public MainWindow2 Owner;
            public string Detail;

            // Each message shows the status message and source of the event HandleDispatchError
            // has just dispatched for the same case.
            public void ShowDiskFullError()
            {
                // By the time the dispatcher runs this, the app or its main window may be gone; in
                // that case no message is shown.
                if (Application.Current == null || Application.Current.MainWindow == null)
                    return;
                MessageWindow.Show(Owner, TrackerData.DecodeString4(1906302384) + Detail, TrackerData.DecryptString2(1140769479), MessageBoxImage.Error, null, null, null, null, null, false);
            }

            public void ShowError()
            {
                if (Application.Current == null || Application.Current.MainWindow == null)
                    return;
                MessageWindow.Show(Owner, TrackerData.DecryptString(747579511) + Detail, TrackerData.DecryptString4(481312048), MessageBoxImage.Error, null, null, null, null, null, false);
            }
        }

        /// <summary>
        /// The state of OpenFile: once the file is parsed (on a pool thread), its rovers become
        /// the model and the file the active one, on the UI thread.
        /// </summary>
        private sealed class OpenFileContext
        {
            /// <summary>
            /// Owner is used to hide its busy overlay, to report errors through HandleLoadError and
            /// to sync the list selection.
            /// </summary>
            public MainWindow2 Owner;
            public string Path;
            /// <summary>
            /// Passed to HandleLoadError as isStartup; it decides whether a failed open shows a
            /// message or is only logged.
            /// </summary>
            public bool Flag;
            public Action Callback;

            /// <summary>
            /// The rovers and exception are captured in the lambda for Apply. If
            /// Application.Current is null, Apply never runs and Callback is never called.
            /// </summary>
            public void OnTrfFileOpened(List<RoverData> rovers, Exception ex)
            {
                if (Application.Current != null)
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => Apply(rovers, ex)));
            }

            private void Apply(List<RoverData> rovers, Exception ex)
            {
                // Returning here leaves the busy overlay visible and Callback uncalled.
                if (Application.Current == null || Application.Current.MainWindow == null)
                    return;
                TelraRixApp app = (TelraRixApp)Application.Current;
                // The overlay is hidden on every outcome that gets past the check above, whether
                // error, empty result or success.
                Owner.BusyGrid.Visibility = Visibility.Collapsed;
                if (ex != null)
                {
                    Owner.HandleLoadError(Flag, ex, Path);
                }
                else if (rovers != null && rovers.Count > 0)
                {
                    // The model's collection is replaced by a new ObservableCollection rather than
                    // edited in place. A null or empty result with no error leaves the model and
                    // the active file unchanged.
                    app.model.Rovers = new System.Collections.ObjectModel.ObservableCollection<RoverData>(rovers);
                    // Results get their Parent while IsMinimized is still set; the startup
                    // scoring pass runs once it is cleared and the file is active, since the pass
                    // stops when the active file's name changes.
                    AppActions.InitializeRovers();
                    app.IsMinimized = false;
                    // The previously active file leaves the open list, as in SaveRoversAs.
                    AppActions.RemoveOpenItem(app.GetActiveTrfName());
                    app.ActivateTrf(Path);
                    AppActions.AddOpenItem(Path);
                    AppActions.QueueBackgroundUpdate();
                    Owner.SyncListSelectionFromGrid();
                }
                // Cleared again here because the error and empty-result paths do not pass through
                // the assignment above.
                app.IsMinimized = false;
                // Runs once for every outcome that reaches this point, including after a load
                // error has been reported.
                if (Callback != null)
                    Callback();
            }
        }

        #endregion

        #endregion
    }
}
