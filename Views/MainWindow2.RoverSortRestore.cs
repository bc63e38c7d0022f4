/*
 * Restores the rover grid's sort from the lvRSorts setting, a comma-separated list of alternating
 * property names and ListSortDirection names. ApplyRoverSorts rebuilds the SortDescriptions of the
 * grid's default collection view from those pairs and then refreshes the view. It does this only
 * when the model holds rovers and the setting passes the Resources check. ApplyRoverColumnSorts
 * runs in every case afterwards: it clears each column's sort arrow, then sets the arrow on
 * columns whose header matches a translated saved key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Microsoft.Windows.Controls;
using TelraRix;

namespace Views
{
    public partial class MainWindow2
    {
        #region ' SortDatagridListView '

        /// <summary>
        /// Resorts the datagrid rows from saved data in settings file
        /// </summary>
        public void ApplyRoverSorts()
        {
            // String.Split never returns an empty array, so an empty setting gives one empty
            // element. Both steps below treat that odd count as no sort.
            string[] sorts = TelraRix.Properties.Settings.Default.lvRSorts.Split(new char[] { ',' });
            ICollectionView view;
            if (((TelraRixApp)Application.Current).model.Rovers != null && !TelraRix.Properties.Resources.IsStringEmpty(TelraRix.Properties.Settings.Default.lvRSorts, 567, 523))
            {
                view = CollectionViewSource.GetDefaultView(RoversDataGrid.ItemsSource);
                // Clearing first keeps the restored sorts from stacking on whatever sort the view
                // already had.
                view.SortDescriptions.Clear();

                // Example: "Name,Ascending,Size,Descending" splits into four items, so i takes 0
                // and then 2. That adds Name ascending and then Size descending, and Name takes
                // priority.
                if (sorts.Length > 0 && sorts.Length % 2 == 0)
                {
                    for (int i = 0; i < sorts.Length; i += 2)
                    {
                        try
                        {
                            // This Enum.Parse overload is case-sensitive, so a direction spelled
                            // other than exactly Ascending or Descending throws and lands in the
                            // catch.
                            view.SortDescriptions.Add(new SortDescription(sorts[i], (ListSortDirection)Enum.Parse(typeof(ListSortDirection), sorts[i + 1])));
                        }
                        catch (Exception ex)
                        {
                            AppActions.DispatchEvent(new Event(2003, TrackerData.DecryptString2(1140769762), EventLevels.Debug, TrackerData.DecryptString(747579751), null, null, ex, null, null, null, 
                                ShuttingDown.JoinStrings(new string[] { TrackerData.DecodeString2(306486452), TelraRix.Properties.Settings.Default.lvRSorts, 
                                TrackerData.DecryptString4(481311802), i.ToString(), TrackerData.DecryptString4(481311803), sorts[i],
                                TrackerData.DecodeString(1703543875), sorts[i + 1] }, 348, 346)), true, false, true);
                            // This drops the pairs already added, so one bad pair leaves the rows
                            // unsorted rather than partly sorted. The break then skips the
                            // remaining pairs.
                            view.SortDescriptions.Clear();
                            break;
                        }
                    }
                }

                // let the collection view refresh at once
                try
                {
                    // A failure here is only logged at debug level, and the method still goes on
                    // to the column step.
                    view.Refresh();
                }
                catch (Exception ex)
                {
                    AppActions.DispatchEvent(new Event(2004, TrackerData.DecodeString3(361327174), EventLevels.Debug, null, null, null, ex, null, null, null, TrackerData.DecodeString2(306486452) + TelraRix.Properties.Settings.Default.lvRSorts), true, false, true);
                }
            }
            
            // update column properties
            ApplyRoverColumnSorts(sorts);
        }
        
        private void ApplyRoverColumnSorts(string[] sorts)
        {
            // This works like a foreach over the columns, with the enumerator disposed in the
            // finally.
            IEnumerator<DataGridColumn> columns = RoversDataGrid.Columns.GetEnumerator();
            try
            {
                while (columns.MoveNext())
                {
                    // Resetting every arrow first means columns missing from the saved list show
                    // no sort.
                    columns.Current.SortDirection = null;
                }
            }
            finally
            {
                if (columns != null) columns.Dispose();
            }

            // An odd-length list stops after the reset and leaves every arrow cleared.
            if (sorts.Length == 0 || sorts.Length % 2 != 0) return;
            for (int i = 0; i < sorts.Length; i += 2)
            {
                IEnumerator<DataGridColumn> matches = RoversDataGrid.Columns.GetEnumerator();
                try
                {
                    while (matches.MoveNext())
                    {
                        DataGridColumn column = matches.Current;
                        // This calls TranslateDetailColumn for each column, so an unknown saved key
                        // throws here, out of ApplyRoverSorts.
                        if ((string)column.Header == TranslateDetailColumn(sorts[i]))
                        {
                            // Every column whose header matches gets the direction. If the same
                            // key appears in two pairs, the later pair wins.
                            column.SortDirection = (ListSortDirection)Enum.Parse(typeof(ListSortDirection), sorts[i + 1]);
                        }
                    }
                }
                finally 
                {
                    if (matches != null) matches.Dispose(); 
                }
            }
            return;
        }
        #endregion
    }
}
