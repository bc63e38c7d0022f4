/*
 * Adds the search that follows a given one to its parent's RoverSearches list and then queues a
 * change of selection in the window. Weekly parents step by episode number, and Daily parents step
 * by a date worked out from AppActions delays. Each new entry goes through
 * AppActions.UpdateSearchRun before it is added. If nothing is added, selectNext is set and the
 * combo box holds the given search, only the selection moves, to an entry that already exists. An
 * addition may also start a background save, depending on settings.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using System.Timers;
using System.Windows.Threading;
using System.Windows.Media.Animation;

namespace Views
{
    public partial class MainWindow2 : MainWindow5
    {
        public void ScheduleNextEpisode(TelraRix.RoverSearch roverSearch, bool updateRun, int offset, bool selectNext = false)
        {
            // Both guards return quietly, so a search with no parent or no list gets no successor
            // and no selection change.
            if (roverSearch.Parent == null) return;
            if (roverSearch.Parent.RoverSearches == null) return;
            bool added = false;
            // The selection helpers queued below share this context, which holds the window and
            // the search the call started from.
            SearchContext context = new SearchContext { Owner = this, Target = roverSearch };
            if (roverSearch.Parent.HowOften == TelraRix.HowOftens.Weekly)
            {
                // When the search is the parent's last entry, the next episode is appended. Here
                // offset is added to the number, so episode 5 with offset 2 gives episode 8.
                if (roverSearch.Parent.LastRoverSearch == roverSearch)
                {
                    // Last Episode / Single Episode
                    TelraRix.RoverSearch next = new TelraRix.RoverSearch { ignoreTorrents_CollectionChanged = false, Season = roverSearch.Season, Episode = roverSearch.Episode + 1 + offset, Parent = roverSearch.Parent };
                    // Run state is set before the entry joins the list, so list observers see a
                    // ready entry.
                    AppActions.UpdateSearchRun(next, updateRun);
                    roverSearch.Parent.RoverSearches.Add(next);
                    if (Application.Current != null)
                    {
                        // Queued at Loaded priority so the selection runs after the new list item
                        // has been processed, not in the middle of this call. It is skipped when
                        // no WPF Application exists.
                        Application.Current.Dispatcher.BeginInvoke(new Action(new SearchSelectionContext { Context = context, Item = next }.SelectCurrentSearch), DispatcherPriority.Loaded);
                    }
                    added = true;
                }
                else if (roverSearch.Season != roverSearch.Parent.RoverSearches[roverSearch.Parent.RoverSearches.IndexOf(roverSearch) + 1].Season
                    || roverSearch.Episode + 1 != roverSearch.Parent.RoverSearches[roverSearch.Parent.RoverSearches.IndexOf(roverSearch) + 1].Episode)
                {
                    // Last Episode of a Season / Multi Episode
                    TelraRix.RoverSearch next = new TelraRix.RoverSearch { ignoreTorrents_CollectionChanged = false, Season = roverSearch.Season, Episode = roverSearch.Episode + 1, Parent = roverSearch.Parent };
                    AppActions.UpdateSearchRun(next, updateRun);
                    roverSearch.Parent.RoverSearches.Insert(roverSearch.Parent.RoverSearches.IndexOf(roverSearch) + 1, next);
                    if (Application.Current != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(new SearchSelectionPrevious { Context = context, Item = next }.SelectPreviousSearch), DispatcherPriority.Loaded);
                    }
                    added = true;
                }
                else if (selectNext && SearchComboBox.SelectedItem != null && SearchComboBox.SelectedItem == roverSearch)
                {
                    TelraRix.RoverSearch following = roverSearch.Parent.RoverSearches[roverSearch.Parent.RoverSearches.IndexOf(roverSearch) + 1];
                    if (Application.Current != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(new SearchSelectionResult { Context = context, Item = following }.SelectSearchResult), DispatcherPriority.Loaded);
                    }
                }
            }
            else if (roverSearch.Parent.HowOften == TelraRix.HowOftens.Daily)
            {
                DateTime episodeDate;
                // With offset 6 the date jumps to the end of the week. DayOfWeek counts Sunday as
                // 0, so a Wednesday (3) moves 3 days on to Saturday, and the delay to the next
                // allowed day in DailyDays is then added from there.
                if (offset == 6)
                {
                    DateTime weekEnd = roverSearch.EpisodeDate.Date;
                    weekEnd = weekEnd.AddDays(6 - (int)weekEnd.DayOfWeek);
                    TimeSpan delay = AppActions.GetDelayToNextDay(weekEnd, roverSearch.Parent.DailyDays);
                    episodeDate = weekEnd.AddDays(delay.Days).Date;
                }
                else
                {
                    // Otherwise the step comes from the search's own next-run delay, and only its
                    // whole days are used.
                    TimeSpan delay = AppActions.GetNextRunDelay(roverSearch);
                    episodeDate = roverSearch.EpisodeDate.AddDays(delay.Days).Date;
                }

                if (roverSearch.Parent.LastRoverSearch == roverSearch)
                {
                    // Last Calendar Cell
                    TelraRix.RoverSearch next = new TelraRix.RoverSearch { ignoreTorrents_CollectionChanged = false, EpisodeDate = episodeDate, Parent = roverSearch.Parent };
                    AppActions.UpdateSearchRun(next, updateRun);
                    roverSearch.Parent.RoverSearches.Add(next);
                    if (Application.Current != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(new SearchSelectionFiltered { Context = context, Item = next }.SelectFilteredSearch), DispatcherPriority.Loaded);
                    }
                    added = true;
                }
                else if (roverSearch.Parent.RoverSearches.FirstOrDefault(s => s.EpisodeDate == episodeDate) == null)
                {
                    // Any Calendar Cell
                    TelraRix.RoverSearch next = new TelraRix.RoverSearch { ignoreTorrents_CollectionChanged = false, EpisodeDate = episodeDate, Parent = roverSearch.Parent };
                    AppActions.UpdateSearchRun(next, updateRun);
                    // The scan starts at the source search and moves past entries dated before the
                    // new one. If the list is ordered by date, this keeps it ordered, and if it
                    // runs off the end the entry is appended.
                    int index = roverSearch.Parent.RoverSearches.IndexOf(roverSearch);
                    while (index < roverSearch.Parent.RoverSearches.Count && roverSearch.Parent.RoverSearches[index].EpisodeDate < episodeDate)
                    {
                        index++;
                    }
                    if (index < roverSearch.Parent.RoverSearches.Count)
                    {
                        roverSearch.Parent.RoverSearches.Insert(index, next);
                    }
                    else
                    {
                        roverSearch.Parent.RoverSearches.Add(next);
                    }
                    if (Application.Current != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(new SearchSelectionAfterFilter { Context = context, Item = next }.SelectSearchAfterFilter), DispatcherPriority.Loaded);
                    }
                    added = true;
                }
                else if (selectNext && SearchComboBox.SelectedItem != null && SearchComboBox.SelectedItem == roverSearch)
                {
                    // Selects an entry that matches the computed date through DateFilter. If none
                    // matches, it falls back to the entry right after the source search.
                    TelraRix.RoverSearch match = roverSearch.Parent.RoverSearches.FirstOrDefault(new DateFilter { Context = context, Date = episodeDate }.MatchesDateRange);
                    if (match == null)
                    {
                        match = roverSearch.Parent.RoverSearches[roverSearch.Parent.RoverSearches.IndexOf(roverSearch) + 1];
                    }
                    if (Application.Current != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(new SearchSelectionByDate { Context = context, Item = match }.SelectSearchByDate), DispatcherPriority.Loaded);
                    }
                }
            }
            else
            {
                // Any HowOften other than Weekly or Daily is rejected.
                throw new Exception(TelraRix.TrackerData.DecryptString2(1140769456));
            }

            // Saves only when something was added, SaveOnSearch is on and SaveOnTorrent is off.
            if (added && TelraRix.Properties.Settings.Default.SaveOnSearch && TelraRix.Properties.Settings.Default.SaveOnTorrent == false)
            {
                SaveRoversInBackground();
            }
        }
    }
}
