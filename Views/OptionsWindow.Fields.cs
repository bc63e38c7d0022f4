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
		private bool isLoaded;
		internal System.Windows.Controls.CheckBox AllFormatsCheck;
		internal System.Windows.Controls.CheckBox MinimizeToTrayCheck;
		internal System.Windows.Controls.CheckBox BooksCheckBox;
		internal System.Windows.Controls.CheckBox MovieCheck;
		internal System.Windows.Controls.CheckBox CloseToTrayCheck;
		internal System.Windows.Controls.CheckBox EnableLoggingCheck;
		internal System.Windows.Controls.CheckBox CheckUpdatesCheck;
		internal System.Windows.Controls.CheckBox AdultCheckBox;
		internal System.Windows.Controls.CheckBox DarkThemeCheck;
		internal System.Windows.Controls.CheckBox OptionCheckBox09;
		internal System.Windows.Controls.CheckBox DubCheck;
		internal System.Windows.Controls.ComboBox FirstComboBox;
		internal System.Windows.Controls.ComboBox SecondComboBox;
		internal System.Windows.Controls.CheckBox OptionCheckBox11;
		internal System.Windows.Controls.CheckBox ShowLeechersCheck;
		internal System.Windows.Controls.Button ApplyButton;
		internal System.Windows.Controls.CheckBox ConfirmDeleteCheck;
		internal System.Windows.Controls.Button ApplyButton2;
		internal System.Windows.Controls.ComboBox LanguageCombo;
		internal System.Windows.Controls.CheckBox EnableFiltersCheck;
		internal System.Windows.Controls.CheckBox FilterByKeywordCheck;
		internal System.Windows.Controls.CheckBox ExactMatchCheckBox;
		internal System.Windows.Controls.CheckBox OptionCheckBox15;
		internal System.Windows.Controls.CheckBox CaseSensitiveCheckBox;
		internal System.Windows.Controls.CheckBox DownloadNewCheck;
		internal System.Windows.Controls.CheckBox HiddenCheck;
		internal System.Windows.Controls.CheckBox LockedCheck;
		internal System.Windows.Controls.CheckBox LimitByAgeCheck;
		internal System.Windows.Controls.CheckBox AgeLimitCheck;
		internal System.Windows.Controls.CheckBox OptionCheckBox18;
		internal System.Windows.Controls.CheckBox AdvancedOptionsCheck;
		internal System.Windows.Controls.CheckBox OptionCheckBox19;
		internal System.Windows.Controls.CheckBox OptionCheckBox20;
		internal System.Windows.Controls.CheckBox ArchiveCheck;
		internal System.Windows.Controls.StackPanel FileOptionsPanel;
		internal System.Windows.Controls.CheckBox ShowHiddenCheck;
		internal System.Windows.Controls.CheckBox ShowSystemCheck;
		internal System.Windows.Controls.TextBlock DurationLabel;
		internal System.Windows.Controls.ComboBox DurationCombo;
		internal System.Windows.Controls.ComboBox LanguageComboBox;
		internal System.Windows.Controls.TextBlock MinSizeLabel;
		internal System.Windows.Controls.TextBox AutoActionManualPointLimitQuickBox;
		internal System.Windows.Controls.TextBlock HintTextBlock;
		internal System.Windows.Controls.CheckBox ExcludeCheck;
		internal System.Windows.Controls.CheckBox IncludeCheck;
		internal System.Windows.Controls.StackPanel OptionsPanel;
		internal System.Windows.Controls.StackPanel FourthFormatPanel;
		internal System.Windows.Controls.StackPanel CategoriesPanel;
		internal System.Windows.Controls.CheckBox NotifyCheck;
		internal System.Windows.Controls.CheckBox LogCheck;
		internal System.Windows.Controls.ComboBox LogLevelCombo;
		internal System.Windows.Controls.TextBlock LogLevelLabel;
		internal System.Windows.Controls.ComboBox LogTargetCombo;
		internal System.Windows.Controls.ComboBox SelectorComboBox;
		internal System.Windows.Controls.ComboBox FontCombo;
		internal System.Windows.Controls.CheckBox WordWrapCheck;
		internal System.Windows.Controls.TextBox AutoActionManualPointLimitBox;
		internal System.Windows.Controls.TextBlock MaxSizeLabel;
		internal System.Windows.Controls.CheckBox CompactCheck;
		internal System.Windows.Controls.CheckBox TrayIconCheck;
		internal System.Windows.Controls.StackPanel SourcesPanel;
		internal System.Windows.Controls.StackPanel FirstFormatPanel;
		internal System.Windows.Controls.StackPanel ColorPanel;
		internal System.Windows.Controls.StackPanel LayoutPanel;
		internal System.Windows.Controls.TextBox NewLessThanXHoursBox;
		internal System.Windows.Controls.TextBox CurrentLessThanXHoursBox;
		internal System.Windows.Controls.TextBox LateLessThanXHoursBox;
		internal Xceed.Wpf.Toolkit.ColorPicker BackgroundColorPicker;
		internal Xceed.Wpf.Toolkit.ColorPicker ForegroundColorPicker;
		internal Xceed.Wpf.Toolkit.ColorPicker AccentColorPicker;
		internal Xceed.Wpf.Toolkit.ColorPicker HeaderColorPicker;
		internal Xceed.Wpf.Toolkit.ColorPicker BorderColorPicker;
		internal Xceed.Wpf.Toolkit.ColorPicker SelectionColorPicker;
		internal System.Windows.Controls.TextBox FontSizeTextBox;
		internal System.Windows.Controls.TextBox CurrentSearchEveryXHoursBox;
		internal System.Windows.Controls.TextBox LateSearchEveryXHoursBox;
		internal System.Windows.Controls.TextBox PaddingTextBox;
		internal System.Windows.Controls.TextBox FinishedSearchEveryXHoursBox;
		internal System.Windows.Controls.TextBox PassLimitBox;
		internal System.Windows.Controls.TextBox PortTextBox;
		internal System.Windows.Controls.TextBox HostTextBox;
		internal System.Windows.Controls.TextBox ApiKeyTextBox;
		internal System.Windows.Controls.TextBox DownloadTimeoutAddSecondsBox;
		internal System.Windows.Controls.CheckBox LimitByRatioCheck;
		internal System.Windows.Controls.CheckBox RatioLimitCheck;
		internal System.Windows.Controls.CheckBox RemoveTorrentsCheck;
		internal System.Windows.Controls.TextBox RemoveThresholdTextBox;
		internal System.Windows.Controls.CheckBox RemoveUnlessNoneLeftCheck;
		internal System.Windows.Controls.CheckBox ShowTooltipsCheck;
		internal System.Windows.Controls.CheckBox ShowAllCheckBox;
		internal System.Windows.Controls.CheckBox KeywordMatchCheck;
		internal System.Windows.Controls.TextBox FilterKeywordsTextBox;
		internal System.Windows.Controls.ComboBox BrowserComboBox;
		internal System.Windows.Controls.CheckBox PrivateModeCheckBox;
		internal System.Windows.Controls.Image StatusIcon;
		internal System.Windows.Controls.TextBlock StatusText;
		internal System.Windows.Controls.Grid StatusGrid;
		internal System.Windows.Controls.TextBox StatusInput;
		internal System.Windows.Controls.Image HelpIcon;
		internal System.Windows.Controls.TextBlock FirstHelpLabel;
		internal System.Windows.Controls.Grid FirstHelpGrid;
		internal System.Windows.Controls.TextBox FirstHelpTextBox;
		internal System.Windows.Controls.Image FirstHelpIcon;
		internal System.Windows.Controls.TextBlock SecondHelpLabel;
		internal System.Windows.Controls.Grid SecondHelpGrid;
		internal System.Windows.Controls.TextBox SecondHelpTextBox;
		internal System.Windows.Controls.Image SecondHelpIcon;
		internal System.Windows.Controls.TextBlock ThirdHelpLabel;
		internal System.Windows.Controls.Grid ThirdHelpGrid;
		internal System.Windows.Controls.TextBox ThirdHelpTextBox;
		internal System.Windows.Controls.Image ThirdHelpIcon;
		internal System.Windows.Controls.TextBlock FourthHelpLabel;
		internal System.Windows.Controls.Grid FourthHelpGrid;
		internal System.Windows.Controls.TextBox FourthHelpTextBox;
		internal System.Windows.Controls.StackPanel HelpPanel;
		internal System.Windows.Controls.CheckBox AutoUpdateToggle;
		internal System.Windows.Controls.CheckBox AutoUpdateCheckBox;
		internal System.Windows.Controls.CheckBox CompactHelpCheck;
		internal System.Windows.Controls.TextBox CheckForAppUpdatesEveryXDaysBox;
		internal System.Windows.Controls.CheckBox EnableHelpCheck;
		internal System.Windows.Controls.CheckBox KeywordFilterCheck;
		internal System.Windows.Controls.TextBox CheckForDefinitionUpdatesEveryXDaysBox;
		internal System.Windows.Controls.ComboBox KeywordScopeCombo;
		internal System.Windows.Controls.TextBox KeywordListTextBox;
		internal System.Windows.Controls.CheckBox CaseSensitiveCheck;
		internal System.Windows.Controls.CheckBox WholeWordCheck;
		internal System.Windows.Controls.TextBox ExcludeTextBox;
		private bool keywordsLoaded;
		/// <summary>
		/// Base arguments: manual sizing, plus two flags passed to SizeRestoringWindow as false.
		/// </summary>
		public OptionsWindow() : base(System.Windows.SizeToContent.Manual, false, false)
		{
			AppActions.LogUiEvent(TrackerData.DecodeString2(306486721), null);
			// The named controls are only assigned inside InitializeComponent, so every handler
			// wiring below has to come after it.
			this.InitializeComponent();
			// Saved values are loaded on Loaded, once the visual tree exists, not in the
			// constructor.
			this.Loaded += new RoutedEventHandler(this.LoadSettings);
			this.ApplyButton.Click += new RoutedEventHandler(this.OpenQuickStart);
			this.ApplyButton2.Click += new RoutedEventHandler(this.OnCloseClick);
			// Most dependency handlers are wired to both Checked and Unchecked so that enabling
			// and disabling stay in step. The OnDetailToggleChanged group is the exception.
			this.LimitByRatioCheck.Checked += new RoutedEventHandler(this.OnLimitByRatioChanged);
			this.LimitByRatioCheck.Unchecked += new RoutedEventHandler(this.OnLimitByRatioChanged);
			this.ShowAllCheckBox.Checked += new RoutedEventHandler(this.OnKeywordFilterChanged);
			this.ShowAllCheckBox.Unchecked += new RoutedEventHandler(this.OnKeywordFilterChanged);
			this.LimitByAgeCheck.Checked += new RoutedEventHandler(this.OnLimitByAgeChanged);
			this.LimitByAgeCheck.Unchecked += new RoutedEventHandler(this.OnLimitByAgeChanged);
			this.OptionCheckBox18.Checked += new RoutedEventHandler(this.OnAdvancedToggleChanged);
			this.OptionCheckBox18.Unchecked += new RoutedEventHandler(this.OnAdvancedToggleChanged);
			this.OptionCheckBox19.Unchecked += new RoutedEventHandler(this.OnDetailToggleChanged);
			this.OptionCheckBox20.Unchecked += new RoutedEventHandler(this.OnDetailToggleChanged);
			this.ArchiveCheck.Unchecked += new RoutedEventHandler(this.OnDetailToggleChanged);
			this.RemoveTorrentsCheck.Checked += new RoutedEventHandler(this.OnRemoveTorrentsChanged);
			this.RemoveTorrentsCheck.Unchecked += new RoutedEventHandler(this.OnRemoveTorrentsChanged);
			this.AutoUpdateToggle.Checked += new RoutedEventHandler(this.OnAutoUpdateCheckChanged);
			this.AutoUpdateToggle.Unchecked += new RoutedEventHandler(this.OnAutoUpdateCheckChanged);
			// CompactHelpCheck drives the app-update interval handler, while AutoUpdateToggle uses
			// its own handler.
			this.CompactHelpCheck.Checked += new RoutedEventHandler(this.OnUpdateIntervalChecked);
			this.CompactHelpCheck.Unchecked += new RoutedEventHandler(this.OnUpdateIntervalChecked);
			this.EnableHelpCheck.Checked += new RoutedEventHandler(this.OnEnableHelpChanged);
			this.EnableHelpCheck.Unchecked += new RoutedEventHandler(this.OnEnableHelpChanged);
			this.KeywordFilterCheck.Checked += new RoutedEventHandler(this.OnKeywordCheckChanged);
			this.KeywordFilterCheck.Unchecked += new RoutedEventHandler(this.OnKeywordCheckChanged);
		}
		private void OnCloseClick(object sender, RoutedEventArgs e)
		{
			(Application.Current.MainWindow as MainWindow2).LogHostGrid.Visibility = Visibility.Visible;
			base.Close();
		}
		private void OpenQuickStart(object sender, RoutedEventArgs e)
		{
			// The URL must be present before anything else; an empty or null setting shows a
			// warning and leaves both windows as they are.
			if (string.IsNullOrEmpty(Settings.Default.QuickStartUrl))
			{
				MessageWindow.Show(this, TrackerData.DecryptString2(1140769468), TrackerData.DecodeString4(1906302211), MessageBoxImage.Warning, null, null, null, null, null, false);
				return;
			}
			// Second precondition checked by AppActions.HasSetting; if it fails, a warning is
			// shown and the window stays open.
			if (!AppActions.HasSetting())
			{
				MessageWindow.Show(this, TrackerData.DecryptString3(1354512508), TrackerData.DecodeString3(361327415), MessageBoxImage.Warning, null, null, null, null, null, false);
				return;
			}
			// The Uri constructor throws on a string that is not an absolute URI, and navigation
			// can throw too. Either failure lands in the catch, which hides the footer grid and
			// keeps this window open.
			try
			{
				(Application.Current.MainWindow as MainWindow2).HelpBrowser.Navigate(new Uri(Settings.Default.QuickStartUrl, UriKind.Absolute));
				(Application.Current.MainWindow as MainWindow2).LogFooterGrid.Visibility = Visibility.Visible;
				// Closes only after navigation has started and the footer is shown, so a failure
				// leaves the window open with the error message over it.
				this.Close();
			}
			catch (Exception)
			{
				(Application.Current.MainWindow as MainWindow2).LogFooterGrid.Visibility = Visibility.Collapsed;
				MessageWindow.Show(this, TrackerData.DecodeString(1703544093), TrackerData.DecodeString6(2142990045), MessageBoxImage.Error, null, null, null, null, null, false);
			}
		}
		private void OnDetailToggleChanged(object sender, RoutedEventArgs e)
		{
			// Keeps at least one of OptionCheckBox19, OptionCheckBox20 and ArchiveCheck ticked.
			// Only Unchecked is wired for these three, so the check runs when a box is cleared; if
			// that leaves none ticked, OptionCheckBox19 is ticked again. Re-ticking raises
			// Checked, which has no handler here, so there is no recursion.
			if (this.OptionCheckBox19.IsChecked != true && this.OptionCheckBox20.IsChecked != true && this.ArchiveCheck.IsChecked != true)
			{
				this.OptionCheckBox19.IsChecked = true;
			}
		}
		private void OnLimitByAgeChanged(object sender, RoutedEventArgs e)
		{
			if (this.LimitByAgeCheck.IsChecked == true)
			{
				this.AgeLimitCheck.IsEnabled = true;
				return;
			}
			this.AgeLimitCheck.IsEnabled = false;
			// Dependent box is both disabled and cleared, so a disabled option can never stay
			// ticked. Re-enabling leaves it unticked; the saved value is not restored. The same
			// rule applies in OnAdvancedToggleChanged and OnLimitByRatioChanged.
			this.AgeLimitCheck.IsChecked = false;
		}
		private void OnAdvancedToggleChanged(object sender, RoutedEventArgs e)
		{
			if (this.OptionCheckBox18.IsChecked == true)
			{
				this.AdvancedOptionsCheck.IsEnabled = true;
				return;
			}
			this.AdvancedOptionsCheck.IsEnabled = false;
			this.AdvancedOptionsCheck.IsChecked = false;
		}
		private void OnLimitByRatioChanged(object sender, RoutedEventArgs e)
		{
			if (this.LimitByRatioCheck.IsChecked == true)
			{
				this.RatioLimitCheck.IsEnabled = true;
				return;
			}
			this.RatioLimitCheck.IsEnabled = false;
			this.RatioLimitCheck.IsChecked = false;
		}
		private void OnRemoveTorrentsChanged(object sender, RoutedEventArgs e)
		{
			if (this.RemoveTorrentsCheck.IsChecked == true)
			{
				this.RemoveThresholdTextBox.IsEnabled = true;
				// Ticking again reloads the saved threshold and flag from Settings, not what was
				// shown before unticking. Edits made while ticked and then unticked are lost.
				this.RemoveThresholdTextBox.Text = Settings.Default.RemoveTorrentsLessThanX.ToString();
				this.RemoveUnlessNoneLeftCheck.IsEnabled = true;
				this.RemoveUnlessNoneLeftCheck.IsChecked = Settings.Default.RemoveTorrentsLessThanXPointsUnlessNoneLeft;
				return;
			}
			this.RemoveThresholdTextBox.IsEnabled = false;
			// While disabled, the box shows a fixed decoded placeholder instead of the saved
			// threshold. Whatever reads this box on save has to cope with that text.
			this.RemoveThresholdTextBox.Text = TrackerData.DecodeString(1703544081);
			this.RemoveUnlessNoneLeftCheck.IsEnabled = false;
			this.RemoveUnlessNoneLeftCheck.IsChecked = false;
		}
		private void OnKeywordFilterChanged(object sender, RoutedEventArgs e)
		{
			if (this.ShowAllCheckBox.IsChecked == true)
			{
				this.FilterKeywordsTextBox.IsEnabled = true;
				// Reloads the saved keyword list whenever ShowAllCheckBox is ticked, so the
				// placeholder set in the unchecked branch never stays in the box.
				this.FilterKeywordsTextBox.Text = Settings.Default.FilterKeywords;
				this.KeywordMatchCheck.IsEnabled = true;
				return;
			}
			this.FilterKeywordsTextBox.IsEnabled = false;
			this.FilterKeywordsTextBox.Text = TrackerData.DecodeString3(361327468);
			this.KeywordMatchCheck.IsEnabled = false;
			// KeywordMatchCheck is not restored on re-enable, unlike the keyword text, so it stays
			// cleared until ticked again by hand.
			this.KeywordMatchCheck.IsChecked = false;
		}
		private void OnEnableHelpChanged(object sender, RoutedEventArgs e)
		{
			if (this.EnableHelpCheck.IsChecked == true)
			{
				// Re-enabling only makes KeywordFilterCheck tickable again. The interval box stays
				// disabled until KeywordFilterCheck itself is ticked, and OnKeywordCheckChanged
				// then reloads the saved interval.
				this.KeywordFilterCheck.IsEnabled = true;
				return;
			}
			this.KeywordFilterCheck.IsEnabled = false;
			this.KeywordFilterCheck.IsChecked = false;
			this.CheckForDefinitionUpdatesEveryXDaysBox.IsEnabled = false;
			// Clearing KeywordFilterCheck above also fires OnKeywordCheckChanged, which disables
			// this box and sets its text; these two lines then set the text again with a different
			// decoded string, so this value is the one that remains.
			this.CheckForDefinitionUpdatesEveryXDaysBox.Text = TrackerData.DecryptString4(481312062);
		}
		private void OnKeywordCheckChanged(object sender, RoutedEventArgs e)
		{
			if (this.KeywordFilterCheck.IsChecked == true)
			{
				this.CheckForDefinitionUpdatesEveryXDaysBox.IsEnabled = true;
				this.CheckForDefinitionUpdatesEveryXDaysBox.Text = Settings.Default.CheckForDefinitionUpdatesEveryXDays.ToString();
				return;
			}
			this.CheckForDefinitionUpdatesEveryXDaysBox.IsEnabled = false;
			this.CheckForDefinitionUpdatesEveryXDaysBox.Text = TrackerData.DecodeString6(2142989985);
		}
	}
}
