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
                    this.AllFormatsCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 2:
                    this.MinimizeToTrayCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 3:
                    this.BooksCheckBox = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 4:
                    this.MovieCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 5:
                    this.CloseToTrayCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 6:
                    this.EnableLoggingCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 7:
                    this.CheckUpdatesCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 8:
                    this.AdultCheckBox = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 9:
                    this.DarkThemeCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 10:
                    this.OptionCheckBox09 = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 11:
                    this.DubCheck = ((System.Windows.Controls.CheckBox)(target));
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
                    this.ShowLeechersCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 16:
                    this.ApplyButton = ((System.Windows.Controls.Button)(target));
                    break;
                case 17:
                    this.ConfirmDeleteCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 18:
                    this.ApplyButton2 = ((System.Windows.Controls.Button)(target));
                    break;
                case 19:
                    this.LanguageCombo = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 20:
                    this.EnableFiltersCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 21:
                    this.FilterByKeywordCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 22:
                    this.ExactMatchCheckBox = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 23:
                    this.OptionCheckBox15 = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 24:
                    this.CaseSensitiveCheckBox = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 25:
                    this.DownloadNewCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 26:
                    this.HiddenCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 27:
                    this.LockedCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 28:
                    this.LimitByAgeCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 29:
                    this.AgeLimitCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 30:
                    this.OptionCheckBox18 = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 31:
                    this.AdvancedOptionsCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 32:
                    this.OptionCheckBox19 = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 33:
                    this.OptionCheckBox20 = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 34:
                    this.ArchiveCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 35:
                    this.FileOptionsPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 36:
                    this.ShowHiddenCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 37:
                    this.ShowSystemCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 38:
                    this.DurationLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 39:
                    this.DurationCombo = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 40:
                    this.LanguageComboBox = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 41:
                    this.MinSizeLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 42:
                    this.AutoActionManualPointLimitQuickBox = ((System.Windows.Controls.TextBox)(target));
                    this.AutoActionManualPointLimitQuickBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnPathTextChanged);
                    this.AutoActionManualPointLimitQuickBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 43:
                    this.HintTextBlock = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 44:
                    this.ExcludeCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 45:
                    this.IncludeCheck = ((System.Windows.Controls.CheckBox)(target));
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
                    this.NotifyCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 50:
                    this.LogCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 51:
                    this.LogLevelCombo = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 52:
                    this.LogLevelLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 53:
                    this.LogTargetCombo = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 54:
                    this.SelectorComboBox = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 55:
                    this.FontCombo = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 56:
                    this.WordWrapCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 57:
                    this.AutoActionManualPointLimitBox = ((System.Windows.Controls.TextBox)(target));
                    this.AutoActionManualPointLimitBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnPathTextChanged);
                    this.AutoActionManualPointLimitBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 58:
                    this.MaxSizeLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 59:
                    this.CompactCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 60:
                    this.TrayIconCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 61:
                    this.SourcesPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 62:
                    this.FirstFormatPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 63:
                    this.ColorPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 64:
                    this.LayoutPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 65:
                    this.NewLessThanXHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.NewLessThanXHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnPathTextChanged);
                    this.NewLessThanXHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 66:
                    this.CurrentLessThanXHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.CurrentLessThanXHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnPathTextChanged);
                    this.CurrentLessThanXHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 67:
                    this.LateLessThanXHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.LateLessThanXHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnPathTextChanged);
                    this.LateLessThanXHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 68:
                    this.BackgroundColorPicker = ((Xceed.Wpf.Toolkit.ColorPicker)(target));
                    break;
                case 69:
                    this.ForegroundColorPicker = ((Xceed.Wpf.Toolkit.ColorPicker)(target));
                    break;
                case 70:
                    this.AccentColorPicker = ((Xceed.Wpf.Toolkit.ColorPicker)(target));
                    break;
                case 71:
                    this.HeaderColorPicker = ((Xceed.Wpf.Toolkit.ColorPicker)(target));
                    break;
                case 72:
                    this.BorderColorPicker = ((Xceed.Wpf.Toolkit.ColorPicker)(target));
                    break;
                case 73:
                    this.SelectionColorPicker = ((Xceed.Wpf.Toolkit.ColorPicker)(target));
                    break;
                case 74:
                    this.FontSizeTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.FontSizeTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFilterTextChanged);
                    this.FontSizeTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 75:
                    this.CurrentSearchEveryXHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.CurrentSearchEveryXHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFilterTextChanged);
                    this.CurrentSearchEveryXHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 76:
                    this.LateSearchEveryXHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.LateSearchEveryXHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFilterTextChanged);
                    this.LateSearchEveryXHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 77:
                    this.PaddingTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.PaddingTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFilterTextChanged);
                    this.PaddingTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 78:
                    this.FinishedSearchEveryXHoursBox = ((System.Windows.Controls.TextBox)(target));
                    this.FinishedSearchEveryXHoursBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnFilterTextChanged);
                    this.FinishedSearchEveryXHoursBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 79:
                    this.PassLimitBox = ((System.Windows.Controls.TextBox)(target));
                    this.PassLimitBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnPathTextChanged);
                    this.PassLimitBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 80:
                    this.PortTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.PortTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnPathTextChanged);
                    this.PortTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 81:
                    this.HostTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.HostTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnPathTextChanged);
                    this.HostTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 82:
                    this.ApiKeyTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.ApiKeyTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnPathTextChanged);
                    this.ApiKeyTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 83:
                    this.DownloadTimeoutAddSecondsBox = ((System.Windows.Controls.TextBox)(target));
                    this.DownloadTimeoutAddSecondsBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnPathTextChanged);
                    this.DownloadTimeoutAddSecondsBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 84:
                    this.LimitByRatioCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 85:
                    this.RatioLimitCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 86:
                    this.RemoveTorrentsCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 87:
                    this.RemoveThresholdTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.RemoveThresholdTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnPathTextChanged);
                    this.RemoveThresholdTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 88:
                    this.RemoveUnlessNoneLeftCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 89:
                    this.ShowTooltipsCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 90:
                    this.ShowAllCheckBox = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 91:
                    this.KeywordMatchCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 92:
                    this.FilterKeywordsTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.FilterKeywordsTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnNameTextChanged);
                    break;
                case 93:
                    this.BrowserComboBox = ((System.Windows.Controls.ComboBox)(target));
                    this.BrowserComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.OnBrowserChanged);
                    break;
                case 94:
                    this.PrivateModeCheckBox = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 95:
                    this.StatusIcon = ((System.Windows.Controls.Image)(target));
                    break;
                case 96:
                    this.StatusText = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 97:
                    this.StatusGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 98:
                    this.StatusInput = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 99:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnChromeValidateClick);
                    break;
                case 100:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnChromeBrowseClick);
                    break;
                case 101:
                    this.HelpIcon = ((System.Windows.Controls.Image)(target));
                    break;
                case 102:
                    this.FirstHelpLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 103:
                    this.FirstHelpGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 104:
                    this.FirstHelpTextBox = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 105:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnFirefoxValidateClick);
                    break;
                case 106:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnFirefoxBrowseClick);
                    break;
                case 107:
                    this.FirstHelpIcon = ((System.Windows.Controls.Image)(target));
                    break;
                case 108:
                    this.SecondHelpLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 109:
                    this.SecondHelpGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 110:
                    this.SecondHelpTextBox = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 111:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnOperaValidateClick);
                    break;
                case 112:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnOperaBrowseClick);
                    break;
                case 113:
                    this.SecondHelpIcon = ((System.Windows.Controls.Image)(target));
                    break;
                case 114:
                    this.ThirdHelpLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 115:
                    this.ThirdHelpGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 116:
                    this.ThirdHelpTextBox = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 117:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnIeValidateClick);
                    break;
                case 118:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnIeBrowseClick);
                    break;
                case 119:
                    this.ThirdHelpIcon = ((System.Windows.Controls.Image)(target));
                    break;
                case 120:
                    this.FourthHelpLabel = ((System.Windows.Controls.TextBlock)(target));
                    break;
                case 121:
                    this.FourthHelpGrid = ((System.Windows.Controls.Grid)(target));
                    break;
                case 122:
                    this.FourthHelpTextBox = ((System.Windows.Controls.TextBox)(target));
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
                    this.AutoUpdateToggle = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 127:
                    this.AutoUpdateCheckBox = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 128:
                    this.CompactHelpCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 129:
                    this.CheckForAppUpdatesEveryXDaysBox = ((System.Windows.Controls.TextBox)(target));
                    this.CheckForAppUpdatesEveryXDaysBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnPathTextChanged);
                    this.CheckForAppUpdatesEveryXDaysBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 130:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnShowSearchDialogClicked);
                    break;
                case 131:
                    this.EnableHelpCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 132:
                    this.KeywordFilterCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 133:
                    this.CheckForDefinitionUpdatesEveryXDaysBox = ((System.Windows.Controls.TextBox)(target));
                    this.CheckForDefinitionUpdatesEveryXDaysBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnPathTextChanged);
                    this.CheckForDefinitionUpdatesEveryXDaysBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 134:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnShowSettingsDialogClicked);
                    break;
                case 135:
                    this.KeywordScopeCombo = ((System.Windows.Controls.ComboBox)(target));
                    break;
                case 136:
                    this.KeywordListTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.KeywordListTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnPathTextChanged);
                    this.KeywordListTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnTextBoxesLoaded);
                    break;
                case 137:
                    this.CaseSensitiveCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 138:
                    this.WholeWordCheck = ((System.Windows.Controls.CheckBox)(target));
                    break;
                case 139:
                    this.ExcludeTextBox = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 140:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnPathRefreshClicked);
                    break;
                case 141:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnShiftConfirmClick);
                    break;
                case 142:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnSelectAllClick);
                    break;
                case 143:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnDeselectAllClick);
                    break;
                case 144:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnHelpClick);
                    break;
                default:
                    this.keywordsLoaded = true;
                    break;
            }
        }
        
        private void QueueRefresh()
        {
            if (DoubleToStringConverter.GetCurrentApplication(561, 559) != null)
            {
                IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(837, 859), 966, 977).BeginInvoke(new Action(delegate
                                                {
                                                    RunValidation();
                                                }), null);
            }
        }
        
        private void RunValidation()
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
