/*
 * Helper objects that hold a few public fields and expose one method each, which reacts to
 * application events such as a finished download, a purchase request, a prompt or an error. Most
 * methods first check that an application and its main window exist and do nothing otherwise. The
 * shared state they read is the current TelraRixApp (taskbar icon, connections, subscription,
 * update message), the main window and the application settings.
 */
namespace Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using DalmeBex.WPF.TaskbarNotification;
    using TelraRix;
    using TelraRix.Definition;

    public static partial class AppActions
    {
        private sealed partial class DownloadNotifier
        {
            public void Notify()
            {
                // Returns before touching the torrent when there is no current application or main
                // window, so IsDownloading stays unchanged in those cases.
                if (Application.Current == null)
                {
                    return;
                }
                if (Application.Current.MainWindow == null)
                {
                    return;
                }
                this.Torrent.IsDownloading = false;
                if (((TelraRixApp)Application.Current).GetTaskbarIcon() != null)
                {
                    // A balloon needs both a taskbar icon and the ShowBalloonNotifications
                    // setting; without them only the download flag is cleared and
                    // ShowWindowIfEligible still runs.
                    if (TelraRix.Properties.Settings.Default.ShowBalloonNotifications)
                    {
                        TaskbarIcon icon = ((TelraRixApp)Application.Current).GetTaskbarIcon();
                        String title = TrackerData.DecodeString6(2142990059);
                        String torrentTitle = this.Torrent.Title;
                        String connections = ((TelraRixApp)Application.Current).MaxConnections.ToString();
                        String limitText;
                        // A DownloadLimit of -1 selects a text with no number; any other value,
                        // such as 5, is appended as "5" after a prefix string.
                        if (((TelraRixApp)Application.Current).CurrentSubscription.DownloadLimit != -1)
                        {
                            limitText = TrackerData.DecryptString4(481312064) + ((TelraRixApp)Application.Current).CurrentSubscription.DownloadLimit.ToString();
                        }
                        else
                        {
                            limitText = TrackerData.DecryptString4(481312062);
                        }
                        // The message is the connection count, the limit text and a suffix joined
                        // in that order; the balloon slides in and gets a timeout of 10 * 1000 =
                        // 10000 milliseconds.
                        icon.ShowCustomBalloon(new TrayNotification(title, torrentTitle, connections + limitText + TrackerData.DecryptString(747579667), null), PopupAnimation.Slide, 10 * 1000);
                    }
                }
                ShowWindowIfEligible();
            }
        }

        private sealed class PurchaseWindowOpener
        {
            /// <summary>
            /// Read by Run: reason is passed to a new PurchaseWindow and owner is passed with it to
            /// the Show extension.
            /// </summary>
            public PurchaseReason reason;
            public Window owner;

            public void Run()
            {
                bool found = false;
                // Keeps at most one purchase window from this path: the first open PurchaseWindow
                // is activated, and a new one is created only when none is found.
                foreach (Window window in Application.Current.Windows)
                {
                    if (window is PurchaseWindow)
                    {
                        found = true;
                        window.Activate();
                        break;
                    }
                }
                if (!found)
                {
                    TelraRix.Extension.WindowExtension.Show(new PurchaseWindow(this.reason), this.owner);
                }
            }
        }

        private sealed class FacebookPrompt
        {
            public Boolean facebookConnected;

            public void Show()
            {
                // Both branches pass the same arguments, including the URL from settings; the flag
                // only chooses ShowDialog over Show.
                if (this.facebookConnected)
                {
                    MessageWindow.ShowDialog(Application.Current.MainWindow, TrackerData.DecodeString2(306486570), TrackerData.DecodeString5(30271763), MessageBoxImage.Exclamation, null, null, null, TelraRix.Properties.Settings.Default.FacebookUrl, null, false);
                }
                else
                {
                    MessageWindow.Show(Application.Current.MainWindow, TrackerData.DecodeString2(306486570), TrackerData.DecodeString5(30271763), MessageBoxImage.Exclamation, null, null, null, TelraRix.Properties.Settings.Default.FacebookUrl, null, false);
                }
            }
        }

        private sealed class CallbackRunner
        {
            public FacebookPrompt prompt;
            public Action callback;
            public void Invoke()
            {
                if (Application.Current != null)
                {
                    if (Application.Current.MainWindow != null)
                    {
                        // callback is called with no null check, so it must be set before Invoke
                        // runs with an application and main window present.
                        this.callback();
                        return;
                    }
                }
            }
        }

        private sealed class ErrorHandler2
        {
            public Exception error;

            public void Handle()
            {
                if (Application.Current != null)
                {
                    if (Application.Current.MainWindow != null)
                    {
                        // A non-null error is only logged; the title text and UpdateMessage change
                        // only when error is null, and the cast assumes the main window is a
                        // MainWindow2.
                        if (this.error != null)
                        {
                            AppActions.LogException(this.error);
                            return;
                        }
                        ((MainWindow2)Application.Current.MainWindow).TitleTextBlock.Text = TrackerData.DecryptString2(1140769428);
                        ((TelraRixApp)Application.Current).UpdateMessage = LogInStates.MachineNotLoggedIn.ToString();
                    }
                }
            }
        }

        private sealed partial class FilterWorker
        {
            /// <summary>
            /// Plain state fields for a search worker; no logic here reads or checks them.
            /// </summary>
            public SearchSite searchSite;
            public FormatEnding formatEnding;
            public String query;
            public RoverSearch roverSearch;
            public SearchEngineInfo engineInfo;
            public GetTorrentDataCallBack torrentDataCallback;
        }
    }
}
