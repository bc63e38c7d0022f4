/*
 * Opens URLs in a browser chosen from settings, builds the search and torrent collections of the
 * app model's rovers, refreshes a search's status on the UI thread, checks whether a string has
 * the shape of an info hash, and starts search runs. Browser launch failures are logged as events,
 * and an error prompt is posted to the dispatcher through one delegate that is created once and
 * then reused. Search runs follow one path: the search is marked IsOut, a log entry is written,
 * and StartSearches is called with a callback object whose OnResults receives the results.
 * ProcessLastSearch hands the rover's last search to UpdateSearchRun.
 */
namespace Views
{
    #region Using Directives
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Threading;
    using TelraRix;
    using TelraRix.Properties;
 
    #endregion

    /// <summary>
    ///     The get torrents method class.
    /// </summary>
    public static partial class AppActions
    {
        // Created once on first use, then reused.
        private static Action deferredAction;

        #region Public Methods

        /// <summary>
        ///     Launchs the url in the browser specified in settings.
        /// </summary>
        /// <param name="url">
        ///     The URL.
        /// </param>
        /// <param name="browser">
        ///     The browser.
        /// </param>
        /// <param name="isPage">
        ///     The is page.
        /// </param>
        public static void OpenInBrowser(string url, Browsers browser, bool isPage)
        {
            // A null or empty URL returns at once, so no process starts and no event is logged.
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            // When the URL contains the given text, part of it is replaced before any browser sees
            // it, so every case below receives the rewritten URL.
            if (MainWindow5.ContainsText(url, TrackerData.DecodeString6(2142990026), true, 318, 261))
            {
                url = NullableBoolToIntConverter.ReplaceSafely(url, TrackerData.DecryptString(747579782), TrackerData.DecryptString4(481312227), true, 993, 933);
            }

            // Gets private property value
            var isPrivate = false;

            // Private mode from settings applies only when isPage is false, so pages always open
            // in a normal window.
            if (!isPage)
            {
                isPrivate = Settings.Default.PrivateMode;
            }

            try
            {
                // Each named browser case checks that its configured executable path is set and
                // exists before starting it with the URL as its argument.
                switch (browser)
                {
                    case (Browsers.Chrome):
                        // If the executable is missing, the saved browser choice is cleared and
                        // the method calls itself with the default browser. The URL is passed as
                        // it is at that point, and the private prefix is added only inside the
                        // nested call.
                        if (string.IsNullOrEmpty(Settings.Default.Chrome) || !File.Exists(Settings.Default.Chrome))
                        {
                            Settings.Default.Browser = null;
                            OpenInBrowser(url, GetDefaultBrowser(true), isPage);
                            break;
                        }

                        // In private mode a prefix is put in front of the URL, and the combined
                        // string is passed to the executable as its argument.
                        if (isPrivate)
                        {
                            url = string.Concat(TrackerData.DecodeString6(2142989911), url);
                        }

                        Process.Start(Settings.Default.Chrome, url);
                        break;
                    case (Browsers.Firefox):
                        if (string.IsNullOrEmpty(Settings.Default.Firefox) || !File.Exists(Settings.Default.Firefox))
                        {
                            Settings.Default.Browser = null;
                            OpenInBrowser(url, GetDefaultBrowser(true), isPage);
                            break;
                        }

                        if (isPrivate)
                        {
                            url = string.Concat(TrackerData.DecodeString5(30271910), url);
                        }

                        Process.Start(Settings.Default.Firefox, url);
                        break;
                    // Safari has no private prefix, so it gets the plain URL even in private mode.
                    case (Browsers.Safari):
                        if (string.IsNullOrEmpty(Settings.Default.Safari) || !File.Exists(Settings.Default.Safari))
                        {
                            Settings.Default.Browser = null;
                            OpenInBrowser(url, GetDefaultBrowser(true), isPage);
                            break;
                        }

                        Process.Start(Settings.Default.Safari, url);
                        break;
                    case (Browsers.Opera):
                        if (string.IsNullOrEmpty(Settings.Default.Opera) || !File.Exists(Settings.Default.Opera))
                        {
                            Settings.Default.Browser = null;
                            OpenInBrowser(url, GetDefaultBrowser(true), isPage);
                            break;
                        }

                        if (isPrivate)
                        {
                            url = string.Concat(TrackerData.DecryptString3(1354512608), url);
                        }

                        Process.Start(Settings.Default.Opera, url);
                        break;
                    case (Browsers.IE):
                        if (string.IsNullOrEmpty(Settings.Default.IE) || !File.Exists(Settings.Default.IE))
                        {
                            Settings.Default.Browser = null;
                            OpenInBrowser(url, GetDefaultBrowser(true), isPage);
                            break;
                        }

                        if (isPrivate)
                        {
                            url = string.Concat(TrackerData.DecryptString2(1140769281), url);
                        }

                        Process.Start(Settings.Default.IE, url);
                        break;
                    // With no known browser, the URL goes to Process.Start by itself. That failure
                    // is caught here with event 9047, so it never reaches the outer handler.
                    default:
                        try
                        {
                            Process.Start(url);
                        }
                        catch (Exception e)
                        {
                            DispatchEvent(new Event(9047, TrackerData.DecodeString3(361327524), EventLevels.Debug, TrackerData.DecryptString2(1140769479), null, null, e, null, null, url, TrackerData.DecryptString4(481312224) + browser), true, false, true);
                            QueueBrowserErrorPrompt();
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the named browser cases are logged as event 9048, so the two
                // event ids show which path failed. The browser value is added to the detail text.
                DispatchEvent(new Event(9048, TrackerData.DecryptString4(481312225), EventLevels.Debug, TrackerData.DecodeString(1703544280), null, null, ex, null, null, url, TrackerData.DecodeString2(306486621) + browser), true, false, true);
                // The prompt is queued rather than shown directly, so this works on whatever
                // thread the launch ran on.
                QueueBrowserErrorPrompt();
            }
        }

        /// <summary>
        ///     Queues the deferred action on the application dispatcher.
        /// </summary>
        public static void QueueBrowserErrorPrompt()
        {
            // Without a running application there is no dispatcher to post to, and the prompt is
            // skipped.
            if (Application.Current == null)
            {
                return;
            }

            // The delegate to ShowTrackerError is built only on the first call and reused for
            // later prompts.
            if (deferredAction == null)
            {
                deferredAction = ShowTrackerError;
            }

            // BeginInvoke posts the call asynchronously, so the caller does not wait for the
            // prompt to be shown.
            Application.Current.Dispatcher.BeginInvoke(deferredAction);
        }

        /// <summary>
        ///     Wires up search and torrent bindings.
        /// </summary>
        public static void InitializeRovers()
        {
            // The guards below stop wiring unless the app, a MainWindow2 main window and a
            // non-empty rover list all exist.
            if (Application.Current == null)
            {
                return;
            }

            if (!(Application.Current.MainWindow is MainWindow2))
            {
                return;
            }

            if (((TelraRixApp)Application.Current).model.Rovers == null)
            {
                return;
            }

            if (((TelraRixApp)Application.Current).model.Rovers.Count <= 0)
            {
                return;
            }

            // populates roversearch lists
            for (var rovers = 0; rovers < ((TelraRixApp)Application.Current).model.Rovers.Count; rovers++)
            {
                // A rover with no search collection gets an empty one and is skipped, because
                // there is nothing in it to wire.
                if (((TelraRixApp)Application.Current).model.Rovers[rovers].RoverSearches == null)
                {
                    ((TelraRixApp)Application.Current).model.Rovers[rovers].RoverSearches = new ObservableCollection<RoverSearch>();
                    continue;
                }

                ((TelraRixApp)Application.Current).model.Rovers[rovers].WireUpRoverSearches();

                // The collection is checked again after WireUpRoverSearches, before its searches
                // are walked.
                if (((TelraRixApp)Application.Current).model.Rovers[rovers].RoverSearches == null)
                {
                    continue;
                }

                if (((TelraRixApp)Application.Current).model.Rovers[rovers].RoverSearches.Count <= 0)
                {
                    continue;
                }

                // populates torrent lists
                for (var searches = 0; searches < ((TelraRixApp)Application.Current).model.Rovers[rovers].RoverSearches.Count; searches++)
                {
                    // A search with no torrent collection gets an empty one instead of being
                    // wired.
                    if (((TelraRixApp)Application.Current).model.Rovers[rovers].RoverSearches[searches].Torrents == null)
                    {
                        ((TelraRixApp)Application.Current).model.Rovers[rovers].RoverSearches[searches].Torrents = new ObservableCollection<TorrentData>();
                        continue;
                    }

                    ((TelraRixApp)Application.Current).model.Rovers[rovers].RoverSearches[searches].WireUpTorrents();
                }
            }
        }

        /// <summary>
        ///     Updates the status of a rover search on the UI thread.
        /// </summary>
        /// <param name="roverSearch">
        ///     The rover search.
        /// </param>
        public static void RefreshSearch(RoverSearch roverSearch)
        {
            // The animator holds the search so the queued completion can reach it later.
            var methodData = new RoverAnimator();
            methodData.Search = roverSearch;

            if (Application.Current == null)
            {
                return;
            }

            // A null search, or one with no Searches, returns without updating its status.
            if (methodData.Search?.Searches == null)
            {
                return;
            }

            // The status is updated on the calling thread. Only the animation is moved to the UI
            // thread.
            methodData.Search.UpdateStatus();
            methodData.OnComplete = methodData.Animate;

            // On the UI thread, Animate runs at once. From any other thread, the animator's
            // InvokeCompletion is queued at Loaded priority.
            if (Application.Current.Dispatcher.CheckAccess())
            {
                methodData.OnComplete();
                return;
            }

            Action deQueSearch = methodData.InvokeCompletion;
            Application.Current.Dispatcher.BeginInvoke(deQueSearch, DispatcherPriority.Loaded);
        }

        /// <summary>
        ///     Determines if string is an info hash.
        /// </summary>
        /// <param name="hash">
        ///     The string to consider as info hash.
        /// </param>
        /// <returns>
        ///     A c# consumable true or false if info hash.
        /// </returns>
        public static bool IsInfoHash(string hash)
        {
            if (string.IsNullOrEmpty(hash))
            {
                return false;
            }

            // Only lengths 32 and 40 can pass. A 39-character string returns false without the
            // regular expression being run.
            if (hash.Length != 32 && hash.Length != 40)
            {
                return false;
            }

            return Regex.IsMatch(hash, TrackerData.DecodeString(1703544226));
        }

        /// <summary>
        ///     Starts getting more torrents for a rover search.
        /// </summary>
        /// <param name="roverSearch">
        ///     The rover search.
        /// </param>
        public static void FetchTorrentData(RoverSearch roverSearch)
        {
            // The callback object keeps the search so its OnResults can handle the results
            // StartSearches delivers.
            var vars = new ResultCallback();
            vars.Search = roverSearch;

            // Only a MainWindow2 main window allows fetching. Any other window makes this a no-op.
            if (!(Application.Current.MainWindow is MainWindow2))
            {
                return;
            }

            // fills collection with torrents
            vars.Search.IsOut = true;
            LogSearchEvent(vars.Search, LogTypes.getMore, null);
            // Unlike UpdateSearchRun, this call passes true for both flags, so it does not depend
            // on the caller.
            StartSearches(vars.Search, true, true, new GetTorrentDataCallBack(vars.OnResults));
        }

        /// <summary>
        ///     Runs the last search of a rover again.
        /// </summary>
        /// <param name="roverData">
        ///     The rover Data.
        /// </param>
        /// <param name="isDone">
        ///     Passed on to the search run.
        /// </param>
        public static void ProcessLastSearch(RoverData roverData, bool isDone)
        {
            if (Application.Current == null)
            {
                return;
            }

            if (roverData == null)
            {
                return;
            }

            if (roverData.RoverSearches == null)
            {
                return;
            }

            if (roverData.RoverSearches.Count <= 0)
            {
                return;
            }

            // The rover's LastRoverSearch is passed on, and UpdateSearchRun does its own null
            // checks on it.
            UpdateSearchRun(roverData.LastRoverSearch, isDone);
        }

        /// <summary>
        ///     Starts a new run of a rover search.
        /// </summary>
        /// <param name="roverSearch">
        ///     The rover search.
        /// </param>
        /// <param name="isDone">
        ///     Passed on to the search run.
        /// </param>
        public static void UpdateSearchRun(RoverSearch roverSearch, bool isDone)
        {
            // The completion object carries the search, the isDone flag and the previous run time
            // to OnResults.
            var vars = new ResultCompletion();
            vars.Search = roverSearch;
            vars.ForceRefresh = isDone;

            if (Application.Current == null)
            {
                return;
            }

            if (vars.Search == null)
            {
                return;
            }

            // A search without a parent rover is not run.
            if (vars.Search.Parent == null)
            {
                return;
            }

            vars.Search.IsOut = true;
            // The log entry's text ends with the ForceRefresh value, as True or False.
            LogSearchEvent(vars.Search, LogTypes.update, string.Concat(TrackerData.DecodeString2(306486622), vars.ForceRefresh.ToString()));
            // The previous DateLastRan is saved before it is overwritten with the current time, so
            // the completion can still see when the search last ran.
            vars.Timestamp = vars.Search.DateLastRan;
            vars.Search.DateLastRan = DateTime.Now;
            ((TelraRixApp)Application.Current).Port++;
            // Each started run first raises the application's Port value by one. The run then
            // starts with the ForceRefresh value passed as the last flag.
            StartSearches(vars.Search, false, vars.ForceRefresh, new GetTorrentDataCallBack(vars.OnResults));
        }

        #endregion
    }
}
