/*
 * Adds type-to-find for the rover lists, plus handlers for keys, collection changes and the tray
 * icon. A letter or digit opens the find box and starts findTimer. Each text change calls
 * NavigateToRover, which searches the list that is showing. A match is selected and the box closes
 * through OnFindTimerElapsed, which is also what runs when the timer elapses. findStartIndex is
 * shared by the find methods: it holds the selection from when navigation began, which is the
 * point each search wraps from and the index Escape puts back.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Specialized;
using TelraRix;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using TelraRix.Extension;
using TelraRix.Properties;

namespace Views
{
    public partial class MainWindow2 : MainWindow5, System.Windows.Markup.IComponentConnector
    {
        private void OnFindTextKeyUp(object sender, KeyEventArgs e)
        {
            // The list to search depends on which view menu item is checked.
            Selector selector;
            if (TorrentsViewMenuItem.IsChecked)
            {
                selector = RoverListBox2;
            }
            else if (SearchViewMenuItem.IsChecked)
            {
                selector = RoversDataGrid;
            }
            else
            {
                selector = null;
            }

            // Return searches at once, without deferring to the dispatcher; with neither view item
            // checked, selector is null and NavigateToRover throws.
            if (e.Key == Key.Return)
            {
                NavigateToRover(selector, false);
                return;
            }

            if (e.Key == Key.Escape)
            {
                // Escape puts the selection back to the index stored when navigation began. If
                // neither menu item is checked, there is no list to put back, and the box closes.
                if (selector != null)
                    selector.SelectedIndex = findStartIndex;
                // Nothing reads the null arguments; this only closes the box.
                OnFindTimerElapsed(null, null);
            }
        }

        private void OnFindTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Application.Current is null once the application has shut down, and a timer can
            // still fire after that.
            if (Application.Current == null)
            {
                return;
            }

            // Invoke runs CloseFindBox on the UI thread and waits for it, which lets a timer
            // thread close the box.
            Application.Current.Dispatcher.Invoke(new Action(CloseFindBox), DispatcherPriority.Background);
        }

        /// <summary>
        /// A letter or digit typed in a rover list opens the find box, which then takes the key's
        /// text; the box closes when no key follows within a second.
        /// </summary>
        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
            // Every modifier except Shift is masked in, so Shift+A goes on but Ctrl+A or Alt+A
            // returns here.
            if ((Keyboard.Modifiers & ~ModifierKeys.Shift) != ModifierKeys.None)
                return;
            // The allowed keys are A–Z, the top-row digits and the numpad digits; any other key
            // leaves the box hidden.
            if (!((e.Key >= Key.A && e.Key <= Key.Z) || (e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)))
                return;
            FindBorder.Visibility = Visibility.Visible;
            // Focus moves to the box so the typed characters land in FindTextBox and raise its
            // text change.
            FindTextBox.Focus();
            RestartFindTimer();
        }

        /// <summary>
        /// Each change of the find box's text restarts its timer and moves to the next matching
        /// rover.
        /// </summary>
        private void OnSearchTextChanged2(object sender, TextChangedEventArgs e)
        {
            // This guard skips changes while the box is hidden or when the text is emptied, such
            // as while it is being closed, so no search runs on an empty string.
            if (FindBorder.Visibility != Visibility.Visible || string.IsNullOrEmpty(FindTextBox.Text))
                return;
            RestartFindTimer();
            // Here only TorrentsViewMenuItem is checked, so every other state searches
            // RoversDataGrid. Passing true defers the selection to the dispatcher, after this
            // text-change event has finished.
            NavigateToRover(TorrentsViewMenuItem.IsChecked ? (Selector)RoverListBox2 : RoversDataGrid, true);
        }

        private void RestartFindTimer()
        {
            // Stopping before starting resets the countdown, so the timer elapses only after a
            // full interval with no keystroke.
            findTimer.Stop();
            findTimer.Start();
        }

        private void NavigateToRover(Selector listView, bool useDispatcher)
        {
            if (listView == null)
            {
                throw new Exception(TrackerData.DecryptString3(1354512667));
            }

            // -1 marks "no start yet". The first call takes the current selection, and later
            // keystrokes keep searching from that same point instead of from the match they
            // selected.
            if (findStartIndex == -1)
            {
                findStartIndex = listView.SelectedIndex;
            }

            if (findStartIndex == -1)
            {
                // Reached when the list has no selection, so there is no point to search from.
                throw new Exception(TrackerData.DecryptString(747579502));
            }

            // The box can close between keystrokes, for example when a match has already been
            // selected; a hidden box cancels the search.
            if (FindBorder.Visibility != Visibility.Visible)
            {
                return;
            }

            // The first pass takes only an exact case-insensitive match. Example: with text "ab",
            // an item "abc" comes earlier in the wrap order than an item "ab", yet this pass picks
            // "ab".
            for (int i = 0; i < listView.Items.Count; i++)
            {
                int count = listView.Items.Count;
                // Wraps the scan so it starts just after findStartIndex and cycles back to the top.
                // Example: count 5, findStartIndex 3 gives indexes 4, 0, 1, 2, 3, so the current item
                // is checked last.
                int index = findStartIndex + i + 1 < count ? findStartIndex + i + 1 : findStartIndex + i + 1 - count;
                // Every item must be a RoverData; any other item type makes this cast throw.
                RoverData rover = (RoverData)listView.Items[index];

                if (StringExtension.SafeToLower(rover.Search) == StringExtension.SafeToLower(FindTextBox.Text))
                {
                    // From Return, the match is selected at once.
                    if (!useDispatcher)
                    {
                        listView.SelectedItem = rover;
                        SelectRover(rover);
                        OnFindTimerElapsed(null, null);
                        return;
                    }

                    // Without an application there is no dispatcher, so the search ends without
                    // selecting anything.
                    if (Application.Current == null)
                    {
                        return;
                    }

                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        listView.SelectedItem = rover;
                        SelectRover(rover);
                        OnFindTimerElapsed(null, null);
                    }), DispatcherPriority.Background);
                    return;
                }
            }

            // The second pass runs only when no exact match was found. It takes the first item, in
            // the same wrap order, whose Search starts with the typed text. If nothing matches,
            // the selection stays as it is and the box stays open until the timer closes it.
            for (int i = 0; i < listView.Items.Count; i++)
            {
                int count = listView.Items.Count;
                int index = findStartIndex + i + 1 < count ? findStartIndex + i + 1 : findStartIndex + i + 1 - count;
                RoverData rover = (RoverData)listView.Items[index];

                if (StringExtension.SafeStartsWith(StringExtension.SafeToLower(rover.Search), StringExtension.SafeToLower(FindTextBox.Text)))
                {
                    if (useDispatcher)
                    {
                        if (Application.Current != null)
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                listView.SelectedItem = rover;
                                SelectRover(rover);
                                OnFindTimerElapsed(null, null);
                            }), DispatcherPriority.Background);
                        }
                        return;
                    }

                    listView.SelectedItem = rover;
                    SelectRover(rover);
                    OnFindTimerElapsed(null, null);
                    return;
                }
            }
        }

        private void OnDeleteKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Delete)
            {
                return;
            }

            // The first entry, at index 0, can never be deleted from the Delete key.
            if (SearchComboBox != null && SearchComboBox.SelectedItem != null && SearchComboBox.SelectedIndex != 0)
            {
                DeleteSelectedSearch(sender, null);
            }
        }

        private void OnEnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }

            // An empty selection does nothing and leaves the key unhandled.
            if (TorrentGrid == null || TorrentGrid.SelectedItems.Count <= 0)
            {
                return;
            }

            // The setting is compared against two fixed values: the first queues downloads for all
            // selected torrents, and the second opens details.
            if (Settings.Default.TorrentDoubleClickAction == TrackerData.DecodeString5(30271884))
            {
                AppActions.QueueDownloads(TorrentGrid.SelectedItems, true);
            }
            else if (Settings.Default.TorrentDoubleClickAction == TrackerData.DecodeString3(361327169))
            {
                foreach (TorrentData torrent in TorrentGrid.SelectedItems)
                {
                    OnExecuteShowDetails(null, null);
                }
            }

            // This is reached for any non-empty selection, even when neither value matched, and
            // stops Return from going on to other handlers.
            e.Handled = true;
        }

        private void OnRoversChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            TelraRixApp app = (TelraRixApp)Application.Current;
            // This runs on every change, including the Reset sent from OnModelRoversReplaced, so
            // SelectedIndex always follows the collection's count.
            app.SelectedIndex = app.model.Rovers.Count;

            if (e.Action != NotifyCollectionChangedAction.Remove || e.OldItems == null || e.OldItems.Count < 1)
            {
                return;
            }

            // After a removal, each rover ranked above the removed one moves down by one to close
            // the gap. Example: with ranks 1–5, removing rank 2 turns 3, 4 and 5 into 2, 3 and 4.
            foreach (RoverData removed in e.OldItems)
            {
                foreach (RoverData rover in ((TelraRixApp)Application.Current).model.Rovers)
                {
                    if (rover.Rank > removed.Rank)
                    {
                        rover.Rank -= 1;
                    }
                }
            }
        }

        /// <summary>
        /// Opening a file and adding rovers replace the model's collection (Model raises Rovers):
        /// OnRoversChanged follows the new collection and recounts it at once.
        /// </summary>
        private void OnModelRoversReplaced(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            System.Collections.ObjectModel.ObservableCollection<RoverData> rovers = ((Model)sender).Rovers;
            rovers.CollectionChanged += new NotifyCollectionChangedEventHandler(OnRoversChanged);
            // A Reset action fails the Remove check, so this call updates only SelectedIndex and
            // leaves ranks as they are.
            OnRoversChanged(rovers, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void OnEventsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Application.Current == null)
            {
                return;
            }

            // BeginInvoke queues the status update on the UI thread without waiting, so the
            // collection can change on any thread.
            Application.Current.Dispatcher.BeginInvoke(new Action(ShowStatusMessage));
        }

        public void Reload()
        {
            // OnMainWindowStateChanged reads neither argument, so a reload reapplies all of the
            // tray and taskbar state.
            OnMainWindowStateChanged(null, null);
        }

        private void OnMainWindowStateChanged(object sender, EventArgs e)
        {
            TelraRixApp app = (TelraRixApp)Application.Current;

            if (app.GetTaskbarIcon() == null)
            {
                // Without a tray icon, a minimized window is kept in the taskbar so it can still
                // be restored.
                if (WindowState == WindowState.Minimized)
                {
                    ShowInTaskbar = true;
                }
                return;
            }

            LoadWindowIcon();
            // This runs on every state change and reload, so each handler is taken off before it
            // is attached; one click then runs it once.
            app.GetTaskbarIcon().TrayLeftMouseUp -= new RoutedEventHandler(OnTrayIconSingleClick);
            app.GetTaskbarIcon().TrayLeftMouseUp += new RoutedEventHandler(OnTrayIconSingleClick);
            app.GetTaskbarIcon().TrayRightMouseUp -= new RoutedEventHandler(OnShowContextMenu);
            app.GetTaskbarIcon().TrayRightMouseUp += new RoutedEventHandler(OnShowContextMenu);
            app.GetTaskbarIcon().TrayMouseDoubleClick -= new RoutedEventHandler(OnShowWindowClick);
            app.GetTaskbarIcon().TrayMouseDoubleClick += new RoutedEventHandler(OnShowWindowClick);
            UpdateTitleAndTrayTooltip();
            app.GetTaskbarIcon().TrayBalloonTipClicked -= new RoutedEventHandler(OnOpenWindowClick);
            app.GetTaskbarIcon().TrayBalloonTipClicked += new RoutedEventHandler(OnOpenWindowClick);

            bool minimized = WindowState == WindowState.Minimized;
            // The window shows in the taskbar only when notifications are off and it is not
            // minimized to the tray. Example: with notifications off, MinimizeToTray on and the
            // window minimized, the result is false.
            ShowInTaskbar = !app.EnableNotifications && (!Settings.Default.MinimizeToTray || !minimized);

            if (minimized)
            {
                Action callback = new Action(MinimizeAllWindows);
                // MinimizeAllWindows runs directly on the UI thread; from any other thread it is
                // queued to the dispatcher.
                if (app.Dispatcher.CheckAccess())
                {
                    callback();
                }
                else if (Application.Current != null)
                {
                    Application.Current.Dispatcher.BeginInvoke(callback);
                }
            }

            // AlwaysShowTray wins. Otherwise the icon shows only while the window is minimized
            // with MinimizeToTray on.
            app.GetTaskbarIcon().Visibility = Settings.Default.AlwaysShowTray
                ? Visibility.Visible
                : Settings.Default.MinimizeToTray
                    ? (minimized ? Visibility.Visible : Visibility.Collapsed)
                    : Visibility.Collapsed;

            // The balloon is shown only when the window has just gone to the tray and
            // app.IsRegistered is still false.
            if (!minimized || app.IsRegistered || !Settings.Default.MinimizeToTray)
            {
                return;
            }

            app.GetTaskbarIcon().ShowCustomBalloon(
                new TrayNotification(
                    TrackerData.DecryptString4(481312202),
                    TrackerData.DecryptString(747579503),
                    null,
                    AppActions.LoadBitmapFrame(new Uri(TrackerData.DecodeString6(2142989935), UriKind.Relative), true)),
                PopupAnimation.Slide,
                10000);
            // Setting the flag means later minimizes do not show the balloon again.
            app.IsRegistered = true;
        }
    }
}
