/*
 * Handles resize, layout, selection and focus events of the main window, and most of them queue
 * work on the application dispatcher so it runs after the current event. When a column's width
 * changes, the code sets a pending flag and attaches a mouse-up handler once. That mouse-up clears
 * the flag, detaches itself and queues the column save, while a completed drag queues the save
 * directly. Every save path returns early unless the application's IsAutoStart is true. The
 * remaining methods toggle optional panels and an F8 gesture, copy the grid selection into the
 * list box, and swap menu gesture texts based on focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TelraRix;
using TelraRix.Properties;

namespace Views
{
    public partial class MainWindow2 : MainWindow5
    {
        /// <summary>
        /// Only the first width change of a resize attaches the mouse-up handler, because later
        /// changes find the pending flag already set and just keep it set. A null sender skips
        /// attaching but still sets the flag.
        /// </summary>
        private void OnRoverColumnWidthChanged(object sender, EventArgs e)
        {
            if (!((TelraRixApp)Application.Current).IsAutoStart)
                return;

            if (sender != null && !isRoverColumnSavePending)
            {
                NullableBoolToIntConverter.AttachPreviewMouseUpHandler(this, new MouseButtonEventHandler(OnRoverColumnResizeMouseUp), 961, 981);
            }

            isRoverColumnSavePending = true;
        }

        private void OnRoverColumnResizeMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The guard makes any mouse-up after the save a no-op, so only the first mouse-up
            // following a width change detaches the handler and saves.
            if (!isRoverColumnSavePending)
                return;

            isRoverColumnSavePending = false;
            // Detaching needs the same handler target and method as the one attached in OnRoverColumnWidthChanged;
            // a new delegate built from the same method on this window matches it.
            SearchEngineInfo.DetachMouseUpHandler(this, new MouseButtonEventHandler(OnRoverColumnResizeMouseUp), 327, 297);
            // The mouse-up path passes initialized true and cancelled false, and OnDragCompleted
            // passes the reverse.
            ScheduleRoverColumnSave(true, false);
        }

        private void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            ScheduleRoverColumnSave(false, true);
        }

        private void ScheduleRoverColumnSave(bool initialized, bool cancelled)
        {
            // The state object is built before the IsAutoStart check, so it is discarded when
            // saving is off. When saving is on, SaveColumnOrder runs later on the dispatcher with
            // the flags and owner captured here.
            ColumnLoadState state = new ColumnLoadState();
            state.IsInitialized = initialized;
            state.IsCancelled = cancelled;
            state.Owner = this;

            if (!((TelraRixApp)Application.Current).IsAutoStart)
                return;

            if (Application.Current == null)
                return;

            Application.Current.Dispatcher.BeginInvoke(new Action(state.SaveColumnOrder));
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!((TelraRixApp)Application.Current).IsAutoStart)
                return;

            // Width-only changes are ignored, so SaveRightPaneHeight is queued only when the
            // height changed.
            if (!e.HeightChanged)
                return;

            if (Application.Current == null)
                return;

            Application.Current.Dispatcher.BeginInvoke(new Action(SaveRightPaneHeight));
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!((TelraRixApp)Application.Current).IsAutoStart)
                return;

            if (Application.Current == null)
                return;

            Application.Current.Dispatcher.BeginInvoke(new Action(SaveQuickSearchLabel));
        }

        private void OnLayoutRequested(object sender, EventArgs e)
        {
            // This passes null size arguments, so the updater that UpdateLayout queues gets null
            // for SizeArgs.
            UpdateLayout(this, null);
        }

        private void UpdateLayout(object sender, SizeChangedEventArgs e)
        {
            WindowHeightUpdater updater = new WindowHeightUpdater();
            updater.SizeArgs = e;
            updater.Owner = this;

            FilterItem.RefreshLayout(this, 4, 28);

            // The max-height update is queued whatever IsAutoStart is, and only the
            // SaveWindowState call below depends on that flag.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(updater.ApplyMaxHeight));
            }

            if (!((TelraRixApp)Application.Current).IsAutoStart)
                return;

            if (Application.Current == null)
                return;

            Application.Current.Dispatcher.BeginInvoke(new Action(SaveWindowState));
        }

        private void CollapseOptionalPanels()
        {
            // This hides the separator, settings item, downloads panel and clear button, and shows
            // the progress panel. It then clears every input gesture from a command resource,
            // which disables that shortcut while the panels are collapsed.
            menuSeparator.Visibility = Visibility.Collapsed;
            SettingsMenuItem.Visibility = Visibility.Collapsed;
            DownloadsPanel.Visibility = Visibility.Collapsed;
            ClearButton2.Visibility = Visibility.Collapsed;
            ProgressPanel.Visibility = Visibility.Visible;
            (Resources[TrackerData.DecryptString4(481312205)] as RoutedUICommand).InputGestures.Clear();
        }

        public void ShowOptionalPanels()
        {
            menuSeparator.Visibility = Visibility.Visible;
            SettingsMenuItem.Visibility = Visibility.Visible;
            DownloadsPanel.Visibility = Visibility.Visible;
            ClearButton2.Visibility = Visibility.Visible;
            ProgressPanel.Visibility = Visibility.Collapsed;

            // If the command looked up here already has at least one gesture, the method returns
            // before adding F8, so repeated calls do not stack F8 gestures.
            if ((Resources[TrackerData.DecodeString6(2142989922)] as RoutedUICommand).InputGestures.Count >= 1)
                return;

            (Resources[TrackerData.DecryptString(747579501)] as RoutedUICommand).InputGestures.Add(new KeyGesture(Key.F8));
        }

        public void SyncListSelectionFromGrid()
        {
            if (Application.Current == null)
                return;

            // The method returns without touching the list box when the model's Rovers collection
            // is null or empty.
            TelraRixApp app = (TelraRixApp)Application.Current;
            if (app.model.Rovers == null)
                return;

            if (app.model.Rovers.Count < 1)
                return;

            isSearching = true;
            // The list box is cleared and then given the grid's primary item first. The loop adds
            // the other selected rows and skips the primary one by reference, so it is not added
            // twice. isSearching is true only while the copy runs.
            RoverListBox2.SelectedItems.Clear();
            RoverListBox2.SelectedItem = RoversDataGrid.SelectedItem;

            foreach (RoverData rover in RoversDataGrid.SelectedItems)
            {
                if (!ReferenceEquals(rover, RoversDataGrid.SelectedItem))
                {
                    RoverListBox2.SelectedItems.Add(rover);
                }
            }

            isSearching = false;
        }

        private void UpdateFocusState()
        {
            DependencyObject focused = (DependencyObject)SearchFilterWindow.GetFocusedControl(Application.Current.MainWindow, 468, 388);
            // This walks up the visual parents from the focused control until it reaches a
            // DataGrid or runs out, so focused ends as the enclosing grid or null.
            while (focused != null && !(focused is Microsoft.Windows.Controls.DataGrid))
            {
                focused = NullableBoolToVisibilityConverter.GetVisualParent(focused, 930, 985);
            }

            // SelectRoverRow is queued only when a grid row is selected and focus is not in the
            // search box, category combo box, quick-add button or TorrentGrid.
            if (RoversDataGrid.SelectedItem == null)
                return;

            if (ScalingHost.HasFocus(SearchTextBox, 819, 857))
                return;

            if (ScalingHost.HasFocus(CategoryComboBox, 931, 969))
                return;

            if (QuickAddButton.IsFocused)
                return;

            if (focused != null && focused == TorrentGrid)
                return;

            if (Application.Current == null)
                return;

            Application.Current.Dispatcher.BeginInvoke(new Action(SelectRoverRow));
        }

        private void OnRoverListGotFocus(object sender, RoutedEventArgs e)
        {
            // This sets the gesture texts for when the rover list has focus and clears
            // RefreshMenuItem's text. The two methods below write the same five items with
            // different values.
            SettingsMenuItem2.InputGestureText = TrackerData.DecodeString4(1906302340);
            RefreshMenuItem.InputGestureText = string.Empty;
            ExitMenuItem3.InputGestureText = TrackerData.DecodeString(1703544243);
            FilterMenuItem.InputGestureText = TrackerData.DecodeString5(30271890);
            AddMenuItem.InputGestureText = TrackerData.DecryptString3(1354512662);
        }

        private void ApplyDefaultMenuTexts(object sender, RoutedEventArgs e)
        {
            SettingsMenuItem2.InputGestureText = string.Empty;
            RefreshMenuItem.InputGestureText = TrackerData.DecodeString6(2142989933);
            ExitMenuItem3.InputGestureText = TrackerData.DecodeString2(306486456);
            FilterMenuItem.InputGestureText = TrackerData.DecodeString3(361327182);
            AddMenuItem.InputGestureText = TrackerData.DecryptString2(1140769307);
        }

        private void UpdateDoubleClickActionText(object sender, RoutedEventArgs e)
        {
            SettingsMenuItem2.InputGestureText = string.Empty;
            RefreshMenuItem.InputGestureText = string.Empty;
            ExitMenuItem3.InputGestureText = TrackerData.DecryptString3(1354512661);

            // The Filter and Add texts follow the saved double-click action. If the action matches
            // neither compared value, those two items keep the text they had before.
            string action = Settings.Default.TorrentDoubleClickAction;
            if (action == TrackerData.DecryptString3(1354512660))
            {
                FilterMenuItem.InputGestureText = TrackerData.DecodeString(1703544240);
                AddMenuItem.InputGestureText = TrackerData.DecodeString5(30271885);
            }
            else if (action == TrackerData.DecodeString3(361327169))
            {
                FilterMenuItem.InputGestureText = TrackerData.DecodeString6(2142989932);
                AddMenuItem.InputGestureText = TrackerData.DecodeString2(306486457);
            }
        }
    }
}
