/*
 * Saves the search filter window's settings into rover objects in one of three modes. It can edit
 * several rovers at once, edit the one selected rover, or create new rovers from comma-separated
 * queries. OnSaveClick validates the window first and then picks the mode from the window's
 * roverList and selectedRover fields. Each mode copies checkbox, combo box, text box and date
 * picker values onto the rover or rovers through shared helpers. Edits that change what is
 * searched for rerun the last search, and edits that only change actions refresh its torrents.
 * Each mode then schedules a background save, and may also save at once depending on the save
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Amib.Threading;
using TelraRix;
using TelraRix.Definition;
using TelraRix.Extension;

namespace Views
{
    public partial class SearchFilterWindow
    {
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // If validation fails the window stays open and no rover is touched.
            if (!ValidateSettings())
                return;

            // roverList takes precedence over selectedRover, so a multi-rover edit is handled even
            // if a single rover is also set.
            if (roverList != null)
            {
                SaveRoverList();
            }
            else if (selectedRover != null)
            {
                SaveSelectedRover();
            }
            else if (!AddNewRovers())
            {
                // Returning here skips the sort and Close, so the window stays open when no usable
                // new rover was produced.
                return;
            }

            appMainWindow.ReapplyRoverSorts();
            Close();
        }

        /// <summary>
        /// Multi-rover edit: a field is applied only when its control has a selection, a value or
        /// text, so an empty control leaves each rover's own value. research marks changes to what
        /// is searched for and leads to a new search; refresh marks action changes and only updates
        /// the existing search's torrents.
        /// </summary>
        private void SaveRoverList()
        {
            bool searched = false;

            foreach (RoverData rover in roverList)
            {
                bool refresh = false;
                bool research = false;

                if (RoverCategoryComboBox.SelectedIndex > -1 && rover.Category != (string)RoverCategoryComboBox.SelectedItem)
                {
                    rover.Category = (string)RoverCategoryComboBox.SelectedItem;
                    research = true;
                }

                if (ResolutionComboBox.SelectedIndex > -1 && rover.Resolution != (string)ResolutionComboBox.SelectedItem)
                {
                    rover.Resolution = (string)ResolutionComboBox.SelectedItem;
                    research = true;
                }

                // HowOften is written before DailyDays and the format panel are handled, so both
                // follow the newly chosen frequency.
                if (HowOftenComboBox.SelectedIndex > -1)
                    rover.HowOften = (HowOftens)HowOftenComboBox.SelectedItem;

                if (NextExpectedDatePicker.SelectedDate.HasValue && NextExpectedDatePicker.SelectedDate != default(DateTime))
                    ApplySelectedDate(rover, NextExpectedDatePicker.SelectedDate.Value);

                if (rover.HowOften == HowOftens.Daily)
                {
                    string dailyDays = TrackerData.DecryptString2(1140769476);
                    // Each day checkbox maps by index to one character of DailyDays. An
                    // indeterminate box copies the job's existing marker at index i, so DailyDays
                    // must be at least as long as DailyDaysPanel's child count.
                    for (int i = 0; i < DailyDaysPanel.Children.Count; i++)
                    {
                        bool? isChecked = ((CheckBox)DailyDaysPanel.Children[i]).IsChecked;
                        if (isChecked.HasValue)
                            dailyDays += isChecked.Value ? TrackerData.DecodeString3(361327605) : TrackerData.DecodeString(1703544273);
                        else
                            dailyDays += rover.DailyDays[i];
                    }
                    rover.DailyDays = dailyDays;
                }

                // The copy lets the site list be restored if syncing unchecks every site.
                List<long> previousSiteIds = new List<long>(rover.SiteSeriesIds);
                if (SyncSeriesIds(SitePanel, rover.SiteSeriesIds, checkBox => ((SearchSite)checkBox.Tag).SeriesId))
                    research = true;
                // A rover is never left with zero sites here: if syncing emptied the list, the
                // previous IDs are put back. The research flag set by the sync stays set.
                if (rover.SiteSeriesIds.Count < 1)
                {
                    foreach (long siteId in previousSiteIds)
                        rover.SiteSeriesIds.Add(siteId);
                }

                Panel formatPanel = GetFormatPanel(rover.HowOften);
                if (formatPanel != null && SyncSeriesIds(formatPanel, rover.FormatSeriesIds, checkBox => ((FormatEnding)checkBox.Tag).SeriesId))
                    research = true;

                // Switching the action to None changes the rover but does not request a torrent
                // refresh.
                if (ActionComboBox.SelectedIndex > -1 && rover.Action != (Actions)ActionComboBox.SelectedItem)
                {
                    rover.Action = (Actions)ActionComboBox.SelectedItem;
                    if (rover.Action != Actions.None)
                        refresh = true;
                }

                if (AutoActionLimitCheckBox.IsChecked.HasValue && rover.UseAutoActionLimit != AutoActionLimitCheckBox.IsChecked.Value)
                {
                    rover.UseAutoActionLimit = AutoActionLimitCheckBox.IsChecked.Value;
                    refresh = true;
                }

                if (!string.IsNullOrEmpty(ManualActionLimitTextBox.Text))
                {
                    // Only a limit that differs from the rover's current one marks the rover for
                    // refresh.
                    int limit = StringExtension.SafeToInt32(ManualActionLimitTextBox.Text, int.MinValue);
                    if (rover.ManualActionLimit != limit)
                    {
                        rover.ManualActionLimit = limit;
                        refresh = true;
                    }
                }

                if (DownloadAllCheckBox.IsChecked.HasValue && rover.DownloadAll != DownloadAllCheckBox.IsChecked.Value)
                {
                    rover.DownloadAll = DownloadAllCheckBox.IsChecked.Value;
                    refresh = true;
                }

                if (DontStopCheckBox.IsChecked.HasValue)
                    rover.DontStop = DontStopCheckBox.IsChecked.Value;

                AppActions.LogRoverEvent(rover, LogTypes.edit, null);

                // A search counts as stale only when it exists and is more than two seconds old. A
                // rover with both kinds of change gets only the full search, because the refresh
                // is an else branch.
                if (research && IsSearchStale(rover))
                {
                    AppActions.ProcessLastSearch(rover, true);
                    searched = true;
                }
                else if (refresh && IsSearchStale(rover))
                {
                    rover.LastRoverSearch.UpdateTorrents(true, true, false, WorkItemPriority.Highest, rover.LastRoverSearch.IsBack, null, true);
                }
            }

            // searched is true if any rover in the list was searched again, and then the immediate
            // save depends on the save settings.
            appMainWindow.SaveRoversInBackground();
            if (ShouldSave(searched))
                appMainWindow.SaveRovers();
        }

        /// <summary>
        /// Single-rover edit: unlike the multi edit, every control's value is written, including
        /// empty selections and the query text.
        /// </summary>
        private void SaveSelectedRover()
        {
            RoverData rover = selectedRover;
            bool refresh = false;
            bool research = false;

            // Both flags are computed before the fields below are overwritten, because the
            // comparisons need the rover's old values.
            if ((rover.Action != (Actions)ActionComboBox.SelectedItem && (Actions)ActionComboBox.SelectedItem != Actions.None)
                || rover.UseAutoActionLimit != (AutoActionLimitCheckBox.IsChecked == true)
                || rover.ManualActionLimit.ToString() != ManualActionLimitTextBox.Text
                || rover.DownloadAll != (DownloadAllCheckBox.IsChecked == true))
            {
                refresh = true;
            }

            if (rover.Category != (string)RoverCategoryComboBox.SelectedItem
                || rover.Resolution != (string)ResolutionComboBox.SelectedItem
                || rover.Search != QueryTextBox.Text)
            {
                research = true;
            }

            rover.Search = QueryTextBox.Text;
            rover.Category = (string)RoverCategoryComboBox.SelectedItem;
            rover.Resolution = (string)ResolutionComboBox.SelectedItem;
            rover.Action = (Actions)ActionComboBox.SelectedItem;
            rover.UseAutoActionLimit = AutoActionLimitCheckBox.IsChecked == true;
            // An empty limit box falls back to the MinManualActionLimit setting. Text goes through
            // SafeToInt32 with int.MinValue as its second argument.
            rover.ManualActionLimit = string.IsNullOrEmpty(ManualActionLimitTextBox.Text)
                ? TelraRix.Properties.Settings.Default.MinManualActionLimit
                : StringExtension.SafeToInt32(ManualActionLimitTextBox.Text, int.MinValue);
            rover.DontStop = DontStopCheckBox.IsChecked == true;
            rover.DownloadAll = DownloadAllCheckBox.IsChecked == true;
            rover.HowOften = (HowOftens)HowOftenComboBox.SelectedItem;

            if (rover.HowOften == HowOftens.Daily)
                rover.DailyDays = BuildDailyDays(TrackerData.DecodeString(1703544278), TrackerData.DecryptString2(1140769385));

            // Unlike the multi edit, any selected date is applied here, without checking it
            // against default(DateTime).
            if (NextExpectedDatePicker.SelectedDate.HasValue)
                ApplySelectedDate(rover, NextExpectedDatePicker.SelectedDate.Value);

            if (SyncSeriesIds(SitePanel, rover.SiteSeriesIds, checkBox => ((SearchSite)checkBox.Tag).SeriesId))
                research = true;

            // Reads the combo box again; after the assignment above this equals rover.HowOften.
            Panel formatPanel = GetFormatPanel((HowOftens)HowOftenComboBox.SelectedItem);
            if (formatPanel != null && SyncSeriesIds(formatPanel, rover.FormatSeriesIds, checkBox => ((FormatEnding)checkBox.Tag).SeriesId))
                research = true;

            appMainWindow.SaveRoversInBackground();
            // Reselects the edited rover in the main grid before the search may be rerun.
            appMainWindow.RoversDataGrid.SelectedItem = rover;
            appMainWindow.SelectRover(rover);

            AppActions.LogRoverEvent(rover, LogTypes.edit, null);

            bool searched = false;
            if (research && IsSearchStale(rover))
            {
                AppActions.ProcessLastSearch(rover, true);
                searched = true;
            }
            else if (refresh && IsSearchStale(rover))
            {
                rover.LastRoverSearch.UpdateTorrents(true, true, false, WorkItemPriority.Highest, rover.LastRoverSearch.IsBack, null, true);
            }

            if (ShouldSave(searched))
                appMainWindow.SaveRovers();
        }

        /// <summary>
        /// Add mode: each comma-separated query becomes one rover. For example, "a, ,b" gives
        /// rovers with the searches "a" and "b", because blank pieces are skipped after trimming.
        /// Returns false when nothing remains after FilterNewRovers.
        /// </summary>
        private bool AddNewRovers()
        {
            List<string> searches = QueryTextBox.Text.Split(new char[] { ',' }).ToList();
            List<RoverData> newRovers = new List<RoverData>();
            for (int i = 0; i < searches.Count; i++)
            {
                if (!string.IsNullOrEmpty(StringExtension.SafeTrim(searches[i])))
                    newRovers.Add(new RoverData { Search = StringExtension.SafeTrim(searches[i]) });
            }

            appMainWindow.FilterNewRovers(newRovers);
            if (newRovers.Count < 1)
                return false;

            // Every new rover gets the same settings from the window; only Search differs.
            TelraRixApp app = (TelraRixApp)Application.Current;

            foreach (RoverData rover in newRovers)
            {
                // New rovers join app.model.Rovers only after this loop, so both rank branches see
                // the pre-existing list. With Add to top and two new rovers, every existing rank
                // goes up by 2 and both new rovers get rank 1. Otherwise, with 5 existing rovers,
                // both get rank 6.
                if (AddToTopCheckBox.IsChecked == true)
                {
                    foreach (RoverData existing in app.model.Rovers)
                        existing.Rank += 1;
                    rover.Rank = 1;
                }
                else
                {
                    rover.Rank = app.model.Rovers.Count + 1;
                }

                // A checked queue box starts the rover; an unchecked or indeterminate box leaves
                // it stopped.
                rover.Status = QueueRoverCheckBox.IsChecked == true ? Statuses.Started : Statuses.Stopped;
                rover.Category = (string)RoverCategoryComboBox.SelectedItem;
                rover.Resolution = (string)ResolutionComboBox.SelectedItem;
                rover.Action = (Actions)ActionComboBox.SelectedItem;
                rover.UseAutoActionLimit = AutoActionLimitCheckBox.IsChecked == true;
                rover.ManualActionLimit = string.IsNullOrEmpty(ManualActionLimitTextBox.Text)
                    ? TelraRix.Properties.Settings.Default.MinManualActionLimit
                    : StringExtension.SafeToInt32(ManualActionLimitTextBox.Text, int.MinValue);
                rover.DontStop = DontStopCheckBox.IsChecked == true;
                rover.DownloadAll = DownloadAllCheckBox.IsChecked == true;
                rover.HowOften = (HowOftens)HowOftenComboBox.SelectedItem;

                if (rover.HowOften == HowOftens.Daily)
                    rover.DailyDays = BuildDailyDays(TrackerData.DecryptString3(1354512411), TrackerData.DecodeString6(2142989836));

                AddCheckedSeriesIds(SitePanel, rover.SiteSeriesIds, checkBox => ((SearchSite)checkBox.Tag).SeriesId);

                Panel formatPanel = GetFormatPanel(rover.HowOften);
                if (formatPanel != null)
                    AddCheckedSeriesIds(formatPanel, rover.FormatSeriesIds, checkBox => ((FormatEnding)checkBox.Tag).SeriesId);

                // Each new rover gets one initial RoverSearch for its frequency, and
                // ProcessLastSearch below runs on it.
                if (rover.RoverSearches == null)
                    rover.RoverSearches = new ObservableCollection<RoverSearch>();

                if (rover.HowOften == HowOftens.Once)
                {
                    rover.RoverSearches.Add(new RoverSearch
                    {
                        ignoreTorrents_CollectionChanged = false,
                        Parent = rover
                    });
                }
                else if (rover.HowOften == HowOftens.Weekly)
                {
                    rover.RoverSearches.Add(new RoverSearch
                    {
                        ignoreTorrents_CollectionChanged = false,
                        Season = string.IsNullOrEmpty(SeasonTextBox.Text) ? 0 : StringExtension.SafeToInt32(SeasonTextBox.Text, int.MinValue),
                        Episode = StringExtension.SafeToInt32(EpisodeTextBox.Text, int.MinValue),
                        Parent = rover
                    });
                }
                else if (rover.HowOften == HowOftens.Daily)
                {
                    rover.RoverSearches.Add(new RoverSearch
                    {
                        ignoreTorrents_CollectionChanged = false,
                        EpisodeDate = EpisodeDatePicker.SelectedDate.Value,
                        Parent = rover
                    });
                }

                AppActions.LogRoverEvent(rover, LogTypes.add, null);
                AppActions.ProcessLastSearch(rover, true);
            }

            // The rover collection is replaced by a new collection holding the old rovers followed
            // by the new ones, in the order the queries were typed.
            ObservableCollection<RoverData> rovers = new ObservableCollection<RoverData>(app.model.Rovers);
            foreach (RoverData rover in newRovers)
                rovers.Add(rover);
            app.model.Rovers = rovers;

            appMainWindow.SaveRoversInBackground();
            // The last added rover becomes the main window's selection.
            appMainWindow.RoversDataGrid.SelectedItem = newRovers[newRovers.Count - 1];
            appMainWindow.SelectRover(newRovers[newRovers.Count - 1]);

            // Every new rover was searched, so this applies the same rule as ShouldSave(true).
            if ((TelraRix.Properties.Settings.Default.SaveOnRover || TelraRix.Properties.Settings.Default.SaveOnSearch)
                && !TelraRix.Properties.Settings.Default.SaveOnTorrent)
            {
                appMainWindow.SaveRovers();
            }

            return true;
        }

        /// <summary>
        /// For daily rovers the date changes the last search's episode date, and only when it
        /// differs from that date or from the second-to-last search's date. It needs
        /// LastRoverSearch to be non-null. Any other frequency stores the date as
        /// DateNextExpectedSuccess.
        /// </summary>
        private static void ApplySelectedDate(RoverData rover, DateTime date)
        {
            if (rover.HowOften == HowOftens.Daily)
            {
                if (date != rover.LastRoverSearch.EpisodeDate
                    || (rover.SecondToLastRoverSearch != null && date != rover.SecondToLastRoverSearch.EpisodeDate))
                {
                    rover.LastRoverSearch.EpisodeDate = date;
                }
            }
            else
            {
                rover.DateNextExpectedSuccess = date;
            }
        }

        /// <summary>
        /// Builds the day pattern in Sunday-to-Saturday order, one piece per day. With only Monday
        /// checked, the result is dayOff, dayOn, then dayOff five times. An unchecked or
        /// indeterminate box gives dayOff.
        /// </summary>
        private string BuildDailyDays(string dayOn, string dayOff)
        {
            ToggleButton[] days =
            {
                SundayCheckBox,
                MondayCheckBox,
                TuesdayCheckBox,
                WednesdayCheckBox,
                ThursdayCheckBox,
                FridayCheckBox,
                SaturdayCheckBox
            };
            return string.Concat(days.Select(day => day.IsChecked == true ? dayOn : dayOff));
        }

        private Panel GetFormatPanel(HowOftens howOften)
        {
            if (howOften == HowOftens.Weekly)
                return WeeklyFormatsPanel;
            if (howOften == HowOftens.Daily)
                return DailyFormatsPanel;
            if (howOften == HowOftens.Once)
                return OnceFormatsPanel;
            // Frequencies other than the three listed have no format panel, and callers then leave
            // format IDs untouched.
            return null;
        }

        /// <summary>
        /// Makes seriesIds follow a panel of tri-state checkboxes and reports whether anything
        /// changed. A checked box adds its ID if missing, and an unchecked box removes it if
        /// present. An indeterminate box leaves the ID as it is, so a multi-rover edit can leave
        /// mixed values alone. Each child must be a CheckBox with the tag type getSeriesId expects,
        /// or the cast throws.
        /// </summary>
        private static bool SyncSeriesIds(Panel panel, ICollection<long> seriesIds, Func<CheckBox, long> getSeriesId)
        {
            bool changed = false;
            for (int i = 0; i < panel.Children.Count; i++)
            {
                CheckBox checkBox = (CheckBox)panel.Children[i];
                if (checkBox.IsChecked == true)
                {
                    if (!seriesIds.Contains(getSeriesId(checkBox)))
                    {
                        seriesIds.Add(getSeriesId(checkBox));
                        changed = true;
                    }
                }
                else if (checkBox.IsChecked == false)
                {
                    if (seriesIds.Contains(getSeriesId(checkBox)))
                    {
                        seriesIds.Remove(getSeriesId(checkBox));
                        changed = true;
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Add mode only: it adds checked IDs without testing for duplicates, so two boxes sharing
        /// a series ID would add it twice.
        /// </summary>
        private static void AddCheckedSeriesIds(Panel panel, ICollection<long> seriesIds, Func<CheckBox, long> getSeriesId)
        {
            for (int i = 0; i < panel.Children.Count; i++)
            {
                CheckBox checkBox = (CheckBox)panel.Children[i];
                if (checkBox.IsChecked == true)
                    seriesIds.Add(getSeriesId(checkBox));
            }
        }

        private static bool IsSearchStale(RoverData rover)
        {
            // The time check is the two-second window that OnSave paths use to avoid rerunning a
            // search that was just added.
            return rover.RoverSearches != null
                && rover.RoverSearches.Count > 0
                && DateTime.Now - rover.LastRoverSearch.DateAdded > new TimeSpan(0, 0, 2);
        }

        /// <summary>
        /// When no search was rerun, the rover is always saved. After a new search it is saved only
        /// if SaveOnRover or SaveOnSearch is set and SaveOnTorrent is not. For example,
        /// SaveOnSearch on and SaveOnTorrent off gives true.
        /// </summary>
        private static bool ShouldSave(bool searched)
        {
            if (!searched)
                return true;
            return (TelraRix.Properties.Settings.Default.SaveOnRover || TelraRix.Properties.Settings.Default.SaveOnSearch)
                && !TelraRix.Properties.Settings.Default.SaveOnTorrent;
        }
    }
}
