/*
 * Shows one torrent's details in a tabbed window: three grids and lists, a browser control for the
 * uploader comment, and three clickable fields (logo, link text, hash). The constructor binds the
 * torrent and creates empty collections, and the Loaded handler wires events, hides tabs whose
 * site settings are missing and starts the details request through AppActions.ApplySiteUpdates.
 * DetailsLoaded receives the result and posts to the dispatcher, which turns the fields into
 * detail links, turns them into purchase links, or opens purchase and closes the window.
 * Collection changes, tab switches, zoom and state changes all end in ApplyLayout, which resizes
 * the window and queues a fit against the main window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using TelraRix;
using TelraRix.Extension;
using TelraRix.Properties;

namespace Views
{
    public partial class DetailsWindow : MainWindow5
    {
        /// <summary>
        /// instance of torrent data
        /// </summary>
        public TorrentData Torrent;

        #region private variables

        /// <summary>
        /// link opened from the logo
        /// </summary>
        private string _logoUrl;

        /// <summary>
        /// link opened from the link text
        /// </summary>
        private string _linkUrl;

        /// <summary>
        /// link opened from the hash text
        /// </summary>
        private string _hashUrl;

        /// <summary>
        /// set when a hash link is available
        /// </summary>
        private bool _hasHashUrl;

        /// <summary>
        /// set when one of the lists changed its item count
        /// </summary>
        private bool _countChanged;

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="torrent">torrent data</param>
        public DetailsWindow(TorrentData torrent)
        {
            // Logs the UI event before any control exists; the string is resolved by
            // TrackerData.DecodeString4 and is not interpreted here.
            AppActions.LogUiEvent(TrackerData.DecodeString4(1906302270), null);
            // Subscribing before InitializeComponent is fine because Loaded is only raised once
            // the window is shown.
            Loaded += DetailsWindow_Loaded;
            InitializeComponent();

            // Torrent must be non-null here: its Title and Site are read at once, and the Loaded
            // handler subscribes to its PropertyChanged.
            Torrent = torrent;
            Title = Torrent.Title;
            Icon = ChangePassword.GetSiteIcon(Torrent.Site, 237, 242);
            // Only the details tab is bound to the torrent; the other tabs are filled through the
            // collections below.
            DetailsTab.DataContext = Torrent;

            // The Loaded handler casts these sources back to ObservableCollection with "as" to
            // subscribe; any other collection type would give null there and the subscription
            // would throw.
            FilesGrid.ItemsSource = new ObservableCollection<FileData>();
            TrackersGrid.ItemsSource = new ObservableCollection<TrackerData>();
            CommentsList.ItemsSource = new ObservableCollection<CommentData>();
        }

        #region window load

        /// <summary>
        /// when window is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DetailsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Everything below touches the visual tree, so it is done on Loaded rather than in the
            // constructor.
            AppActions.LogUiEvent(TrackerData.DecodeString4(1906302269), null);
            AddZoomChanged(new EventHandler(Window_ZoomChanged));
            KeyUp += DetailsWindow_KeyUp;
            StateChanged += Window_StateChanged;
            SizeChanged += Window_SizeChanged;
            MainTabs.SelectionChanged += MainTabs_SelectionChanged;
            // Torrent changes may arrive from any thread; Torrent_PropertyChanged only forwards
            // them to the dispatcher.
            Torrent.PropertyChanged += Torrent_PropertyChanged;

            (FilesGrid.ItemsSource as ObservableCollection<FileData>).CollectionChanged += FilesCollectionChanged;
            (TrackersGrid.ItemsSource as ObservableCollection<TrackerData>).CollectionChanged += TrackersCollectionChanged;
            (CommentsList.ItemsSource as ObservableCollection<CommentData>).CollectionChanged += CommentsCollectionChanged;

            // Any exception from putting CommentView into silent mode is swallowed, so the window
            // still opens if that call fails.
            try
            {
                IntToStringConverter2.SetSilentMode(CommentView, true, 439, 477);
            }
// ReSharper disable EmptyGeneralCatchClause
            catch
// ReSharper restore EmptyGeneralCatchClause
            {
            }

            // Each tab is collapsed when either of the two site values checked for it is null or
            // empty; collapsing only hides it and leaves IsEnabled unchanged.
            if (string.IsNullOrEmpty(Torrent.Site.FilesURLPattern) || string.IsNullOrEmpty(MainWindow4.GetSearchPattern(Torrent.Site, 173, 215)))
            {
                CommentsTab.Visibility = Visibility.Collapsed;
            }

            if (string.IsNullOrEmpty(MainWindow3.GetUrlPattern(Torrent.Site, 304, 310)) || string.IsNullOrEmpty(Torrent.Site.RgxTracker))
            {
                FilesTab.Visibility = Visibility.Collapsed;
            }

            if (string.IsNullOrEmpty(Torrent.Site.CommentsURLPattern) || string.IsNullOrEmpty(Torrent.Site.RgxComment))
            {
                TrackersTab.Visibility = Visibility.Collapsed;
            }

            // LoadDetails is handed over as the action, so the details request is started through
            // ApplySiteUpdates rather than directly from Loaded.
            AppActions.ApplySiteUpdates(Torrent, this, new Action(LoadDetails));
        }
        #endregion

        #region list changes

        /// <summary>
        /// file list changed, update the tab header count
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The flag is shared by all three lists, so a burst of changes queues several
            // callbacks but only the first one that finds it set does the layout.
            _countChanged = true;
            (CommentsTab.Header as FilterItem).Count = FilesGrid.Items.Count;

            // With no running Application the count is still updated but no layout is queued.
            if (Application.Current == null)
            {
                return;
            }

            // BeginInvoke defers the layout until the current batch of collection changes has been
            // processed, e.g. three files added in a loop queue three calls, the first lays out
            // and clears the flag, the other two return at once.
            Application.Current.Dispatcher.BeginInvoke(new Action(FilesCountChanged), new object[0]);
        }

        /// <summary>
        /// tracker list changed, update the tab header count
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TrackersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The tracker grid's item count is written to the header of FilesTab, which must be a
            // FilterItem or the cast yields null and the assignment throws.
            _countChanged = true;
            (FilesTab.Header as FilterItem).Count = TrackersGrid.Items.Count;

            if (Application.Current == null)
            {
                return;
            }

            Application.Current.Dispatcher.BeginInvoke(new Action(TrackersCountChanged), new object[0]);
        }

        /// <summary>
        /// comment list changed, update the tab header count
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommentsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The comment list's item count is written to the header of TrackersTab.
            _countChanged = true;
            (TrackersTab.Header as FilterItem).Count = CommentsList.Items.Count;

            if (Application.Current == null)
            {
                return;
            }

            Application.Current.Dispatcher.BeginInvoke(new Action(CommentsCountChanged), new object[0]);
        }

        /// <summary>
        /// Runs on the dispatcher after FilesCollectionChanged; it does nothing once the main
        /// window is gone, e.g. during shutdown.
        /// </summary>
        private void FilesCountChanged()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }

            if (!_countChanged)
            {
                return;
            }

            // Clearing before ApplyLayout makes any further queued count callbacks skip their
            // layout.
            _countChanged = false;
            ApplyLayout();
        }

        private void TrackersCountChanged()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }

            if (!_countChanged)
            {
                return;
            }

            _countChanged = false;
            ApplyLayout();
        }

        /// <summary>
        /// Unlike the other two, this one lays out only when TrackersTab is selected, and clears
        /// the shared flag in either case.
        /// </summary>
        private void CommentsCountChanged()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }

            if (_countChanged && MainTabs.SelectedItem == TrackersTab)
            {
                ApplyLayout();
            }

            _countChanged = false;
        }
        #endregion

        #region torrent changes

        /// <summary>
        /// torrent data changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Torrent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The event may be raised off the UI thread, so the work is posted to the dispatcher;
            // the lambda captures the event args for use there.
            if (Application.Current == null)
            {
                return;
            }

            Application.Current.Dispatcher.BeginInvoke(new Action(() => OnTorrentPropertyChanged(e)), new object[0]);
        }

        /// <summary>
        /// show changed torrent data
        /// </summary>
        /// <param name="e"></param>
        private void OnTorrentPropertyChanged(PropertyChangedEventArgs e)
        {
            // The hash is shown only once ShowDetailLinks has found a hash link, so a hash
            // arriving before or after the links both end up in HashText.
            if (e.PropertyName == TrackerData.DecryptString4(481312077) && _hasHashUrl && !string.IsNullOrEmpty(Torrent.Hash))
            {
                HashText.Text = Torrent.Hash;
            }

            // Every other property name stops here; only this one reloads the comment view.
            if (e.PropertyName != TrackerData.DecodeString6(2142990052))
            {
                return;
            }

            // Navigating is removed first because its handler cancels every navigation, which
            // would also cancel the NavigateToString call below.
            CommentView.Navigating -= CommentView_Navigating;
            // Removing before adding keeps exactly one Navigated subscription when the comment is
            // reloaded several times.
            CommentView.Navigated -= CommentView_Navigated;
            CommentView.Navigated += CommentView_Navigated;
            // The uploader comment is rendered as an HTML string; its Navigated event then
            // restores the link interception.
            CommentView.NavigateToString(Torrent.UploaderComment);
            ApplyLayout();
        }

        /// <summary>
        /// comment was shown, open further links in the browser
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommentView_Navigated(object sender, NavigationEventArgs e)
        {
            // Removing and re-adding keeps a single Navigating subscription, so a link click opens
            // the browser only once.
            CommentView.Navigating -= CommentView_Navigating;
            CommentView.Navigating += CommentView_Navigating;
        }

        /// <summary>
        /// open the link in the browser instead of the comment view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommentView_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // Any navigation started after the comment has rendered, such as a link click, is sent
            // to the external browser.
            if (e.Uri != null && e.Uri.AbsoluteUri != null)
            {
                AppActions.OpenLinkInBrowser(e.Uri.AbsoluteUri);
            }

            // Cancelled even when there is no URI, so the comment view never leaves the rendered
            // comment.
            e.Cancel = true;
        }
        #endregion

        #region window keyup handler
        /// <summary>
        /// key was pressed, close the window if it was the escape key
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DetailsWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }
        #endregion

        #region links

        /// <summary>
        /// open the logo link
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Logo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // _logoUrl is set by DetailsLoaded; this handler is only attached by ShowDetailLinks
            // when that value is non-empty.
            AppActions.OpenLinkInBrowser(_logoUrl);
        }

        /// <summary>
        /// open the text link
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LinkText_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AppActions.OpenLinkInBrowser(_linkUrl);
        }

        /// <summary>
        /// open the hash link
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HashText_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AppActions.OpenLinkInBrowser(_hashUrl);
        }

        /// <summary>
        /// show purchase from the logo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LogoPurchase_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // All three purchase handlers pass the same reason with this window as owner; they are
            // attached by ShowPurchaseLinks.
            AppActions.TryHandlePurchase(PurchaseReason.DetailsLink, this);
        }

        /// <summary>
        /// show purchase from the link text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LinkTextPurchase_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AppActions.TryHandlePurchase(PurchaseReason.DetailsLink, this);
        }

        /// <summary>
        /// show purchase from the hash text
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HashTextPurchase_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AppActions.TryHandlePurchase(PurchaseReason.DetailsLink, this);
        }
        #endregion

        #region update the UI

        /// <summary>
        /// window was resized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// window state changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            // Called for every state change; in Normal state it resizes, otherwise it only moves
            // focus.
            ApplyLayout();
        }

        /// <summary>
        /// zoom changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_ZoomChanged(object sender, EventArgs e)
        {
            ApplyLayout();
        }

        /// <summary>
        /// another tab was selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ApplyLayout();
        }

        /// <summary>
        /// select the first enabled tab on the UI thread
        /// </summary>
        public void QueueInitialization()
        {
            // Without a running Application nothing is queued and no tab is selected.
            if (Application.Current == null)
            {
                return;
            }

            // Queued so the selection happens after pending layout and binding work has run on the
            // UI thread.
            Application.Current.Dispatcher.BeginInvoke(new Action(SelectFirstEnabledTab), new object[0]);
        }

        /// <summary>
        /// size the window to its content and focus the selected tab
        /// </summary>
        public void ApplyLayout()
        {
            // MaxWidth serves as the width limit; with the WPF default of positive infinity any
            // computed width passes the checks below.
            double targetWidth = MaxWidth;

            // Sizing is done only in Normal state; maximized or minimized windows keep their size
            // and only get focus below.
            if (WindowState == WindowState.Normal)
            {
                #region set size to content

                // The trackers tab keeps automatic height but gets a fixed width scaled by the app
                // size setting.
                if (MainTabs.SelectedItem == TrackersTab)
                {
                    SizeToContent = SizeToContent.Height;
                    Height = double.NaN;

                    // For example AppSize 1.25 gives 1000; with MaxWidth 1200 the width is 1000,
                    // with MaxWidth 900 it is 900 × 0.9 = 810.
                    if (800d * Settings.Default.AppSize < targetWidth)
                    {
                        Width = 800d * Settings.Default.AppSize;
                    }

                    else
                    {
                        Width = targetWidth * 0.9;
                    }

                    FilterItem.RefreshLayout(this, 689, 681);

                    if (Application.Current == null)
                    {
                        return;
                    }

                    // Queued so the height check reads the window after the new width has been
                    // laid out.
                    Application.Current.Dispatcher.BeginInvoke(new Action(FitHeightToMainWindow), new object[0]);
                }

                else
                {
                    // Other tabs size to content both ways; NaN clears any fixed width or height
                    // set by an earlier call so the content can decide.
                    SizeToContent = SizeToContent.WidthAndHeight;
                    Height = double.NaN;
                    Width = double.NaN;
                    FilterItem.RefreshLayout(this, 575, 551);

                    if (Application.Current == null)
                    {
                        return;
                    }

                    // targetWidth is captured now and compared after the content-based size has
                    // been applied.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => ApplyWindowSize(targetWidth)), new object[0]);
                }

                #endregion

                // In Normal state focus is set by the queued ApplyWindowSize, or by
                // FitHeightToMainWindow when it shrinks the window.
                return;
            }

            #region focus

            // Each selected tab sends focus to a fixed control, e.g. DetailsTab focuses
            // CommentView.
            if (MainTabs.SelectedItem == DetailsTab)
            {
                CommentView.Focus();
            }

            else if (MainTabs.SelectedItem == CommentsTab)
            {
                FilesGrid.Focus();
            }

            else if (MainTabs.SelectedItem == FilesTab)
            {
                TrackersGrid.Focus();
            }

            else if (MainTabs.SelectedItem == TrackersTab)
            {
                DetailsScroll.Focus();
            }

            #endregion
        }

        /// <summary>
        /// keep the window within the main window's size
        /// </summary>
        /// <param name="targetWidth">widest allowed width</param>
        private void ApplyWindowSize(double targetWidth)
        {
            // The main window's height is the reference, so nothing is done once it is gone.
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }

            double mainHeight = Application.Current.MainWindow.ActualHeight;
            // Height and width come from TrayNotification.GetHeight and
            // EventLevelToIconConverter.GetActualWidth for this window.
            bool tooHigh = TrayNotification.GetHeight(this, 381, 302) > mainHeight;
            bool tooWide = EventLevelToIconConverter.GetActualWidth(this, 703, 709) > targetWidth;

            // When both limits are exceeded, automatic sizing is switched off and both dimensions
            // are fixed at 90 percent of their limits.
            if (tooHigh && tooWide)
            {
                SizeToContent = SizeToContent.Manual;
                Width = targetWidth * 0.9;
                Height = mainHeight * 0.9;
            }

            else if (tooHigh)
            {
                // Only too high: the height is fixed at 90 percent of the main window while the
                // width stays automatic, e.g. main window 1000 high, this window 1100 high, the
                // height becomes 900.
                SizeToContent = SizeToContent.Width;
                Height = mainHeight * 0.9;
            }

            else if (tooWide)
            {
                // Only too wide: the width is fixed at 90 percent of targetWidth while the height
                // stays automatic.
                SizeToContent = SizeToContent.Height;
                Width = targetWidth * 0.9;
            }

            // There is no TrackersTab case because that tab goes through FitHeightToMainWindow
            // instead.
            if (MainTabs.SelectedItem == DetailsTab)
            {
                CommentView.Focus();
            }

            else if (MainTabs.SelectedItem == CommentsTab)
            {
                FilesGrid.Focus();
            }

            else if (MainTabs.SelectedItem == FilesTab)
            {
                TrackersGrid.Focus();
            }

            // A window grown upward past the screen top is moved down to 30 so its title bar stays
            // reachable.
            if (Top < 0d)
            {
                Top = 30d;
            }
        }

        /// <summary>
        /// keep the window within the main window's height
        /// </summary>
        private void FitHeightToMainWindow()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }

            // The width was already fixed by ApplyLayout, so only the height is checked against
            // the main window's actual height.
            if (TrayNotification.GetHeight(this, 315, 360) > Application.Current.MainWindow.ActualHeight)
            {
                SizeToContent = SizeToContent.Manual;
                Height = Application.Current.MainWindow.ActualHeight * 0.9;
                DetailsScroll.Focus();
            }

            if (Top < 0d)
            {
                Top = 30d;
            }
        }

        /// <summary>
        /// select the first enabled tab
        /// </summary>
        private void SelectFirstEnabledTab()
        {
            // Called from QueueInitialization; it does nothing once the main window is gone.
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }

            // Tabs are tried in the order details, comments, files, trackers, and the first with
            // IsEnabled true is selected.
            if (DetailsTab.IsEnabled)
            {
                MainTabs.SelectedItem = DetailsTab;
            }

            else if (CommentsTab.IsEnabled)
            {
                MainTabs.SelectedItem = CommentsTab;
            }

            else if (FilesTab.IsEnabled)
            {
                MainTabs.SelectedItem = FilesTab;
            }

            else if (TrackersTab.IsEnabled)
            {
                MainTabs.SelectedItem = TrackersTab;
            }

            else
            {
                // With no enabled tab the details tab is still selected and a suffix from
                // TrackerData.DecryptString is added to the title.
                MainTabs.SelectedItem = DetailsTab;
                Title = Torrent.Title + TrackerData.DecryptString(747579673);
            }
        }
        #endregion

        #region get details
        /// <summary>
        /// retrieve details
        /// </summary>
        private void LoadDetails()
        {
            // DetailsLoaded is the callback, and it posts all control work to the dispatcher.
            Services.Details(Torrent, new ConnectCallback(DetailsLoaded));
        }

        /// <summary>
        /// finished retrieving details
        /// </summary>
        /// <param name="isSuccessful">true if successful, false otherwise</param>
        /// <param name="retrievedString">result</param>
        /// <param name="exception">exception that occured if any</param>
        private void DetailsLoaded(bool isSuccessful, string retrievedString, Exception exception)
        {
            // Skipping when the application is gone avoids posting to a dispatcher that is
            // shutting down.
            if (Application.Current == null)
            {
                return;
            }

            // An exception is reported as an error event and the host check is run; no links are
            // shown and the window stays open.
            if (exception != null)
            {
                AppActions.DispatchEvent(new Event(2035, TrackerData.DecryptString(747579674), EventLevels.Error,
                    TrackerData.DecodeString6(2142990055), TrackerData.DecodeString(1703544107), TrackerData.DecodeString6(2142990054),
                    exception, null, null, TrackerData.DecryptString2(1140769409), null), true, false, true);
                AppActions.PromptIfHostUnreachable(false);
            }

            else if (!isSuccessful)
            {
                // An unsuccessful result without an exception opens purchase and closes this
                // window.
                if (Application.Current == null)
                {
                    return;
                }

                Application.Current.Dispatcher.BeginInvoke(new Action(ShowPurchaseAndClose), new object[0]);
                return;
            }

            else if (!string.IsNullOrEmpty(retrievedString))
            {
                // StringSplitOptions.None keeps empty parts, so positions stay fixed:
                // "logo<sep>link<sep>" gives three parts with an empty hash link.
                List<string> result = retrievedString.Split(new[] { Statics.Separators[1] }, StringSplitOptions.None).ToList();

                // Any other part count returns without showing links or purchase links.
                if (result.Count != 3)
                {
                    return;
                }

                _logoUrl = result[0];
                _linkUrl = result[1];
                _hashUrl = result[2];
                // Read by OnTorrentPropertyChanged, so a hash arriving later is still shown once a
                // hash link exists.
                _hasHashUrl = !string.IsNullOrEmpty(_hashUrl);

                if (Application.Current == null)
                {
                    return;
                }

                // The fields above are written on the callback's thread and read by
                // ShowDetailLinks on the UI thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(ShowDetailLinks), new object[0]);
                return;
            }

            if (Application.Current == null)
            {
                return;
            }

            // Reached when the request succeeded with a null or empty string: purchase links are
            // shown instead of detail links.
            Application.Current.Dispatcher.BeginInvoke(new Action(ShowPurchaseLinks), new object[0]);
        }

        /// <summary>
        /// show the retrieved links
        /// </summary>
        private void ShowDetailLinks()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }

            // Each field becomes clickable only when its link is non-empty; each call adds another
            // subscription, so this runs once per window.
            if (!string.IsNullOrEmpty(_logoUrl))
            {
                Logo.Cursor = Cursors.Hand;
                Logo.ToolTip = TrackerData.DecodeString5(30271779);
                // The logo handler is attached through RoverWindow.AddLeftButtonHandler, while the
                // two text fields subscribe directly.
                RoverWindow.AddLeftButtonHandler(Logo, new MouseButtonEventHandler(Logo_MouseLeftButtonUp), 889, 868);
            }

            if (!string.IsNullOrEmpty(_linkUrl))
            {
                LinkText.Cursor = Cursors.Hand;
                LinkText.Foreground = Services.GetFallbackBrush(364, 354);
                LinkText.ToolTip = TrackerData.DecodeString(1703544104);
                LinkText.MouseLeftButtonUp += LinkText_MouseLeftButtonUp;
            }

            // Without a hash link HashText keeps its bound text and no click handler.
            if (string.IsNullOrEmpty(_hashUrl))
            {
                return;
            }

            HashText.Foreground = Brushes.Blue;
            HashText.Cursor = Cursors.Hand;
            HashText.ToolTip = TrackerData.DecryptString4(481312074);

            // When the hash is not known yet, OnTorrentPropertyChanged fills it in when it
            // arrives.
            if (!string.IsNullOrEmpty(Torrent.Hash))
            {
                HashText.Text = Torrent.Hash;
            }

            HashText.MouseLeftButtonUp += HashText_MouseLeftButtonUp;
        }

        /// <summary>
        /// show the purchase links instead of the details
        /// </summary>
        private void ShowPurchaseLinks()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }

            // All three fields are made clickable regardless of their content, and each leads to
            // the purchase prompt.
            Logo.Cursor = Cursors.Hand;
            Logo.ToolTip = TrackerData.DecryptString4(481312075);
            RoverWindow.AddLeftButtonHandler(Logo, new MouseButtonEventHandler(LogoPurchase_MouseLeftButtonUp), 389, 408);

            LinkText.Cursor = Cursors.Hand;
            LinkText.Foreground = Services.GetFallbackBrush(11, 5);
            LinkText.ToolTip = TrackerData.DecodeString6(2142990049);
            LinkText.MouseLeftButtonUp += LinkTextPurchase_MouseLeftButtonUp;

            HashText.Foreground = Brushes.Blue;
            HashText.Cursor = Cursors.Hand;
            // The hash field's text is replaced, so it shows the purchase text instead of the
            // torrent hash.
            HashText.Text = TrackerData.DecodeString5(30271778);
            HashText.ToolTip = TrackerData.DecryptString3(1354512487);
            HashText.MouseLeftButtonUp += HashTextPurchase_MouseLeftButtonUp;
        }
        #endregion

        /// <summary>
        /// show purchase window and close this one
        /// </summary>
        private void ShowPurchaseAndClose()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                return;
            }

            // The main window is passed as owner because this window closes right after.
            AppActions.TryHandlePurchase(PurchaseReason.Details, Application.Current.MainWindow);

            Close();
        }

        /// <summary>
        /// Returns the frame that ImageExtensions.Base64StringToBitmapFrame builds from the Base64
        /// text.
        /// </summary>
        internal static global::System.Windows.Media.Imaging.BitmapFrame DecodeImage(string base64, int key1, int key2)
        {
            return global::TelraRix.Extension.ImageExtensions.Base64StringToBitmapFrame(base64);
        }

        /// <summary>
        /// Returns the control's Header as is, with no cast.
        /// </summary>
        internal static object GetHeader(global::System.Windows.Controls.HeaderedItemsControl item, int key1, int key2)
        {
            return item.Header;
        }

        /// <summary>
        /// Returns the Regex property of the given definition property.
        /// </summary>
        internal static string GetPropertyPattern(global::TelraRix.Definition.DefinitionPropertyInfo info, int key1, int key2)
        {
            return info.Regex;
        }

        /// <summary>
        /// Returns the collection the ItemCollection was built from, not its filtered or sorted
        /// view.
        /// </summary>
        internal static global::System.Collections.IEnumerable GetSourceCollection(global::System.Windows.Controls.ItemCollection items, int key1, int key2)
        {
            return items.SourceCollection;
        }

        /// <summary>
        /// Sets Handled on the routed event args, which stops class and instance handlers that
        /// ignore handled events.
        /// </summary>
        internal static void SetHandled(global::System.Windows.RoutedEventArgs e, bool handled, int key1, int key2)
        {
            e.Handled = handled;
        }

        /// <summary>
        /// Calls ToString on the value, so a null value throws NullReferenceException.
        /// </summary>
        internal static string ToText(object value, int key1, int key2)
        {
            return value.ToString();
        }
    }
}
