/*
 * Holds per-request state objects whose callbacks receive a fetched page and pass it to the UI
 * thread. Each On...Fetched method wraps its arguments in a nested dispatch object and queues that
 * object's method with Dispatcher.BeginInvoke. Nothing is queued when Application.Current is null.
 * The details, uploader-comment and files dispatch methods exit if the application or main window
 * is gone, and react when the url is empty. Otherwise they test the string against a site error
 * pattern and parse it. They then parse each other section whose URL pattern equals the one just
 * fetched, so one response can fill several tabs.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using TelraRix;

namespace Views
{
    public static partial class AppActions
    {
        /// <summary>
        /// Shared by every error-pattern match here. IgnorePatternWhitespace drops unescaped spaces
        /// from site patterns and reads # as a comment start, so a pattern must escape literal
        /// spaces. Multiline makes ^ and $ match at each line break. CultureInvariant keeps
        /// case-insensitive matching independent of the current culture.
        /// </summary>
        private const RegexOptions PagePatternOptions = RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant;

        /// <summary>
        /// State for one details-page request. The caller fills these fields before handing
        /// OnDetailsPageFetched to the fetch, and the queued work reads them back through Owner.
        /// </summary>
        private sealed class ErrorState
        {
            public string Label;
            public TorrentData Torrent;
            public DetailsWindow Context;
            public int PageIndex;
            /// <summary>
            /// Runs after the page is parsed or matched as an error, and also when the url is
            /// empty. It does not run when the main window is gone.
            /// </summary>
            public Action Completion;

            /// <summary>
            /// May be called off the UI thread, so it touches no window state. Copying the
            /// arguments into a new dispatch object gives each call its own url and error.
            /// </summary>
            public void OnDetailsPageFetched(string url, Exception error)
            {
                var dispatch = new ErrorDispatch { Owner = this, Url = url, Error = error };
                var application = Application.Current;
                if (application != null)
                    application.Dispatcher.BeginInvoke(new Action(dispatch.ProcessDeferred));
            }

            /// <summary>
            /// Carries one callback's arguments to the UI thread together with the state that
            /// started the request.
            /// </summary>
            private sealed class ErrorDispatch
            {
                public ErrorState Owner;
                public string Url;
                public Exception Error;

                public void ProcessDeferred()
                {
                    var application = Application.Current;
                    // The application or its main window may have closed between the fetch and
                    // this dispatch. Returning here skips parsing and Completion.
                    if (application == null || application.MainWindow == null)
                        return;

                    var torrent = Owner.Torrent;
                    var window = Owner.Context;
                    var site = torrent.Site;

                    // An empty url disables the details tab, and if that tab is selected, the
                    // window's initialization is queued again.
                    if (string.IsNullOrEmpty(Url))
                    {
                        window.DetailsTab.IsEnabled = false;
                        if (window.MainTabs.SelectedItem == window.DetailsTab)
                            window.QueueInitialization();
                        if (Owner.Completion != null)
                            Owner.Completion();
                        return;
                    }

                    // The string received as url is what gets matched against the error pattern
                    // and handed to every parser below.
                    string errorPattern = Event.GetPattern(site, 502, 400);
                    // With no error pattern for the site, the page is not checked for an error and
                    // is parsed as details, as the other pages are. Completion and the shared-page
                    // parses below run either way.
                    if (!string.IsNullOrEmpty(errorPattern) && Regex.IsMatch(Url, errorPattern, PagePatternOptions))
                    {
                        // On a match, the title gets a suffix and an information-level event is
                        // raised with the torrent title, site name, error, format and label. The
                        // details parser is skipped.
                        window.Title = window.Torrent.Title + TrackerData.DecodeString2(306486533);
                        DispatchEvent(new Event(9042, TrackerData.DecodeString2(306486534), EventLevels.Information, site.Name,
                            string.Concat(new string[] { TrackerData.DecodeString3(361327406), torrent.Title, TrackerData.DecryptString4(481312163), site.Name, TrackerData.DecodeString5(30271975) }),
                            TrackerData.DecodeString4(1906302421), Error, site, torrent.Format, Owner.Label, null), false, false, true);
                    }
                    else
                    {
                        ParseSiteDetailsSecondary(torrent, Url);
                    }

                    if (Owner.Completion != null)
                        Owner.Completion();

                    // Each section whose URL pattern equals DetailsURLPattern is parsed from this
                    // same response, so its page is not fetched separately (ApplySiteUpdates
                    // skips it). Equal null patterns also count as a match.
                    if (site.UploaderCommentURLPattern == site.DetailsURLPattern)
                        ParseUploaderComment(torrent, window, Url);
                    if (site.FilesURLPattern == site.DetailsURLPattern)
                        ParseFileList(torrent, window, Url, null, Owner.Label);
                    if (site.TrackersURLPattern == site.DetailsURLPattern)
                        ParseTrackers(torrent, window, Url);
                    if (site.CommentsURLPattern == site.DetailsURLPattern)
                        ParseComments(torrent, window, Url, Owner.PageIndex, -1, Owner.Label);
                }
            }
        }

        /// <summary>
        /// Follows the same flow as ErrorState for the uploader-comment page. It keeps no error and
        /// no completion action, and an empty url disables the whole content grid instead of one
        /// tab.
        /// </summary>
        private sealed class PageErrorState
        {
            public string Tag;
            public TorrentData Torrent;
            public DetailsWindow Context;
            public int PageIndex;

            public void OnUploaderCommentFetched(string url, Exception error)
            {
                var dispatch = new PageErrorDispatch { Owner = this, Url = url };
                var application = Application.Current;
                if (application != null)
                    application.Dispatcher.BeginInvoke(new Action(dispatch.ProcessDeferredPage));
            }

            /// <summary>
            /// Holds only the url. The error passed to OnUploaderCommentFetched is not carried
            /// over.
            /// </summary>
            private sealed class PageErrorDispatch
            {
                public PageErrorState Owner;
                public string Url;

                public void ProcessDeferredPage()
                {
                    var application = Application.Current;
                    if (application == null || application.MainWindow == null)
                        return;

                    var torrent = Owner.Torrent;
                    var window = Owner.Context;
                    var site = torrent.Site;

                    if (string.IsNullOrEmpty(Url))
                    {
                        window.ContentGrid.IsEnabled = false;
                        return;
                    }

                    string errorPattern = Event.GetPattern(site, 110, 8);
                    bool isErrorPage = !string.IsNullOrEmpty(errorPattern) && Regex.IsMatch(Url, errorPattern, PagePatternOptions);
                    // A non-matching page is parsed as an uploader comment only when the site
                    // defines that pattern. The shared-section parses below run even on an error
                    // page.
                    if (!isErrorPage && !string.IsNullOrEmpty(site.UploaderCommentURLPattern))
                        ParseUploaderComment(torrent, window, Url);

                    // string.Equals and == compare by value, so two null patterns match. Example:
                    // with both the uploader-comment and files patterns null, ParseFileList also
                    // runs on this page.
                    if (string.Equals(site.UploaderCommentURLPattern, site.FilesURLPattern))
                        ParseFileList(torrent, window, Url, null, Owner.Tag);
                    if (site.TrackersURLPattern == site.UploaderCommentURLPattern)
                        ParseTrackers(torrent, window, Url);
                    if (site.CommentsURLPattern == site.UploaderCommentURLPattern)
                        ParseComments(torrent, window, Url, Owner.PageIndex, -1, Owner.Tag);
                }
            }
        }

        /// <summary>
        /// Files-page state. Context may be null; then results go only through Callback, and the
        /// trackers and comments sections are not parsed.
        /// </summary>
        private sealed class FilesErrorState
        {
            public string Tag;
            public TorrentData Torrent;
            public DetailsWindow Context;
            public int PageIndex;
            public GetTorrentFilesCallBack Callback;

            public void OnFilesPageFetched(string url, Exception error)
            {
                var dispatch = new FilesErrorDispatch { Owner = this, Url = url, Error = error };
                var application = Application.Current;
                if (application != null)
                    application.Dispatcher.BeginInvoke(new Action(dispatch.ProcessDeferredFiles));
            }

            /// <summary>
            /// Carries the url and error so the callback-only path can hand the error to Callback.
            /// </summary>
            private sealed class FilesErrorDispatch
            {
                public FilesErrorState Owner;
                public string Url;
                public Exception Error;

                public void ProcessDeferredFiles()
                {
                    var application = Application.Current;
                    if (application == null || application.MainWindow == null)
                        return;

                    var torrent = Owner.Torrent;
                    var window = Owner.Context;
                    var site = torrent.Site;

                    // With a window, an empty url disables the comments tab and queues
                    // initialization if that tab is selected. Without a window, Callback receives
                    // null and the error.
                    if (string.IsNullOrEmpty(Url))
                    {
                        if (window != null)
                        {
                            window.CommentsTab.IsEnabled = false;
                            if (window.MainTabs.SelectedItem == window.CommentsTab)
                                window.QueueInitialization();
                        }
                        else if (Owner.Callback != null)
                        {
                            Owner.Callback(null, Error);
                        }
                        return;
                    }

                    string errorPattern = Event.GetPattern(site, 993, 903);
                    // An error page gets the same handling as an empty url, but execution
                    // continues to the shared-section checks below.
                    if (!string.IsNullOrEmpty(errorPattern) && Regex.IsMatch(Url, errorPattern, PagePatternOptions))
                    {
                        if (window != null)
                        {
                            window.CommentsTab.IsEnabled = false;
                            if (window.MainTabs.SelectedItem == window.CommentsTab)
                                window.QueueInitialization();
                        }
                        else if (Owner.Callback != null)
                        {
                            Owner.Callback(null, Error);
                        }
                    }
                    else if (!string.IsNullOrEmpty(site.FilesURLPattern))
                    {
                        ParseFileList(torrent, window, Url, Owner.Callback, Owner.Tag);
                    }
                    else if (window == null && Owner.Callback != null)
                    {
                        Owner.Callback(null, Error);
                    }

                    // The trackers and comments parsers need a window, so callback-only requests
                    // stop here.
                    if (window == null)
                        return;

                    // Each equality check here covers a section whose page is this same response.
                    // Example: if TrackersURLPattern equals FilesURLPattern, trackers are parsed
                    // from this text.
                    if (site.TrackersURLPattern == site.FilesURLPattern)
                        ParseTrackers(torrent, window, Url);
                    if (site.CommentsURLPattern == site.FilesURLPattern)
                        ParseComments(torrent, window, Url, Owner.PageIndex, -1, Owner.Tag);
                }
            }
        }

        private sealed partial class CommentsErrorState
        {
            public string Message;
            public TorrentData Torrent;
            public DetailsWindow Context;
            public int PageIndex;

            /// <summary>
            /// Queues Run on the UI thread with only the url. As in PageErrorState, the error
            /// argument is not kept.
            /// </summary>
            public void OnTrackersPageFetched(string url, Exception error)
            {
                var dispatch = new CommentsErrorDispatch { Owner = this, PageUrl = url };
                var application = Application.Current;
                if (application != null)
                    application.Dispatcher.BeginInvoke(new Action(dispatch.Run));
            }

            private sealed partial class CommentsErrorDispatch
            {
                /// <summary>
                /// Gives Run access to the torrent, window, message and page index of the request
                /// that started the fetch.
                /// </summary>
                public CommentsErrorState Owner;
                public string PageUrl;
            }
        }
    }
}
