/*
 * Recomputes the number of rovers matching each sidebar filter entry and keeps the rover grid
 * selection in step with a requested rover. UpdateFilterCounts makes one pass over
 * app.model.Rovers, writes each tally into the FilterItem at a fixed index of the status, action,
 * timing and category lists, then calls ApplyFilters. SelectRover may reset those filter lists so
 * a hidden rover becomes visible, and it queues ScrollToRover on the dispatcher. ScrollToRover
 * checks membership again when it runs.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using TelraRix;
using TelraRix.Properties;


namespace Views
{
    public partial class MainWindow2
    {
        /// <summary>
        /// Count the result of the filters.
        /// </summary>
        public void UpdateFilterCounts()
        {
            // The cast assumes the running application object is TelraRixApp; the model and the
            // minimized flag are read from it.
            TelraRixApp app = (TelraRixApp)Application.Current;
            if (app.IsMinimized)
                return;

            // Counting is skipped when another window is the main window, because the list boxes
            // written below belong to this window.
            if (!(Application.Current.MainWindow is MainWindow2))
                return;

            // When the left sidebar is hidden, no counts are computed and ApplyFilters is not
            // called from here.
            if (!Settings.Default.IsVisibleLeftSidebar)
                return;

            // Count all filters.
            int counter_filter_all = 0;
            // Each counter is later assigned by position: status 0 to 1, action 0 to 2, timing 0
            // to 5 and category 0 to 12. Each of those lists must hold a FilterItem at every one
            // of these indexes, or the "as" cast gives null.
            int counter_filter_status_started = 0;
            int counter_filter_status_other = 0;
            int counter_filter_action_download = 0;
            int counter_filter_action_alert = 0;
            int counter_filter_action_none = 0;
            int counter_filter_search_finished = 0;
            int counter_filter_search_waiting = 0;
            int counter_filter_search_new = 0;
            int counter_filter_search_current = 0;
            int counter_filter_search_late = 0;
            int counter_filter_search_other = 0;
            int counter_filter_tracker_0 = 0;
            int counter_filter_tracker_1 = 0;
            int counter_filter_tracker_2 = 0;
            int counter_filter_tracker_3 = 0;
            int counter_filter_tracker_4 = 0;
            int counter_filter_tracker_5 = 0;
            int counter_filter_tracker_6 = 0;
            int counter_filter_tracker_7 = 0;
            int counter_filter_tracker_8 = 0;
            int counter_filter_tracker_9 = 0;
            int counter_filter_tracker_10 = 0;
            int counter_filter_tracker_11 = 0;
            int counter_filter_tracker_12 = 0;

            // Count all categories.
            if (app.model.Rovers != null && app.model.Rovers.Count > 0)
            {
                // The loop indexes Rovers directly, so the collection must not change on another
                // thread during the pass.
                for (int i = 0; i < app.model.Rovers.Count; i++)
                {
                    var rover = app.model.Rovers[i];

                    // Every rover adds to the "all" entry, so that count equals Rovers.Count.
                    counter_filter_all++;
                    // A rover counts as started only if its last search is missing or unfinished.
                    // A Started rover with a finished search goes to the other status entry, so
                    // the two status counts always add up to the total.
                    if (rover.Status == Statuses.Started && (rover.LastRoverSearch == null || !rover.LastRoverSearch.IsFinished))
                        counter_filter_status_started++;
                    else
                        counter_filter_status_other++;

                    // A rover whose Action is none of these three values is counted in no action
                    // entry.
                    if (rover.Action == Actions.Download)
                        counter_filter_action_download++;
                    else if (rover.Action == Actions.Alert)
                        counter_filter_action_alert++;
                    else if (rover.Action == Actions.None)
                        counter_filter_action_none++;

                    // Only the first matching flag counts, in the order finished, waiting, new,
                    // current, late. A search with none of these flags goes to "other", and a
                    // rover with no last search adds to no timing entry.
                    if (rover.LastRoverSearch != null && rover.LastRoverSearch.IsFinished)
                        counter_filter_search_finished++;
                    else if (rover.LastRoverSearch != null && rover.LastRoverSearch.IsWaiting)
                        counter_filter_search_waiting++;
                    else if (rover.LastRoverSearch != null && rover.LastRoverSearch.IsNew)
                        counter_filter_search_new++;
                    else if (rover.LastRoverSearch != null && rover.LastRoverSearch.IsCurrent)
                        counter_filter_search_current++;
                    else if (rover.LastRoverSearch != null && rover.LastRoverSearch.IsLate)
                        counter_filter_search_late++;
                    else if (rover.LastRoverSearch != null)
                        counter_filter_search_other++;

                    // Entries 0 and 1 are separate ifs, so one rover can add to entry 0, entry 1
                    // and one entry of the chain that starts below.
                    if (rover.Category == TrackerData.DecodeString4(1906302417))
                        counter_filter_tracker_0++;
                    if (rover.Category == TrackerData.DecodeString4(1906302246))
                        counter_filter_tracker_1++;

                    // From here on, only the first matching category is counted. The comparison
                    // strings come from TrackerData decoding calls, and each index must line up
                    // with the matching item in CategoryFilterListBox.
                    if (rover.Category == TrackerData.DecodeString4(1906302305))
                        counter_filter_tracker_2++;
                    else if (rover.Category == TrackerData.DecryptString2(1140769502))
                        counter_filter_tracker_3++;
                    else if (rover.Category == TrackerData.DecodeString4(1906302377))
                        counter_filter_tracker_4++;
                    else if (rover.Category == TrackerData.DecryptString2(1140769778))
                        counter_filter_tracker_5++;
                    else if (rover.Category == TrackerData.DecodeString4(1906302376))
                        counter_filter_tracker_6++;
                    else if (rover.Category == TrackerData.DecryptString2(1140769288))
                        counter_filter_tracker_7++;
                    else if (rover.Category == TrackerData.DecodeString4(1906302375))
                        counter_filter_tracker_8++;
                    else if (rover.Category == TrackerData.DecryptString2(1140769453))
                        counter_filter_tracker_9++;
                    else if (rover.Category == TrackerData.DecodeString4(1906302374))
                        counter_filter_tracker_10++;
                    else if (rover.Category == TrackerData.DecodeString(1703543881))
                        counter_filter_tracker_11++;
                    else if (rover.Category == TrackerData.DecryptString3(1354512694))
                        counter_filter_tracker_12++;
                }
            }

            // Assign to filters.
            (RoverListBox.Items[0] as FilterItem).Count = counter_filter_all;
            (StatusListBox.Items[0] as FilterItem).Count = counter_filter_status_started;
            (StatusListBox.Items[1] as FilterItem).Count = counter_filter_status_other;
            (ActionList.Items[0] as FilterItem).Count = counter_filter_action_download;
            (ActionList.Items[1] as FilterItem).Count = counter_filter_action_alert;
            (ActionList.Items[2] as FilterItem).Count = counter_filter_action_none;
            (TimingListBox.Items[0] as FilterItem).Count = counter_filter_search_finished;
            (TimingListBox.Items[1] as FilterItem).Count = counter_filter_search_waiting;
            (TimingListBox.Items[2] as FilterItem).Count = counter_filter_search_new;
            (TimingListBox.Items[3] as FilterItem).Count = counter_filter_search_current;
            (TimingListBox.Items[4] as FilterItem).Count = counter_filter_search_late;
            (TimingListBox.Items[5] as FilterItem).Count = counter_filter_search_other;
            (CategoryFilterListBox.Items[0] as FilterItem).Count = counter_filter_tracker_0;
            (CategoryFilterListBox.Items[1] as FilterItem).Count = counter_filter_tracker_1;
            (CategoryFilterListBox.Items[2] as FilterItem).Count = counter_filter_tracker_2;
            (CategoryFilterListBox.Items[3] as FilterItem).Count = counter_filter_tracker_3;
            (CategoryFilterListBox.Items[4] as FilterItem).Count = counter_filter_tracker_4;
            (CategoryFilterListBox.Items[5] as FilterItem).Count = counter_filter_tracker_5;
            (CategoryFilterListBox.Items[6] as FilterItem).Count = counter_filter_tracker_6;
            (CategoryFilterListBox.Items[7] as FilterItem).Count = counter_filter_tracker_7;
            (CategoryFilterListBox.Items[8] as FilterItem).Count = counter_filter_tracker_8;
            (CategoryFilterListBox.Items[9] as FilterItem).Count = counter_filter_tracker_9;
            (CategoryFilterListBox.Items[10] as FilterItem).Count = counter_filter_tracker_10;
            (CategoryFilterListBox.Items[11] as FilterItem).Count = counter_filter_tracker_11;
            (CategoryFilterListBox.Items[12] as FilterItem).Count = counter_filter_tracker_12;

            // The filters are reapplied after every recount, so the grid contents follow the
            // updated lists.
            ApplyFilters();
        }

        /// <summary>
        /// Select the given rover in the grid.
        /// </summary>
        public void SelectRover(RoverData rover)
        {
            // When several rows are selected, the multi-selection is kept and only mirrored to the
            // list view. The method then returns without scrolling.
            if (RoversDataGrid.SelectedItems.Count > 1)
            {
                SyncListSelectionFromGrid();
                return;
            }

            // A null rover means nothing was requested. Either the selection is recovered or focus
            // goes to the search box.
            if (rover == null)
            {
                TelraRixApp app = (TelraRixApp)Application.Current;
                // Example: with 5 rovers in the model and 0 rows in the grid, the filters are
                // hiding everything, so they are reset and row 0 is selected. With only 1 rover,
                // the condition fails and focus goes to the search box.
                if (app.model.Rovers != null && app.model.Rovers.Count > 1 && RoversDataGrid.Items.Count < 1)
                {
                    // A grid index can only be selected after the filter lists are reset, because
                    // the grid is empty until then.
                    ResetFilterLists();
                    RoversDataGrid.SelectedIndex = 0;
                }
                else
                {
                    SearchTextBox.Focus();
                }
            }
            else if (RoversDataGrid.Items.Contains(rover))
            {
                // A rover already visible in the grid is selected without touching the filters.
                RoversDataGrid.SelectedItem = rover;
            }
            else
            {
                // A rover hidden by the current filters needs a reset first, so that it is in the
                // grid when it is assigned as SelectedItem.
                ResetFilterLists();
                RoversDataGrid.SelectedItem = rover;
            }

            // The list view mirrors the grid selection only while the TorrentsViewMenuItem option
            // is checked.
            if (TorrentsViewMenuItem.IsChecked)
                SyncListSelectionFromGrid();

            // The scroll below is skipped when no application object is available.
            if (Application.Current == null)
                return;

            TelraRixApp current = (TelraRixApp)Application.Current;
            if (current.model.Rovers == null || current.model.Rovers.Count <= 0)
                return;

            // With a null rover there is nothing to scroll to. The earlier branches have already
            // handled selection and focus.
            if (rover == null)
                return;

            // The scroll is queued at Loaded priority rather than run now, so it runs after
            // pending higher-priority dispatcher work, such as binding and layout from a filter
            // reset, has been processed.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => ScrollToRover(rover)), DispatcherPriority.Loaded);
        }

        /// <summary>
        /// Scrolls whichever of the grid and the second rover list currently contains the rover.
        /// The filters may have changed between queuing and running, so each control is checked on
        /// its own.
        /// </summary>
        private void ScrollToRover(RoverData rover)
        {
            // ScrollIntoView is called only when the rover is among the grid's items.
            if (RoversDataGrid.Items.Contains(rover))
                RoversDataGrid.ScrollIntoView(rover);
            // The second list is checked on its own, because it can hold the rover even when the
            // grid does not.
            if (RoverListBox2.Items.Contains(rover))
                RoverListBox2.ScrollIntoView(rover);
        }
    }
}
