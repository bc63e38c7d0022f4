/*
 * Handles the main window's search and paging menu commands for the rovers grid. The two search
 * commands are enabled only while at least one row is selected. When run, they build one browser
 * link per selected row by appending the row's Search text, after a SafeReplace substitution, to a
 * prefix string. The provider command picks its prefix and substitution from the saved provider
 * setting through a lookup table that is built on first use. The two menu handlers save the
 * clicked choice, then re-sync the check marks on both copies of their menu, and the paging
 * handler also shows only the grids tied to the chosen page count.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TelraRix.Extension;

namespace Views
{
	public partial class MainWindow2 : MainWindow5
	{
		/// <summary>
		/// The command is enabled only when the grid exists and has one or more selected rows.
		/// Marking the event handled stops it from routing further up the element tree.
		/// </summary>
		private void CanExecuteSearchCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			if (RoversDataGrid != null && RoversDataGrid.SelectedItems.Count >= 1)
			{
				e.CanExecute = true;
			}
			else
			{
				e.CanExecute = false;
			}
			e.Handled = true;
		}

		/// <summary>
		/// Opens one link per selected row, so five selected rows open five links. The foreach cast
		/// throws InvalidCastException if a selected item is not a RoverData.
		/// </summary>
		private void ExecuteRoverSearchCommand(object sender, ExecutedRoutedEventArgs e)
		{
			foreach (TelraRix.RoverData item in RoversDataGrid.SelectedItems)
			{
				AppActions.OpenLinkInBrowser(TelraRix.TrackerData.DecodeString5(30271600) + item.Search.SafeReplace(TelraRix.TrackerData.DecodeString3(361327589), TelraRix.TrackerData.DecryptString3(1354512675), true));
			}
			e.Handled = true;
		}

		/// <summary>
		/// Uses the same enabling rule as CanExecuteSearchCommand.
		/// </summary>
		private void CanExecuteRefreshCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			if (RoversDataGrid != null && RoversDataGrid.SelectedItems.Count >= 1)
			{
				e.CanExecute = true;
			}
			else
			{
				e.CanExecute = false;
			}
			e.Handled = true;
		}

		private void ExecuteGoogleSearchCommand(object sender, ExecutedRoutedEventArgs e)
		{
			foreach (TelraRix.RoverData item in RoversDataGrid.SelectedItems)
			{
				string text = string.Empty;
				// The setting is read again for every row, so all rows in one run use whatever
				// value is stored at that moment.
				string setting = TelraRix.Properties.Settings.Default.GoogleSearchSetting;
				int value = -1;
				if (setting != null)
				{
					// The table is built once and kept in the static ElementAccessors field for
					// later calls. Its 11 keys map to 0 through 10. The collection initializer
					// calls Add, which throws ArgumentException if two keys are equal.
					if (ElementAccessors.CodeMapTen == null)
					{
						ElementAccessors.CodeMapTen = new Dictionary<string, int>(11)
						{
							{
								TelraRix.TrackerData.DecryptString4(481311778),
								0
							},
							{
								TelraRix.TrackerData.DecodeString5(30271603),
								1
							},
							{
								TelraRix.TrackerData.DecodeString4(1906302046),
								2
							},
							{
								TelraRix.TrackerData.DecodeString(1703543893),
								3
							},
							{
								TelraRix.TrackerData.DecryptString3(1354512674),
								4
							},
							{
								TelraRix.TrackerData.DecryptString4(481311779),
								5
							},
							{
								TelraRix.TrackerData.DecodeString5(30271602),
								6
							},
							{
								TelraRix.TrackerData.DecodeString4(1906302045),
								7
							},
							{
								TelraRix.TrackerData.DecodeString(1703543898),
								8
							},
							{
								TelraRix.TrackerData.DecryptString3(1354512673),
								9
							},
							{
								TelraRix.TrackerData.DecodeString6(2142990219),
								10
							}
						};
					}
					// TryGetValue sets value to 0 when the key is missing. Resetting it to -1
					// sends unknown names to the default branch instead of silently picking case
					// 0.
					if (!ElementAccessors.CodeMapTen.TryGetValue(setting, out value))
					{
						value = -1;
					}
				}
				// Each case pairs its own prefix with one of a few shared substitution pairs. For
				// example, cases 2 and 7 use the same substitution as the rover search command.
				switch (value)
				{
				case 0:
					text = TelraRix.TrackerData.DecodeString(1703543899) + item.Search.SafeReplace(TelraRix.TrackerData.DecodeString2(306486703), TelraRix.TrackerData.DecodeString5(30271903), true);
					break;
				case 1:
					text = TelraRix.TrackerData.DecodeString4(1906302044) + item.Search.SafeReplace(TelraRix.TrackerData.DecryptString(747579782), TelraRix.TrackerData.DecryptString4(481311776), true);
					break;
				case 2:
					text = TelraRix.TrackerData.DecodeString5(30271597) + item.Search.SafeReplace(TelraRix.TrackerData.DecodeString3(361327589), TelraRix.TrackerData.DecryptString3(1354512675), true);
					break;
				case 3:
					text = TelraRix.TrackerData.DecryptString4(481311777) + item.Search.SafeReplace(TelraRix.TrackerData.DecodeString6(2142990026), TelraRix.TrackerData.DecodeString(1703544126), true);
					break;
				case 4:
					text = TelraRix.TrackerData.DecryptString3(1354512672) + item.Search.SafeReplace(TelraRix.TrackerData.DecryptString2(1140769486), TelraRix.TrackerData.DecodeString4(1906302413), true);
					break;
				case 5:
					text = TelraRix.TrackerData.DecodeString(1703543896) + item.Search.SafeReplace(TelraRix.TrackerData.DecodeString2(306486703), TelraRix.TrackerData.DecodeString5(30271903), true);
					break;
				case 6:
					text = TelraRix.TrackerData.DecodeString4(1906302043) + item.Search.SafeReplace(TelraRix.TrackerData.DecryptString(747579782), TelraRix.TrackerData.DecryptString4(481311776), true);
					break;
				case 7:
					text = TelraRix.TrackerData.DecodeString5(30271596) + item.Search.SafeReplace(TelraRix.TrackerData.DecodeString3(361327589), TelraRix.TrackerData.DecryptString3(1354512675), true);
					break;
				case 8:
					text = TelraRix.TrackerData.DecryptString4(481311774) + item.Search.SafeReplace(TelraRix.TrackerData.DecodeString6(2142990026), TelraRix.TrackerData.DecodeString(1703544126), true);
					break;
				case 9:
					text = TelraRix.TrackerData.DecryptString3(1354512679) + item.Search.SafeReplace(TelraRix.TrackerData.DecryptString2(1140769486), TelraRix.TrackerData.DecodeString4(1906302413), true);
					break;
				case 10:
					text = TelraRix.TrackerData.DecodeString3(361327208) + item.Search.SafeReplace(TelraRix.TrackerData.DecodeString4(1906302301), TelraRix.TrackerData.DecryptString2(1140769436), true);
					break;
				// Reached for a null or unrecognised setting. A fallback link is built, and a
				// Debug-level event with id 2043 carrying that link is dispatched before the link
				// is opened.
				default:
					text = TelraRix.TrackerData.DecryptString3(1354512678) + item.Search.SafeReplace(TelraRix.TrackerData.DecryptString2(1140769486), TelraRix.TrackerData.DecodeString4(1906302413), true);
					AppActions.DispatchEvent(new TelraRix.Event(2043, TelraRix.TrackerData.DecodeString(1703543897), TelraRix.EventLevels.Debug, TelraRix.TrackerData.DecodeString5(30271862), null, null, null, null, null, text, null), true, false, true);
					break;
				}
				// A link is opened for every row, including rows that took the default branch.
				AppActions.OpenLinkInBrowser(text);
			}
			e.Handled = true;
		}

		/// <summary>
		/// With a null sender nothing is saved, and the check marks are only refreshed from the
		/// stored setting. A sender that is not a MenuItem makes the cast yield null, and reading
		/// Header then throws.
		/// </summary>
		private void OnSearchSourceSelected(object sender, RoutedEventArgs e)
		{
			if (sender != null)
			{
				TelraRix.Properties.Settings.Default.GoogleSearchSetting = (string)(sender as MenuItem).Header;
				AppActions.SaveSettings();
			}
			// The comparison is an exact string match, so only an item whose header equals the
			// stored name is checked. Both menus are updated so their two copies agree.
			foreach (MenuItem current in SearchProviderMenuItem.Items)
			{
				if ((string)current.Header == TelraRix.Properties.Settings.Default.GoogleSearchSetting)
				{
					current.IsChecked = true;
					continue;
				}
				current.IsChecked = false;
			}
			foreach (MenuItem current2 in SearchProviderMenuItem2.Items)
			{
				if ((string)current2.Header == TelraRix.Properties.Settings.Default.GoogleSearchSetting)
				{
					current2.IsChecked = true;
					continue;
				}
				current2.IsChecked = false;
			}
		}

		private void OnResultsPerPageChanged(object sender, RoutedEventArgs e)
		{
			if (sender != null)
			{
				// The header text goes through Regex.Replace before Convert.ToInt32. If the
				// remaining text is not an integer, the conversion throws FormatException and the
				// setting is left unchanged.
				TelraRix.Properties.Settings.Default.GetMoreResultsPagesPerClick = Convert.ToInt32(Regex.Replace((string)(sender as MenuItem).Header, TelraRix.TrackerData.DecryptString2(1140769789), TelraRix.TrackerData.DecodeString4(1906302218)));
				AppActions.SaveSettings();
			}
			// Each header is tested with MainWindow3.ContainsOrMatch against the stored count
			// wrapped in fixed strings. The second menu gets the same treatment so both copies
			// agree.
			foreach (MenuItem current in PagesPerClickMenuItem.Items)
			{
				if (MainWindow3.ContainsOrMatch((string)current.Header, TelraRix.TrackerData.DecodeString4(1906302301) + TelraRix.Properties.Settings.Default.GetMoreResultsPagesPerClick.ToString() + TelraRix.TrackerData.DecryptString3(1354512700), 315, 318))
				{
					current.IsChecked = true;
				}
				else
				{
					current.IsChecked = false;
				}
			}
			foreach (MenuItem current2 in PagesPerClickMenuItem2.Items)
			{
				if (MainWindow3.ContainsOrMatch((string)current2.Header, TelraRix.TrackerData.DecodeString2(306486703) + TelraRix.Properties.Settings.Default.GetMoreResultsPagesPerClick.ToString() + TelraRix.TrackerData.DecodeString6(2142990026), 150, 147))
				{
					current2.IsChecked = true;
				}
				else
				{
					current2.IsChecked = false;
				}
			}
			// FindResource throws if the key is missing. Giving the menu the window's name scope
			// lets FindName on the menu resolve names registered in the window.
			ContextMenu contextMenu = (ContextMenu)FindResource(TelraRix.TrackerData.DecodeString2(306486503));
			NameScope.SetNameScope(contextMenu, NameScope.GetNameScope(this));
			Grid onePageGrid = (Grid)contextMenu.FindName(TelraRix.TrackerData.DecodeString(1703543902));
			Grid fivePagesGrid = (Grid)contextMenu.FindName(TelraRix.TrackerData.DecodeString3(361327211));
			Grid tenPagesGrid = (Grid)contextMenu.FindName(TelraRix.TrackerData.DecodeString6(2142990218));
			Grid twentyPagesGrid = (Grid)contextMenu.FindName(TelraRix.TrackerData.DecryptString2(1140769786));
			// All twelve grids are collapsed first so that only the three tied to the chosen count
			// end up visible. A count other than 1, 5, 10 or 20 leaves all twelve hidden.
			ContentGrid2.Visibility = Visibility.Collapsed;
			TorrentDetailsGrid.Visibility = Visibility.Collapsed;
			onePageGrid.Visibility = Visibility.Collapsed;
			mainGrid.Visibility = Visibility.Collapsed;
			TorrentFooterGrid.Visibility = Visibility.Collapsed;
			fivePagesGrid.Visibility = Visibility.Collapsed;
			DetailGrid.Visibility = Visibility.Collapsed;
			TorrentHeaderGrid.Visibility = Visibility.Collapsed;
			tenPagesGrid.Visibility = Visibility.Collapsed;
			DetailsGrid.Visibility = Visibility.Collapsed;
			FilesGrid.Visibility = Visibility.Collapsed;
			twentyPagesGrid.Visibility = Visibility.Collapsed;
			// For example, a stored value of 5 shows mainGrid, TorrentFooterGrid and
			// fivePagesGrid, and the other nine grids stay collapsed.
			switch (TelraRix.Properties.Settings.Default.GetMoreResultsPagesPerClick)
			{
			case 1:
				ContentGrid2.Visibility = Visibility.Visible;
				TorrentDetailsGrid.Visibility = Visibility.Visible;
				onePageGrid.Visibility = Visibility.Visible;
				break;
			case 5:
				mainGrid.Visibility = Visibility.Visible;
				TorrentFooterGrid.Visibility = Visibility.Visible;
				fivePagesGrid.Visibility = Visibility.Visible;
				break;
			case 10:
				DetailGrid.Visibility = Visibility.Visible;
				TorrentHeaderGrid.Visibility = Visibility.Visible;
				tenPagesGrid.Visibility = Visibility.Visible;
				break;
			case 20:
				DetailsGrid.Visibility = Visibility.Visible;
				FilesGrid.Visibility = Visibility.Visible;
				twentyPagesGrid.Visibility = Visibility.Visible;
				break;
			}
		}
	}
}
