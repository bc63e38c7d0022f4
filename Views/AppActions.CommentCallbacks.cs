/*
 * Callback objects that capture a torrent, its details window or a search and carry a result back
 * to the WPF UI. The error and failure handlers wrap the received text in a nested dispatch object
 * and queue it on the application dispatcher with BeginInvoke. Once it runs, the dispatch either
 * disables a tab or hands the text to ParseTrackers, ParseComments or RefreshCommentView. Each
 * queued step first checks that the application and its main window still exist. RoverAnimator
 * drives the main window's search progress bar, and the two result classes forward engine results
 * to MergeSearchResults with different flags.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using TelraRix;

namespace Views
{
    public static partial class AppActions
    {
        private sealed partial class CommentsErrorState
        {
            private sealed partial class CommentsErrorDispatch
            {
                /// <summary>
                /// Handles a loaded details page: disables the files tab on error pages,
                /// otherwise parses trackers and, where both share one page, comments.
                /// </summary>
                public void Run()
                {
                    // Runs from the dispatcher queue, so the window may have closed since the work
                    // was queued; stop quietly in that case.
                    if (Application.Current == null || Application.Current.MainWindow == null)
                        return;

                    DetailsWindow details = Owner.Context;
                    var site = Owner.Torrent.Site;

                    // An empty or null page text counts as a failed load, so the files tab is
                    // switched off.
                    if (string.IsNullOrEmpty(PageUrl))
                    {
                        details.FilesTab.IsEnabled = false;
                        // If the user is on the tab that was just disabled, QueueInitialization is
                        // asked to pick a usable view again.
                        if (details.MainTabs.SelectedItem == (object)details.FilesTab)
                            details.QueueInitialization();
                        return;
                    }

                    // The second pattern is matched only when the first lookup gives a non-empty
                    // string for this site. A match disables the files tab and skips tracker
                    // parsing.
                    if (!string.IsNullOrEmpty(TelraRix.Event.GetPattern(site, 993, 903))
                        && Regex.IsMatch(PageUrl, TelraRix.Event.GetPattern(site, 537, 639),
                            RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant))
                    {
                        details.FilesTab.IsEnabled = false;
                        if (details.MainTabs.SelectedItem == (object)details.FilesTab)
                            details.QueueInitialization();
                    }
                    else if (!string.IsNullOrEmpty(site.RgxTracker))
                    {
                        AppActions.ParseTrackers(Owner.Torrent, details, PageUrl);
                    }

                    // When the comments and trackers URL patterns are equal, the page fetched for
                    // trackers also holds the comments, so it is parsed again with comment index
                    // -1. This runs even when the files tab was disabled above.
                    if (site.CommentsURLPattern == site.TrackersURLPattern)
                        AppActions.ParseComments(Owner.Torrent, details, PageUrl, Owner.PageIndex, -1, Owner.Message);
                }
            }
        }

        /// <summary>
        /// State shared by an ErrorHandler and its ErrorDispatch. Attempt is passed on as
        /// ParseComments' index argument.
        /// </summary>
        private sealed class SearchContext
        {
            public TorrentData Torrent;
            public DetailsWindow Session;
            public int Attempt;
        }

        private sealed class ErrorHandler
        {
            public SearchContext Context;
            public string Source;

            /// <summary>
            /// Can be called off the UI thread. The work is copied into a dispatch object and
            /// queued rather than run here, because it touches WPF controls. The error argument is
            /// not forwarded.
            /// </summary>
            public void HandleError(string message, Exception error)
            {
                var dispatch = new ErrorDispatch();
                // Owner is kept so the dispatch can read Source later, when it passes that to
                // ParseComments.
                dispatch.Owner = this;
                dispatch.Context = Context;
                dispatch.Message = message;

                if (Application.Current != null)
                    Application.Current.Dispatcher.BeginInvoke(new Action(dispatch.Dispatch));
            }

            private sealed class ErrorDispatch
            {
                public ErrorHandler Owner;
                public SearchContext Context;
                public string Message;

                public void Dispatch()
                {
                    if (Application.Current == null || Application.Current.MainWindow == null)
                        return;

                    DetailsWindow details = Context.Session;
                    var site = Context.Torrent.Site;

                    // A null message means nothing was received, so the trackers tab is disabled
                    // and no parsing is attempted.
                    if (Message == null)
                    {
                        details.TrackersTab.IsEnabled = false;
                        if (details.MainTabs.SelectedItem == (object)details.TrackersTab)
                            details.QueueInitialization();
                        return;
                    }

                    // As in Run, a non-empty site pattern gates a regex test of the received text.
                    // A match disables the trackers tab and returns before comment parsing.
                    if (!string.IsNullOrEmpty(TelraRix.Event.GetPattern(site, 221, 187))
                        && Regex.IsMatch(Message, TelraRix.Event.GetPattern(site, 486, 384),
                            RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant))
                    {
                        details.TrackersTab.IsEnabled = false;
                        if (details.MainTabs.SelectedItem == (object)details.TrackersTab)
                            details.QueueInitialization();
                        return;
                    }

                    // Comments are parsed only when the site defines a comment regex; otherwise
                    // the message is dropped.
                    if (!string.IsNullOrEmpty(site.RgxComment))
                        AppActions.ParseComments(Context.Torrent, details, Message, Context.Attempt, -1, Owner.Source);
                }
            }
        }

        /// <summary>
        /// Label, Index and Kind are forwarded unchanged to the comment routines. Kind also selects
        /// how a null message is handled.
        /// </summary>
        private sealed class FailureHandler
        {
            public string Label;
            public TorrentData Torrent;
            public DetailsWindow Session;
            public int Index;
            public int Kind;

            public void HandleFailure(string message, Exception error)
            {
                var dispatch = new FailureDispatch();
                dispatch.Owner = this;
                dispatch.Message = message;

                if (Application.Current != null)
                    Application.Current.Dispatcher.BeginInvoke(new Action(dispatch.Execute));
            }

            private sealed class FailureDispatch
            {
                public FailureHandler Owner;
                public string Message;

                public void Execute()
                {
                    if (Application.Current == null || Application.Current.MainWindow == null)
                        return;

                    DetailsWindow details = Owner.Session;
                    var site = Owner.Torrent.Site;

                    if (Message == null)
                    {
                        // For any Kind other than 1, a null message refreshes the comment view
                        // using the current item count of CommentsList. Kind 1 instead disables
                        // the trackers tab.
                        if (Owner.Kind != 1)
                        {
                            AppActions.RefreshCommentView(Owner.Torrent, details, Message, Owner.Index, Owner.Kind,
                                details.CommentsList.Items.Count, Owner.Label);
                            return;
                        }

                        details.TrackersTab.IsEnabled = false;
                        if (details.MainTabs.SelectedItem == (object)details.TrackersTab)
                            details.QueueInitialization();
                        return;
                    }

                    if (!string.IsNullOrEmpty(TelraRix.Event.GetPattern(site, 513, 615))
                        && Regex.IsMatch(Message, TelraRix.Event.GetPattern(site, 234, 140),
                            RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant))
                    {
                        details.TrackersTab.IsEnabled = false;
                        if (details.MainTabs.SelectedItem == (object)details.TrackersTab)
                            details.QueueInitialization();
                        return;
                    }

                    // Unlike ErrorDispatch, the handler's own Kind is passed rather than -1.
                    if (!string.IsNullOrEmpty(site.RgxComment))
                        AppActions.ParseComments(Owner.Torrent, details, Message, Owner.Index, Owner.Kind, Owner.Label);
                }
            }
        }

        private sealed class ActionRunner
        {
            public Action Callback;

            public void Run()
            {
                // Skips the callback once the application object is gone, for example during
                // shutdown.
                if (Application.Current == null)
                    return;

                Callback.Invoke();
            }
        }

        private sealed class RoverAnimator
        {
            public Action OnComplete;
            public RoverSearch Search;
            /// <summary>
            /// Cached delegate shared by all instances, created on first use, so repeated resets
            /// queue the same static ResetProgress.
            /// </summary>
            private static Action resetAction;

            /// <summary>
            /// Updates the progress bar of the main window for the selected search.
            /// </summary>
            public void Animate()
            {
                if (Application.Current == null || Application.Current.MainWindow == null)
                    return;

                var mainWindow = (MainWindow2)Application.Current.MainWindow;
                // Only the search currently selected in the combo box may move the bar. Checking
                // by reference keeps a background search from overwriting it.
                if (mainWindow.SearchComboBox.SelectedItem == null)
                    return;
                if (mainWindow.SearchComboBox.SelectedItem != (object)Search)
                    return;

                var progressBar = mainWindow.SearchProgressBar;
                if (!Search.IsBack)
                    progressBar.Visibility = Visibility.Visible;

                if (Search.BackCount >= 1)
                {
                    // Clearing the running animation first is needed because an active WPF
                    // animation overrides a locally set Value.
                    progressBar.BeginAnimation(RangeBase.ValueProperty, null);
                    // The bar jumps to the previous step and animates to the current one. With
                    // BackCount 3 and 5 searches, Value starts at 2, Maximum is 5, and it slides
                    // to 3 over half a second.
                    progressBar.Value = Search.BackCount - 1;
                    progressBar.Maximum = Search.Searches.Count;
                    var animation = new DoubleAnimation(Search.BackCount, new Duration(TimeSpan.FromSeconds(0.5)));
                    progressBar.BeginAnimation(RangeBase.ValueProperty, animation);
                }
                else
                {
                    // No step has been counted yet, so the bar restarts at zero with the full
                    // search count as its maximum.
                    progressBar.BeginAnimation(RangeBase.ValueProperty, null);
                    progressBar.Maximum = Search.Searches.Count;
                    progressBar.Value = 0d;
                }

                if (!Search.IsBack)
                    return;

                if (resetAction == null)
                    resetAction = new Action(ResetProgress);
                // Queued at ApplicationIdle, the reset runs only once the dispatcher has no
                // higher-priority work waiting. It then hides the bar and zeroes it.
                Application.Current.Dispatcher.BeginInvoke(resetAction, DispatcherPriority.ApplicationIdle);
            }

            public void InvokeCompletion()
            {
                OnComplete.Invoke();
            }

            private static void ResetProgress()
            {
                if (Application.Current == null || Application.Current.MainWindow == null)
                    return;

                var progressBar = ((MainWindow2)Application.Current.MainWindow).SearchProgressBar;
                progressBar.BeginAnimation(RangeBase.ValueProperty, null);
                progressBar.Visibility = Visibility.Collapsed;
                progressBar.Value = 0d;
            }
        }

        private sealed class ResultCallback
        {
            public RoverSearch Search;

            public void OnResults(List<TorrentData> results, SearchEngineInfo engine, Exception error)
            {
                // Always passes true for the last flag, whatever error reports.
                AppActions.MergeSearchResults(results, engine, Search, true, true, default(DateTime), true);
            }
        }

        private sealed class ResultCompletion
        {
            public DateTime Timestamp;
            public RoverSearch Search;
            public bool ForceRefresh;

            public void OnResults(List<TorrentData> results, SearchEngineInfo engine, Exception error)
            {
                // The last argument is true only when no exception came back with the results.
                // ForceRefresh and Timestamp come from the fields set by whoever created this
                // callback.
                AppActions.MergeSearchResults(results, engine, Search, false, ForceRefresh, Timestamp, error == null);
            }
        }
    }
}
