/*
 * Starts the per-torrent detail fetches for a details window, and compares byte sizes with a
 * tolerance. ApplySiteUpdates reads the torrent's site URL patterns. For each non-empty pattern
 * that differs from the ones handled before it, it calls the matching Fetch method; an empty
 * pattern instead disables a tab or sets a fixed uploader comment. Each Fetch method packs the
 * torrent, window and page into a state object, builds the page URL through SearchSiteExtensions
 * and queues a source request on a worker thread, so the page is handled later by that object's
 * callback. ApplySiteUpdates and every Fetch method stop early when Application.Current is null.
 */
using System;
using System.Windows;
using TelraRix;
using TelraRix.Extension;

namespace Views
{
    public static partial class AppActions
    {

        /// <summary>
        /// Two sizes count as close when they match exactly, or when both formatted size texts pass
        /// one of four ordered checks, each with its own tolerance. The first check that passes
        /// decides, and if none passes the sizes count as different even when they are near.
        /// </summary>
        public static bool AreSizesClose(long size1, long size2)
        {
            string sizeText1; string sizeText2;

            // Exact equality returns before any formatting, so equal sizes are close whatever the
            // text checks would say.
            if (size1 == size2) return true;

            // Both sizes are formatted by LongToSizeConverter under Statics.culture and then
            // passed through SubscriptionDialog.GetParentDirectory. The checks below work on these
            // texts, not on the raw numbers.
            sizeText1 = SubscriptionDialog.GetParentDirectory((string)new LongToSizeConverter().Convert(size1, typeof(long), null, Statics.culture), 967, 976);
            sizeText2 = SubscriptionDialog.GetParentDirectory((string)new LongToSizeConverter().Convert(size2, typeof(long), null, Statics.culture), 69, 82);

            // Each check needs a suffix test on both texts plus two OR-combined contains
            // conditions. The strings compared against come from TrackerData decoding calls.
            if (UpdateProgress.EndsWithSafe(sizeText1, TrackerData.DecodeString(1703544285), 840, 879)
                && UpdateProgress.EndsWithSafe(sizeText2, TrackerData.DecryptString2(1140769320), 290, 261)
                && (!MainWindow5.ContainsText(sizeText1, TrackerData.DecodeString5(30271975), true, 683, 656) || !MainWindow5.ContainsText(sizeText2, TrackerData.DecodeString(1703544203), true, 714, 753))
                && (MainWindow5.ContainsText(sizeText1, TrackerData.DecryptString4(481312249), true, 214, 237) || MainWindow5.ContainsText(sizeText2, TrackerData.DecodeString4(1906302438), true, 84, 111)))
            {
                // Widest tolerance. For example, 1,000,000,000,000 and 1,300,000,000,000 differ by
                // 300,000,000,000, which is below 500,000,000,000, so they are close. The
                // comparison is strict, so a difference of exactly 500,000,000,000 fails.
                return Math.Abs(size1 - size2) < 500000000000L;
            }

            if (UpdateProgress.EndsWithSafe(sizeText1, TrackerData.DecodeString6(2142989886), 763, 732)
                && UpdateProgress.EndsWithSafe(sizeText2, TrackerData.DecodeString4(1906302437), 165, 130)
                && (!MainWindow5.ContainsText(sizeText1, TrackerData.DecodeString2(306486600), true, 771, 824) || !MainWindow5.ContainsText(sizeText2, TrackerData.DecodeString6(2142990067), true, 1018, 961))
                && (MainWindow5.ContainsText(sizeText1, TrackerData.DecryptString(747579811), true, 811, 784) || MainWindow5.ContainsText(sizeText2, TrackerData.DecryptString2(1140769394), true, 220, 231)))
            {
                // This tolerance is a factor of 1000 smaller than the first branch's.
                return Math.Abs(size1 - size2) < 500000000L;
            }

            if (UpdateProgress.EndsWithSafe(sizeText1, TrackerData.DecodeString3(361327493), 370, 341)
                && UpdateProgress.EndsWithSafe(sizeText2, TrackerData.DecodeString(1703544200), 979, 1012)
                && (!MainWindow5.ContainsText(sizeText1, TrackerData.DecryptString2(1140769394), true, 55, 12) || !MainWindow5.ContainsText(sizeText2, TrackerData.DecodeString3(361327607), true, 588, 631))
                && (StringExtension.SafeContains(sizeText1, TrackerData.DecodeString2(306486600), true) || StringExtension.SafeContains(sizeText2, TrackerData.DecodeString6(2142990067), true)))
            {
                return Math.Abs(size1 - size2) < 500000L;
            }

            if (StringExtension.SafeEndsWith(sizeText1, TrackerData.DecryptString(747579854))
                && StringExtension.SafeEndsWith(sizeText2, TrackerData.DecryptString3(1354512600))
                && (!StringExtension.SafeContains(sizeText1, TrackerData.DecodeString6(2142990067), true) || !StringExtension.SafeContains(sizeText2, TrackerData.DecryptString(747579811), true))
                && (StringExtension.SafeContains(sizeText1, TrackerData.DecryptString2(1140769394), true) || StringExtension.SafeContains(sizeText2, TrackerData.DecodeString3(361327607), true)))
            {
                // Each later branch narrows the tolerance by a further factor of 1000, down to a
                // difference under 500 here.
                return Math.Abs(size1 - size2) < 500L;
            }

            // Reached only when the sizes differ and no branch's text conditions all hold.
            return false;
        }

        /// <summary>
        /// Patterns are handled in the fixed order details, uploader comment, files, trackers,
        /// comments. A pattern equal to one checked earlier is not fetched again here, so each
        /// distinct URL pattern is requested once.
        /// </summary>
        public static void ApplySiteUpdates(TorrentData torrent, DetailsWindow window, Action callback)
        {
            if (Application.Current == null) return;
            if (torrent == null) return;

            // The event is logged before any pattern check, so it is recorded even when no fetch
            // follows.
            LogTorrentEvent(torrent, LogTypes.getDetails, null);

            // Without a details pattern the callback runs at once, synchronously and before the
            // other fetches are queued. Otherwise it is handed to FetchDetails, which stores it on
            // its state object.
            if (string.IsNullOrEmpty(torrent.Site.DetailsURLPattern))
            {
                if (callback != null)
                {
                    callback();
                }
            }
            else
            {
                FetchDetails(torrent, window, 1, callback);
            }

            if (string.IsNullOrEmpty(torrent.Site.UploaderCommentURLPattern))
            {
                // An empty uploader comment pattern sets a fixed decoded text instead of fetching.
                torrent.UploaderComment = TrackerData.DecryptString4(481312246);
            }
            else if (torrent.Site.UploaderCommentURLPattern != torrent.Site.DetailsURLPattern)
            {
                FetchUploaderComment(torrent, window, 1);
            }

            if (string.IsNullOrEmpty(torrent.Site.FilesURLPattern))
            {
                // An empty pattern disables the tab set here, and QueueInitialization is called
                // only if that tab is the one currently selected.
                window.CommentsTab.IsEnabled = false;
                if (window.MainTabs.SelectedItem == window.CommentsTab)
                {
                    window.QueueInitialization();
                }
            }
            else if (torrent.Site.FilesURLPattern != torrent.Site.DetailsURLPattern
                && torrent.Site.FilesURLPattern != torrent.Site.UploaderCommentURLPattern)
            {
                // Files are compared only against the details and uploader comment patterns; when
                // the uploader comment pattern is empty, that comparison is against an empty or
                // null value.
                FetchFiles(torrent, window, 1, null);
            }

            if (string.IsNullOrEmpty(torrent.Site.TrackersURLPattern))
            {
                window.FilesTab.IsEnabled = false;
                if (window.MainTabs.SelectedItem == window.FilesTab)
                {
                    window.QueueInitialization();
                }
            }
            else if (torrent.Site.TrackersURLPattern != torrent.Site.DetailsURLPattern
                && torrent.Site.TrackersURLPattern != torrent.Site.UploaderCommentURLPattern
                && torrent.Site.TrackersURLPattern != torrent.Site.FilesURLPattern)
            {
                FetchTrackers(torrent, window, 1);
            }

            if (string.IsNullOrEmpty(torrent.Site.CommentsURLPattern))
            {
                window.TrackersTab.IsEnabled = false;
                if (window.MainTabs.SelectedItem == window.TrackersTab)
                {
                    window.QueueInitialization();
                }
            }
            else if (torrent.Site.CommentsURLPattern != torrent.Site.DetailsURLPattern
                && torrent.Site.CommentsURLPattern != torrent.Site.UploaderCommentURLPattern
                && torrent.Site.CommentsURLPattern != torrent.Site.FilesURLPattern
                && torrent.Site.CommentsURLPattern != torrent.Site.TrackersURLPattern)
            {
                // The comments pattern must differ from all four earlier patterns before it is
                // fetched.
                FetchComments(torrent, window, 1);
            }
        }

        /// <summary>
        /// The state object is filled before the Application.Current check, so when that check
        /// fails the object goes unused and no request is sent. The completion is stored on the
        /// state object and not called here.
        /// </summary>
        public static void FetchDetails(TorrentData torrent, DetailsWindow window, int page, Action completion)
        {
            ErrorState state;

            state = new ErrorState();
            state.Torrent = torrent;
            state.Context = window;
            state.PageIndex = page;
            state.Completion = completion;
            if (Application.Current == null) return;

            // The URL for the requested page is stored on the state object and then used as the
            // request address.
            state.Label = SearchSiteExtensions.GetDetailsURL(state.Torrent.Site, state.Torrent, state.PageIndex);
            // The active proxy is used only when ShouldUseProxy approves the site. The fetched
            // source is delivered to the state object's method, which keeps the torrent, window
            // and page with it.
            QueueSourceRequest(state.Label, ShouldUseProxy(state.Torrent.Site, 1) ? GetActiveProxy() : null, state.Torrent.Site, true, 1, ThreadPoolTypes.WorkerThread, new PostGetSource(state.OnDetailsPageFetched));
        }

        public static void FetchUploaderComment(TorrentData torrent, DetailsWindow window, int page)
        {
            PageErrorState state;

            state = new PageErrorState();
            state.Torrent = torrent;
            state.Context = window;
            state.PageIndex = page;
            if (Application.Current == null) return;

            state.Tag = SearchSiteExtensions.GetUploaderComment(state.Torrent.Site, state.Torrent, state.PageIndex);
            QueueSourceRequest(state.Tag, ShouldUseProxy(state.Torrent.Site, 1) ? GetActiveProxy() : null, state.Torrent.Site, true, 1, ThreadPoolTypes.WorkerThread, new PostGetSource(state.OnUploaderCommentFetched));
        }

        public static void FetchFiles(TorrentData torrent, DetailsWindow window, int page, GetTorrentFilesCallBack callback)
        {
            FilesErrorState state;

            state = new FilesErrorState();
            state.Torrent = torrent;
            state.Context = window;
            state.PageIndex = page;
            // The files callback is kept on the state object; ApplySiteUpdates passes null here.
            state.Callback = callback;
            if (Application.Current == null) return;

            state.Tag = SearchSiteExtensions.GetFilesURL(state.Torrent.Site, state.Torrent, state.PageIndex);
            QueueSourceRequest(state.Tag, ShouldUseProxy(state.Torrent.Site, 1) ? GetActiveProxy() : null, state.Torrent.Site, true, 1, ThreadPoolTypes.WorkerThread, new PostGetSource(state.OnFilesPageFetched));
        }
        
        public static void FetchTrackers(TorrentData torrent, DetailsWindow window, int page)
        {
            CommentsErrorState state;

            state = new CommentsErrorState();
            state.Torrent = torrent;
            state.Context = window;
            state.PageIndex = page;
            if (Application.Current == null) return;

            // The trackers URL is kept in state.Message and used as the request address.
            state.Message = SearchSiteExtensions.GetTrackersURL(state.Torrent.Site, state.Torrent, state.PageIndex);
            QueueSourceRequest(state.Message, ShouldUseProxy(state.Torrent.Site, 1) ? GetActiveProxy() : null, state.Torrent.Site, true, 1, ThreadPoolTypes.WorkerThread, new PostGetSource(state.OnTrackersPageFetched));
        }
        
        public static void FetchComments(TorrentData torrent, DetailsWindow window, int page)
        {
            SearchContext context;
            ErrorHandler handler;

            context = new SearchContext();
            context.Torrent = torrent;
            context.Session = window;
            context.Attempt = page;
            if (Application.Current == null) return;

            // When the URL pattern from MainWindow3.GetUrlPattern contains the decoded text,
            // comments go through FetchCommentsPage with page 1 and kind 1, ignoring the page
            // argument. The return then skips the default request.
            if (MainWindow5.ContainsText(MainWindow3.GetUrlPattern(context.Torrent.Site, 491, 492), TrackerData.DecryptString4(481312247), true, 505, 450))
            {
                FetchCommentsPage(context.Torrent, context.Session, 1, 1);
                return;
            }

            handler = new ErrorHandler();
            handler.Context = context;
            // The default request passes -1 as the last GetCommentsURL argument, in the place
            // where FetchCommentsPage passes its kind.
            handler.Source = SearchSiteExtensions.GetCommentsURL(context.Torrent.Site, context.Torrent, context.Attempt, -1);
            QueueSourceRequest(handler.Source, ShouldUseProxy(context.Torrent.Site, 1) ? GetActiveProxy() : null, context.Torrent.Site, true, 1, ThreadPoolTypes.WorkerThread, new PostGetSource(handler.HandleError));
        }
        
        /// <summary>
        /// Follows the same request steps as the other fetches, but the URL also depends on kind
        /// and the result goes to FailureHandler.HandleFailure.
        /// </summary>
        public static void FetchCommentsPage(TorrentData torrent, DetailsWindow window, int page, int kind)
        {
            FailureHandler handler;
            
            handler = new FailureHandler();
            handler.Torrent = torrent;
            handler.Session = window;
            handler.Index = page;
            handler.Kind = kind;
            if (Application.Current == null) return;

            handler.Label = SearchSiteExtensions.GetCommentsURL(handler.Torrent.Site, handler.Torrent, handler.Index, handler.Kind);
            QueueSourceRequest(handler.Label, ShouldUseProxy(handler.Torrent.Site, 1) ? GetActiveProxy() : null, handler.Torrent.Site, true, 1, ThreadPoolTypes.WorkerThread, new PostGetSource(handler.HandleFailure));
        }
    }
}
