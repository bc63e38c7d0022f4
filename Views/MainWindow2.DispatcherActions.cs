/*
 * Private helpers on the main window that save layout and search settings, return focus and
 * selection to the rover grid or list, re-run sorts, filters and column visibility, show the
 * latest visible event in the status area, and minimize windows. Every helper except the
 * startup-connect callback first returns when there is no application or main window, so a late
 * call does nothing. Settings saves write into the shared settings object and then call
 * AppActions.SaveSettings. Any exception is sent through AppActions.DispatchEvent at debug level
 * instead of being thrown to the caller.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using TelraRix.Properties;
using TelraRix.SVC;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Windows.Threading;
using Ookii.Dialogs.Wpf;
using Microsoft.Win32;
using System.Windows.Interop;
using TelraRix;

namespace Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>        
    public partial class MainWindow2 : MainWindow5
    {

        #region since_95
        /// <summary>
        /// Stores the rendered height of ActionGrid, so it should run after layout; before layout,
        /// ActualHeight is zero.
        /// </summary>
        private void SaveRightPaneHeight()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;
            try
            {
                TelraRix.Properties.Settings.Default.rightMainTopHeight = ActionGrid.ActualHeight;
                AppActions.SaveSettings();
            }
            catch (Exception ex)
            {
                // A failed save is only reported as a debug event, so the window keeps running
                // with the setting unsaved.
                AppActions.DispatchEvent(new Event(2058, TrackerData.DecodeString3(361327212), EventLevels.Debug, TrackerData.DecryptString2(1140769479), null, null, ex, null, null, null, null), true, false, true);
            }
        }
        private void SaveQuickSearchLabel()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;
            try
            {
                TelraRix.Properties.Settings.Default.QuickSearchLabel = CategoryComboBox.Text;
                AppActions.SaveSettings();
            }
            catch (Exception ex)
            {
                AppActions.DispatchEvent(new Event(2013, TrackerData.DecodeString4(1906302039), EventLevels.Debug, TrackerData.DecryptString4(481312048), null, null, ex, null, null, null, null), true, false, true);
            }
        }
        /// <summary>
        /// Only the maximized flag is saved while maximized, so the last saved normal width and
        /// height stay as the size to restore.
        /// </summary>
        private void SaveWindowState()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;
            try
            {
                if (WindowState == WindowState.Maximized)
                {
                    TelraRix.Properties.Settings.Default.Maximized = true;
                }
                else
                {
                    TelraRix.Properties.Settings.Default.Maximized = false;
                    TelraRix.Properties.Settings.Default.MainWidth = ActualWidth;
                    TelraRix.Properties.Settings.Default.MainHeight = ActualHeight;
                }
                AppActions.SaveSettings();
            }
            catch (Exception ex)
            {
                AppActions.DispatchEvent(new Event(2012, TrackerData.DecryptString2(1140769787), EventLevels.Debug, TrackerData.DecryptString(747579751), null, null, ex, null, null, null, null), true, false, true);
            }

        }
        private void SelectRoverRow()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;
            // A selected item that is not a RoverData reaches SelectRover as null.
            if (RoversDataGrid.SelectedItem != null)
            {
                SelectRover(RoversDataGrid.SelectedItem as RoverData);
            }
        }
        private void CloseFindBox()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;
            // Stops the timer, hides the box, replaces the text and sets findStartIndex back to -1
            // before any focus change.
            findTimer.Stop();
            FindBorder.Visibility = Visibility.Collapsed;
            FindTextBox.Text = TrackerData.DecodeString6(2142989985);
            findStartIndex = -1;
            // If the user is working in the search box, the category combo or the quick-add
            // button, focus is left where it is.
            if (SearchTextBox.IsFocused || CategoryComboBox.IsFocused || QuickAddButton.IsFocused)
                return;
            // The checked view menu item decides whether focus goes back to the list or to the
            // grid.
            if (TorrentsViewMenuItem.IsChecked)
            {
                RoverListBox2.Focus();
                if (RoverListBox2.SelectedItem != null)
                {
                    // The container can be null when the item has no generated visual, for example
                    // one scrolled out of a virtualized list; focus then stays on the list box
                    // itself.
                    ListBoxItem selectedItem = RoverListBox2.ItemContainerGenerator.ContainerFromItem(RoverListBox2.SelectedItem) as ListBoxItem;
                    if (selectedItem != null)
                        selectedItem.Focus();
                }
            }
            else if (SearchViewMenuItem.IsChecked)
            {
                RoversDataGrid.Focus();
                if (RoversDataGrid.SelectedItem != null)
                {
                    // Setting a current cell on column index 1 gives keyboard navigation a
                    // starting cell; the grid must have at least two columns here.
                    RoversDataGrid.CurrentCell = new Microsoft.Windows.Controls.DataGridCellInfo(RoversDataGrid.SelectedItem, RoversDataGrid.Columns[1]);
                }
            }
        }
        private void SelectFirstRover()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;
            // With no rovers in the model there is nothing to select.
            if (((TelraRixApp)Application.Current).model.Rovers.Count <= 0)
                return;
            // The model has rovers but the grid shows none, so the filters are hiding them all.
            // For example, 5 rovers and 0 grid items means the filter lists are reset and nothing
            // is selected on this call.
            if (RoversDataGrid.Items.Count < 1)
            {
                ResetFilterLists();
                return;
            }
            // An existing selection is kept; the first row is selected only when nothing is
            // selected.
            if (RoversDataGrid.SelectedIndex == -1)
            {
                SelectRover(RoversDataGrid.Items[0] as RoverData);
            }
        }

        /// <summary>
        /// Internal entry point for re-running rover sorts from outside this window.
        /// </summary>
        internal void ReapplyRoverSorts()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;
            ApplyRoverSorts();
        }
        #endregion
        #region events
        private void ShowStatusMessage()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;
            try
            {
                TelraRixApp app = (TelraRixApp)Application.Current;
                if (app.events != null && app.events.Count > 0)
                {
                    // There may be events and still no visible one, so a null result leaves the
                    // status area unchanged.
                    Event lastEvent = app.FindLastVisibleEvent();
                    if (lastEvent != null)
                    {
                        // An empty status message keeps the previous note text and colour, while
                        // empty details clear the bubble text.
                        if (!string.IsNullOrEmpty(lastEvent.StatusMessage))
                        {
                            NoteTextBox.Text = lastEvent.StatusMessage;
                            NoteTextBox.Foreground = new SolidColorBrush(lastEvent.ForegroundColor);
                        }
                        if (!string.IsNullOrEmpty(lastEvent.DisplayDetails))
                        {
                            HoverBubbleControl.Text = lastEvent.DisplayDetails;
                        }
                        else
                        {
                            HoverBubbleControl.Text = null;
                        }

                        // The level is turned into a 16 by 16 icon through the same converter used
                        // elsewhere for event levels.
                        HoverBubbleControl.Icon = new Image { Width = 16, Height = 16, Source = (BitmapSource)new EventLevelToIconConverter().Convert(lastEvent.Level, typeof(BitmapSource), null, null) };
                        HoverBubbleControl.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                AppActions.DispatchEvent(new Event(2050, TrackerData.DecryptString2(1140769784), EventLevels.Debug, TrackerData.DecryptString(747579751), null, null, ex, null, null, null, null), true, false, false);
            }
        }
        #endregion

        private void MinimizeAllWindows()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;
            // Only windows without an owner are minimized; WPF hides owned windows together with
            // their owner.
            foreach (Window window in Application.Current.Windows)
            {
                if (window.Owner == null)
                {
                    window.WindowState = WindowState.Minimized;
                }
                // Every window, owned or not, copies this window's ShowInTaskbar value.
                window.ShowInTaskbar = ShowInTaskbar;
            }
        }
        #region since_1223
        private void ReapplyTorrentSorts()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;
            ApplyTorrentSorts();
        }
        private void ReloadAndShow()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;
            // Sorting runs before the filter is applied.
            ApplyTorrentSorts();
            ApplyFilter();
        }
        private void ApplySelectedTab()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;
            // Rover sorts are skipped when the saved tab equals one particular value, but column
            // visibility is applied in every case.
            if (TelraRix.Properties.Settings.Default.SelectedTab != TrackerData.DecryptString2(1140769493))
            {
                ApplyRoverSorts();
            }
            ApplyColumnVisibility2();
        }
        private void ShowAndRefresh()
        {
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;
            ApplyTorrentSorts();
            ApplyColumnVisibility();
        }

        private void OnStartupConnectCompleted(bool failed, string message, Exception error)
        {
            if (Application.Current == null)
                return;
            // Records a timing checkpoint for the end of the startup connect.
            AppActions.LogTimingCheckpoint(TrackerData.DecryptString2(1140769785));
            // Checked again before Dispatcher is used, after the checkpoint call.
            if (Application.Current == null)
                return;
            // Only the error is passed on: an ErrorHandler owned by this window is queued on the
            // dispatcher, so Run executes later on the UI thread and not inside this callback.
            Application.Current.Dispatcher.BeginInvoke(new Action(new ErrorHandler() { Error = error, Owner = this }.Run));
        }
        #endregion
    }
}
