/*
 * Handles the rover grid's commands: moving selected rovers up or down in rank, and opening web
 * searches for them. Each move handler copies the grid selection and orders it with SortByRank. It
 * then swaps each rover's Rank with the model rover one place away and passes both rovers to
 * BeginEditRover. Ranks live on the application model's Rovers, so later steps in a loop see the
 * ranks changed by earlier swaps. The search handlers open one browser link per selected rover,
 * built from its Search text.
 */
namespace Views {
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Shell;
    using Microsoft.Win32;
    using TelraRix;
    public partial class MainWindow2 : MainWindow5, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Moves each selected rover one rank toward 1 by swapping ranks with the rover just above
        /// it. A selection packed against the top, or contiguous with an already moved rover, stays
        /// together as a block.
        /// </summary>
        private void MoveRoversUp_OnExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            RoverData selectedRover;
            ObservableCollection<RoverData> sortedRovers;
            int index = 0;
            RoverData rover;
            ObservableCollection<RoverData> selectedRovers = new ObservableCollection<RoverData>();
            foreach (RoverData selectedRover_ in SearchEngineInfo.GetSelectedItems(this.RoversDataGrid, 591, 545)) {
                selectedRover = selectedRover_;
                selectedRovers.Add(selectedRover);
            }
            // Ascending order matters: the rover nearest the top moves first, so the check below
            // can compare against its already updated rank.
            sortedRovers = SortByRank(selectedRovers, true);
            for (index = 0; index < sortedRovers.Count; index++) {
                // A rover at rank 1 or lower is already at the top.
                if (sortedRovers[index].Rank <= 1) continue;
                // Skips a rover directly behind the previous selected one after that one's move.
                // With ranks 1 and 2 selected, both stay put. With 3 and 4, 3 becomes 2, then 4
                // swaps with the rover now at 3.
                if (index != 0 && sortedRovers[index].Rank - 1 == sortedRovers[index - 1].Rank) continue;
                // Only the first model rover holding the target rank is swapped; if none holds it,
                // this rover keeps its rank.
                foreach (RoverData rover_ in ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(393, 407)).model.Rovers) {
                    rover = rover_;
                    if (! (rover.Rank == sortedRovers[index].Rank - 1)) continue;
                    rover.Rank += 1;
                    sortedRovers[index].Rank -= 1;
                    BeginEditRover(rover);
                    BeginEditRover(sortedRovers[index]);
                    break;
                }
            }
            e.Handled = true;
        }
        /// <summary>
        /// Returns a new collection of the given rovers ordered by Rank. Null or empty input gives
        /// an empty collection, as does input where every rank is excluded.
        /// </summary>
        private ObservableCollection<RoverData> SortByRank(ObservableCollection<RoverData> rovers, bool ascending) {
            ObservableCollection<RoverData> rankedRovers;
            RoverData rover;
            if (rovers == null) return new ObservableCollection<RoverData>();
            if (rovers.Count < 1) return new ObservableCollection<RoverData>();
            rankedRovers = new ObservableCollection<RoverData>();
            foreach (RoverData rover_ in rovers) {
                rover = rover_;
                // Ranks 0 and int.MaxValue are left out, so such rovers are never moved by the
                // move handlers.
                if (rover.Rank == int.MaxValue) continue;
                if (rover.Rank == 0) continue;
                rankedRovers.Add(rover);
            }
            if (rankedRovers.Count < 1) return new ObservableCollection<RoverData>();
            // Descending order is built by reversing the ascending sort, so rovers with equal
            // ranks also come out in reverse order.
            if (! ascending) return new ObservableCollection<RoverData>(rankedRovers.OrderBy(_ => _.Rank).Reverse<RoverData>());
            return new ObservableCollection<RoverData>(rankedRovers.OrderBy(_ => _.Rank));
        }
        /// <summary>
        /// Enables moving down only when there is a selection, the details panel is hidden, and
        /// enough ranks lie below the highest selected rover to fit the whole selection.
        /// </summary>
        private void MoveRoversDown_OnCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            int minRank;
            RoverData selectedRover;

            if (this.RoversDataGrid == null || SearchEngineInfo.GetSelectedItems(RoversDataGrid, 880, 798).Count < 1) {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }
            if (this.DetailsGrid2.Visibility == Visibility.Visible) {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }
            // Starts above any valid rank, so the loop leaves the lowest selected rank.
            minRank = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(894, 864)).model.Rovers.Count + 1;
            foreach (RoverData selectedRover_ in SearchEngineInfo.GetSelectedItems(this.RoversDataGrid, 273, 383)) {
                selectedRover = selectedRover_;
                if (selectedRover.Rank < minRank) minRank = selectedRover.Rank;
            }
            // With 5 rovers, selecting ranks 3 and 4 gives minRank 3 and room 5 - 3 = 2, so the
            // command is enabled. Selecting 4 and 5 gives room 1, so it is disabled. A lone rover
            // at rank 5 gives room 0, so it is also disabled.
            if (SearchEngineInfo.GetSelectedItems(this.RoversDataGrid, 986, 948).Count > ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(285, 259)).model.Rovers.Count - minRank) {
                e.CanExecute = false;
            } else {
                e.CanExecute = true;
            }
            e.Handled = true;
        }
        /// <summary>
        /// Mirrors MoveRoversUp_OnExecuted: each selected rover swaps ranks with the rover one
        /// place below it.
        /// </summary>
        private void MoveRoversDown_OnExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            RoverData selectedRover;
            ObservableCollection<RoverData> sortedRovers;
            int roverCount;
            RoverData rover;
            ObservableCollection<RoverData> selectedRovers = new ObservableCollection<RoverData>();
            foreach (RoverData selectedRover_ in SearchEngineInfo.GetSelectedItems(this.RoversDataGrid, 904, 998)) {
                selectedRover = selectedRover_;
                selectedRovers.Add(selectedRover);
            }
            // Descending order moves the bottom-most selected rover first, so block handling works
            // as in the upward move.
            sortedRovers = SortByRank(selectedRovers, false);
            roverCount = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(580, 602)).model.Rovers.Count;
            for (int index = 0; index < sortedRovers.Count; index++) {
                // Treats the rover count as the last rank; a rover there or beyond stays put.
                if (sortedRovers[index].Rank >= roverCount) continue;
                // Skips a rover whose next rank belongs to the previously processed selected rover
                // after its move, keeping a block against the bottom intact.
                if (index != 0 && sortedRovers[index].Rank + 1 == sortedRovers[index - 1].Rank) continue;
                foreach (RoverData rover_ in ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(951, 937)).model.Rovers) {
                    rover = rover_;
                    if (rover.Rank != sortedRovers[index].Rank + 1) continue;
                    rover.Rank -= 1;
                    sortedRovers[index].Rank += 1;
                    BeginEditRover(rover);
                    BeginEditRover(sortedRovers[index]);
                    break;
                }
            }
            e.Handled = true;
        }
        /// <summary>
        /// The three search commands share this rule: they are enabled exactly when the grid exists
        /// and has at least one selected item.
        /// </summary>
        private void OpenFirstSiteSearch_OnCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            if (RoversDataGrid == null || SearchEngineInfo.GetSelectedItems(RoversDataGrid, 751, 641).Count < 1) {
                e.CanExecute = false;
            } else {
                e.CanExecute = true;
            }
            e.Handled = true;
        }
        /// <summary>
        /// Opens one browser link per selected rover, built from its Search text after passing it
        /// through ReplaceSafely.
        /// </summary>
        private void OpenFirstSiteSearch_OnExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            RoverData rover;
            foreach (RoverData rover_ in SearchEngineInfo.GetSelectedItems(RoversDataGrid, 842, 804)) {
                rover = rover_;
                // One-time rovers, and any rover when the ShowWeeklyTorrentsListOfEpisodes setting
                // is off, get a two-part link: a prefix followed by the adjusted search text.
                if (rover.HowOften == HowOften.Once || ! TelraRix.Properties.Settings.Default.ShowWeeklyTorrentsListOfEpisodes) {
                    AppActions.OpenLinkInBrowser(ChangePassword.ConcatStrings(TrackerData.DecodeString(1703543895), NullableBoolToIntConverter.ReplaceSafely(rover.Search, TrackerData.DecodeString2(306486703), TrackerData.DecodeString5(30271903), true, 925, 985), 923, 1001));
                    continue;
                }
                // Other rovers get a three-part link, with text added both before and after the
                // adjusted search.
                AppActions.OpenLinkInBrowser(MainPanel.JoinThree(TrackerData.DecryptString(747579465), NullableBoolToIntConverter.ReplaceSafely(rover.Search, TrackerData.DecodeString(1703543892), TrackerData.DecodeString6(2142990216), true, 647, 707), TrackerData.DecodeString5(30271601), 837, 796));
            }
            e.Handled = true;
        }

        private void OpenSecondSiteSearch_OnCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            if (this.RoversDataGrid == null || SearchEngineInfo.GetSelectedItems(this.RoversDataGrid, 688, 734).Count < 1) {
                e.CanExecute = false;
            } else {
                e.CanExecute = true;
            }
            e.Handled = true;
        }
        /// <summary>
        /// Same shape as the first site: a two-part link for one-time rovers or when the setting is
        /// off, a three-part link otherwise, each built from different strings.
        /// </summary>
        private void OpenSecondSiteSearch_OnExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            RoverData rover;
            foreach (RoverData rover_ in SearchEngineInfo.GetSelectedItems(this.RoversDataGrid, 178, 220)) {
                rover = rover_;
                if (rover.HowOften == HowOften.Once || ! TelraRix.Properties.Settings.Default.ShowWeeklyTorrentsListOfEpisodes) {
                    AppActions.OpenLinkInBrowser(ChangePassword.ConcatStrings(TrackerData.DecryptString3(1354512701), NullableBoolToIntConverter.ReplaceSafely(rover.Search, TrackerData.DecryptString2(1140769486), TrackerData.DecodeString4(1906302413), true, 782, 842), 677, 727));
                    continue;
                }
                AppActions.OpenLinkInBrowser(MainPanel.JoinThree(TrackerData.DecodeString2(306486502), NullableBoolToIntConverter.ReplaceSafely(rover.Search, TrackerData.DecryptString3(1354512700), TrackerData.DecodeString3(361327209), true, 589, 521), TrackerData.DecodeString4(1906302047), 155, 194));
            }
            e.Handled = true;
        }
        private void OpenThirdSiteSearch_OnCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            if (this.RoversDataGrid == null || SearchEngineInfo.GetSelectedItems(this.RoversDataGrid, 147, 253).Count < 1) {
                e.CanExecute = false;
            } else {
                e.CanExecute = true;
            }
            e.Handled = true;
        }
        /// <summary>
        /// Unlike the other two sites, this one ignores HowOften and the setting and always opens a
        /// two-part link for each selected rover.
        /// </summary>
        private void OpenThirdSiteSearch_OnExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            RoverData rover;
            foreach (RoverData rover_ in SearchEngineInfo.GetSelectedItems(this.RoversDataGrid, 665, 759)) {
                rover = rover_;
                AppActions.OpenLinkInBrowser(ChangePassword.ConcatStrings(TrackerData.DecryptString4(481311781), NullableBoolToIntConverter.ReplaceSafely(rover.Search, TrackerData.DecodeString6(2142990026), TrackerData.DecodeString(1703544126), true, 429, 489), 258, 368));
            }
            e.Handled = true;
        }
    }
}
