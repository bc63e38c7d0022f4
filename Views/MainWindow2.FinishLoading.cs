/*
 * Restores the main window from Settings.Default once it has loaded, and registers its keyboard
 * shortcuts before the startup connection begins. The steps run in a fixed order: an optional
 * upgrade notice, the busy overlay, browser probing, gesture registration, window size and
 * position, the tab, the splitter and expanders, the filter controls, and two deferred dispatcher
 * calls. After those come the column widths and order for two data grids, a settings save and the
 * connect call. The column-header maps are built once in the static fields
 * ElementAccessors.CodeMapEight and CodeMapNine and reused on later calls.
 */
namespace Views
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Markup;
	using System.Windows.Threading;
	using Microsoft.Windows.Controls;
	using TelraRix;
	using TelraRix.Properties;

	public partial class MainWindow2 : MainWindow5, IComponentConnector {
		/// <summary>
		/// Runs the whole restore sequence, or none of it when Application.Current is null. Later
		/// steps rely on earlier ones, such as ApplyFilter relying on the restored checkbox and
		/// radio values.
		/// </summary>
		private void finishLoading( object sender, RoutedEventArgs e ) {
			if ( Application.Current == null )
				return;

			// The cast assumes the running application is a TelraRixApp; any other application
			// type throws InvalidCastException here. The upgrade message comes before every other
			// step.
			if ( ( (TelraRixApp)Application.Current ).IsUpgradeRequired )
				MessageWindow.ShowDialog( null, TrackerData.DecryptString3( 1354512650 ), TrackerData.DecodeString3( 361327473 ), MessageBoxImage.Information, null, null, null, null, null, false );

			// This is the first of three timing checkpoints, with the others after ApplyFilter and
			// after the final settings save, so the log brackets the restore phases.
			AppActions.LogTimingCheckpoint( TrackerData.DecryptString4( 481311800 ) );
			// BusyGrid is made visible before the longer work below, and this method never
			// collapses it again.
			BusyGrid.Visibility = Visibility.Visible;
			BusyGrid.Focus();

			// Probing runs only when no browser has been stored. Saving straight away keeps the
			// probe result even if a later step throws, such as the column switch defaults.
			if ( string.IsNullOrEmpty( Settings.Default.Browser ) ) {
				AppActions.RunBrowserProbes();
				AppActions.SaveSettings();
			}

			// Looks up a resource by key and casts it with as, so a missing key or a
			// non-RoutedUICommand resource gives null and the Add call throws
			// NullReferenceException. Gestures are appended, so running this method twice
			// registers every shortcut twice.
			Action<string, KeyGesture> addGesture = ( key, gesture ) =>
				( this.Resources[ key ] as RoutedUICommand ).InputGestures.Add( gesture );

			// Each key must match the key of a RoutedUICommand resource on this window. Function
			// keys without a modifier, as here, fire with no modifier held.
			addGesture( TrackerData.DecryptString3( 1354512649 ), new KeyGesture( Key.F12 ) );
			addGesture( TrackerData.DecodeString2( 306486454 ), new KeyGesture( Key.N, ModifierKeys.Control ) );
			addGesture( TrackerData.DecodeString2( 306486455 ), new KeyGesture( Key.O, ModifierKeys.Control ) );
			addGesture( TrackerData.DecodeString2( 306486408 ), new KeyGesture( Key.M, ModifierKeys.Control ) );
			addGesture( TrackerData.DecodeString2( 306486409 ), new KeyGesture( Key.S, ModifierKeys.Control ) );
			addGesture( TrackerData.DecodeString2( 306486410 ), new KeyGesture( Key.E, ModifierKeys.Control ) );
			addGesture( TrackerData.DecodeString2( 306486411 ), new KeyGesture( Key.F4, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486412 ), new KeyGesture( Key.N, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486413 ), new KeyGesture( Key.E, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486414 ), new KeyGesture( Key.Q, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486415 ), new KeyGesture( Key.S, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486400 ), new KeyGesture( Key.Up, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486401 ), new KeyGesture( Key.Down, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486402 ), new KeyGesture( Key.W, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486403 ), new KeyGesture( Key.I, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486404 ), new KeyGesture( Key.L, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486405 ), new KeyGesture( Key.M, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486406 ), new KeyGesture( Key.Y, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486407 ), new KeyGesture( Key.G, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486424 ), new KeyGesture( Key.Home, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486425 ), new KeyGesture( Key.Left, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486426 ), new KeyGesture( Key.Right, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486427 ), new KeyGesture( Key.End, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString2( 306486428 ), new KeyGesture( Key.R, ModifierKeys.Control ) );
			addGesture( TrackerData.DecodeString2( 306486429 ), new KeyGesture( Key.G, ModifierKeys.Control ) );
			addGesture( TrackerData.DecodeString2( 306486430 ), new KeyGesture( Key.Down, ModifierKeys.Control ) );
			addGesture( TrackerData.DecodeString2( 306486431 ), new KeyGesture( Key.D, ModifierKeys.Control ) );
			addGesture( TrackerData.DecodeString2( 306486416 ), new KeyGesture( Key.B, ModifierKeys.Control ) );
			addGesture( TrackerData.DecodeString2( 306486417 ), new KeyGesture( Key.F3 ) );
			addGesture( TrackerData.DecodeString( 1703543872 ), new KeyGesture( Key.F4 ) );
			addGesture( TrackerData.DecryptString( 747579489 ), new KeyGesture( Key.F6 ) );
			addGesture( TrackerData.DecodeString4( 1906302391 ), new KeyGesture( Key.F7 ) );
			addGesture( TrackerData.DecodeString3( 361327225 ), new KeyGesture( Key.F9 ) );
			addGesture( TrackerData.DecodeString5( 30271874 ), new KeyGesture( Key.Add, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString5( 30271874 ), new KeyGesture( Key.OemPlus, ModifierKeys.Alt | ModifierKeys.Shift ) );
			// Alt with the plain main-row plus key is bound to a different command key than the
			// Shift variant above.
			addGesture( TrackerData.DecryptString( 747579490 ), new KeyGesture( Key.OemPlus, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecryptString3( 1354512648 ), new KeyGesture( Key.Subtract, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecryptString3( 1354512648 ), new KeyGesture( Key.OemMinus, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString6( 2142989942 ), new KeyGesture( Key.D0, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString6( 2142989942 ), new KeyGesture( Key.NumPad0, ModifierKeys.Alt ) );
			addGesture( TrackerData.DecodeString6( 2142989937 ), new KeyGesture( Key.F1 ) );
			addGesture( TrackerData.DecryptString4( 481311801 ), new KeyGesture( Key.F1, ModifierKeys.Shift ) );

			AppActions.StartBackgroundWork( true );
			RefreshAllLabels();
			LoadWindowIcon();

			// A maximized window skips the saved size and position completely.
			if ( Settings.Default.Maximized ) {
				WindowState = WindowState.Maximized;
			} else {
				// Width is capped by MaxWidth and height by MaxHeight. For example, a saved
				// MainWidth of 3000 with a MaxWidth of 1600 gives 1600.
				base.Width = ( Settings.Default.MainWidth < MaxWidth ) ? Settings.Default.MainWidth : MaxWidth;
				base.Height = ( Settings.Default.MainHeight < MaxHeight ) ? Settings.Default.MainHeight : MaxHeight;
				// The saved position is used only when both coordinates are non-negative;
				// otherwise the window keeps its default placement.
				if ( Settings.Default.MainLeft >= 0 && Settings.Default.MainTop >= 0 ) {
					Point screen = new Point( SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight );
					double left = Settings.Default.MainLeft;
					double top = Settings.Default.MainTop;
					// The check uses the already capped Width. For example, with a
					// VirtualScreenWidth of 1920, a Width of 800 and a MainLeft of 1700, only 220
					// pixels remain, which is under 400, so left becomes 1120.
					if ( screen.X - left < Width / 2 )
						left = screen.X - Width;
					if ( screen.Y - top < Height / 2 )
						top = screen.Y - Height;
					Left = left;
					Top = top;
				}
			}

			ApplyButtonSize();
			// Any other stored value opens neither view here. The handlers are called directly
			// with null arguments.
			if ( Settings.Default.SelectedTab == TrackerData.DecodeString6( 2142989936 ) )
				ExecuteShowTorrentsView( this, null );
			else if ( Settings.Default.SelectedTab == TrackerData.DecodeString3( 361327224 ) )
				ExecuteShowSearchView( this, null );

			// A stored height of zero or less keeps the XAML row sizes. Otherwise the top row gets
			// a fixed height and the bottom row takes the remaining space as a star row.
			if ( Settings.Default.rightMainTopHeight > 0 ) {
				TopRowDefinition.Height = new GridLength( Settings.Default.rightMainTopHeight );
				BottomRowDefinition.Height = new GridLength( 1, GridUnitType.Star );
			}

			// Settings only ever open expanders here. A false value leaves each one as the XAML
			// defines it.
			if ( Settings.Default.ExpandLeftBar ) {
				FilterExpander.IsExpanded = true;
				FilterToggle.IsChecked = true;
			}
			if ( Settings.Default.ExpandAction )
				ActionExpander.IsExpanded = true;
			if ( Settings.Default.ExpandCategory )
				CategoryExpander.IsExpanded = true;
			if ( Settings.Default.ExpandStatus )
				StatusExpander.IsExpanded = true;
			if ( Settings.Default.ExpandTiming )
				TimingExpander.IsExpanded = true;

			ApplyToolbarVisibility();
			// This runs after ApplyToolbarVisibility, so the first-run or regular panel choice is
			// applied on top of the toolbar state.
			if ( ( (TelraRixApp)Application.Current ).IsFirstRun )
				CollapseOptionalPanels();
			else
				ShowOptionalPanels();

			// The checkbox is checked when ShowGettingPrepared is false, which is the inverse of
			// the setting.
			if ( !Settings.Default.ShowGettingPrepared )
				GettingPreparedCheckBox.IsChecked = true;

			CategoryComboBox.ItemsSource = AppActions.CategoryLabels;
			CategoryComboBox.SelectedItem = Settings.Default.QuickSearchLabel;

			// MatchAllFilters true checks MatchAllRadio and false checks MatchAnyRadio. The radios
			// carry this meaning regardless of their names.
			if ( Settings.Default.MatchAllFilters )
				MatchAllRadio.IsChecked = true;
			else
				MatchAnyRadio.IsChecked = true;

			UpdateSelectionModes();
			AppActions.BuildJumpList();
			// Both handlers are invoked by hand with null sender and arguments to apply the
			// current control values, so they must not use those parameters.
			OnSearchSourceSelected( null, null );
			OnResultsPerPageChanged( null, null );
			HideBannedCheckBox.IsChecked = Settings.Default.HideBannedTorrents;
			HideFinishedCheckBox.IsChecked = Settings.Default.HideFinishedTorrents;
			// Filtering runs only after the hide checkboxes and match radios are restored, so it
			// sees the saved values.
			ApplyFilter();
			AppActions.LogTimingCheckpoint( TrackerData.DecryptString2( 1140769760 ) );

			// ApplySelectedTab is queued at Loaded priority and runs only after this handler
			// returns.
			if ( Application.Current != null )
				Application.Current.Dispatcher.BeginInvoke( new Action( ApplySelectedTab ), DispatcherPriority.Loaded, new object[ 0 ] );

			// lvRRank acts as the marker for all sixteen rover column widths. When it is NaN, none
			// of them are restored.
			if ( !double.IsNaN( Settings.Default.lvRRank ) ) {
				foreach ( DataGridColumn dgc in RoversDataGrid.Columns ) {
					string key = (string)dgc.Header;

					// The map is built on the first column and then cached. Headers are cast to
					// string, so a non-string header throws InvalidCastException. A null or
					// unmapped header becomes -1 and hits the throwing default, so every column
					// must carry one of the sixteen mapped headers.
					if ( ElementAccessors.CodeMapEight == null )
						ElementAccessors.CodeMapEight = new Dictionary<string, int>( 16 ) {
							{ TrackerData.DecodeString6( 2142989939 ), 0 },
							{ TrackerData.DecodeString3( 361327384 ), 1 },
							{ TrackerData.DecryptString( 747579491 ), 2 },
							{ TrackerData.DecodeString2( 306486418 ), 3 },
							{ TrackerData.DecryptString2( 1140769761 ), 4 },
							{ TrackerData.DecodeString6( 2142989938 ), 5 },
							{ TrackerData.DecodeString3( 361327380 ), 6 },
							{ TrackerData.DecryptString( 747579516 ), 7 },
							{ TrackerData.DecodeString2( 306486419 ), 8 },
							{ TrackerData.DecryptString2( 1140769774 ), 9 },
							{ TrackerData.DecodeString5( 30271882 ), 10 },
							{ TrackerData.DecryptString( 747579517 ), 11 },
							{ TrackerData.DecryptString3( 1354512655 ), 12 },
							{ TrackerData.DecodeString6( 2142989949 ), 13 },
							{ TrackerData.DecodeString4( 1906302390 ), 14 },
							{ TrackerData.DecodeString2( 306486420 ), 15 }
						};

					int index;
					if ( key == null || false == ElementAccessors.CodeMapEight.TryGetValue( key, out index ) )
						index = -1;

					switch( index ) {
						case 0: dgc.Width = Settings.Default.lvRRank; break;
						case 1: dgc.Width = Settings.Default.lvRSearch; break;
						case 2: dgc.Width = Settings.Default.lvRCategory; break;
						case 3: dgc.Width = Settings.Default.lvRResolution; break;
						case 4: dgc.Width = Settings.Default.lvRHowOften; break;
						case 5: dgc.Width = Settings.Default.lvRStatus; break;
						case 6: dgc.Width = Settings.Default.lvRAction; break;
						case 7: dgc.Width = Settings.Default.lvRCalcLimit; break;
						case 8: dgc.Width = Settings.Default.lvRActionLimit; break;
						case 9: dgc.Width = Settings.Default.lvRReady; break;
						case 10: dgc.Width = Settings.Default.lvRSites; break;
						case 11: dgc.Width = Settings.Default.lvRFormats; break;
						case 12: dgc.Width = Settings.Default.lvRAdded; break;
						case 13: dgc.Width = Settings.Default.lvRLastRan; break;
						case 14: dgc.Width = Settings.Default.lvRNextRun; break;
						case 15: dgc.Width = Settings.Default.lvRFinished; break;
						default: throw new Exception( TrackerData.DecryptString4( 481311798 ) );
					}
				}
			}

			//Reorder columns
			if ( !string.IsNullOrEmpty( Settings.Default.lvRColumnOrder ) ) {
				// The order string lists headers separated by '+'. baseIndex counts names that
				// match no column, so later columns close the gap. For example, "A+X+B" with no
				// column X gives A index 0, then B index 2−1=1.
				int baseIndex = 0;
				string[] order = Settings.Default.lvRColumnOrder.Split( '+' );
				for ( int i = 0; i < order.Length; i++ ) {
					bool found = false;
					foreach ( DataGridColumn dgc in RoversDataGrid.Columns ) {
						// Columns that share a header all receive the same DisplayIndex.
						if ( (string)dgc.Header == order[ i ] ) {
							dgc.DisplayIndex = i - baseIndex;
							found = true;
						}
					}
					if ( !found )
						baseIndex++;
				}
			}

			// This is queued at the default Normal priority, which ranks above Loaded, so
			// ShowAndRefresh can run before the ApplySelectedTab call queued earlier.
			if ( Application.Current != null )
				Application.Current.Dispatcher.BeginInvoke( new Action( ShowAndRefresh ), new object[ 0 ] );

			// lvTRank plays the same marker role for the nineteen torrent-grid columns, with the
			// same header and exception rules as the rover grid.
			if ( !double.IsNaN( Settings.Default.lvTRank ) ) {
				foreach ( DataGridColumn dgc in TorrentGrid.Columns ) {
					string key = (string)dgc.Header;

					if ( ElementAccessors.CodeMapNine == null )
						ElementAccessors.CodeMapNine = new Dictionary<string, int>( 19 ) {
							{ TrackerData.DecryptString2( 1140769775 ), 0 },
							{ TrackerData.DecodeString6( 2142989948 ), 1 },
							{ TrackerData.DecodeString3( 361327227 ), 2 },
							{ TrackerData.DecryptString( 747579885 ), 3 },
							{ TrackerData.DecodeString2( 306486449 ), 4 },
							{ TrackerData.DecryptString2( 1140769766 ), 5 },
							{ TrackerData.DecodeString6( 2142990014 ), 6 },
							{ TrackerData.DecodeString3( 361327378 ), 7 },
							{ TrackerData.DecryptString( 747579839 ), 8 },
							{ TrackerData.DecodeString2( 306486450 ), 9 },
							{ TrackerData.DecryptString4( 481312192 ), 10 },
							{ TrackerData.DecodeString3( 361327173 ), 11 },
							{ TrackerData.DecodeString( 1703544253 ), 12 },
							{ TrackerData.DecryptString2( 1140769772 ), 13 },
							{ TrackerData.DecodeString5( 30271876 ), 14 },
							{ TrackerData.DecryptString( 747579493 ), 15 },
							{ TrackerData.DecryptString3( 1354512642 ), 16 },
							{ TrackerData.DecodeString6( 2142989931 ), 17 },
							{ TrackerData.DecodeString4( 1906302396 ), 18 }
						};

					int index;
					if ( key == null || false == ElementAccessors.CodeMapNine.TryGetValue( key, out index ) )
						index = -1;

					switch ( index ) {
						case 0: dgc.Width = Settings.Default.lvTSite; break;
						case 1: dgc.Width = Settings.Default.lvTFormat; break;
						case 2: dgc.Width = Settings.Default.lvTRank; break;
						case 3: dgc.Width = Settings.Default.lvTTitle; break;
						// Cases 4 and 5 share the lvTIsBest width.
						case 4:
						case 5: dgc.Width = Settings.Default.lvTIsBest; break;
						case 6: dgc.Width = Settings.Default.lvTPoints; break;
						case 7: dgc.Width = Settings.Default.lvTCategory; break;
						case 8: dgc.Width = Settings.Default.lvTAge; break;
						case 9: dgc.Width = Settings.Default.lvTSize; break;
						case 10: dgc.Width = Settings.Default.lvTSeeders; break;
						case 11: dgc.Width = Settings.Default.lvTLeechers; break;
						case 12: dgc.Width = Settings.Default.lvTRating; break;
						case 13: dgc.Width = Settings.Default.lvTVerified; break;
						case 14: dgc.Width = Settings.Default.lvTComments; break;
						case 15: dgc.Width = Settings.Default.lvTFiles; break;
						case 16: dgc.Width = Settings.Default.lvTSLRatio; break;
						case 17: dgc.Width = Settings.Default.lvTUploaded; break;
						case 18: dgc.Width = Settings.Default.lvTFinished; break;
						default: throw new Exception( TrackerData.DecodeString6( 2142989951 ) );
					}
				}
			}

			//Reorder torrent columns
			if ( !string.IsNullOrEmpty( Settings.Default.lvTColumnOrder ) ) {
				// The torrent grid uses the same skip-and-shift ordering scheme as the rover grid.
				int baseIndex = 0;
				string[] order = Settings.Default.lvTColumnOrder.Split( '+' );
				for ( int i = 0; i < order.Length; i++ ) {
					bool found = false;
					foreach ( DataGridColumn dgc in TorrentGrid.Columns ) {
						if ( (string)dgc.Header == order[ i ] ) {
							dgc.DisplayIndex = i - baseIndex;
							found = true;
						}
					}
					if ( !found )
						baseIndex++;
				}
			}

			// Saving again here keeps everything written above during the restore, including any
			// browser probe results.
			AppActions.SaveSettings();
			AppActions.LogTimingCheckpoint( TrackerData.DecodeString3( 361327226 ) );
			// Connecting is the last step, after the window state is in place. OnStartupConnectCompleted receives
			// the connection result callback.
			Services.Connect( true, false, false, new ConnectCallback( OnStartupConnectCompleted ) );
		}
	}
}
