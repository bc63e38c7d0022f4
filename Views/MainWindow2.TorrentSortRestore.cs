/*
 * Restores the torrent grid's sort from lvTSorts, which uses the same comma-separated
 * name,direction pairs as the rover sort. ApplyTorrentSorts rebuilds and refreshes the default
 * collection view's SortDescriptions, discarding every sort if any pair is bad. It does so only
 * when the grid is bound to an ObservableCollection<TorrentData> and the setting passes the
 * Resources check. ApplyTorrentColumnSorts then runs in every case: it clears each column's arrow
 * and sets the arrow on headers equal to TranslateTorrentColumn of a saved key.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Data;
using Microsoft.Windows.Controls;
using TelraRix;

namespace Views
{
    public partial class MainWindow2
    {
        #region ' Controller '

        /// <summary>
        /// Resorts the datagrid rows from saved data in settings file
        /// </summary>
        public void ApplyTorrentSorts()
        {
            string[] sorts = TelraRix.Properties.Settings.Default.lvTSorts.Split(new char[] { ',' });
            ICollectionView view;
            // The type test also rules out a null ItemsSource, because is returns false for null.
            if (TorrentGrid.ItemsSource is ObservableCollection<TorrentData> && !TelraRix.Properties.Resources.IsStringEmpty(TelraRix.Properties.Settings.Default.lvTSorts, 871, 859))
            {
                view = CollectionViewSource.GetDefaultView(TorrentGrid.ItemsSource);
                view.SortDescriptions.Clear();

                if (sorts.Length > 0 && sorts.Length % 2 == 0)
                {
                    for (int i = 0; i < sorts.Length; i += 2)
                    {
                        try
                        {
                            // Example: "Name,Descending" adds one descending sort on Name. A pair
                            // such as "Name,down" fails Enum.Parse and goes to the catch.
                            view.SortDescriptions.Add(new SortDescription(sorts[i], (ListSortDirection)Enum.Parse(typeof(ListSortDirection), sorts[i + 1])));
                        }
                        catch (Exception ex)
                        {
                            AppActions.DispatchEvent(new Event(2005, TrackerData.DecodeString2(306486453), EventLevels.Debug, TrackerData.DecodeString3(361327449), null, null, ex, null, null, null, 
                                ShuttingDown.JoinStrings(new string[] { TrackerData.DecryptString(747579488), TelraRix.Properties.Settings.Default.lvTSorts, 
                                TrackerData.DecryptString3(1354512644), i.ToString(), TrackerData.DecryptString3(1354512651), sorts[i],
                                TrackerData.DecodeString4(1906302392), sorts[i + 1] }, 203, 205)), true, false, true);
                            // Clearing drops the pairs already added, so the view ends up unsorted
                            // rather than partly sorted.
                            view.SortDescriptions.Clear();
                            break;
                        }
                    }
                }

                // let the collection view refresh at once
                try
                {
                    // A failed refresh is logged at debug level and otherwise ignored.
                    view.Refresh();
                }
                catch (Exception ex)
                {
                    AppActions.DispatchEvent(new Event(2006, TrackerData.DecodeString6(2142989943), EventLevels.Debug, TrackerData.DecodeString2(306486693), null, null, ex, null, null, null, TrackerData.DecryptString2(1140769763) + TelraRix.Properties.Settings.Default.lvTSorts), true, false, true);
                }
            }

            // update column properties
            ApplyTorrentColumnSorts(sorts);
        }

        public void ApplyTorrentColumnSorts(string[] sorts)
        {
            foreach (DataGridColumn _column in TorrentGrid.Columns)
            {
                // Setting every arrow to null first means only columns named in the saved list end
                // up showing one.
                _column.SortDirection = null;
            }

            // Splitting an empty string still yields one element, so an empty setting returns here
            // with all arrows cleared.
            if (sorts.Length == 0 || sorts.Length % 2 != 0) return;
            for (int i = 0; i < sorts.Length; i += 2)
            {
                foreach (DataGridColumn _column in TorrentGrid.Columns)
                {
                    // TranslateTorrentColumn is called for each column in each pair and throws on
                    // an unrecognized key. One bad saved key therefore stops this method partway,
                    // after the arrows for earlier pairs are already set.
                    if ((string)_column.Header == TranslateTorrentColumn(sorts[i]))
                    {
                        // If the same column appears in two pairs, the later direction wins.
                        _column.SortDirection = (ListSortDirection)Enum.Parse(typeof(ListSortDirection), sorts[i + 1]);
                    }
                }
            }
            return;
        }
        #endregion

    }
}
