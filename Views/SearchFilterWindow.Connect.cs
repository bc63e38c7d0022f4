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
        internal System.Windows.Controls.CheckBox QueueRoverCheckBox;
        internal System.Windows.Controls.CheckBox AddToTopCheckBox;
        internal System.Windows.Controls.ComboBox RoverCategoryComboBox;
        internal System.Windows.Controls.TextBlock ResolutionLabel;
        internal System.Windows.Controls.ComboBox ResolutionComboBox;
        internal System.Windows.Controls.ComboBox HowOftenComboBox;
        internal System.Windows.Controls.StackPanel DateFromPanel;
        internal Microsoft.Windows.Controls.DatePicker NextExpectedDatePicker;
        internal System.Windows.Controls.GroupBox SeasonEpisodeGroup;
        internal System.Windows.Controls.TextBox SeasonTextBox;
        internal System.Windows.Controls.TextBox EpisodeTextBox;
        internal System.Windows.Controls.GroupBox DailyScheduleGroup;
        internal Microsoft.Windows.Controls.DatePicker EpisodeDatePicker;
        internal System.Windows.Controls.StackPanel DailyDaysPanel;
        internal System.Windows.Controls.CheckBox SundayCheckBox;
        internal System.Windows.Controls.CheckBox MondayCheckBox;
        internal System.Windows.Controls.CheckBox TuesdayCheckBox;
        internal System.Windows.Controls.CheckBox WednesdayCheckBox;
        internal System.Windows.Controls.CheckBox ThursdayCheckBox;
        internal System.Windows.Controls.CheckBox FridayCheckBox;
        internal System.Windows.Controls.CheckBox SaturdayCheckBox;
        internal System.Windows.Controls.ComboBox ActionComboBox;
        internal System.Windows.Controls.CheckBox AutoActionLimitCheckBox;
        internal System.Windows.Controls.TextBlock ManualActionLimitLabel;
        internal System.Windows.Controls.TextBox ManualActionLimitTextBox;
        internal System.Windows.Controls.TextBlock ManualActionLimitHintTextBlock;
        internal System.Windows.Controls.CheckBox DownloadAllCheckBox;
        internal System.Windows.Controls.CheckBox DontStopCheckBox;
        internal System.Windows.Controls.StackPanel SitePanel;
        internal System.Windows.Controls.Grid OnceFormatsGrid;
        internal System.Windows.Controls.StackPanel OnceFormatsPanel;
        internal System.Windows.Controls.Grid DailyFormatsGrid;
        internal System.Windows.Controls.StackPanel DailyFormatsPanel;
        internal System.Windows.Controls.Grid WeeklyFormatsGrid;
        internal System.Windows.Controls.StackPanel WeeklyFormatsPanel;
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
            this.QueueRoverCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 5:
            this.AddToTopCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 6:
            this.RoverCategoryComboBox = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 7:
            this.ResolutionLabel = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 8:
            this.ResolutionComboBox = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 9:
            this.HowOftenComboBox = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 10:
            this.DateFromPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 11:
            this.NextExpectedDatePicker = ((Microsoft.Windows.Controls.DatePicker)(target));
            return;
            case 12:
            this.SeasonEpisodeGroup = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 13:
            this.SeasonTextBox = ((System.Windows.Controls.TextBox)(target));
            this.SeasonTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnNumericTextChanged);
            return;
            case 14:
            this.EpisodeTextBox = ((System.Windows.Controls.TextBox)(target));
            this.EpisodeTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnNumericTextChanged);
            return;
            case 15:
            this.DailyScheduleGroup = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 16:
            this.EpisodeDatePicker = ((Microsoft.Windows.Controls.DatePicker)(target));
            return;
            case 17:
            this.DailyDaysPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 18:
            this.SundayCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 19:
            this.MondayCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 20:
            this.TuesdayCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 21:
            this.WednesdayCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 22:
            this.ThursdayCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 23:
            this.FridayCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 24:
            this.SaturdayCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 25:
            this.ActionComboBox = ((System.Windows.Controls.ComboBox)(target));
            return;
            case 26:
            this.AutoActionLimitCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 27:
            this.ManualActionLimitLabel = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 28:
            this.ManualActionLimitTextBox = ((System.Windows.Controls.TextBox)(target));
            this.ManualActionLimitTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnNumericTextChanged);
            this.ManualActionLimitTextBox.LostFocus += new System.Windows.RoutedEventHandler(this.OnManualActionLimitLostFocus);
            return;
            case 29:
            this.ManualActionLimitHintTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 30:
            this.DownloadAllCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 31:
            this.DontStopCheckBox = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 32:
            this.SitePanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 33:
            this.OnceFormatsGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 34:
            this.OnceFormatsPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 35:
            this.DailyFormatsGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 36:
            this.DailyFormatsPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 37:
            this.WeeklyFormatsGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 38:
            this.WeeklyFormatsPanel = ((System.Windows.Controls.StackPanel)(target));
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
        
        private void EnableControlStateUpdates() {
            if (Views.DoubleToStringConverter.GetCurrentApplication(802, 828) == null) {
                return;
            }
            if (Views.SubscriptionWindow.GetMainWindow(Views.DoubleToStringConverter.GetCurrentApplication(789, 779), 68, 118) == null) {
                return;
            }
            this.contentLoaded = true;
            UpdateControlState();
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
