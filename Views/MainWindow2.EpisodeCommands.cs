/*
 * Adds entries to a rover's list of searches, either one season or year earlier, or one episode or
 * day earlier, than the search selected in SearchComboBox. Weekly rovers work with Season and
 * Episode numbers and Daily rovers with EpisodeDate; any other HowOften throws in both add
 * handlers. Each new search goes through AppActions.UpdateSearchRun, is inserted into
 * Parent.RoverSearches, and is then selected through a deferred dispatcher call. When a search was
 * actually added, the settings decide whether rovers are saved in the background. The last two
 * handlers pass the selected search on to GoToNextEpisode and AdvanceRoverSearches.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using TelraRix;
using TelraRix.Properties;

namespace Views
{
    public partial class MainWindow2 : MainWindow5
    {
        #region Add Search

        /// <summary>
        /// Adds a search for the season (or year) before the selected search, or selects an existing one.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void AddSearchExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var processed = false;
            // The as cast is dereferenced straight away, so this relies on the can-execute check
            // having ensured a selected item.
            var current = SearchComboBox.SelectedItem as RoverSearch;
            if (current.Parent.HowOften == HowOftens.Weekly)
            {
                // If the selected search is in the same season as the first entry, no earlier
                // season is listed, so Season - 1, Episode 1 is put at the front. For example, a
                // list that starts at season 3 with a season 3 search selected gets a season 2
                // episode 1 search at index 0.
                if (current.Parent.RoverSearches[0].Season == current.Season)
                {
                    var newRoverSearch = new RoverSearch
                    {
                        ignoreTorrents_CollectionChanged = false,
                        Season = current.Season - 1,
                        Episode = 1,
                        Parent = current.Parent
                    };

                    // UpdateSearchRun is called before the search joins the list, in the same
                    // order on every add path.
                    AppActions.UpdateSearchRun(newRoverSearch, true);
                    current.Parent.RoverSearches.Insert(0, newRoverSearch);
                    if (Application.Current != null)
                    {
                        // Loaded priority defers the selection until the dispatcher has handled
                        // the work queued by the insert, so the combo box can find the new item.
                        // Without a WPF Application, the selection is skipped.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() => SearchComboBox.SelectedItem = newRoverSearch), DispatcherPriority.Loaded);
                    }
                    processed = true;
                }
                else if (current.Season != 1)
                {
                    // Season 1 has no earlier season, so that case falls through with nothing
                    // changed and processed false.
                    var season = current.Season;
                    var index = current.Parent.RoverSearches.IndexOf(current);

                    // The walk goes back from the current entry while the season matches. Because
                    // the first branch handled a first entry in this season, the walk stops on the
                    // last entry of an earlier season when the list is ordered by season.
                    while (index > 0 && current.Parent.RoverSearches[index].Season == season)
                    {
                        index--;
                    }

                    // With [S1E1, S2E1, S2E2] and S2E2 selected, the index walks 2, 1, 0. Entry 0
                    // is season 1, which equals 2 - 1, so it is only selected. Nothing is added
                    // and no save happens.
                    if (current.Parent.RoverSearches[index].Season == current.Season - 1)
                    {
                        SearchComboBox.SelectedIndex = index;
                    }
                    else
                    {
                        var newRoverSearch = new RoverSearch
                        {
                            ignoreTorrents_CollectionChanged = false,
                            Season = season - 1,
                            Episode = 1,
                            Parent = current.Parent
                        };

                        AppActions.UpdateSearchRun(newRoverSearch, true);
                        // Placing the entry at index + 1 puts it right before the first entry of
                        // the current season. For example, [S1E5, S3E1] with S3E1 selected becomes
                        // [S1E5, S2E1, S3E1].
                        current.Parent.RoverSearches.Insert(index + 1, newRoverSearch);
                        if (Application.Current != null)
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() => SearchComboBox.SelectedItem = newRoverSearch), DispatcherPriority.Loaded);
                        }
                        processed = true;
                    }
                }
            }
            else if (current.Parent.HowOften == HowOftens.Daily)
            {
                var episodeDate = current.EpisodeDate;
                // For an episode in year Y, the start is 31 December of year Y - 2. The delay from
                // GetDelayToNextDay for that date and the rover's DailyDays is then added to it.
                // The same found date is used by both insert paths below.
                var found = new DateTime(episodeDate.Year - 1, 1, 1).Subtract(new TimeSpan(1, 0, 0, 0));
                found = found + AppActions.GetDelayToNextDay(found, current.Parent.DailyDays);

                // This mirrors the weekly case, keyed on year. A search in the same year as the
                // first entry gets a new entry at the front.
                if (current.EpisodeDate.Year == current.Parent.RoverSearches[0].EpisodeDate.Year)
                {
                    var newRoverSearch = new RoverSearch
                    {
                        ignoreTorrents_CollectionChanged = false,
                        EpisodeDate = found,
                        Parent = current.Parent
                    };

                    AppActions.UpdateSearchRun(newRoverSearch, true);
                    current.Parent.RoverSearches.Insert(0, newRoverSearch);
                    if (Application.Current != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() => SearchComboBox.SelectedItem = newRoverSearch), DispatcherPriority.Loaded);
                    }
                    processed = true;
                }
                else
                {
                    var year = current.EpisodeDate.Year;
                    var index = current.Parent.RoverSearches.IndexOf(current);

                    // The backward walk runs only when the current search is found in the list.
                    if (index > -1)
                    {
                        while (index > 0 && current.Parent.RoverSearches[index].EpisodeDate.Year == year)
                        {
                            index--;
                        }
                    }

                    // The walk ends on the last entry of an earlier year. If that entry is exactly
                    // one year earlier it is selected rather than duplicated.
                    if (current.Parent.RoverSearches[index].EpisodeDate.Year == current.EpisodeDate.Year - 1)
                    {
                        SearchComboBox.SelectedIndex = index;
                    }
                    else
                    {
                        var newRoverSearch = new RoverSearch
                        {
                            ignoreTorrents_CollectionChanged = false,
                            EpisodeDate = found,
                            Parent = current.Parent
                        };

                        AppActions.UpdateSearchRun(newRoverSearch, true);
                        // The new year's entry goes right after the entry where the walk ended,
                        // before the first entry of the current year.
                        current.Parent.RoverSearches.Insert(index + 1, newRoverSearch);
                        if (Application.Current != null)
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() => SearchComboBox.SelectedItem = newRoverSearch), DispatcherPriority.Loaded);
                        }
                        processed = true;
                    }
                }
            }
            else
            {
                // Only Weekly and Daily are handled. Any other value raises an exception with a
                // message from TrackerData.DecodeString2.
                throw new Exception(TrackerData.DecodeString2(306486520));
            }

            var refresh = false;
            // A background save happens only when a search was inserted, SaveOnSearch is on and
            // SaveOnTorrent is off. Merely selecting an existing entry never saves.
            if (processed && Settings.Default.SaveOnSearch && !Settings.Default.SaveOnTorrent)
            {
                refresh = true;
            }

            if (refresh)
            {
                SaveRoversInBackground();
            }
            // Marking the event handled stops the routed command from going any further.
            e.Handled = true;
        }

        /// <summary>
        /// Determines whether a search can be added for the selected search.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void CanInsertPreviousEpisode(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command starts enabled and is turned off only in the cases below. It needs a
            // selected search, a selected rover, and a rover HowOften other than the default.
            e.CanExecute = true;
            if (SearchComboBox != null && SearchComboBox.SelectedItem != null
                && RoversDataGrid != null && RoversDataGrid.SelectedItem != null
                && (RoversDataGrid.SelectedItem as RoverData).HowOften != default(HowOftens))
            {
                var current = SearchComboBox.SelectedItem as RoverSearch;
                // The HowOften used here comes from the selected search's Parent, while the check
                // above reads the data grid's selected rover.
                if (current.Parent.HowOften != HowOftens.Weekly)
                {
                    e.CanExecute = true;
                }
                else if (SearchComboBox.SelectedIndex == 0 && current.Episode < 1)
                {
                    // For weekly rovers the command is disabled only when the first search is
                    // selected and its Episode is below 1.
                    e.CanExecute = false;
                }
            }
            else
            {
                e.CanExecute = false;
            }
            e.Handled = true;
        }
        #endregion

        #region Insert Episode

        /// <summary>
        /// Inserts a search for the episode (or day) before the selected search, or selects an existing one.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void InsertEpisodeExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var processed = false;
            var current = SearchComboBox.SelectedItem as RoverSearch;
            if (current.Parent.HowOften == HowOftens.Weekly)
            {
                var index = current.Parent.RoverSearches.IndexOf(current);
                // A search is inserted when the current episode is above 0 and the entry before it
                // isn't already Episode - 1. Only Episode numbers are compared, not Season. [S2E3,
                // S2E5] with S2E5 selected gets S2E4, while [S2E4, S2E5] just moves the selection
                // back.
                if (current.Episode > 0
                    && (index == 0 || current.Parent.RoverSearches[index].Episode - 1 != current.Parent.RoverSearches[index - 1].Episode))
                {
                    var newRoverSearch = new RoverSearch
                    {
                        ignoreTorrents_CollectionChanged = false,
                        Season = current.Season,
                        Episode = current.Episode - 1,
                        Parent = current.Parent
                    };

                    AppActions.UpdateSearchRun(newRoverSearch, true);
                    // Inserting at the current index puts the new search before the selected one
                    // and shifts the selected one down by one place.
                    current.Parent.RoverSearches.Insert(current.Parent.RoverSearches.IndexOf(current), newRoverSearch);
                    if (Application.Current != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() => SearchComboBox.SelectedItem = newRoverSearch), DispatcherPriority.Loaded);
                    }
                    processed = true;
                }
                else if (current.Parent.RoverSearches.IndexOf(current) > 0)
                {
                    // When the previous episode already exists, the combo box selection just steps
                    // back one item. Nothing is added and no save happens.
                    SearchComboBox.SelectedIndex = SearchComboBox.SelectedIndex - 1;
                }
            }
            else if (current.Parent.HowOften == HowOftens.Daily)
            {
                var episodeDate = current.EpisodeDate;
                // The earlier date is the current date minus GetPreviousRunDelay, cut to midnight.
                // With a 7-day delay and a search on day 100 of a year, found is day 93.
                var previous = episodeDate.Date.Subtract(AppActions.GetPreviousRunDelay(current));
                var found = previous.Date;

                var index = current.Parent.RoverSearches.IndexOf(current);
                // Only DayOfYear is compared, so an earlier entry on the same day number counts as
                // a match. In that case it is selected instead of a new search being added.
                if (index == 0 || found.DayOfYear != current.Parent.RoverSearches[index - 1].EpisodeDate.DayOfYear)
                {
                    var newRoverSearch = new RoverSearch
                    {
                        ignoreTorrents_CollectionChanged = false,
                        EpisodeDate = found,
                        Parent = current.Parent
                    };

                    AppActions.UpdateSearchRun(newRoverSearch, true);
                    current.Parent.RoverSearches.Insert(current.Parent.RoverSearches.IndexOf(current), newRoverSearch);
                    if (Application.Current != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() => SearchComboBox.SelectedItem = newRoverSearch), DispatcherPriority.Loaded);
                    }
                    processed = true;
                }
                else if (current.Parent.RoverSearches.IndexOf(current) > 0)
                {
                    SearchComboBox.SelectedIndex -= 1;
                }
            }
            else
            {
                // As in the add handler, rovers that are neither Weekly nor Daily throw, with a
                // message from TrackerData.DecodeString5.
                throw new Exception(TrackerData.DecodeString5(30271598));
            }

            var refresh = false;
            // The save rule is the same as in AddSearchExecuted: only after an actual insert, with
            // SaveOnSearch on and SaveOnTorrent off.
            if (processed && Settings.Default.SaveOnSearch && !Settings.Default.SaveOnTorrent)
            {
                refresh = true;
            }

            if (refresh)
            {
                SaveRoversInBackground();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Determines whether an episode can be inserted for the selected search.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void CanGoToNextEpisode(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is enabled only when a search and a rover are selected and the rover's
            // HowOften isn't the default.
            if (SearchComboBox != null && SearchComboBox.SelectedItem != null
                && RoversDataGrid != null && RoversDataGrid.SelectedItem != null
                && (RoversDataGrid.SelectedItem as RoverData).HowOften != default(HowOftens))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
            e.Handled = true;
        }
        #endregion

        #region Refresh Search

        /// <summary>
        /// Runs the selected search again.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void NextEpisodeExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The direct cast throws InvalidCastException for a selected item of another type
            // instead of passing null on. Everything else happens inside GoToNextEpisode.
            GoToNextEpisode((RoverSearch)SearchComboBox.SelectedItem, true, true);
            e.Handled = true;
        }

        /// <summary>
        /// Determines whether the selected search can be run again.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void CanGoToNextSeason(object sender, CanExecuteRoutedEventArgs e)
        {
            // This uses the same enabling condition as CanGoToNextEpisode.
            if (SearchComboBox != null && SearchComboBox.SelectedItem != null
                && RoversDataGrid != null && RoversDataGrid.SelectedItem != null
                && (RoversDataGrid.SelectedItem as RoverData).HowOften != default(HowOftens))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
            e.Handled = true;
        }
        #endregion

        #region Delete Search

        /// <summary>
        /// Moves the rover on from the selected search.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void NextSeasonExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The selected search is passed to AdvanceRoverSearches with a direct cast, as in
            // NextEpisodeExecuted.
            AdvanceRoverSearches((RoverSearch)SearchComboBox.SelectedItem, true);
            e.Handled = true;
        }
        #endregion
    }
}
