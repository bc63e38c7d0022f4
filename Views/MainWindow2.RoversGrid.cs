/*
 * Manages a rover's list of searches and the rover grid in the main window. AdvanceRoverSearches
 * moves a rover on to the next season or year: it selects a search that already exists or creates
 * and inserts a new one, and may then save in the background. The selection handlers keep the
 * grid, RoverListBox2 and SearchComboBox in step and store the selected indexes in the app's
 * model. They share the isSearching flag, which makes them ignore selection changes raised by the
 * code itself. The save methods copy the model's rovers and pass them to SaveRoversToFile.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TelraRix;

namespace Views
{
    public partial class MainWindow2 : MainWindow5, System.Windows.Markup.IComponentConnector
    {
        public void AdvanceRoverSearches(RoverSearch roverSearch, bool addDefaultSearch)
        {
            SearchItemContext context = new SearchItemContext();
            context.Target = roverSearch;
            context.Owner = this;
            // Without a parent or its search list there is nothing to extend, so the method
            // returns before any weekly or daily handling.
            if (context.Target.Parent == null || context.Target.Parent.RoverSearches == null) return;

            bool added = false;
            if (context.Target.Parent.HowOften == HowOftens.Weekly)
            {
                // When the target is in the parent's latest season, no later season exists yet, so
                // a new season+1, episode 1 search is appended at the end.
                if (context.Target.Season == context.Target.Parent.LastRoverSearch.Season)
                {
                    FirstSearchSelection first = new FirstSearchSelection();
                    first.Context = context;
                    first.Item = new RoverSearch()
                    {
                        ignoreTorrents_CollectionChanged = false,
                        Season = context.Target.Season + 1,
                        Episode = 1,
                        Parent = context.Target.Parent
                    };
                    AppActions.UpdateSearchRun(first.Item, addDefaultSearch);
                    context.Target.Parent.RoverSearches.Add(first.Item);
                    if (Application.Current != null)
                    {
                        // Selection is deferred at Loaded priority so it runs after the dispatcher
                        // has handled the work queued by the collection change. It is not
                        // scheduled at all when no Application exists.
                        Application.Current.Dispatcher.BeginInvoke(new Action(first.SelectFirstSearch), DispatcherPriority.Loaded, new object[0]);
                    }
                    added = true;
                }
                else
                {
                    int season = context.Target.Season;
                    int selIndex = context.Target.Parent.RoverSearches.IndexOf(context.Target);
                    if (selIndex > -1)
                    {
                        // Walks forward past the searches that share the target's season. For
                        // example, with seasons [1,1,2,2] and a target at index 0, the walk stops
                        // at index 2. The walk never goes past the last index.
                        while (selIndex < context.Target.Parent.RoverSearches.Count - 1 && context.Target.Parent.RoverSearches[selIndex].Season == season)
                        {
                            selIndex++;
                        }
                    }
                    // If the first search after the target's season is already season+1, it is
                    // selected instead of being duplicated. Otherwise a new search is inserted at
                    // that index.
                    if (context.Target.Parent.RoverSearches[selIndex].Season == season + 1)
                    {
                        SearchComboBox.SelectedIndex = selIndex;
                    }
                    else
                    {
                        SecondSearchSelection second = new SecondSearchSelection();
                        second.Context = context;
                        second.Item = new RoverSearch()
                        {
                            ignoreTorrents_CollectionChanged = false,
                            Season = season + 1,
                            Episode = 1,
                            Parent = context.Target.Parent
                        };
                        AppActions.UpdateSearchRun(second.Item, addDefaultSearch);
                        context.Target.Parent.RoverSearches.Insert(selIndex, second.Item);
                        if (Application.Current != null)
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(second.SelectSecondSearch), DispatcherPriority.Loaded, new object[0]);
                        }
                        added = true;
                    }
                }
            }
            else if (context.Target.Parent.HowOften == HowOftens.Daily)
            {
                DateTime episodeDate = context.Target.EpisodeDate;
                // A new year's date followed by subtracting one day gives the last day of the
                // episode's year. That date is then moved on by the span GetDelayToNextDay returns
                // for the parent's DailyDays.
                DateTime nDate = new DateTime(episodeDate.Year + 1, 1, 1);
                nDate = nDate.Subtract(new TimeSpan(1, 0, 0, 0));
                nDate = nDate.Add(AppActions.GetDelayToNextDay(nDate, context.Target.Parent.DailyDays));
                // This works like the weekly branch, but compares calendar years of EpisodeDate
                // instead of season numbers.
                if (context.Target.EpisodeDate.Year == context.Target.Parent.LastRoverSearch.EpisodeDate.Year)
                {
                    ThirdSearchSelection third = new ThirdSearchSelection();
                    third.Context = context;
                    third.Item = new RoverSearch()
                    {
                        ignoreTorrents_CollectionChanged = false,
                        EpisodeDate = nDate,
                        Parent = context.Target.Parent
                    };
                    AppActions.UpdateSearchRun(third.Item, addDefaultSearch);
                    context.Target.Parent.RoverSearches.Add(third.Item);
                    if (Application.Current != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(third.SelectThirdSearch), DispatcherPriority.Loaded, new object[0]);
                    }
                    added = true;
                }
                else
                {
                    int year = context.Target.EpisodeDate.Year;
                    int selIndex = context.Target.Parent.RoverSearches.IndexOf(context.Target);
                    while (selIndex < context.Target.Parent.RoverSearches.Count - 1 && context.Target.Parent.RoverSearches[selIndex].EpisodeDate.Year == year)
                    {
                        selIndex++;
                    }
                    // If the first search past the target's year already falls in the next year,
                    // it is selected. Otherwise the computed date is inserted at that position.
                    if (context.Target.Parent.RoverSearches[selIndex].EpisodeDate.Year == year + 1)
                    {
                        SearchComboBox.SelectedIndex = selIndex;
                    }
                    else
                    {
                        FourthSearchSelection fourth = new FourthSearchSelection();
                        fourth.Context = context;
                        fourth.Item = new RoverSearch()
                        {
                            ignoreTorrents_CollectionChanged = false,
                            EpisodeDate = nDate,
                            Parent = context.Target.Parent
                        };
                        AppActions.UpdateSearchRun(fourth.Item, addDefaultSearch);
                        context.Target.Parent.RoverSearches.Insert(selIndex, fourth.Item);
                        if (Application.Current != null)
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(fourth.SelectFourthSearch), DispatcherPriority.Loaded, new object[0]);
                        }
                        added = true;
                    }
                }
            }
            else
            {
                // Any HowOften value other than Weekly or Daily is rejected with an exception.
                throw new Exception(TrackerData.DecodeString3(361327230));
            }

            // A background save happens only when a search was actually added, SaveOnSearch is on
            // and SaveOnTorrent is off. Selecting an existing search never saves.
            if (added && TelraRix.Properties.Settings.Default.SaveOnSearch && !TelraRix.Properties.Settings.Default.SaveOnTorrent)
            {
                SaveRoversInBackground();
            }
        }

        private void OnRoverSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes raised while isSearching is set come from code, not from the user,
            // so they are ignored.
            if (isSearching) return;

            // Only a change whose first added or removed item is a RoverData counts as a change of
            // rover. Other SelectionChanged events reaching this handler skip the rover-specific
            // steps.
            bool roverChanged = (e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] is RoverData)
                || (e.RemovedItems != null && e.RemovedItems.Count > 0 && e.RemovedItems[0] is RoverData);
            if (roverChanged)
            {
                if (RoversDataGrid.SelectedItem == null)
                {
                    // With no rover selected, SelectRover is called with null.
                    SelectRover(null);
                }
                if (RoversDataGrid.SelectedItem != null && (RoversDataGrid.SelectedItem as RoverData).RoverSearches != null)
                {
                    // A newly selected rover shows its LastRoverSearch in the combo box, but only
                    // when its search list exists.
                    SearchComboBox.SelectedItem = (RoversDataGrid.SelectedItem as RoverData).LastRoverSearch;
                }
            }
            // The focus state and the stored index are updated for every event that gets past the
            // isSearching check, including non-rover ones. The stored index is -1 when nothing is
            // selected.
            UpdateFocusState();
            ((TelraRixApp)Application.Current).model.lvRoversSelectedIndex = RoversDataGrid.SelectedIndex;
        }

        private void OnTorrentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((TelraRixApp)Application.Current).model.lvTorrentsSelectedIndex = TorrentGrid.SelectedIndex;
        }

        /// <summary>
        /// Copies the selection from RoverListBox2 into the grid while TorrentsViewMenuItem is
        /// checked.
        /// </summary>
        private void SyncGridSelectionFromList(object sender, SelectionChangedEventArgs e)
        {
            if (isSearching) return;
            if (TorrentsViewMenuItem.IsChecked != true) return;

            // Setting isSearching around the clear makes handlers that check it, such as
            // OnRoverSelectionChanged, skip the events the clear raises.
            isSearching = true;
            RoversDataGrid.SelectedItems.Clear();
            isSearching = false;

            // The list's extra selected rovers, meaning all except its primary SelectedItem, are
            // copied before the grid's selection is rebuilt.
            ObservableCollection<RoverData> lstRoversSelectedIndexIds = new ObservableCollection<RoverData>();
            foreach (RoverData rover in RoverListBox2.SelectedItems)
            {
                if ((object)rover != RoverListBox2.SelectedItem)
                {
                    lstRoversSelectedIndexIds.Add(rover);
                }
            }
            // Setting SelectedItem first makes it the grid's primary selection. The other rovers
            // are then added on top of it, and these additions are not masked by isSearching.
            RoversDataGrid.SelectedItem = RoverListBox2.SelectedItem;
            foreach (RoverData rover in lstRoversSelectedIndexIds)
            {
                if ((object)rover != RoverListBox2.SelectedItem)
                {
                    RoversDataGrid.SelectedItems.Add(rover);
                }
            }
        }

        /// <summary>
        /// Committing right after EditItem makes the collection view re-evaluate the rover's place
        /// under its sorting and filtering.
        /// </summary>
        public void BeginEditRover(RoverData rover)
        {
            ((IEditableCollectionView)RoversDataGrid.Items).EditItem(rover);
            ((IEditableCollectionView)RoversDataGrid.Items).CommitEdit();
        }

        public void SaveRoversInBackground()
        {
            // Runs with refresh on and quiet off, with no completion callback.
            SaveRoversToActiveFile(true, false, null, false);
        }

        /// <summary>
        /// Saves the rovers to the active rover file as a direct user action.
        /// </summary>
        public void SaveRovers()
        {
            // Unlike the background save, this runs with quiet and forced both set.
            SaveRoversToActiveFile(true, true, null, true);
        }

        /// <summary>
        /// Drops from newRovers each one whose search the model already holds (case ignored), and
        /// repeats within newRovers itself.
        /// </summary>
        public void FilterNewRovers(List<RoverData> newRovers)
        {
            // The set starts with every non-null search in the model, compared without regard to
            // case.
            HashSet<string> searches = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (RoverData rover in ((TelraRixApp)Application.Current).model.Rovers)
                if (rover.Search != null)
                    searches.Add(rover.Search);
            // A rover is removed if its Search is null or if Add fails because the search is
            // already in the set. For example, with the model holding "Abc" and new searches
            // "abc", "Def", "DEF" and null, only "Def" remains.
            newRovers.RemoveAll(rover => rover.Search == null || !searches.Add(rover.Search));
        }

        public void SaveRoversToActiveFile(bool refresh, bool quiet, Action onCompleted, bool forced = false)
        {
            // The rovers are copied into a new list, so the save gets its own list rather than the
            // model's live collection. It is written to the file name GetActiveTrfName returns.
            List<RoverData> rovers = new List<RoverData>();
            rovers.AddRange(((TelraRixApp)Application.Current).model.Rovers);
            SaveRoversToFile(refresh, quiet, rovers, ((TelraRixApp)Application.Current).GetActiveTrfName(), true, onCompleted, false);
        }
    }
}
