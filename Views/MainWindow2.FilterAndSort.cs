using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using CD = System.Collections.Concurrent;
using System.Windows.Data;
using Microsoft.Windows.Controls;
using System;
using System.ComponentModel;
using System.Windows.Threading;
using System.Timers;
using Microsoft.Win32;
using System.Collections.Generic;
using TelraRix.Extension;
using R = TelraRix.RoverSearch;

namespace Views
{
    /// <summary>
    /// Interaction logic for MainWindow2.xaml
    /// </summary>
    public partial class MainWindow2 : MainWindow5
    {
        /// <summary>
        /// Checks whether the given rover matches any of the selected filters
        /// </summary>
        /// <returns></returns>
        private bool MatchesFilters(TelraRix.RoverData rover)
        {  
            // Check if we have some filter for status
            if (StatusListBox.Visibility == Visibility.Visible && StatusListBox.SelectedItems.Count > 0)
            {               
                // We have filter to pass, Now check if the current item pass the test , if yes filter IT
                foreach (TelraRix.FilterItem t in StatusListBox.SelectedItems)
                {
                    // Any single match in any visible list passes the rover. The lists are OR-ed
                    // together, not combined with AND.
                    if (t.Text == rover.Status.ToString()) return true;
                }
            }

            // Check if we have some filter for action
            if (ActionList.Visibility == Visibility.Visible && ActionList.SelectedItems.Count > 0)
            {
                // We have filter to pass, Now check if the current item pass the test , if yes filter IT
                foreach (TelraRix.FilterItem t in ActionList.SelectedItems)
                {
                    if (t.Text == rover.Action.ToString()) return true;
                }
            }

            // Check if we have some filter for timing
            if (TimingListBox.Visibility == Visibility.Visible && TimingListBox.SelectedItems.Count > 0)
            {
                // We have filter to pass, Now check if the current item pass the test , if yes filter IT
                foreach (TelraRix.FilterItem t in TimingListBox.SelectedItems)
                {
                    // The selected text is transformed with SafeReplace before it is compared with
                    // the rover's Timing text. The category comparison below uses the same
                    // transform.
                    if (t.Text.SafeReplace(TelraRix.TrackerData.DecryptString2(1140769486), TelraRix.TrackerData.DecodeString4(1906302218), true) == rover.Timing.ToString()) return true;
                }
            }

            // Check if we have some filter for category
            if (CategoryFilterListBox.Visibility == Visibility.Visible && CategoryFilterListBox.SelectedItems.Count > 0)
            {
                // We have filter to pass, Now check if the current item pass the test , if yes filter IT
                foreach (TelraRix.FilterItem t in CategoryFilterListBox.SelectedItems)
                {
                    if (t.Text.SafeReplace(TelraRix.TrackerData.DecryptString2(1140769486), TelraRix.TrackerData.DecodeString4(1906302218), true) == rover.Category) return true;
                }
            }
        
            // No filter was detected
            return false;
        }

        /// <summary>
        /// Hiding All Banned Torrents . This method raises when user selects this feature from right click context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHideBannedChecked(object sender, RoutedEventArgs e)
        {
            // The setting is written and saved before the filter is reapplied, so the refresh and
            // any later start-up see the same value.
            TelraRix.Properties.Settings.Default.HideBannedTorrents = true;
            AppActions.SaveSettings();          
            ApplyFilter();
            e.Handled = true;
        }


        /// <summary>
        /// Displaying All Banned Torrents . This method raises when user selects this feature from right click context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnShowBannedChecked(object sender, RoutedEventArgs e)
        {
            // The setting is cleared and saved first, then the grid is refiltered. Handled stops
            // the menu event from bubbling further.
            TelraRix.Properties.Settings.Default.HideBannedTorrents = false;
            AppActions.SaveSettings();           
            ApplyFilter();
            e.Handled = true;
        }


        /// <summary>
        /// Hiding All Finished Torrents . This method raises when user selects this feature from right click context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHideFinishedChecked(object sender, RoutedEventArgs e)
        {
            // The value is persisted before ApplyFilter so the stored preference matches what the
            // grid shows.
            TelraRix.Properties.Settings.Default.HideFinishedTorrents = true;
            AppActions.SaveSettings();         
            ApplyFilter();
            e.Handled = true;
        }


        /// <summary>
        /// Displaying All Finished Torrents . This method raises when user selects this feature from right click context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnShowFinishedChecked(object sender, RoutedEventArgs e)
        {
            // The setting is cleared, saved, then the grid view is refiltered in that order.
            TelraRix.Properties.Settings.Default.HideFinishedTorrents = false;
            AppActions.SaveSettings();        
            ApplyFilter();
            e.Handled = true;
        }


        /// <summary>
        /// Refreshing Resulted Torrents List Based On New Settings
        /// </summary>
        private void ApplyFilter()
        {
            // First Try To Access CollectionView Of Grid
            try
            {
                ((CollectionView)TorrentGrid.Items).Filter = FilterTorrent;
            }

            // Catches Any Error Occured On Accessing CollectionView Of Filtering
            catch (Exception t)
            {
                // Failures are only logged as a Debug event and not rethrown, so the grid keeps
                // whatever filter it had before.
                AppActions.DispatchEvent(new TelraRix.Event(2055, TelraRix.TrackerData.DecryptString3(1354512665), TelraRix.EventLevels.Debug,
                    TelraRix.TrackerData.DecodeString4(1906302331), null, null, t, null, null, null, null), true, false, true);
            }
        }


        /// <summary>
        /// Decides whether a torrent passes the finished state filters
        /// </summary>
        /// <param name="item"></param>
        private bool FilterTorrent(object item)
        {
            // The grid's items are assumed to be TorrentData. Any other item type throws
            // InvalidCastException here.
            TelraRix.TorrentData t = (TelraRix.TorrentData)item;

            // If Only Finished Torrents Are Shown
            if (((ToggleButton)HideBannedCheckBox).IsChecked == true)
            {
                // This Torrent Is Not Finished
                if (t.IsFinished == false) return false;
            }

            // If Finished Torrents Are Forbidden
            if (((ToggleButton)HideFinishedCheckBox).IsChecked == true)
            {

                // This Torrent Is Finished
                if (t.IsFinished == true) return false;
            }

            // An item passes when neither toggle is checked. When both are checked, no item can
            // pass, since it would have to be finished and not finished at once.
            return true;
        }

        /// <summary>
        /// DataGrid Sorting Event . Fires When Someone Attempts To Sort His Or Her Torrents.
        /// Holding The Shift Key Sorts By Several Columns At The Same Time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGridSorting(object sender, Microsoft.Windows.Controls.DataGridSortingEventArgs e)
        {
            // Determining If Shift Key Is Pressed Too For Multi Column Sorting
            bool t = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);

            // Getting Sort Direction
            ListSortDirection? direction;

            // Column Sort Activated For The First Time
            if (e.Column.SortDirection == null)
            {
                // Clicking cycles a column from unsorted to ascending, from ascending to
                // descending, and from descending back to unsorted.
                direction = ListSortDirection.Ascending;
            }

            // Changing Sort Direction To Descending Order
            else if (e.Column.SortDirection.ToString() == TelraRix.TrackerData.DecryptString(747579497))
            {
                direction = ListSortDirection.Descending;
            }

            // Column Must Be Removed From Sorting
            else direction = null;

            // The column header's sort glyph is set before the persisted order is rebuilt.
            e.Column.SortDirection = direction;

            // Column We Should Sort
            string column = TranslateViewColumn((string)e.Column.Header);

            string[] sorts = null;

            // If Shift Key Is Pressed , Appending The New Sorting Descriptions To Already Sorted List
            if (t)
            {
                // An empty setting splits into one empty element, which the next line treats as no
                // previous sorting.
                sorts = TelraRix.Properties.Settings.Default.lvRSorts.Split(new[] { ',' });

                // No Previous Sorting
                if (sorts.Length == 1 && string.IsNullOrEmpty(sorts[0])) sorts = null;

                // The setting is reset here and rebuilt from the saved sorts array, so any earlier
                // entry not re-appended below is dropped.
                TelraRix.Properties.Settings.Default.lvRSorts = TelraRix.TrackerData.DecodeString6(2142989985);

                // We Have Previous Sorting Sense
                if (sorts != null)
                {
                    // The stored setting is read as alternating column and direction entries, so
                    // the loop steps by two and reads sorts[i + 1] as the direction of sorts[i].
                    // An odd entry count would push that index past the end of the array.
                    for (int i = 0; i < sorts.Length; i += 2)
                    {
                        // Found The Right Column
                        if (sorts[i] == column)
                        {
                            // Column Must Be Removed From Sorting Because Of User's Request
                            if (direction == null)
                            {
                                // A column cycled back to unsorted is not re-appended, and
                                // clearing column stops the step below from adding it again at the
                                // end.
                                column = null;
                                continue;
                            }

                            // Changing It's Direction
                            TelraRix.Properties.Settings.Default.lvRSorts += sorts[i] + TelraRix.TrackerData.DecodeString6(2142989840) + direction.ToString() + TelraRix.TrackerData.DecodeString2(306486558);
                            // The existing entry was rewritten in place with its new direction.
                            // Clearing both values keeps the final step from appending the same
                            // column a second time, so it keeps its original position in the
                            // multi-column order.
                            column = null;
                            direction = null;
                            continue;
                        }

                        // Just Adding The Current Sort And It's Direction
                        TelraRix.Properties.Settings.Default.lvRSorts += sorts[i] + TelraRix.TrackerData.DecryptString(747579890) + sorts[i + 1] + TelraRix.TrackerData.DecodeString4(1906302427);
                    }
                }
            }

            // User Did Not Hold The Shift Key , Refreshing All Columns Sorting Settings
            else
            {
                // Without Shift, all previous sort columns are discarded and only the clicked
                // column remains.
                TelraRix.Properties.Settings.Default.lvRSorts = TelraRix.TrackerData.DecryptString(747579745);
            }

            // Actually Appending The New Field For Sorting
            if (column != null && direction != null)
            {
                // Each entry is column, separator, direction and a trailing separator. The
                // trailing one on the last entry is cut off just below.
                TelraRix.Properties.Settings.Default.lvRSorts += column + TelraRix.TrackerData.DecryptString3(1354512520) + direction.ToString() + TelraRix.TrackerData.DecodeString4(1906302427);

                // This drops the final character, the trailing separator written by the line
                // above.
                if (!string.IsNullOrEmpty(TelraRix.Properties.Settings.Default.lvRSorts))
                    TelraRix.Properties.Settings.Default.lvRSorts = TelraRix.Properties.Settings.Default.lvRSorts.Substring(0, TelraRix.Properties.Settings.Default.lvRSorts.Length - 1);

                // Settings are saved only when a column was appended here. Removals and in-place
                // direction changes under Shift are not saved in this method.
                AppActions.SaveSettings();
            }
            else if (t && !string.IsNullOrEmpty(TelraRix.Properties.Settings.Default.lvRSorts))
                TelraRix.Properties.Settings.Default.lvRSorts = TelraRix.Properties.Settings.Default.lvRSorts.Substring(0, TelraRix.Properties.Settings.Default.lvRSorts.Length - 1);

            // Marking the event handled stops the grid's own sorting, so the stored sort list
            // decides the order.
            e.Handled = true;

            // Repairing Disabled CollectionView For WPF Grid
            if (Application.Current != null)
                Application.Current.Dispatcher.BeginInvoke(new Action(ReapplyRoverSorts), DispatcherPriority.Loaded);
        }
    }
}
