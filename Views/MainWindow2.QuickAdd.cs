/*
 * Quick-adds rovers from the comma-separated search box and sets how four filter list boxes select
 * items. AddRovers checks the app's auto-start flag, a purchase gate, and that search sites and
 * format endings exist. It then turns each non-blank term into a RoverData, passes the list to
 * RemoveMatchingRovers, and fills each rover from the Quick settings. The new rovers are appended
 * to a copy of model.Rovers, the last one is selected, and a background save may run.
 * UpdateSelectionModes picks Single, Multiple or Extended selection from the match-all radio and a
 * setting.
 */
using System;
using System.Windows;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Microsoft.Windows.Controls;

using System.Timers;
using Ookii.Dialogs.Wpf;
using System.Windows.Documents;
using System.ComponentModel;
using System.Collections;

using TelraRix;
using TelraRix.Definition;

using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace Views
{
    /// <summary>
    /// Defines the <see cref="MainWindow2" />
    /// </summary>
    public partial class MainWindow2 : MainWindow5
    {
        /// <summary>
        /// The AddRovers
        /// </summary>
        /// <param name="text">The text<see cref="string"/></param>
        public void AddRovers(string text)
        {
            // Quick add is refused with a message unless the app reports IsAutoStart.
            if (!((TelraRixApp)System.Windows.Application.Current).IsAutoStart)
            {
                MessageWindow.Show(this, TrackerData.DecodeString5(30271887), TrackerData.DecodeString2(306486460), MessageBoxImage.Information, null, null, null, null, null, false);
                return;
            }

            // When TryHandlePurchase returns true for the RoversPerFile reason, the method ends
            // without adding anything.
            if (AppActions.TryHandlePurchase(PurchaseReason.RoversPerFile, this))
                return;

            // Both lists must hold at least one entry, and the site fallback further down reads
            // SearchSites[0] directly.
            if (((TelraRixApp)System.Windows.Application.Current).SearchSites == null
                || ((TelraRixApp)System.Windows.Application.Current).SearchSites.Count < 1
                || ((TelraRixApp)System.Windows.Application.Current).FormatEndings == null
                || ((TelraRixApp)System.Windows.Application.Current).FormatEndings.Count < 1)
            {
                MessageWindow.Show(this, TrackerData.DecryptString(747579496), TrackerData.DecryptString4(481312201), MessageBoxImage.Information, null, null, null, null, null, false);
                return;
            }

            // Splitting on commas keeps empty and blank pieces, so "a, ,b," gives four pieces, and
            // only "a" and "b" pass the trimmed check below.
            List<string> searchTerms = SearchTextBox.Text.Split(new char[] { ',' }).ToList();

            List<RoverData> rovers = new List<RoverData>();

            if (searchTerms != null)
            {
                for (int i = 0; i < searchTerms.Count; i++)
                {
                    if (!string.IsNullOrEmpty(searchTerms[i].Trim()))
                    {
                        rovers.Add(new RoverData { Search = searchTerms[i].Trim() });
                    }
                }
            }

            // With no non-blank term, the search box text is replaced and the method ends before
            // any rover is configured.
            if (rovers == null || rovers.Count == 0)
            {
                //Show error message.
                SearchTextBox.Text = TrackerData.DecryptString2(1140769476);
                return;
            }

            // The count is checked again after this call, and the method ends if no rovers remain.
            RemoveMatchingRovers(rovers);

            // The search box is reset before that check, so it changes even when every term is
            // dropped.
            SearchTextBox.Text = TrackerData.DecodeString4(1906302218);

            if (rovers == null || rovers.Count == 0)
            {
                return;
            }

            foreach (var result in rovers)
            {
                result.Status = TelraRix.Properties.Settings.Default.QueueRoverQuick ? Statuses.Started : Statuses.Stopped; // Queue it
                result.Category = (string)CategoryComboBox.SelectedItem;
                result.HowOften = HowOftens.Once;
                // ActionQuick holds an Actions member name as text, which is parsed into the enum
                // here.
                result.Action = (Actions)Enum.Parse(typeof(Actions), TelraRix.Properties.Settings.Default.ActionQuick);
                result.UseAutoActionLimit = false;

                result.DontStop = TelraRix.Properties.Settings.Default.DontStopQuick ? true : false;

                // Only a category equal to one of these four values gets ResolutionQuick, and any
                // other category sets Resolution to null.
                if (result.Category == TrackerData.DecryptString3(1354512469)
                    || result.Category == TrackerData.DecodeString2(306486677)
                    || result.Category == TrackerData.DecodeString(1703544241)
                    || result.Category == TrackerData.DecryptString(747579895))
                {
                    result.Resolution = TelraRix.Properties.Settings.Default.ResolutionQuick;
                }
                else
                {
                    result.Resolution = null;
                }

                // ManualActionLimit is set only when an action is chosen and DownloadAll only when
                // the action is None, so each rover gets exactly one of the two.
                if (result.Action != Actions.None)
                    result.ManualActionLimit = TelraRix.Properties.Settings.Default.AutoActionManualPointLimitQuick;

                if (result.Action == Actions.None)
                    result.DownloadAll = TelraRix.Properties.Settings.Default.DownloadAllQuick ? true : false;

                // Format ids are filled in three tiers: the ids from ParseOnceFormatIds, then each
                // once-format ending that IsDefaultDefinition accepts, then the first once-format
                // ending alone. Each later tier runs only while FormatsCount is still zero or
                // less.
                List<long> formatIds = AppActions.ParseOnceFormatIds();
                if (formatIds != null && formatIds.Count > 0)
                {
                    foreach (var item in formatIds)
                    {
                        result.FormatSeriesIds.Add(item);
                    }
                }

                if (result.FormatSeriesIds == null || result.FormatsCount <= 0)
                {
                    foreach (var formatEnding in ((TelraRixApp)System.Windows.Application.Current).GetOnceFormatEndings())
                    {
                        if (MainWindow4.IsDefaultDefinition(formatEnding, 168, 175))
                        {
                            result.FormatSeriesIds.Add(PurchaseWindow.GetSeriesId(formatEnding, 714, 701));
                        }
                    }
                }

                if (result.FormatSeriesIds == null || result.FormatsCount <= 0)
                {
                    result.FormatSeriesIds.Add(PurchaseWindow.GetSeriesId(((TelraRixApp)System.Windows.Application.Current).GetOnceFormatEndings()[0], 391, 496));
                }

                // Sites follow the same three tiers: the parsed selected site ids, then the search
                // sites accepted by IsDefaultDefinition, then SearchSites[0].
                List<long> siteIds = AppActions.ParseSelectedSiteIds();

                if (siteIds != null && siteIds.Count > 0)
                {
                    foreach (var item in siteIds)
                    {
                        result.SiteSeriesIds.Add(item);
                    }
                }

                if (result.SiteSeriesIds == null || result.SitesCount <= 0)
                {
                    foreach (var site in ((TelraRixApp)System.Windows.Application.Current).SearchSites)
                    {
                        if (MainWindow4.IsDefaultDefinition(site, 226, 229))
                        {
                            result.SiteSeriesIds.Add(PurchaseWindow.GetSeriesId(site, 813, 858));
                        }
                    }
                }

                if (result.SiteSeriesIds == null || result.SitesCount <= 0)
                {
                    result.SiteSeriesIds.Add(PurchaseWindow.GetSeriesId(((TelraRixApp)System.Windows.Application.Current).SearchSites[0], 955, 972));
                }

                // With AddToTopQuick, the new rover takes rank 1 and every existing rover moves
                // down one. Otherwise it takes the count plus one. New rovers join model.Rovers
                // only after this loop, so with five existing rovers each new one added here gets
                // rank 6.
                if (TelraRix.Properties.Settings.Default.AddToTopQuick)
                {
                    result.Rank = 1; //Add a rover to Top of list
                    foreach (var rover in ((TelraRixApp)System.Windows.Application.Current).model.Rovers)
                    {
                        rover.Rank += 1;
                    }
                }
                else
                {
                    result.Rank = ((TelraRixApp)System.Windows.Application.Current).model.Rovers.Count + 1; //Add a rover to Bottom of list
                }

                // The add is logged before the rover receives its first RoverSearch.
                AppActions.LogRoverEvent(result, LogTypes.add, null);

                if (result.RoverSearches == null)
                    result.RoverSearches = new ObservableCollection<RoverSearch>();

                // A fresh RoverSearch is linked back through Parent, and ProcessLastSearch is then
                // called on the rover with true.
                result.RoverSearches.Add(new RoverSearch { ignoreTorrents_CollectionChanged = false, Parent = result });
                AppActions.ProcessLastSearch(result, true);
            }

            // Rather than adding to model.Rovers in place, a copy of it is extended and assigned
            // back as a new collection.
            ObservableCollection<RoverData> allRovers = new ObservableCollection<RoverData>(((TelraRixApp)System.Windows.Application.Current).model.Rovers);

            foreach (var r in rovers)
            {
                allRovers.Add(r);
            }

            ((TelraRixApp)System.Windows.Application.Current).model.Rovers = allRovers;

            // Filter counts are updated only after the new collection has been assigned.
            UpdateFilterCounts();

            // The last typed term becomes the selected rover and is the one passed to
            // SelectRover.
            RoversDataGrid.SelectedItem = rovers[rovers.Count - 1];
            // SelectRover gets the same rover that the grid has just selected.
            SelectRover(rovers[rovers.Count - 1]);

            // A background save runs when saving on rover or on search is on and saving on torrent
            // is off.
            if ((TelraRix.Properties.Settings.Default.SaveOnRover || TelraRix.Properties.Settings.Default.SaveOnSearch)
                && !TelraRix.Properties.Settings.Default.SaveOnTorrent)
            {
                SaveRoversInBackground();
            }
        }

        /// <summary>
        /// The UpdateSelectionModes
        /// </summary>
        public void UpdateSelectionModes()
        {
            //If this checkbox is checked, then our listboxes are in single selection mode
            if (MatchAllRadio.IsChecked == true)
            {
                // Match-all mode restricts each of the four lists to one selected item.
                ActionList.SelectionMode = SelectionMode.Single;
                CategoryFilterListBox.SelectionMode = SelectionMode.Single;
                StatusListBox.SelectionMode = SelectionMode.Single;
                TimingListBox.SelectionMode = SelectionMode.Single;
            }
            else
            {
                //Depending on if they want multiple selection mode via just clicking on items
                if (TelraRix.Properties.Settings.Default.MultiSelectFiltersWOModifiers)
                {
                    // In Multiple mode, a plain click toggles an item without changing the rest of
                    // the selection.
                    ActionList.SelectionMode = SelectionMode.Multiple;
                    CategoryFilterListBox.SelectionMode = SelectionMode.Multiple;
                    StatusListBox.SelectionMode = SelectionMode.Multiple;
                    TimingListBox.SelectionMode = SelectionMode.Multiple;
                }
                else
                {
                    // In Extended mode, a plain click selects one item, and Ctrl or Shift is
                    // needed to select more.
                    ActionList.SelectionMode = SelectionMode.Extended;
                    CategoryFilterListBox.SelectionMode = SelectionMode.Extended;
                    StatusListBox.SelectionMode = SelectionMode.Extended;
                    TimingListBox.SelectionMode = SelectionMode.Extended;
                }
            }

        }
    }
}
