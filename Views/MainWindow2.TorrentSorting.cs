/*
 * Handles sorting and search selection for the torrent grid in the main window. A header click
 * cycles that column's sort direction and rewrites a comma-separated list of column/direction
 * pairs kept in application settings: the list is edited when Shift is held and started afresh
 * otherwise. The handler then saves settings and queues ReapplyTorrentSorts on the dispatcher.
 * Choosing a search in the combo box refreshes it and scrolls the grid to its first row, either at
 * once or after the grid's item container generator reports its containers generated. Two lookup
 * methods map a column name to another string through lazily built static dictionaries and throw
 * on names they do not know.
 */
namespace Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using TelraRix;

    public partial class MainWindow2
    {
        /// <summary>
        /// Replaces the grid's own sorting: it works out the clicked column's next direction,
        /// records it in the lvTSorts setting, marks the event handled and leaves the actual
        /// sorting to ReapplyTorrentSorts.
        /// </summary>
        private void TorrentGrid_Sorting(object sender, Microsoft.Windows.Controls.DataGridSortingEventArgs e)
        {
            // Either Shift key held means a multi-column sort: the clicked column is merged into
            // the stored list instead of replacing it.
            bool flag = ScalingHost.IsKeyPressed(Key.LeftShift, 77, 97) || ScalingHost.IsKeyPressed(Key.RightShift, 587, 615);
            // The direction cycles through three states: none becomes Ascending, a direction whose
            // text matches the decoded string becomes Descending, and anything else becomes null,
            // which clears the sort for this column.
            ListSortDirection? sortDirection = SearchEngineInfo.GetEventColumn(e, 720, 764).SortDirection;
            ListSortDirection? newDirection;
            if (!sortDirection.HasValue)
            {
                newDirection = new ListSortDirection?(ListSortDirection.Ascending);
            }
            else if (FilterItem.AreStringsEqual(SearchEngineInfo.GetEventColumn(e, 345, 373).SortDirection.ToString(), TrackerData.DecodeString(1703544246), 52, 121))
            {
                newDirection = new ListSortDirection?(ListSortDirection.Descending);
            }
            else
            {
                newDirection = null;
            }
            // The new direction is written to the column header at once, so the header shows it
            // before the deferred re-sort runs.
            SearchEngineInfo.GetEventColumn(e, 804, 776).SortDirection = newDirection;
            // The header text is turned into the key stored in the setting, so stored entries are
            // compared against translated names, not raw header text.
            string sortMemberPath = this.TranslateTorrentHeader((string)RoverPanel.GetHeader(SearchEngineInfo.GetEventColumn(e, 524, 544), 906, 915));
            if (!flag)
            {
                // Without Shift, earlier entries are discarded and only the clicked column is
                // added further down.
                TelraRix.Properties.Settings.Default.lvTSorts = TrackerData.DecodeString(1703544081);
            }
            else
            {
                // The stored value alternates column name and direction when split on commas, so
                // entries are read two at a time.
                string[] strArray = ElementAccessors.SplitText(TelraRix.Properties.Settings.Default.lvTSorts, new char[] { ',' }, 693, 734);
                // A split that yields one element accepted by IsStringEmpty means nothing is
                // stored yet, so the merge loop is skipped.
                if ((strArray.Length == 1) && TelraRix.Properties.Resources.IsStringEmpty(strArray[0], 545, 541))
                {
                    strArray = null;
                }
                // The setting is rebuilt from scratch below, entry by entry, from the split copy.
                TelraRix.Properties.Settings.Default.lvTSorts = TrackerData.DecodeString5(30271823);
                if (strArray != null)
                {
                    int num4 = 0;
                    // The loop steps by two and reads strArray[num4 + 1], so it expects complete
                    // name/direction pairs; a list with an odd number of entries would index past
                    // the end and throw.
                    while (num4 < strArray.Length)
                    {
                        // The clicked column has cycled back to no direction, so its pair is left
                        // out. Clearing sortMemberPath keeps it from being appended again after
                        // the loop. Example: stored pairs A/Ascending, B/Descending; a Shift-click
                        // on B that yields null keeps only A.
                        if (FilterItem.AreStringsEqual(strArray[num4], sortMemberPath, 331, 262) && !newDirection.HasValue)
                        {
                            sortMemberPath = null;
                            newDirection = null;
                        }
                        else if (FilterItem.AreStringsEqual(strArray[num4], sortMemberPath, 359, 298))
                        {
                            // The clicked column is already in the list, so its pair is rewritten
                            // in place with the new direction, keeping its position and therefore
                            // its priority among the sort keys.
                            TelraRix.Properties.Settings.Default.lvTSorts = ShuttingDown.JoinStrings(new string[] { TelraRix.Properties.Settings.Default.lvTSorts, strArray[num4], TrackerData.DecodeString5(30271982), newDirection.ToString(), TrackerData.DecryptString3(1354512520) }, 552, 558);
                            // Clearing both values marks the column as handled so the append step
                            // after the loop skips it.
                            sortMemberPath = null;
                            newDirection = null;
                        }
                        else
                        {
                            // Any other column's pair is copied unchanged.
                            TelraRix.Properties.Settings.Default.lvTSorts = ShuttingDown.JoinStrings(new string[] { TelraRix.Properties.Settings.Default.lvTSorts, strArray[num4], TrackerData.DecodeString(1703544284), strArray[num4 + 1], TrackerData.DecryptString(747579890) }, 964, 962);
                        }
                        num4 += 2;
                    }
                }
            }
            // This point is reached with a non-null path only for a column not yet in the list (or
            // after a plain click), so the column is appended last, as the lowest-priority key.
            // Example: stored A/Ascending, Shift-click on new column C gives A then C/Ascending.
            if ((sortMemberPath != null) && newDirection.HasValue)
            {
                TelraRix.Properties.Settings.Default.lvTSorts = TelraRix.Properties.Settings.Default.lvTSorts + sortMemberPath + TrackerData.DecodeString3(361327597) + newDirection.ToString() + TrackerData.DecryptString2(1140769403);
            }
            if (!string.IsNullOrEmpty(TelraRix.Properties.Settings.Default.lvTSorts))
            {
                // Removes one trailing character, the terminator left after the last appended
                // pair.
                TelraRix.Properties.Settings.Default.lvTSorts = TelraRix.Properties.Settings.Default.lvTSorts.Substring(0, TelraRix.Properties.Settings.Default.lvTSorts.Length - 1);
            }
            AppActions.SaveSettings();
            // Marking the event handled stops the grid from applying its own single-column sort
            // over the stored list.
            e.Handled = true;
            if (Application.Current != null)
            {
                // BeginInvoke runs the re-sort after this event handler has returned. The null
                // check skips it when no Application object exists.
                Application.Current.Dispatcher.BeginInvoke(new Action(this.ReapplyTorrentSorts), new object[0]);
            }
        }

        /// <summary>
        /// Reacts only when an item was actually added to the selection; a change that only removes
        /// items is marked handled and ignored.
        /// </summary>
        private void SearchComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((SearchSiteExtensions.GetAddedItems(e, 783, 872) == null) || (SearchSiteExtensions.GetAddedItems(e, 597, 562).Count < 1))
            {
                DetailsWindow.SetHandled(e, true, 7, 127);
                return;
            }
            // Title, tray tooltip, progress bar and the search refresh are updated before the
            // checks below, so they run even when the chosen search has no torrents.
            this.UpdateTitleAndTrayTooltip();
            FilterItem.SetVisibility(((MainWindow2)SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(959, 929), 638, 588)).SearchProgressBar, Visibility.Collapsed, 239, 150);
            AppActions.RefreshSearch(RoverData.GetSelectedItem(this.SearchComboBox, 1008, 904) as RoverSearch);
            // Scrolling and reloading are skipped when nothing is selected or the search has no
            // torrents, since there is no first row to show.
            if (RoverData.GetSelectedItem(this.SearchComboBox, 1017, 897) == null)
            {
                return;
            }
            if ((RoverData.GetSelectedItem(this.SearchComboBox, 667, 739) as RoverSearch).Torrents == null)
            {
                return;
            }
            if ((RoverData.GetSelectedItem(this.SearchComboBox, 176, 200) as RoverSearch).Torrents.Count < 1)
            {
                return;
            }
            // Scrolls at once only if the row containers exist, the grid has a source collection
            // and its first item is the selected search's first torrent, that is, the grid already
            // shows this search.
            if ((TelraRix.Debug.GetGeneratorStatus(CryptoHelper.GetItemContainerGenerator(this.TorrentGrid, 942, 971), 964, 983) == GeneratorStatus.ContainersGenerated)
                && (DetailsWindow.GetSourceCollection(RoverSearch.GetItems(this.TorrentGrid, 979, 995), 831, 813) != null)
                && (((ItemsControl)this.TorrentGrid).Items.Count > 0)
                && (((ItemsControl)this.TorrentGrid).Items[0] == (((Selector)this.SearchComboBox).SelectedItem as RoverSearch).Torrents[0]))
            {
                this.ScrollTorrentGridToTop();
            }
            else
            {
                ((ItemsControl)this.TorrentGrid).ItemContainerGenerator.StatusChanged += new EventHandler(this.TorrentGridGenerator_StatusChanged);
            }
            if (Application.Current != null)
            {
                // ReloadAndShow is queued to run after this handler returns, and only when an
                // Application object exists.
                Application.Current.Dispatcher.BeginInvoke(new Action(this.ReloadAndShow), new object[0]);
            }
        }

        /// <summary>
        /// Called on every generator status change but acts only once containers are generated,
        /// then unsubscribes so later regenerations do not scroll the grid again.
        /// </summary>
        private void TorrentGridGenerator_StatusChanged(object sender, EventArgs e)
        {
            if (TelraRix.Debug.GetGeneratorStatus(CryptoHelper.GetItemContainerGenerator(this.TorrentGrid, 592, 565), 83, 64) == GeneratorStatus.ContainersGenerated)
            {
                CryptoHelper.GetItemContainerGenerator(this.TorrentGrid, 412, 505).StatusChanged -= new EventHandler(this.TorrentGridGenerator_StatusChanged);
                this.ScrollTorrentGridToTop();
            }
        }

        /// <summary>
        /// Does nothing on an empty grid, because Items[0] would throw.
        /// </summary>
        private void ScrollTorrentGridToTop()
        {
            if (ChangePassword.GetCollectionCount(RoverSearch.GetItems(this.TorrentGrid, 133, 181), 724, 652) > 0)
            {
                this.TorrentGrid.ScrollIntoView(((ItemsControl)this.TorrentGrid).Items[0]);
            }
        }

        /// <summary>
        /// Maps one of 16 known column names to its paired string. Null or an unknown name falls
        /// through to the exception at the end.
        /// </summary>
        public string TranslateViewColumn(string columnName)
        {
            if (columnName != null)
            {
                // The name-to-index table is built on the first call and kept in a static field,
                // so later calls only do a dictionary lookup.
                if (ElementAccessors.CodeMapFour == null)
                {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(16);
                    dictionary.Add(TrackerData.DecodeString2(306486462), 0);
                    dictionary.Add(TrackerData.DecryptString2(1140769304), 1);
                    dictionary.Add(TrackerData.DecodeString6(2142990023), 2);
                    dictionary.Add(TrackerData.DecodeString3(361327387), 3);
                    dictionary.Add(TrackerData.DecryptString(747579498), 4);
                    dictionary.Add(TrackerData.DecodeString2(306486760), 5);
                    dictionary.Add(TrackerData.DecryptString2(1140769500), 6);
                    dictionary.Add(TrackerData.DecodeString6(2142989934), 7);
                    dictionary.Add(TrackerData.DecodeString3(361327168), 8);
                    dictionary.Add(TrackerData.DecryptString(747579499), 9);
                    dictionary.Add(TrackerData.DecryptString3(1354512664), 10);
                    dictionary.Add(TrackerData.DecodeString6(2142989929), 11);
                    dictionary.Add(TrackerData.DecodeString4(1906302338), 12);
                    dictionary.Add(TrackerData.DecodeString2(306486463), 13);
                    dictionary.Add(TrackerData.DecryptString4(481312198), 14);
                    dictionary.Add(TrackerData.DecodeString3(361327171), 15);
                    ElementAccessors.CodeMapFour = dictionary;
                }
                int index;
                // The index chooses the switch case; each known name returns its own result
                // string.
                if (ElementAccessors.CodeMapFour.TryGetValue(columnName, out index))
                {
                    switch (index)
                    {
                        case 0:
                            return TrackerData.DecodeString4(1906302337);
                        case 1:
                            return TrackerData.DecryptString4(481312124);
                        case 2:
                            return TrackerData.DecodeString(1703544247);
                        case 3:
                            return TrackerData.DecodeString5(30271886);
                        case 4:
                            return TrackerData.DecryptString3(1354512466);
                        case 5:
                            return TrackerData.DecodeString4(1906302214);
                        case 6:
                            return TrackerData.DecryptString4(481312000);
                        case 7:
                            return TrackerData.DecodeString(1703544190);
                        case 8:
                            return TrackerData.DecodeString5(30271810);
                        case 9:
                            return TrackerData.DecryptString3(1354512671);
                        case 10:
                            return TrackerData.DecodeString4(1906302336);
                        case 11:
                            return TrackerData.DecryptString4(481312199);
                        case 12:
                            return TrackerData.DecodeString(1703544114);
                        case 13:
                            return TrackerData.DecodeString5(30271811);
                        case 14:
                            return TrackerData.DecryptString3(1354512670);
                        case 15:
                            return TrackerData.DecodeString4(1906302399);
                    }
                }
            }
            // The exception message joins a decoded prefix with the name that failed, and a null
            // name adds nothing after the prefix.
            throw new Exception(ChangePassword.ConcatStrings(TrackerData.DecryptString4(481312196), columnName, 687, 733));
        }

        /// <summary>
        /// Works like TranslateViewColumn with its own static table of 17 names. Indices 9 and 10
        /// share one result, so two names map to the same string.
        /// </summary>
        public string TranslateDetailColumn(string columnName)
        {
            if (columnName != null)
            {
                if (ElementAccessors.CodeMapFive == null)
                {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(17);
                    dictionary.Add(TrackerData.DecryptString3(1354512428), 0);
                    dictionary.Add(TrackerData.DecryptString4(481312124), 1);
                    dictionary.Add(TrackerData.DecodeString5(30271881), 2);
                    dictionary.Add(TrackerData.DecodeString4(1906302398), 3);
                    dictionary.Add(TrackerData.DecodeString(1703544244), 4);
                    dictionary.Add(TrackerData.DecryptString3(1354512474), 5);
                    dictionary.Add(TrackerData.DecryptString4(481312000), 6);
                    dictionary.Add(TrackerData.DecodeString5(30271805), 7);
                    dictionary.Add(TrackerData.DecodeString4(1906302233), 8);
                    dictionary.Add(TrackerData.DecodeString(1703544245), 9);
                    dictionary.Add(TrackerData.DecryptString2(1140769305), 10);
                    dictionary.Add(TrackerData.DecodeString5(30271880), 11);
                    dictionary.Add(TrackerData.DecryptString(747579492), 12);
                    dictionary.Add(TrackerData.DecryptString3(1354512669), 13);
                    dictionary.Add(TrackerData.DecodeString6(2142990015), 14);
                    dictionary.Add(TrackerData.DecodeString4(1906302238), 15);
                    dictionary.Add(TrackerData.DecodeString2(306486448), 16);
                    ElementAccessors.CodeMapFive = dictionary;
                }
                int index;
                if (ElementAccessors.CodeMapFive.TryGetValue(columnName, out index))
                {
                    switch (index)
                    {
                        case 0:
                            return TrackerData.DecodeString5(30271883);
                        case 1:
                            return TrackerData.DecryptString3(1354512668);
                        case 2:
                            return TrackerData.DecodeString4(1906302229);
                        case 3:
                            return TrackerData.DecryptString4(481312197);
                        case 4:
                            return TrackerData.DecodeString(1703544250);
                        case 5:
                            return TrackerData.DecodeString5(30271924);
                        case 6:
                            return TrackerData.DecryptString3(1354512465);
                        case 7:
                            return TrackerData.DecodeString4(1906302397);
                        case 8:
                            return TrackerData.DecryptString4(481312194);
                        case 9:
                        case 10:
                            return TrackerData.DecodeString(1703544251);
                        case 11:
                            return TrackerData.DecodeString5(30271882);
                        case 12:
                            return TrackerData.DecryptString3(1354512471);
                        case 13:
                            return TrackerData.DecodeString4(1906302338);
                        case 14:
                            return TrackerData.DecryptString4(481312195);
                        case 15:
                            return TrackerData.DecodeString(1703544248);
                        case 16:
                            return TrackerData.DecodeString5(30271877);
                    }
                }
            }
            // Reached for a null or unlisted name; the message ends with the failing name.
            throw new Exception(ChangePassword.ConcatStrings(TrackerData.DecryptString3(1354512643), columnName, 11, 121));
        }
    }
}
