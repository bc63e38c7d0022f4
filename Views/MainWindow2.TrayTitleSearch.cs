/*
 * Keeps the window title and the tray tooltip in step with the settings, the active file name and
 * the selected search. It also handles tray icon clicks, the exit command and quick-add input from
 * the search box. Tray handlers restore and activate every application window through
 * ActivateAllWindows. Enter keys and the quick-add button pass non-empty search text to AddRovers.
 * A paste into the search box is taken over: the text is rewritten, spliced over the current
 * selection, and the default paste is cancelled.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Views
{
	public partial class MainWindow2 : MainWindow5
	{
		public void UpdateTitleAndTrayTooltip()
		{
			// This guard comes before every cast of Application.Current to TelraRixApp below.
			if (Application.Current == null) return;

			// The same label starts both the title and the tooltip, so it is kept in a local
			// rather than read back from Title, which the blocks below extend.
			String label = AppActions.BuildLabelText(true, false);
			this.Title = label;

			// Each do/while(false) block uses break as an early exit. The search suffix is
			// appended before the file suffix, so the title reads label, then search, then file.
			do
			{
				if (!TelraRix.Properties.Settings.Default.ShowSearchInTitle) break;

				if (this.SearchComboBox.SelectedItem == null) break;

				this.Title = String.Concat(this.Title, TelraRix.TrackerData.DecryptString3(1354512494), (this.SearchComboBox.SelectedItem as TelraRix.RoverSearch).SimpleSearch);

			} while (false);

			do
			{
				if (!TelraRix.Properties.Settings.Default.ShowRoversFileInTitle) break;

				if (String.IsNullOrEmpty(((TelraRixApp)Application.Current).GetActiveTrfName())) break;

				if (((TelraRixApp)Application.Current).GetActiveTrfName() == TelraRix.TrackerData.DecodeString3(361327190)) break;

				this.Title = String.Concat(this.Title, TelraRix.TrackerData.DecodeString5(30271788), ((TelraRixApp)Application.Current).GetActiveTrfName());

			} while (false);

			// Without a tray icon only the title is updated. Otherwise a new ScalingHost is built
			// on every call and assigned as the icon's TrayToolTip at the end.
			if (((TelraRixApp)Application.Current).GetTaskbarIcon() == null) return;

			ScalingHost window = new ScalingHost();
			window.TitleText.Text = label;
			window.DetailText.Text = TelraRix.TrackerData.DecodeString3(361327468);

			do
			{
				if (!TelraRix.Properties.Settings.Default.ShowRoversFileInTooltip) break;

				if (String.IsNullOrEmpty(((TelraRixApp)Application.Current).GetActiveTrfName())) break;

				window.DetailText.Text += ((TelraRixApp)Application.Current).GetActiveTrfName();

			} while (false);

			if (TelraRix.Properties.Settings.Default.ShowSearchInTooltip)
			{
				if (this.SearchComboBox != null)
				{
					if (this.SearchComboBox.SelectedItem != null)
					{
						// When the detail text is still empty, the search is shown alone;
						// otherwise a separator string goes before it.
						window.DetailText.Text += String.IsNullOrEmpty(window.DetailText.Text)
							? (this.SearchComboBox.SelectedItem as TelraRix.RoverSearch).SimpleSearch
							: TelraRix.TrackerData.DecodeString2(306486458) + (this.SearchComboBox.SelectedItem as TelraRix.RoverSearch).SimpleSearch;
					}

				}

			}

			// Collapsing an empty detail line leaves only the label visible in the tooltip.
			if (String.IsNullOrEmpty(window.DetailText.Text))
			{
				window.DetailText.Visibility = Visibility.Collapsed;
			}

			else
			{
				window.DetailText.Visibility = Visibility.Visible;
			}

			((TelraRixApp)Application.Current).GetTaskbarIcon().TrayToolTip = window;
		}

		private void OnOpenWindowClick(Object sender, RoutedEventArgs e)
		{
			ActivateAllWindows();
		}

		private void OnShowWindowClick(Object sender, RoutedEventArgs e)
		{
			ActivateAllWindows();
		}

		private void OnShowContextMenu(Object sender, RoutedEventArgs e)
		{
			do
			{
				if (Application.Current == null) break;

				if (((TelraRixApp)Application.Current).GetTaskbarIcon() == null) break;

				((TelraRixApp)Application.Current).GetTaskbarIcon().ContextMenu = (ContextMenu)this.FindResource(TelraRix.TrackerData.DecodeString2(306486459));
				((TelraRixApp)Application.Current).GetTaskbarIcon().ContextMenu.IsOpen = true;

			} while (false);
		}

		private void OnTrayIconSingleClick(Object sender, RoutedEventArgs e)
		{
			do
			{
				if (!TelraRix.Properties.Settings.Default.SingleClickTrayToOpen) break;

				ActivateAllWindows();
				return;

			} while (false);
		}

		/// <summary>
		/// Turns notifications off, then activates each window of the application. Minimized
		/// windows are first set to Normal and shown in the taskbar again.
		/// </summary>
		private void ActivateAllWindows()
		{
			((TelraRixApp)Application.Current).EnableNotifications = false;

			foreach (Window window in Application.Current.Windows)
			{
				if (window.WindowState == WindowState.Minimized)
				{
					window.WindowState = WindowState.Normal;
					window.ShowInTaskbar = true;
				}

				window.Activate();
			}

		}

		/// <summary>
		/// AllowDownload is set before Close, so the window's closing handlers already see it as
		/// true.
		/// </summary>
		private void OnExitClick(Object sender, RoutedEventArgs e)
		{
			((TelraRixApp)Application.Current).AllowDownload = true;

			this.Close();

			do
			{
				if (e == null) break;

				e.Handled = true;

			} while (false);
		}

		private void OnSearchBoxKeyDown(Object sender, System.Windows.Input.KeyEventArgs e)
		{
			do
			{
				// Only Return with non-empty text adds anything. Other keys are left unhandled, so
				// the text box still receives them.
				if (e.Key != System.Windows.Input.Key.Return) break;

				if (String.IsNullOrEmpty(this.SearchTextBox.Text)) break;

				this.AddRovers(this.SearchTextBox.Text);
				e.Handled = true;
				break;

			} while (false);
		}

		private void OnCategoryComboBoxKeyDown(Object sender, System.Windows.Input.KeyEventArgs e)
		{
			do
			{
				if (e.Key != System.Windows.Input.Key.Return) break;

				if (String.IsNullOrEmpty(this.SearchTextBox.Text)) break;

				this.AddRovers(this.SearchTextBox.Text);
				// Unlike the search box handler, this one moves focus back to the search box after
				// adding.
				this.SearchTextBox.Focus();
				e.Handled = true;
				break;

			} while (false);
		}

		private void OnQuickAddClick(Object sender, RoutedEventArgs e)
		{
			do
			{
				if (String.IsNullOrEmpty(this.SearchTextBox.Text)) break;

				this.AddRovers(this.SearchTextBox.Text);
				this.SearchTextBox.Focus();

			} while (false);

			// The click is marked handled even when the text is empty and nothing was added.
			e.Handled = true;
		}

		private void OnSearchBoxPasting(Object sender, DataObjectPastingEventArgs e)
		{
			do
			{
				// Data with no text format falls through, and the default paste proceeds.
				if (!e.DataObject.GetDataPresent(DataFormats.Text, true)) break;

				String pastedText = (String)e.DataObject.GetData(DataFormats.Text);

				pastedText = NullableBoolToIntConverter.ReplaceSafely(NullableBoolToIntConverter.ReplaceSafely(NullableBoolToIntConverter.ReplaceSafely(pastedText, TelraRix.TrackerData.DecryptString3(1354512495), TelraRix.TrackerData.DecodeString3(361327597), true, 789, 849), TelraRix.TrackerData.DecodeString4(1906302339), TelraRix.TrackerData.DecryptString2(1140769476), true, 831, 891), TelraRix.TrackerData.DecryptString4(481312203), TelraRix.TrackerData.DecryptString(747579890), true, 480, 420);

				// Each loop repeats its replacement until ContainsText no longer finds the
				// pattern, so a match that a replacement leaves or creates is handled again.
				while (MainWindow5.ContainsText(pastedText, TelraRix.TrackerData.DecryptString3(1354512666), true, 912, 939))
				{
					pastedText = NullableBoolToIntConverter.ReplaceSafely(pastedText, TelraRix.TrackerData.DecryptString4(481312200), TelraRix.TrackerData.DecryptString(747579890), true, 665, 733);
				}

				while (MainWindow5.ContainsText(pastedText, TelraRix.TrackerData.DecodeString5(30271804), true, 600, 611))
				{
					pastedText = NullableBoolToIntConverter.ReplaceSafely(pastedText, TelraRix.TrackerData.DecodeString4(1906302232), TelraRix.TrackerData.DecryptString2(1140769403), true, 215, 147);
				}

				// For example, with text "abcdef", start 2 and length 2, the selection is removed
				// to give "abef". The result is "ab" plus the pasted text plus "ef", and the caret
				// lands at 2 plus the pasted length.
				Int32 selectionStart = this.SearchTextBox.SelectionStart;
				Int32 selectionLenght = this.SearchTextBox.SelectionLength;

				String text = this.SearchTextBox.Text.Substring(0, selectionStart);
				text += this.SearchTextBox.Text.Substring(selectionStart + selectionLenght);

				String result = text.Substring(0, selectionStart) + pastedText;
				result += text.Substring(selectionStart);

				this.SearchTextBox.Text = result;

				this.SearchTextBox.CaretIndex = selectionStart + pastedText.Length;
				// This stops the default paste, since the text has already been inserted by hand.
				e.CancelCommand();

			} while (false);
		}
	}
}
