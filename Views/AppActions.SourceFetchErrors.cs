/*
 * Handles a failed page fetch for a search source, and queues torrents for download on the
 * application's background thread pool. When a fetch fails, a multi-pass request is sent back to
 * FetchSource while IsWithinPassLimit allows another pass. Otherwise the exception is sorted by
 * message text, exception type and WebExceptionStatus into one error Event, and that Event is
 * passed to DispatchEvent. The request's callback then runs, except on the early-exit and retry
 * paths. QueueDownloads marks each new torrent as downloading, adds it to the application's
 * ActiveDownloads list and calls ProcessQueue while the pool has free threads. The cached
 * onWindowClosing delegate is the only static state here.
 */
namespace Views
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Net;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;
    using System.ServiceModel;
    using Amib.Threading;

    using TelraRix;
    using TelraRix.Definition;
    using TelraRix.Extension;

    public static partial class AppActions
    {
        // Created once on first use, then reused.
        private static Action onWindowClosing;

        /// <summary>
        /// Takes the failed request and the exception it raised. It either reports a special case
        /// straight to the callback, retries the fetch, or turns the error into one dispatched
        /// Event and then tells the callback that the fetch failed.
        /// </summary>
        private static void OnGetSourceFailed(GetSourceStruct request, Exception exception)
        {
            // Returns at once when GetCurrentApplication yields null, so no retry, no event and no
            // callback happen in that case.
            if (DoubleToStringConverter.GetCurrentApplication(168, 182) == null) return;
            SearchSite site = request.Site;
            String address = request.Address;
            Boolean multiPass = request.MultiPass;
            Int32 pass = request.Pass;
            PostGetSource callback = request.Callback;

            // Only the final fallback branch sets this. It decides whether the callback receives
            // the exception or null as its second argument.
            Boolean SendClose = false;

            // This special case is checked before any retry. When the transformed exception
            // message contains the given text, the site is non-null and its flag is set, the
            // callback gets a non-null first argument plus the exception. No event is dispatched
            // and the fetch is not retried.
            if (MainWindow5.ContainsText(SubscriptionDialog.GetParentDirectory(TrackerData.GetExceptionMessage(exception, 98, 13), 683, 700), TrackerData.DecryptString3(1354512545), true, 556, 535)
                && site != null && IntValueConverter.GetSiteFlag(site, 627, 597))
            {
                if (callback != null) callback(TrackerData.DecryptString3(1354512544), exception);
                return;
            }

            // A multi-pass request that fails is retried rather than reported. The next failure
            // comes back here with a Pass one higher, and an error Event is raised only once
            // IsWithinPassLimit rejects the pass.
            if (multiPass && IsWithinPassLimit(pass))
            {
                // The pass must be raised before FetchSource runs, or the same pass number would
                // be retried for as long as the limit check kept passing.
                request.Pass += 1;
                FetchSource(request);
                // Returns without calling the callback, because the retried fetch will report its
                // own outcome.
                return;
            }

            #region Errors

            // The branches are tested in order and only the first match dispatches. The
            // message-text tests come first, so a TimeoutException or WebException whose message
            // contains one of those texts is reported under that earlier event id, not by the type
            // tests further down.
            if (MainWindow5.ContainsText(TrackerData.GetExceptionMessage(exception, 190, 209), TrackerData.DecryptString(747579870), true, 611, 600))
            {
                // Each Event gets a numeric id, an error level, a display name, a composed text, a
                // detail string, the exception, the site and the address. The display name is the
                // site's definition name, or the raw address when site is null.
                AppActions.DispatchEvent(new Event(9008, TrackerData.DecodeString3(361327512), EventLevels.Error,
                    site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 193, 143) : address,
                    MainPanel.JoinThree(TrackerData.DecodeString6(2142989862), site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 973, 899) : address, TrackerData.DecryptString3(1354512551), 468, 397),
                    TrackerData.DecryptString3(1354512550), exception, site, null, address, null), false, false, true);
            }
            else if (MainWindow5.ContainsText(TrackerData.GetExceptionMessage(exception, 571, 596), TrackerData.DecryptString2(1140769378), true, 700, 647))
            {
                AppActions.DispatchEvent(new Event(9007, TrackerData.DecodeString2(306486625), EventLevels.Error,
                    site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 190, 240) : address,
                    MainPanel.JoinThree(TrackerData.DecryptString(747579871), site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 637, 563) : address, TrackerData.DecodeString5(30271952), 499, 426),
                    TrackerData.DecodeString5(30271955), exception, site, null, address, null), false, false, true);
            }
            else if (MainWindow5.ContainsText(TrackerData.GetExceptionMessage(exception, 917, 1018), TrackerData.DecodeString3(361327515), true, 473, 482))
            {
                AppActions.DispatchEvent(new Event(9009, TrackerData.DecodeString6(2142989857), EventLevels.Error,
                    site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 574, 624) : address,
                    MainPanel.JoinThree(TrackerData.DecryptString2(1140769355), site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 149, 219) : address, TrackerData.DecodeString(1703544296), 797, 836),
                    TrackerData.DecodeString(1703544297), exception, site, null, address, null), false, false, true);
            }
            else if (MainWindow5.ContainsText(TrackerData.GetExceptionMessage(exception, 793, 886), TrackerData.DecodeString2(306486626), true, 295, 284))
            {
                AppActions.DispatchEvent(new Event(9010, TrackerData.DecryptString(747579864), EventLevels.Error,
                    site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 905, 967) : address,
                    MainPanel.JoinThree(TrackerData.DecodeString3(361327514), site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 80, 30) : address, TrackerData.DecryptString4(481312142), 40, 113),
                    TrackerData.DecryptString4(481312143), exception, site, null, address, null), false, false, true);
            }
            else if (MainWindow5.ContainsText(TrackerData.GetExceptionMessage(exception, 570, 597), TrackerData.DecodeString6(2142989856), true, 524, 567))
            {
                AppActions.DispatchEvent(new Event(9012, TrackerData.DecryptString2(1140769420), EventLevels.Error,
                    site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 30, 80) : address,
                    MainPanel.JoinThree(TrackerData.DecodeString2(306486627), site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 962, 908) : address, TrackerData.DecodeString4(1906302401), 469, 396),
                    TrackerData.DecodeString4(1906302400), exception, site, null, address, null), false, false, true);
            }
            else if (MainWindow5.ContainsText(TrackerData.GetExceptionMessage(exception, 759, 664), TrackerData.DecryptString(747579865), true, 48, 11))
            {
                // Uses the same title and text strings as the first branch but a different event
                // id and detail string, so the two cases can still be told apart by id.
                AppActions.DispatchEvent(new Event(9011, TrackerData.DecodeString3(361327512), EventLevels.Error,
                    site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 27, 85) : address,
                    MainPanel.JoinThree(TrackerData.DecodeString6(2142989862), site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 714, 644) : address, TrackerData.DecryptString3(1354512551), 690, 747),
                    TrackerData.DecryptString3(1354512549), exception, site, null, address, null), false, false, true);
            }
            else if (MainWindow5.ContainsText(TrackerData.GetExceptionMessage(exception, 125, 18), TrackerData.DecryptString2(1140769352), true, 491, 464))
            {
                // Shares its title and text strings with the second branch and differs only in id
                // and detail string.
                AppActions.DispatchEvent(new Event(9115, TrackerData.DecodeString2(306486625), EventLevels.Error,
                    site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 429, 483) : address,
                    MainPanel.JoinThree(TrackerData.DecryptString(747579871), site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 607, 529) : address, TrackerData.DecodeString5(30271952), 725, 652),
                    TrackerData.DecodeString5(30271954), exception, site, null, address, null), false, false, true);
            }
            else if (MainWindow5.ContainsText(TrackerData.GetExceptionMessage(exception, 372, 283), TrackerData.DecodeString3(361327517), true, 981, 1006))
            {
                // Shares its title and text strings with the third branch and differs only in id
                // and detail string.
                AppActions.DispatchEvent(new Event(9113, TrackerData.DecodeString6(2142989857), EventLevels.Error,
                    site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 977, 927) : address,
                    MainPanel.JoinThree(TrackerData.DecryptString2(1140769355), site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 822, 888) : address, TrackerData.DecodeString(1703544296), 191, 230),
                    TrackerData.DecodeString(1703544302), exception, site, null, address, null), false, false, true);
            }
            else if (exception is TimeoutException)
            {
                // Reached only when the exception is a TimeoutException and none of the message
                // tests above matched. For example, a plain TimeoutException ends here with id
                // 9077, and the callback then gets (null, null).
                AppActions.DispatchEvent(new Event(9077, TrackerData.DecodeString4(1906302463), EventLevels.Error,
                    site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 419, 493) : address,
                    MainPanel.JoinThree(TrackerData.DecodeString5(30271949), site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 336, 286) : address, TrackerData.DecryptString2(1140769353), 680, 753),
                    TrackerData.DecryptString2(1140769366), exception, site, null, address, null), false, false, true);
            }
            else if (exception is EndpointNotFoundException
                && (MainWindow5.ContainsText(TrackerData.GetExceptionMessage(exception, 473, 438), TrackerData.DecodeString6(2142989859), true, 935, 924)
                    || MainWindow5.ContainsText(TrackerData.GetExceptionMessage(exception, 147, 252), TrackerData.DecryptString4(481312140), true, 747, 720)
                    || MainWindow5.ContainsText(TrackerData.GetExceptionMessage(exception, 18, 125), TrackerData.DecryptString2(1140769367), true, 324, 383)))
            {
                // Applies only to an EndpointNotFoundException whose message contains one of three
                // texts. Any other EndpointNotFoundException goes on to the later checks and,
                // failing them, to the fallback.
                AppActions.DispatchEvent(new Event(9078, TrackerData.DecodeString2(306486625), EventLevels.Error,
                    site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 913, 991) : address,
                    MainPanel.JoinThree(TrackerData.DecryptString(747579871), site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 260, 330) : address, TrackerData.DecodeString5(30271952), 12, 85),
                    TrackerData.DecodeString5(30271948), exception, site, null, address, null), false, false, true);
            }
            else if (exception is WebException
                && (PurchaseWindow.GetWebStatus(exception as WebException, 283, 352) == WebExceptionStatus.Timeout
                    || PurchaseWindow.GetWebStatus(exception as WebException, 268, 375) == WebExceptionStatus.ConnectionClosed
                    || PurchaseWindow.GetWebStatus(exception as WebException, 57, 66) == WebExceptionStatus.RequestCanceled
                    || PurchaseWindow.GetWebStatus(exception as WebException, 689, 714) == WebExceptionStatus.ConnectFailure
                    || PurchaseWindow.GetWebStatus(exception as WebException, 581, 574) == WebExceptionStatus.ReceiveFailure
                    || PurchaseWindow.GetWebStatus(exception as WebException, 254, 133) == WebExceptionStatus.SendFailure))
            {
                // Covers transport-level WebException statuses: timeout, closed connection,
                // cancellation and connect, receive or send failure. Unlike the earlier branches,
                // it adds a final field built from the status text.
                AppActions.DispatchEvent(new Event(9013, TrackerData.DecryptString3(1354512548), EventLevels.Error,
                    site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 503, 441) : address,
                    MainPanel.JoinThree(TrackerData.DecodeString(1703544303), site != null ? HowOftenToVisibilityConverter.GetDefinitionName(site, 732, 658) : address, TrackerData.DecodeString3(361327516), 523, 594),
                    TrackerData.DecodeString3(361327519), exception, site, null, address,
                    ChangePassword.ConcatStrings(TrackerData.DecryptString3(1354512555), DetailsWindow.ToText(PurchaseWindow.GetWebStatus(exception as WebException, 672, 731), 499, 395), 970, 952)), false, false, true);
            }
            else if (exception is WebException
                && (PurchaseWindow.GetWebStatus(exception as WebException, 374, 269) == WebExceptionStatus.NameResolutionFailure
                    || PurchaseWindow.GetWebStatus(exception as WebException, 425, 466) == WebExceptionStatus.ProxyNameResolutionFailure)
                && GetActiveProxy() != null
                && (address.SafeToLower().SafeContains(GetActiveProxy().BaseUrl.SafeToLower(), true)
                    || (!String.IsNullOrEmpty(GetActiveProxy().BaseUrlIp) && address.SafeToLower().SafeContains(GetActiveProxy().BaseUrlIp.SafeToLower(), true))))
            {
                // Name resolution failed while a proxy is active and the request address contains
                // the proxy's BaseUrl or BaseUrlIp, compared in lower case. That points at the
                // proxy itself rather than the target site.
                AppActions.DispatchEvent(new Event(9014, TrackerData.DecodeString2(306486625), EventLevels.Error,
                    site != null ? site.Name : address,
                    TrackerData.DecryptString(747579871) + (site != null ? site.Name : address) + TrackerData.DecodeString5(30271952),
                    TrackerData.DecodeString5(30271951), exception, site, null, address,
                    TrackerData.DecodeString2(306486628) + (exception as WebException).Status.ToString()), false, false, true);

                // Proxy checks are run on the application dispatcher, and only when an Application
                // exists. BeginInvoke queues the call and returns, so ValidateProxySettings runs
                // after this method has finished.
                if (Application.Current != null)
                {
                    Dispatcher dispatcher = Application.Current.Dispatcher;
                    // The delegate is built on first use and kept in the static field, so later
                    // proxy failures reuse the same Action.
                    if (onWindowClosing == null) onWindowClosing = new Action(ValidateProxySettings);
                    dispatcher.BeginInvoke(onWindowClosing, new object[0]);
                }
            }
            else if (exception is WebException
                && ((exception as WebException).Status == WebExceptionStatus.NameResolutionFailure
                    || (exception as WebException).Status == WebExceptionStatus.ProxyNameResolutionFailure))
            {
                // Covers name resolution failures that do not involve the active proxy, including
                // every such failure when no proxy is active. The detail string carries the
                // exception message.
                AppActions.DispatchEvent(new Event(9062, TrackerData.DecodeString(1703544300), EventLevels.Error,
                    site != null ? site.Name : address,
                    TrackerData.DecodeString4(1906302462) + (site != null ? site.Name : address) + TrackerData.DecodeString6(2142989858),
                    TrackerData.DecodeString6(2142989869) + exception.Message,
                    exception, site, null, address, exception is WebException ? TrackerData.DecryptString3(1354512555) + (exception as WebException).Status.ToString() : null), false, false, true);
            }
            else
            {
                // The fallback for any exception not matched above. It is the only dispatch here
                // whose first flag is true, and it puts the exception message in the detail
                // string.
                AppActions.DispatchEvent(new Event(9015, TrackerData.DecodeString3(361327512), EventLevels.Error,
                    site != null ? site.Name : address,
                    TrackerData.DecodeString6(2142989862) + (site != null ? site.Name : address) + TrackerData.DecryptString3(1354512551),
                    TrackerData.DecryptString3(1354512554) + exception.Message,
                    exception, site, null, address, exception is WebException ? TrackerData.DecryptString(747579866) + (exception as WebException).Status.ToString() : null), true, false, true);
                SendClose = true;
            }
            #endregion

            // Runs for every categorized error branch. The first argument is always null here, and
            // the exception is passed on only for the fallback case. For example, an unmatched
            // IOException reaches the callback as (null, exception), while a timeout reaches it as
            // (null, null).
            if (callback != null) callback(null, SendClose ? exception : null);

        }

        /// <summary>
        /// Moves the given torrents onto the application's ActiveDownloads list and starts
        /// ProcessQueue work up to the background pool's thread limit. The directUserAction flag is
        /// stored with each queued entry.
        /// </summary>
        public static void QueueDownloads(IList torrents, Boolean directUserAction)
        {
            // Returns without queuing anything when GetCurrentApplication yields null.
            if (DoubleToStringConverter.GetCurrentApplication(43, 53) == null) return;

            // This is the application's own list, so entries added here stay queued after the
            // method returns.
            List<DownloadTorrentStruct> queue = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(990, 960)).ActiveDownloads;

            foreach (TorrentData torrent in torrents)
            {
                // Torrents already flagged as downloading are skipped. A torrent listed twice, or
                // passed again in a later call, is therefore queued and subscribed only once.
                if (torrent.IsDownloading) continue;
                queue.Add(new DownloadTorrentStruct { Torrent = torrent, DirectUserAction = directUserAction });
                torrent.IsDownloading = true;
                // Subscribes after the flag is set, so OnTorrentPropertyChanged follows later
                // changes to this torrent, but not the IsDownloading change just made.
                torrent.PropertyChanged += OnTorrentPropertyChanged;
            }

            SmartThreadPool pool = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(448, 478)).BackgroundPool;

            // When the pool is already full and work is waiting, ProcessQueue is still called
            // exactly once and the loop below is skipped.
            if (Debug.GetInUseThreads(pool, 83, 121) >= TrackerData.GetMaxThreads(pool, 868, 889) && queue != null && queue.Count > 0)
            {
                ProcessQueue();
                return;
            }

            // Keeps calling ProcessQueue while the pool has a free thread and entries remain. For
            // example, with MaxThreads 4, InUseThreads 1 and three queued entries, it can run up
            // to three times. The loop ends only when ProcessQueue changes the queue count or the
            // pool's thread use.
            while (pool.InUseThreads < pool.MaxThreads && queue != null && queue.Count > 0)
            {
                ProcessQueue();
            }
        }
    }
}
