/*
 * Holds the options window's named controls and wires the Checked, Unchecked and Click handlers
 * that keep dependent options consistent while the user edits them. The constructor logs a UI
 * event, loads the markup, attaches LoadSettings to Loaded and then attaches every handler. Each
 * dependency handler enables its child controls when the parent box is ticked, and disables and
 * clears them or fills them with placeholder text when it is not. Some handlers reload saved
 * values from Settings.Default on re-enable, and the definition-update settings form a two-level
 * chain. Two buttons reveal a panel on the main window and close this window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Microsoft.Win32;
using Ookii.Dialogs.Wpf;
using TelraRix;
using TelraRix.Properties;
namespace Views
{
	public partial class OptionsWindow : SizeRestoringWindow, System.Windows.Markup.IComponentConnector
	{
		private bool weeklySelectAll;
		internal System.Windows.Controls.CheckBox SaveOnCloseCheck;
		internal System.Windows.Controls.CheckBox SaveOnRoverCheck;
		internal System.Windows.Controls.CheckBox SaveOnSearchCheck;
		internal System.Windows.Controls.CheckBox SaveOnTorrentCheck;
		internal System.Windows.Controls.CheckBox MinimizeToTrayCheck;
		internal System.Windows.Controls.CheckBox CloseToTrayCheck;
		internal System.Windows.Controls.CheckBox AlwaysShowTrayCheck;
		internal System.Windows.Controls.CheckBox SingleClickTrayToOpenCheck;
		internal System.Windows.Controls.CheckBox ShowRoversFileInTooltipCheck;
		internal System.Windows.Controls.CheckBox OptionCheckBox09;
		internal System.Windows.Controls.CheckBox ShowBalloonNotificationsCheck;
		internal System.Windows.Controls.ComboBox FirstComboBox;
		internal System.Windows.Controls.ComboBox SecondComboBox;
		internal System.Windows.Controls.CheckBox OptionCheckBox11;
		internal System.Windows.Controls.CheckBox ShowQuickStartCheck;
		/// <summary>
		/// Its Click is wired to OpenQuickStart, which closes this window only once the quick-start
		/// page has been navigated to.
		/// </summary>
		internal System.Windows.Controls.Button ShowQuickStartButton;
		internal System.Windows.Controls.CheckBox ShowGettingPreparedCheck;
		/// <summary>
		/// Its Click handler reveals the main window's getting-prepared panel and then closes this
		/// window, with no preconditions.
		/// </summary>
		internal System.Windows.Controls.Button ShowGettingPreparedButton;
		internal System.Windows.Controls.ComboBox TelraRixOpenCombo;
		internal System.Windows.Controls.CheckBox StartWithWindowsCheck;
		internal System.Windows.Controls.CheckBox ConfirmOnExitCheck;
		internal System.Windows.Controls.CheckBox ConfirmOnDeleteRoverCheck;
		internal System.Windows.Controls.CheckBox OptionCheckBox15;
		internal System.Windows.Controls.CheckBox ConfirmOnUnfinishTorrentCheck;
		internal System.Windows.Controls.CheckBox ShowRoversFileInTitleCheck;
		internal System.Windows.Controls.CheckBox ShowSearchInTitleCheck;
		internal System.Windows.Controls.CheckBox MultiSelectFiltersWOModifiersCheck;
		/// <summary>
		/// Parent of HighlightTorrentsWeightedCheck, which is usable only while this box is ticked.
		/// </summary>
		internal System.Windows.Controls.CheckBox HighlightTorrentsCheck;
		internal System.Windows.Controls.CheckBox HighlightTorrentsWeightedCheck;
		/// <summary>
		/// OptionCheckBox18 gates HighlightFilesWeightedCheck in the same way that
		/// HighlightTorrentsCheck gates its weighted box.
		/// </summary>
		internal System.Windows.Controls.CheckBox OptionCheckBox18;
		internal System.Windows.Controls.CheckBox HighlightFilesWeightedCheck;
		/// <summary>
		/// OptionCheckBox19, OptionCheckBox20 and ShowQuickLinkInJumpListCheck form a group in
		/// which OnJumpListCheckChanged keeps at least one box ticked.
		/// </summary>
		internal System.Windows.Controls.CheckBox OptionCheckBox19;
		internal System.Windows.Controls.CheckBox OptionCheckBox20;
		internal System.Windows.Controls.CheckBox ShowQuickLinkInJumpListCheck;
		internal System.Windows.Controls.StackPanel FileOptionsPanel;
		internal System.Windows.Controls.CheckBox QueueRoverQuickCheck;
		internal System.Windows.Controls.CheckBox AddToTopQuickCheck;
		internal System.Windows.Controls.TextBlock DurationLabel;
		internal System.Windows.Controls.ComboBox ResolutionQuickCombo;
		internal System.Windows.Controls.ComboBox ActionQuickCombo;
		internal System.Windows.Controls.TextBlock MinSizeLabel;
		internal System.Windows.Controls.TextBox AutoActionManualPointLimitQuickBox;
		internal System.Windows.Controls.TextBlock HintTextBlock;
		internal System.Windows.Controls.CheckBox DownloadAllQuickCheck;
		internal System.Windows.Controls.CheckBox DontStopQuickCheck;
		internal System.Windows.Controls.StackPanel OptionsPanel;
		internal System.Windows.Controls.StackPanel FourthFormatPanel;
		internal System.Windows.Controls.StackPanel CategoriesPanel;
		internal System.Windows.Controls.CheckBox QueueRoverCheck;
		internal System.Windows.Controls.CheckBox AddToTopCheck;
		internal System.Windows.Controls.ComboBox LabelCombo;
		internal System.Windows.Controls.TextBlock LogLevelLabel;
		internal System.Windows.Controls.ComboBox ResolutionCombo;
		internal System.Windows.Controls.ComboBox SelectorComboBox;
		internal System.Windows.Controls.ComboBox ActionCombo;
		internal System.Windows.Controls.CheckBox AutoGenerateAutoActionPointLimitCheck;
		internal System.Windows.Controls.TextBox AutoActionManualPointLimitBox;
		internal System.Windows.Controls.TextBlock PointLimitHintText;
		internal System.Windows.Controls.CheckBox DownloadAllCheck;
		internal System.Windows.Controls.CheckBox DontStopCheck;
		internal System.Windows.Controls.StackPanel SourcesPanel;
		internal System.Windows.Controls.StackPanel FirstFormatPanel;
		internal System.Windows.Controls.StackPanel DailyFormatPanel;
		internal System.Windows.Controls.StackPanel OnceFormatPanel;
		internal System.Windows.Controls.TextBox NewLessThanXHoursBox;
		internal System.Windows.Controls.TextBox CurrentLessThanXHoursBox;
		internal System.Windows.Controls.TextBox LateLessThanXHoursBox;
		internal Xceed.Wpf.Toolkit.ColorPicker WaitingColorPicker;
		internal Xceed.Wpf.Toolkit.ColorPicker NewColorPicker;
		internal Xceed.Wpf.Toolkit.ColorPicker CurrentColorPicker;
		internal Xceed.Wpf.Toolkit.ColorPicker LateColorPicker;
		internal Xceed.Wpf.Toolkit.ColorPicker VeryLateColorPicker;
		internal Xceed.Wpf.Toolkit.ColorPicker FinishedColorPicker;
		internal System.Windows.Controls.TextBox NewSearchEveryXHoursBox;
		internal System.Windows.Controls.TextBox CurrentSearchEveryXHoursBox;
		internal System.Windows.Controls.TextBox LateSearchEveryXHoursBox;
		internal System.Windows.Controls.TextBox VeryLateSearchEveryXHoursBox;
		internal System.Windows.Controls.TextBox FinishedSearchEveryXHoursBox;
		internal System.Windows.Controls.TextBox PassLimitBox;
		internal System.Windows.Controls.TextBox SearchTimeoutBox;
		internal System.Windows.Controls.TextBox SearchTimeoutAddSecondsBox;
		internal System.Windows.Controls.TextBox DownloadTimeoutBox;
		internal System.Windows.Controls.TextBox DownloadTimeoutAddSecondsBox;
		/// <summary>
		/// HideSeedlessTorrentsCheck can be enabled or ticked only while HidePeerlessTorrentsCheck
		/// is ticked.
		/// </summary>
		internal System.Windows.Controls.CheckBox HidePeerlessTorrentsCheck;
		internal System.Windows.Controls.CheckBox HideSeedlessTorrentsCheck;
		/// <summary>
		/// Gates both RemoveThresholdTextBox and RemoveUnlessNoneLeftCheck, so neither can be used
		/// while this box is clear.
		/// </summary>
		internal System.Windows.Controls.CheckBox RemoveTorrentsCheck;
		internal System.Windows.Controls.TextBox RemoveThresholdTextBox;
		internal System.Windows.Controls.CheckBox RemoveUnlessNoneLeftCheck;
		internal System.Windows.Controls.CheckBox FilterPornCheck;
		/// <summary>
		/// Gates FilterKeywordsTextBox and FilterFileNamesCheck. FilterPornCheck is not touched by
		/// any handler here.
		/// </summary>
		internal System.Windows.Controls.CheckBox FilterTitlesCheck;
		internal System.Windows.Controls.CheckBox FilterFileNamesCheck;
		internal System.Windows.Controls.TextBox FilterKeywordsTextBox;
		internal System.Windows.Controls.ComboBox BrowserComboBox;
		internal System.Windows.Controls.CheckBox PrivateModeCheckBox;
		internal System.Windows.Controls.Image ChromeIcon;
		internal System.Windows.Controls.TextBlock ChromeLabel;
		internal System.Windows.Controls.Grid StatusGrid;
		internal System.Windows.Controls.TextBox ChromePathBox;
		internal System.Windows.Controls.Image FirefoxIcon;
		internal System.Windows.Controls.TextBlock FirefoxLabel;
		internal System.Windows.Controls.Grid FirstHelpGrid;
		internal System.Windows.Controls.TextBox FirefoxPathBox;
		internal System.Windows.Controls.Image OperaIcon;
		internal System.Windows.Controls.TextBlock OperaLabel;
		internal System.Windows.Controls.Grid SecondHelpGrid;
		internal System.Windows.Controls.TextBox OperaPathBox;
		internal System.Windows.Controls.Image IeIcon;
		internal System.Windows.Controls.TextBlock IeLabel;
		internal System.Windows.Controls.Grid ThirdHelpGrid;
		internal System.Windows.Controls.TextBox IePathBox;
		internal System.Windows.Controls.Image SafariIcon;
		internal System.Windows.Controls.TextBlock SafariLabel;
		internal System.Windows.Controls.Grid FourthHelpGrid;
		internal System.Windows.Controls.TextBox SafariPathBox;
		internal System.Windows.Controls.StackPanel HelpPanel;
		internal System.Windows.Controls.CheckBox CheckForStableVersionsCheck;
		internal System.Windows.Controls.CheckBox CheckForBetaVersionsCheck;
		internal System.Windows.Controls.CheckBox CheckForAppUpdatesOnScheduleCheck;
		internal System.Windows.Controls.TextBox CheckForAppUpdatesEveryXDaysBox;
		/// <summary>
		/// First link of a chain: this box gates the schedule box, and the schedule box in turn
		/// gates the days box.
		/// </summary>
		internal System.Windows.Controls.CheckBox CheckForDefinitionUpdatesCheck;
		internal System.Windows.Controls.CheckBox CheckForDefinitionUpdatesOnScheduleCheck;
		internal System.Windows.Controls.TextBox CheckForDefinitionUpdatesEveryXDaysBox;
		internal System.Windows.Controls.ComboBox ProxyCombo;
		internal System.Windows.Controls.TextBox MinManualActionLimitBox;
		internal System.Windows.Controls.CheckBox AutoOpenDownloadedTorrentsCheck;
		internal System.Windows.Controls.CheckBox BanTorrentBidirectionalCheck;
		internal System.Windows.Controls.TextBox DownloadDirectoryBox;
		private bool componentLoaded;
		/// <summary>
		/// The window is sized manually, not from its content. The meaning of the two false
		/// arguments is up to SizeRestoringWindow.
		/// </summary>
		public OptionsWindow() : base(System.Windows.SizeToContent.Manual, false, false)
		{
			// The event is logged before InitializeComponent, so it is recorded even if loading
			// the markup fails afterwards.
			AppActions.LogUiEvent(TrackerData.DecodeString2(306486721), null);
			// All of the wiring below uses the control fields, so it has to come after this call.
			this.InitializeComponent();
			// LoadSettings runs when the window is loaded, after the constructor returns. Because
			// the handlers below are already attached by then, any IsChecked change made while
			// loading also runs them.
			this.Loaded += new RoutedEventHandler(this.LoadSettings);
			this.ShowQuickStartButton.Click += new RoutedEventHandler(this.OpenQuickStart);
			this.ShowGettingPreparedButton.Click += new RoutedEventHandler(this.OnShowGettingPreparedClick);
			// Most dependency handlers are wired to both Checked and Unchecked so that enabling
			// and disabling stay in step. The OnJumpListCheckChanged group is the exception.
			this.HidePeerlessTorrentsCheck.Checked += new RoutedEventHandler(this.OnHidePeerlessTorrentsChanged);
			this.HidePeerlessTorrentsCheck.Unchecked += new RoutedEventHandler(this.OnHidePeerlessTorrentsChanged);
			this.FilterTitlesCheck.Checked += new RoutedEventHandler(this.OnKeywordFilterChanged);
			this.FilterTitlesCheck.Unchecked += new RoutedEventHandler(this.OnKeywordFilterChanged);
			this.HighlightTorrentsCheck.Checked += new RoutedEventHandler(this.OnHighlightTorrentsChanged);
			this.HighlightTorrentsCheck.Unchecked += new RoutedEventHandler(this.OnHighlightTorrentsChanged);
			this.OptionCheckBox18.Checked += new RoutedEventHandler(this.OnHighlightFilesChanged);
			this.OptionCheckBox18.Unchecked += new RoutedEventHandler(this.OnHighlightFilesChanged);
			this.OptionCheckBox19.Unchecked += new RoutedEventHandler(this.OnJumpListCheckChanged);
			this.OptionCheckBox20.Unchecked += new RoutedEventHandler(this.OnJumpListCheckChanged);
			this.ShowQuickLinkInJumpListCheck.Unchecked += new RoutedEventHandler(this.OnJumpListCheckChanged);
			this.RemoveTorrentsCheck.Checked += new RoutedEventHandler(this.OnRemoveTorrentsChanged);
			this.RemoveTorrentsCheck.Unchecked += new RoutedEventHandler(this.OnRemoveTorrentsChanged);
			// The handler for the stable-versions box is separate from the interval and
			// definition-update handlers wired below.
			this.CheckForStableVersionsCheck.Checked += new RoutedEventHandler(this.OnAutoUpdateCheckChanged);
			this.CheckForStableVersionsCheck.Unchecked += new RoutedEventHandler(this.OnAutoUpdateCheckChanged);
			// CheckForAppUpdatesOnScheduleCheck drives the app-update interval handler, while CheckForStableVersionsCheck uses
			// its own handler.
			this.CheckForAppUpdatesOnScheduleCheck.Checked += new RoutedEventHandler(this.OnUpdateIntervalChecked);
			this.CheckForAppUpdatesOnScheduleCheck.Unchecked += new RoutedEventHandler(this.OnUpdateIntervalChecked);
			// The definition-update pair is wired parent first, but the order of attachment does
			// not matter, because each handler reads the current IsChecked values rather than the
			// event arguments.
			this.CheckForDefinitionUpdatesCheck.Checked += new RoutedEventHandler(this.OnCheckForDefinitionUpdatesChanged);
			this.CheckForDefinitionUpdatesCheck.Unchecked += new RoutedEventHandler(this.OnCheckForDefinitionUpdatesChanged);
			this.CheckForDefinitionUpdatesOnScheduleCheck.Checked += new RoutedEventHandler(this.OnDefinitionUpdateScheduleChanged);
			this.CheckForDefinitionUpdatesOnScheduleCheck.Unchecked += new RoutedEventHandler(this.OnDefinitionUpdateScheduleChanged);
		}
		/// <summary>
		/// The main window is reached through Application.Current.MainWindow as MainWindow2. The
		/// panel is shown before this window closes.
		/// </summary>
		private void OnShowGettingPreparedClick(object sender, RoutedEventArgs e)
		{
			(Application.Current.MainWindow as MainWindow2).GettingPreparedGrid.Visibility = Visibility.Visible;
			base.Close();
		}
		/// <summary>
		/// Has three outcomes. A missing URL or a failed registration check shows a warning and
		/// leaves the window open. A successful navigation shows the quick-start panel and closes
		/// the window. An exception shows an error and leaves the window open.
		/// </summary>
		private void OpenQuickStart(object sender, RoutedEventArgs e)
		{
			// Both null and empty count as missing, so no Uri is ever built from them.
			if (string.IsNullOrEmpty(Settings.Default.QuickStartUrl))
			{
				MessageWindow.Show(this, TrackerData.DecryptString2(1140769468), TrackerData.DecodeString4(1906302211), MessageBoxImage.Warning, null, null, null, null, null, false);
				return;
			}
			// Second precondition checked by AppActions.IsProgIdRegistered; if it fails, a warning is
			// shown and the window stays open.
			if (!AppActions.IsProgIdRegistered())
			{
				MessageWindow.Show(this, TrackerData.DecryptString3(1354512508), TrackerData.DecodeString3(361327415), MessageBoxImage.Warning, null, null, null, null, null, false);
				return;
			}
			// With UriKind.Absolute, new Uri throws on a relative string. For example,
			// "help/start.html" raises UriFormatException before Navigate runs, and control goes
			// straight to the catch.
			try
			{
				(Application.Current.MainWindow as MainWindow2).HelpBrowser.Navigate(new Uri(Settings.Default.QuickStartUrl, UriKind.Absolute));
				(Application.Current.MainWindow as MainWindow2).QuickStartGrid.Visibility = Visibility.Visible;
				// Close runs only if both the navigation and the visibility change succeeded,
				// because an exception skips it.
				this.Close();
			}
			catch (Exception)
			{
				(Application.Current.MainWindow as MainWindow2).QuickStartGrid.Visibility = Visibility.Collapsed;
				// The panel is collapsed again first, so a failure partway through never leaves an
				// empty quick-start panel visible. This window stays open so the message has an
				// owner.
				MessageWindow.Show(this, TrackerData.DecodeString(1703544093), TrackerData.DecodeString6(2142990045), MessageBoxImage.Error, null, null, null, null, null, false);
			}
		}
		private void OnJumpListCheckChanged(object sender, RoutedEventArgs e)
		{
			// Keeps at least one of OptionCheckBox19, OptionCheckBox20 and ShowQuickLinkInJumpListCheck ticked.
			// Only Unchecked is wired for these three, so the check runs when a box is cleared; if
			// that leaves none ticked, OptionCheckBox19 is ticked again. Re-ticking raises
			// Checked, which has no handler here, so there is no recursion.
			if (this.OptionCheckBox19.IsChecked != true && this.OptionCheckBox20.IsChecked != true && this.ShowQuickLinkInJumpListCheck.IsChecked != true)
			{
				// Example: with OptionCheckBox20 and the quick-link box already clear, unticking
				// OptionCheckBox19 runs this check, finds all three boxes clear and ticks
				// OptionCheckBox19 straight back, so the click appears to have no effect.
				this.OptionCheckBox19.IsChecked = true;
			}
		}
		/// <summary>
		/// Comparing IsChecked with true treats both false and null (indeterminate) as off, so an
		/// indeterminate parent disables the child too.
		/// </summary>
		private void OnHighlightTorrentsChanged(object sender, RoutedEventArgs e)
		{
			if (this.HighlightTorrentsCheck.IsChecked == true)
			{
				// The early return skips the clearing below, so ticking the parent keeps whatever
				// state the weighted box had before.
				this.HighlightTorrentsWeightedCheck.IsEnabled = true;
				return;
			}
			this.HighlightTorrentsWeightedCheck.IsEnabled = false;
			// Dependent box is both disabled and cleared, so a disabled option can never stay
			// ticked. Re-enabling leaves it unticked; the saved value is not restored. The same
			// rule applies in OnHighlightFilesChanged and OnHidePeerlessTorrentsChanged.
			this.HighlightTorrentsWeightedCheck.IsChecked = false;
		}
		/// <summary>
		/// The same enable-or-disable-and-clear pattern as OnHighlightTorrentsChanged, with
		/// OptionCheckBox18 as the parent.
		/// </summary>
		private void OnHighlightFilesChanged(object sender, RoutedEventArgs e)
		{
			if (this.OptionCheckBox18.IsChecked == true)
			{
				this.HighlightFilesWeightedCheck.IsEnabled = true;
				return;
			}
			this.HighlightFilesWeightedCheck.IsEnabled = false;
			this.HighlightFilesWeightedCheck.IsChecked = false;
		}
		/// <summary>
		/// Hiding seedless torrents is allowed only while peerless torrents are hidden. Unticking
		/// the parent disables and clears the seedless option.
		/// </summary>
		private void OnHidePeerlessTorrentsChanged(object sender, RoutedEventArgs e)
		{
			if (this.HidePeerlessTorrentsCheck.IsChecked == true)
			{
				this.HideSeedlessTorrentsCheck.IsEnabled = true;
				return;
			}
			this.HideSeedlessTorrentsCheck.IsEnabled = false;
			this.HideSeedlessTorrentsCheck.IsChecked = false;
		}
		/// <summary>
		/// Unlike the highlight pairs, ticking here restores the saved values from
		/// Settings.Default, so anything typed into the threshold box before it was unticked is
		/// replaced.
		/// </summary>
		private void OnRemoveTorrentsChanged(object sender, RoutedEventArgs e)
		{
			if (this.RemoveTorrentsCheck.IsChecked == true)
			{
				this.RemoveThresholdTextBox.IsEnabled = true;
				// The stored threshold is shown through ToString. For example, a saved value of 5
				// puts "5" into the box.
				this.RemoveThresholdTextBox.Text = Settings.Default.RemoveTorrentsLessThanX.ToString();
				this.RemoveUnlessNoneLeftCheck.IsEnabled = true;
				// Restores the saved "unless none left" flag rather than the box's previous
				// on-screen state.
				this.RemoveUnlessNoneLeftCheck.IsChecked = Settings.Default.RemoveTorrentsLessThanXPointsUnlessNoneLeft;
				return;
			}
			this.RemoveThresholdTextBox.IsEnabled = false;
			// The user's text is overwritten with a fixed string from TrackerData, so a value
			// typed while the box was enabled is lost once the parent is unticked.
			this.RemoveThresholdTextBox.Text = TrackerData.DecodeString(1703544081);
			this.RemoveUnlessNoneLeftCheck.IsEnabled = false;
			// Clearing the sub-option here means a disabled option is never left ticked.
			this.RemoveUnlessNoneLeftCheck.IsChecked = false;
		}
		private void OnKeywordFilterChanged(object sender, RoutedEventArgs e)
		{
			if (this.FilterTitlesCheck.IsChecked == true)
			{
				this.FilterKeywordsTextBox.IsEnabled = true;
				// Reloads the saved keyword list whenever FilterTitlesCheck is ticked, so the
				// placeholder set in the unchecked branch never stays in the box.
				this.FilterKeywordsTextBox.Text = Settings.Default.FilterKeywords;
				this.FilterFileNamesCheck.IsEnabled = true;
				return;
			}
			this.FilterKeywordsTextBox.IsEnabled = false;
			// Whatever keywords were typed are replaced by a fixed string from TrackerData while
			// filtering is off. Re-ticking brings back the saved list, not the edited text.
			this.FilterKeywordsTextBox.Text = TrackerData.DecodeString3(361327468);
			this.FilterFileNamesCheck.IsEnabled = false;
			// FilterFileNamesCheck is not restored on re-enable, unlike the keyword text, so it stays
			// cleared until ticked again by hand.
			this.FilterFileNamesCheck.IsChecked = false;
		}
		private void OnCheckForDefinitionUpdatesChanged(object sender, RoutedEventArgs e)
		{
			if (this.CheckForDefinitionUpdatesCheck.IsChecked == true)
			{
				// Re-enabling only makes CheckForDefinitionUpdatesOnScheduleCheck tickable again. The interval box stays
				// disabled until CheckForDefinitionUpdatesOnScheduleCheck itself is ticked, and OnDefinitionUpdateScheduleChanged
				// then reloads the saved interval.
				this.CheckForDefinitionUpdatesOnScheduleCheck.IsEnabled = true;
				return;
			}
			// Unticking works down the chain in order: the schedule box is disabled and cleared,
			// then the days box is disabled and given its text.
			this.CheckForDefinitionUpdatesOnScheduleCheck.IsEnabled = false;
			// Unchecked fires only if the schedule box was ticked beforehand. If it was already
			// clear, no handler runs, and the two lines below are what disable and fill the days
			// box.
			this.CheckForDefinitionUpdatesOnScheduleCheck.IsChecked = false;
			this.CheckForDefinitionUpdatesEveryXDaysBox.IsEnabled = false;
			// Clearing CheckForDefinitionUpdatesOnScheduleCheck above also fires OnDefinitionUpdateScheduleChanged, which disables
			// this box and sets its text; these two lines then set the text again with a different
			// decoded string, so this value is the one that remains.
			this.CheckForDefinitionUpdatesEveryXDaysBox.Text = TrackerData.DecryptString4(481312062);
		}
		/// <summary>
		/// Second link of the definition-update chain. It runs both from a direct click and when
		/// OnCheckForDefinitionUpdatesChanged clears the schedule box.
		/// </summary>
		private void OnDefinitionUpdateScheduleChanged(object sender, RoutedEventArgs e)
		{
			if (this.CheckForDefinitionUpdatesOnScheduleCheck.IsChecked == true)
			{
				this.CheckForDefinitionUpdatesEveryXDaysBox.IsEnabled = true;
				// Loads the saved interval rather than the box's earlier text. For example, a
				// stored value of 7 shows "7", even if the user had typed 3 before unticking.
				this.CheckForDefinitionUpdatesEveryXDaysBox.Text = Settings.Default.CheckForDefinitionUpdatesEveryXDays.ToString();
				return;
			}
			this.CheckForDefinitionUpdatesEveryXDaysBox.IsEnabled = false;
			// Replaces the days value with a fixed string from TrackerData while the schedule is
			// off. When the call comes from OnCheckForDefinitionUpdatesChanged, the caller
			// overwrites this text straight afterwards.
			this.CheckForDefinitionUpdatesEveryXDaysBox.Text = TrackerData.DecodeString6(2142989985);
		}
	}
}
