namespace Views {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using TelraRix.Definition;
    
    
    public partial class SearchFilterWindow : Views.MainWindow5, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.StackPanel RootPanel;
        internal System.Windows.Controls.Grid MainGrid;
        internal System.Windows.Controls.TextBox QueryTextBox;
        internal System.Windows.Controls.CheckBox SeedOptionCheckBox;
        internal System.Windows.Controls.CheckBox AllCategoriesCheckBox;
        internal System.Windows.Controls.ComboBox SiteComboBox;
        internal System.Windows.Controls.TextBlock SiteLabel;
        internal System.Windows.Controls.ComboBox SortComboBox;
        internal System.Windows.Controls.ComboBox OrderComboBox;
        internal System.Windows.Controls.StackPanel DateFromPanel;
        internal Microsoft.Windows.Controls.DatePicker startDatePicker;
        internal System.Windows.Controls.GroupBox dateGroup;
        internal System.Windows.Controls.TextBox MinSizeTextBox;
        internal System.Windows.Controls.TextBox MaxSizeTextBox;
        internal System.Windows.Controls.GroupBox DateToGroup;
        internal Microsoft.Windows.Controls.DatePicker endDatePicker;
        internal System.Windows.Controls.StackPanel DateToPanel;
        internal System.Windows.Controls.CheckBox IncludeVideoCheckBox;
        internal System.Windows.Controls.CheckBox IncludeAudioCheckBox;
        internal System.Windows.Controls.CheckBox EpisodeCheckBox;
        internal System.Windows.Controls.CheckBox IncludeGamesCheckBox;
        internal System.Windows.Controls.CheckBox IncludeAppsCheckBox;
        internal System.Windows.Controls.CheckBox IncludeOtherCheckBox;
        internal System.Windows.Controls.CheckBox SafeOnlyCheckBox;
        internal System.Windows.Controls.ComboBox LanguageComboBox;
        internal System.Windows.Controls.CheckBox DubbedCheckBox;
        internal System.Windows.Controls.TextBlock ResultCountLabel;
        internal System.Windows.Controls.TextBox NameTextBox;
        internal System.Windows.Controls.TextBlock StatusTextBlock;
        internal System.Windows.Controls.CheckBox VerifiedOnlyCheckBox;
        internal System.Windows.Controls.CheckBox TrustedOnlyCheckBox;
        internal System.Windows.Controls.StackPanel FilterPanel;
        internal System.Windows.Controls.Grid FilterGrid;
        internal System.Windows.Controls.StackPanel MoviePanel;
        internal System.Windows.Controls.Grid ResultsGrid;
        internal System.Windows.Controls.StackPanel ButtonPanel;
        internal System.Windows.Controls.Grid FooterGrid;
        internal System.Windows.Controls.StackPanel EpisodePanel;
        internal System.Windows.Controls.Button ApplyButton;
        internal System.Windows.Controls.Button CancelButton;
        private bool contentLoaded2;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.RootPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 2:
            this.MainGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.QueryTextBox = ((System.Windows.Controls.TextBox)(target));
            return;
            case 4:
            this.SeedOptionCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 5:
            this.AllCategoriesCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 6:
            this.SiteComboBox = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 7:
            this.SiteLabel = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 8:
            this.SortComboBox = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 9:
            this.OrderComboBox = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 10:
            this.DateFromPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 11:
            this.startDatePicker = ((Microsoft.Windows.Controls.DatePicker)(target));
            return;
            case 12:
            this.dateGroup = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 13:
            this.MinSizeTextBox = ((System.Windows.Controls.TextBox)(target));
            this.MinSizeTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnSearchTextChanged);
            return;
            case 14:
            this.MaxSizeTextBox = ((System.Windows.Controls.TextBox)(target));
            this.MaxSizeTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnSearchTextChanged);
            return;
            case 15:
            this.DateToGroup = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 16:
            this.endDatePicker = ((Microsoft.Windows.Controls.DatePicker)(target));
            return;
            case 17:
            this.DateToPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 18:
            this.IncludeVideoCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 19:
            this.IncludeAudioCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 20:
            this.EpisodeCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 21:
            this.IncludeGamesCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 22:
            this.IncludeAppsCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 23:
            this.IncludeOtherCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 24:
            this.SafeOnlyCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 25:
            this.LanguageComboBox = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 26:
            this.DubbedCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 27:
            this.ResultCountLabel = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 28:
            this.NameTextBox = ((System.Windows.Controls.TextBox)(target));
            this.NameTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnSearchTextChanged);
            this.NameTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnPointLimitLoaded);
            return;
            case 29:
            this.StatusTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 30:
            this.VerifiedOnlyCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 31:
            this.TrustedOnlyCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 32:
            this.FilterPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 33:
            this.FilterGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 34:
            this.MoviePanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 35:
            this.ResultsGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 36:
            this.ButtonPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 37:
            this.FooterGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 38:
            this.EpisodePanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 39:
            this.ApplyButton = ((System.Windows.Controls.Button)(target));
            this.ApplyButton.Click += new System.Windows.RoutedEventHandler(this.OnSaveClick);
            return;
            case 40:
            this.CancelButton = ((System.Windows.Controls.Button)(target));
            this.CancelButton.Click += new System.Windows.RoutedEventHandler(this.OnCloseClicked);
            return;
            }
            this.contentLoaded2 = true;
        }
        
        private void CheckDefinitionLoaded() {
            if (Views.DoubleToStringConverter.GetCurrentApplication(802, 828) == null) {
                return;
            }
            if (Views.SubscriptionWindow.GetMainWindow(Views.DoubleToStringConverter.GetCurrentApplication(789, 779), 68, 118) == null) {
                return;
            }
            this.contentLoaded = true;
            UpdateFilterState();
        }
        
        internal static string GetAssemblyLocation(System.Reflection.Assembly assembly, int key1, int key2) {
            return assembly.Location;
        }
        
        internal static System.DateTime AddMinutesToDate(ref System.DateTime date, double minutes, int key1, int key2) {
            return date.AddMinutes(minutes);
        }
        
        internal static System.Xml.XmlDeclaration CreateXmlHeader(System.Xml.XmlDocument document, string version, string encoding, string standalone, int key1, int key2) {
            return document.CreateXmlDeclaration(version, encoding, standalone);
        }
        
        internal static int GetSelectionLength(System.Windows.Controls.TextBox textBox, int key1, int key2) {
            return textBox.SelectionLength;
        }
        
        internal static void SetMachineId(TelraRix.Definition.StartDefinitionManagerRequest request, long machineId, int key1, int key2) {
            request.MachineId = machineId;
        }
        
        internal static bool ObjectsEqual(object first, object second, int key1, int key2) {
            return first.Equals(second);
        }
        
        internal static void SetMaxWidth(Microsoft.Windows.Controls.DataGridColumn column, double maxWidth, int key1, int key2) {
            column.MaxWidth = maxWidth;
        }
        
        internal static void ClearChildren(System.Windows.Controls.UIElementCollection children, int key1, int key2) {
            children.Clear();
        }
        
        internal static void SetMethod(TelraRix.Definition.SendMessage message, string method, int key1, int key2) {
            message.Method = method;
        }
        
        internal static int GetDownloadsBeforePromotePopup(TelraRix.Definition.ConnectResponse response, int key1, int key2) {
            return response.DownloadsBeforePromotePopup;
        }
        
        internal static void SetUuid(TelraRix.Definition.GetAppVersionHistoryRequest request, string uuid, int key1, int key2) {
            request.Uuid = uuid;
        }
        
        internal static bool CanUpdateDefinitions(TelraRix.Definition.CheckForDefinitionUpdatesResponse response, int key1, int key2) {
            return response.CanUpdate;
        }
        
        internal static System.Windows.IInputElement GetFocusedControl(System.Windows.DependencyObject element, int key1, int key2) {
            return System.Windows.Input.FocusManager.GetFocusedElement(element);
        }
        
        internal static object FindResourceByKey(System.Windows.FrameworkElement element, object resourceKey, int key1, int key2) {
            return element.FindResource(resourceKey);
        }
        
        internal static System.IO.FileStream CreateFileStream(string path, int key1, int key2) {
            return System.IO.File.Create(path);
        }
        
        internal static void SetNoWindow(System.Diagnostics.ProcessStartInfo startInfo, bool createNoWindow, int key1, int key2) {
            startInfo.CreateNoWindow = createNoWindow;
        }
        
        internal static bool StartProcess(System.Diagnostics.Process process, int key1, int key2) {
            return process.Start();
        }
        
        internal static string LookupCategoryCode(TelraRix.Definition.SearchSite site, string category, int key1, int key2) {
            return site.GetCategoryCode(category);
        }
        
        internal static void AddClosingHandler(System.Windows.Window window, System.ComponentModel.CancelEventHandler handler, int key1, int key2) {
            window.Closing += handler;
        }
    }
}
