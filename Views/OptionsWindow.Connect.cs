#region 使用指令

using System;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using Ookii.Dialogs.Wpf;
using TaskDialog = Ookii.Dialogs.Wpf.TaskDialog;

#endregion

namespace Views
{
    public partial class OptionsWindow : SizeRestoringWindow, System.Windows.Markup.IComponentConnector
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.SaveOnCloseCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 2:
                    this.SaveOnRoverCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 3:
                    this.SaveOnSearchCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 4:
                    this.SaveOnTorrentCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 5:
                    this.MinimizeToTrayCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 6:
                    this.CloseToTrayCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 7:
                    this.AlwaysShowTrayCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 8:
                    this.SingleClickTrayToOpenCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 9:
                    this.ShowRoversFileInTooltipCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 10:
                    this.OptionCheckBox09 = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 11:
                    this.ShowBalloonNotificationsCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 12:
                    this.FirstComboBox = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 13:
                    this.SecondComboBox = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 14:
                    this.OptionCheckBox11 = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 15:
                    this.ShowQuickStartCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 16:
                    this.ShowQuickStartButton = ((System.Windows.Controls.Button)(target));
                    break;
                case 17:
                    this.ShowGettingPreparedCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 18:
                    this.ShowGettingPreparedButton = ((System.Windows.Controls.Button)(target));
                    break;
                case 19:
                    this.TelraRixOpenCombo = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 20:
                    this.StartWithWindowsCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 21:
                    this.ConfirmOnExitCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 22:
                    this.ConfirmOnDeleteRoverCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 23:
                    this.OptionCheckBox15 = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 24:
                    this.ConfirmOnUnfinishTorrentCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 25:
                    this.ShowRoversFileInTitleCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 26:
                    this.ShowSearchInTitleCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 27:
                    this.MultiSelectFiltersWOModifiersCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 28:
                    this.HighlightTorrentsCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 29:
                    this.HighlightTorrentsWeightedCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 30:
                    this.OptionCheckBox18 = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 31:
                    this.HighlightFilesWeightedCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 32:
                    this.OptionCheckBox19 = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 33:
                    this.OptionCheckBox20 = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 34:
                    this.ShowQuickLinkInJumpListCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 35:
                    this.FileOptionsPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 36:
                    this.QueueRoverQuickCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 37:
                    this.AddToTopQuickCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 38:
                    this.DurationLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 39:
                    this.ResolutionQuickCombo = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 40:
                    this.ActionQuickCombo = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 41:
                    this.MinSizeLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 42:
                    this.AutoActionManualPointLimitQuickBox = ((System.Windows.Controls.TextBox)(target));
                    this.AutoActionManualPointLimitQuickBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnIntegerTextChanged);
                    this.AutoActionManualPointLimitQuickBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 43:
                    this.HintTextBlock = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 44:
                    this.DownloadAllQuickCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 45:
                    this.DontStopQuickCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 46:
                    this.OptionsPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 47:
                    this.FourthFormatPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 48:
                    this.CategoriesPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 49:
                    this.QueueRoverCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 50:
                    this.AddToTopCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 51:
                    this.LabelCombo = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 52:
                    this.LogLevelLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 53:
                    this.ResolutionCombo = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 54:
                    this.SelectorComboBox = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 55:
                    this.ActionCombo = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 56:
                    this.AutoGenerateAutoActionPointLimitCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 57:
                    this.AutoActionManualPointLimitBox = ((System.Windows.Controls.TextBox)(target));
                    this.AutoActionManualPointLimitBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnIntegerTextChanged);
                    this.AutoActionManualPointLimitBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 58:
                    this.PointLimitHintText = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 59:
                    this.DownloadAllCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 60:
                    this.DontStopCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 61:
                    this.SourcesPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 62:
                    this.FirstFormatPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 63:
                    this.DailyFormatPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 64:
                    this.OnceFormatPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 65:
                    this.NewLessThanXHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.NewLessThanXHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnIntegerTextChanged);
                    this.NewLessThanXHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 66:
                    this.CurrentLessThanXHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.CurrentLessThanXHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnIntegerTextChanged);
                    this.CurrentLessThanXHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 67:
                    this.LateLessThanXHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.LateLessThanXHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnIntegerTextChanged);
                    this.LateLessThanXHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 68:
                    this.WaitingColorPicker = ((Xceed.Wpf.Toolkit.ColorPicker)(target));
                    break;
                case 69:
                    this.NewColorPicker = ((Xceed.Wpf.Toolkit.ColorPicker)(target));
                    break;
                case 70:
                    this.CurrentColorPicker = ((Xceed.Wpf.Toolkit.ColorPicker)(target));
                    break;
                case 71:
                    this.LateColorPicker = ((Xceed.Wpf.Toolkit.ColorPicker)(target));
                    break;
                case 72:
                    this.VeryLateColorPicker = ((Xceed.Wpf.Toolkit.ColorPicker)(target));
                    break;
                case 73:
                    this.FinishedColorPicker = ((Xceed.Wpf.Toolkit.ColorPicker)(target));
                    break;
                case 74:
                    this.NewSearchEveryXHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.NewSearchEveryXHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnDecimalTextChanged);
                    this.NewSearchEveryXHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 75:
                    this.CurrentSearchEveryXHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.CurrentSearchEveryXHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnDecimalTextChanged);
                    this.CurrentSearchEveryXHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 76:
                    this.LateSearchEveryXHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.LateSearchEveryXHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnDecimalTextChanged);
                    this.LateSearchEveryXHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 77:
                    this.VeryLateSearchEveryXHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.VeryLateSearchEveryXHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnDecimalTextChanged);
                    this.VeryLateSearchEveryXHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 78:
                    this.FinishedSearchEveryXHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.FinishedSearchEveryXHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnDecimalTextChanged);
                    this.FinishedSearchEveryXHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 79:
                    this.PassLimitBox = ((System.Windows.Controls.TextBox)(target));
                    this.PassLimitBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnIntegerTextChanged);
                    this.PassLimitBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 80:
                    this.SearchTimeoutBox = ((System.Windows.Controls.TextBox)(target));
                    this.SearchTimeoutBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnIntegerTextChanged);
                    this.SearchTimeoutBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 81:
                    this.SearchTimeoutAddSecondsBox = ((System.Windows.Controls.TextBox)(target));
                    this.SearchTimeoutAddSecondsBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnIntegerTextChanged);
                    this.SearchTimeoutAddSecondsBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 82:
                    this.DownloadTimeoutBox = ((System.Windows.Controls.TextBox)(target));
                    this.DownloadTimeoutBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnIntegerTextChanged);
                    this.DownloadTimeoutBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 83:
                    this.DownloadTimeoutAddSecondsBox = ((System.Windows.Controls.TextBox)(target));
                    this.DownloadTimeoutAddSecondsBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnIntegerTextChanged);
                    this.DownloadTimeoutAddSecondsBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 84:
                    this.HidePeerlessTorrentsCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 85:
                    this.HideSeedlessTorrentsCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 86:
                    this.RemoveTorrentsCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 87:
                    this.RemoveThresholdTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.RemoveThresholdTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnIntegerTextChanged);
                    this.RemoveThresholdTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 88:
                    this.RemoveUnlessNoneLeftCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 89:
                    this.FilterPornCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 90:
                    this.FilterTitlesCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 91:
                    this.FilterFileNamesCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 92:
                    this.FilterKeywordsTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.FilterKeywordsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFilterKeywordsTextChanged);
                    break;
                case 93:
                    this.BrowserComboBox = ((System.Windows.Controls.ComboBox)(target));
                    this.BrowserComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnBrowserChanged);
                    break;
                case 94:
                    this.PrivateModeCheckBox = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 95:
                    this.ChromeIcon = ((System.Windows.Controls.Image)(target));
                    break;
                case 96:
                    this.ChromeLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 97:
                    this.StatusGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 98:
                    this.ChromePathBox = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 99:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnChromeValidateClick);
                    break;
                case 100:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnChromeBrowseClick);
                    break;
                case 101:
                    this.FirefoxIcon = ((System.Windows.Controls.Image)(target));
                    break;
                case 102:
                    this.FirefoxLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 103:
                    this.FirstHelpGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 104:
                    this.FirefoxPathBox = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 105:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnFirefoxValidateClick);
                    break;
                case 106:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnFirefoxBrowseClick);
                    break;
                case 107:
                    this.OperaIcon = ((System.Windows.Controls.Image)(target));
                    break;
                case 108:
                    this.OperaLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 109:
                    this.SecondHelpGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 110:
                    this.OperaPathBox = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 111:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnOperaValidateClick);
                    break;
                case 112:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnOperaBrowseClick);
                    break;
                case 113:
                    this.IeIcon = ((System.Windows.Controls.Image)(target));
                    break;
                case 114:
                    this.IeLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 115:
                    this.ThirdHelpGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 116:
                    this.IePathBox = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 117:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnIeValidateClick);
                    break;
                case 118:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnIeBrowseClick);
                    break;
                case 119:
                    this.SafariIcon = ((System.Windows.Controls.Image)(target));
                    break;
                case 120:
                    this.SafariLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 121:
                    this.FourthHelpGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 122:
                    this.SafariPathBox = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 123:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnSafariValidateClick);
                    break;
                case 124:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnSafariBrowseClick);
                    break;
                case 125:
                    this.HelpPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 126:
                    this.CheckForStableVersionsCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 127:
                    this.CheckForBetaVersionsCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 128:
                    this.CheckForAppUpdatesOnScheduleCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 129:
                    this.CheckForAppUpdatesEveryXDaysBox = ((System.Windows.Controls.TextBox)(target));
                    this.CheckForAppUpdatesEveryXDaysBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnIntegerTextChanged);
                    this.CheckForAppUpdatesEveryXDaysBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 130:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnCheckAppUpdatesNowClick);
                    break;
                case 131:
                    this.CheckForDefinitionUpdatesCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 132:
                    this.CheckForDefinitionUpdatesOnScheduleCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 133:
                    this.CheckForDefinitionUpdatesEveryXDaysBox = ((System.Windows.Controls.TextBox)(target));
                    this.CheckForDefinitionUpdatesEveryXDaysBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnIntegerTextChanged);
                    this.CheckForDefinitionUpdatesEveryXDaysBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 134:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnCheckDefinitionUpdatesNowClick);
                    break;
                case 135:
                    this.ProxyCombo = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 136:
                    this.MinManualActionLimitBox = ((System.Windows.Controls.TextBox)(target));
                    this.MinManualActionLimitBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnIntegerTextChanged);
                    this.MinManualActionLimitBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnNumberBoxLostFocus);
                    break;
                case 137:
                    this.AutoOpenDownloadedTorrentsCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 138:
                    this.BanTorrentBidirectionalCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 139:
                    this.DownloadDirectoryBox = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 140:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnDownloadFolderBrowseClick);
                    break;
                case 141:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnShiftConfirmClick);
                    break;
                case 142:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnOptionsOkClick);
                    break;
                case 143:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnOptionsApplyClick);
                    break;
                case 144:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnOptionsCancelClick);
                    break;
                default:
                    this.componentLoaded = true;
                    break;
            }
        }
        
        private void QueueRefresh()
        {
            if (DoubleToStringConverter.GetCurrentApplication(561, 559) != null)
            {
                IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(837, 859), 966, 977).BeginInvoke(new Action(delegate
                                                {
                                                    SaveDefinitionsAndSettings();
                                                }), null);
            }
        }
        
        private void SaveDefinitionsAndSettings()
        {
            if (DoubleToStringConverter.GetCurrentApplication(560, 558) != null)
            {
                if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(757, 747), 373, 327) != null)
                {
                    ((MainWindow2)(SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(623, 625), 469, 487))).SaveDefinitions(true);
                    LoadSettingsControls();
                    SaveSettings(false);
                    MessageWindow.Show(this, TelraRix.TrackerData.DecodeString5(30271776), TelraRix.TrackerData.DecodeString2(306486747), MessageBoxImage.Information, null, null, null, null, null, false);
                }
            }
        }

        internal static void AddClickHandler(System.Windows.Controls.Primitives.ButtonBase button, RoutedEventHandler handler, int key1, int key2)
        {
            button.Click += handler;
        }

        internal static System.Security.Cryptography.ICryptoTransform CreateEncryptorTransform(System.Security.Cryptography.SymmetricAlgorithm algorithm, byte[] key, byte[] iv, int key1, int key2)
        {
            return algorithm.CreateEncryptor(key, iv);
        }

        internal static double GetTotalDays(ref TimeSpan span, int key1, int key2)
        {
            return span.TotalDays;
        }

        internal static MessageBoxResult ShowMessage(System.Windows.Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, int key1, int key2)
        {
            return System.Windows.MessageBox.Show(owner, text, caption, button, icon, defaultResult);
        }

        internal static bool IsInfinitePositive(double value, int key1, int key2)
        {
            return double.IsPositiveInfinity(value);
        }

        internal static void SetContent(ContentPresenter presenter, object content, int key1, int key2)
        {
            presenter.Content = content;
        }
    }
}
