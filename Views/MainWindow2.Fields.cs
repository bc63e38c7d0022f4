/*
 * Holds the main window's state flags, timers and named control references, and its constructor
 * connects the controls, the shared application model and the application to this window's
 * handlers. In design mode the constructor stops after the first checkpoint. Otherwise
 * InitializeComponent runs before any wiring, because the wiring reads the control fields.
 * Torrent-grid column widths are saved in two steps: OnTorrentColumnWidthChanged marks a save
 * pending and attaches a mouse-up handler, then OnTorrentColumnResizeMouseUp clears the mark,
 * detaches itself and calls ScheduleTorrentColumnSave, which queues the save on the application
 * dispatcher. RefreshAllLabels recolours the six filter items from settings and re-updates every
 * rover, the selected search and every listed torrent.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using TelraRix;

namespace Views
{
	public partial class MainWindow2 : MainWindow5
	{
		/// <summary>
		/// Set by each torrent-grid column width change while IsAutoStart is true, and cleared only
		/// by OnTorrentColumnResizeMouseUp; while it is true, further width changes attach no extra
		/// mouse-up handler.
		/// </summary>
		private bool isTorrentColumnSavePending;
		private bool isRoverColumnSavePending;
		private bool isSearching;
		private bool isDirty;
		private bool showGettingPreparedNext;
		public bool AutoSearch;
		private bool isClosing;
		public int QueuedSaveCallbacks;
		public Action SaveCompleted;
		private bool isDirty2;
		private RoverData selectedRover;

		internal Grid MainGrid;
		internal Menu MainMenu;
		internal MenuItem TorrentsViewMenuItem;
		internal MenuItem SearchViewMenuItem;
		internal MenuItem StatusBarMenuItem;
		internal MenuItem LeftSidebarMenuItem;
		internal MenuItem ExitMenuItem3;
		internal MenuItem SettingsMenuItem2;
		internal Separator MenuSeparator2;
		internal MenuItem ImportMenuItem;
		internal MenuItem ExportMenuItem;
		internal MenuItem RefreshMenuItem;
		internal Grid ContentGrid2;
		internal Grid mainGrid;
		internal Grid DetailGrid;
		internal Grid DetailsGrid;
		internal MenuItem PagesPerClickMenuItem;
		internal MenuItem FilterMenuItem;
		internal MenuItem AddMenuItem;
		internal MenuItem PluginsToolbarMenuItem;
		internal MenuItem SearchProviderMenuItem;
		internal MenuItem ToolsToolbarMenuItem;
		internal MenuItem SettingsMenuItem;
		internal MenuItem TrayMenuItem;
		internal Separator menuSeparator;
		internal MenuItem AboutMenuItem;
		internal Border StatusBorder;
		internal TextBlock TitleTextBlock;
		internal ContextMenu AccountContextMenu;
		internal MenuItem DefinitionManagerMenuItem;
		internal Separator ContextSeparator;
		internal MenuItem ChangePasswordMenuItem;
		internal MenuItem LogOffMenuItem;
		internal Grid ButtonGrid;
		internal ToolBar MainToolBar;
		internal Button AddButton;
		internal Button RemoveButton;
		internal Button SearchButton;
		internal Button PrimaryButton;
		internal Button CancelButton2;
		internal Separator MenuSeparator;
		internal Button ClearButton3;
		internal Button ExitButton;
		internal ToolBar PluginsToolBar;
		internal Button FilterButton;
		internal Button SortButton;
		internal Button ColumnButton;
		internal MenuItem SearchProviderMenuItem2;
		internal ToolBar ToolsToolBar;
		internal Button ClearButton2;
		internal Button ApplyButton;
		internal Button CancelButton;
		internal TextBox SearchTextBox;
		internal ComboBox CategoryComboBox;
		internal Button QuickAddButton;
		internal Grid FooterGrid;
		internal HoverBubble HoverBubbleControl;
		internal TextBox NoteTextBox;
		internal StackPanel DownloadsPanel;
		internal TextBlock DownloadsLeftText;
		internal StackPanel ProgressPanel;
		internal Image DonateImage;
		internal Grid ContentGrid3;
		internal Grid LeftSidebarPanel;
		internal Image LogoImage;
		internal Grid ContentGrid;
		internal TextBox FilterTextBox;
		internal Button ClearFilterTextButton;
		internal Expander FilterExpander;
		internal ToggleButton FilterToggle;
		internal RadioButton MatchAllRadio;
		internal RadioButton MatchAnyRadio;
		internal ListBox RoverListBox;
		internal Expander StatusExpander;
		internal ListBox StatusListBox;
		internal Expander ActionExpander;
		internal ListBox ActionList;
		internal Expander TimingExpander;
		internal ListBox TimingListBox;
		internal FilterItem FinishedFilter;
		internal FilterItem WaitingFilter;
		internal FilterItem NewFilter;
		internal FilterItem CurrentFilter;
		internal FilterItem LateFilter;
		internal FilterItem VeryLateFilter;
		internal Expander CategoryExpander;
		internal ListBox CategoryFilterListBox;
		internal GridSplitter ColorSplitter;
		internal Grid ColorGrid;
		internal RowDefinition TopRowDefinition;
		internal RowDefinition BottomRowDefinition;
		internal Grid ActionGrid;
		internal Grid DetailsGrid2;
		internal ListBox RoverListBox2;
		internal Grid RoversGrid;
		internal Microsoft.Windows.Controls.DataGrid RoversDataGrid;
		internal Grid DataGridHost;
		internal ToolBar ButtonToolBarTop;
		internal Button RoverAddButton;
		internal Button ActionButton;
		internal Button RoverEditButton;
		internal Button RoverCopyButton;
		internal Button RoverExportButton;
		internal ComboBox SearchComboBox;
		internal TextBlock TorrentCountText;
		internal TextBlock StatusTextBlock;
		internal TextBlock TorrentStatusText;
		internal GridSplitter ContentSplitter;
		internal ToolBar ButtonToolBarBottom;
		internal Button SaveButton;
		internal Grid TorrentDetailsGrid;
		internal Grid TorrentFooterGrid;
		internal Grid TorrentHeaderGrid;
		internal Grid FilesGrid;
		internal MenuItem PagesPerClickMenuItem2;
		internal Button FilesButton;
		internal System.Windows.Shapes.Path FilesIconPath;
		internal Button FilesOpenButton;
		internal Button FilesSaveButton;
		internal ProgressBar SearchProgressBar;
		internal TextBox FilesPathTextBox;
		internal CheckBox HideFinishedCheckBox;
		internal CheckBox HideBannedCheckBox;
		internal Microsoft.Windows.Controls.DataGrid TorrentGrid;
		internal Border FindBorder;
		internal TextBox FindTextBox;
		internal Grid BusyGrid;
		internal TextBlock BusyText;
		internal Grid GettingPreparedGrid;
		internal CheckBox GettingPreparedCheckBox;
		internal Grid QuickStartGrid;
		internal WebBrowser HelpBrowser;
		internal CheckBox HelpShowCheckBox;

		private bool isLoaded2;
		public System.Timers.Timer RefreshTimer = new System.Timers.Timer();
		/// <summary>
		/// The constructor sets a 1000 ms interval and routes Elapsed to OnFindTimerElapsed but
		/// does not start the timer. Without a SynchronizingObject, a System.Timers.Timer raises
		/// Elapsed on a thread-pool thread, so that handler may run off the UI thread.
		/// </summary>
		private System.Timers.Timer findTimer = new System.Timers.Timer();
		private int findStartIndex = -1;
		private DateTime lastRefreshTime = SubscriptionWindow.GetCurrentTime(220, 136);
		private DateTime lastSearch = SubscriptionWindow.GetCurrentTime(398, 474);
		/// <summary>
		/// Starts at DateTime.MinValue, which is earlier than any real time.
		/// </summary>
		private DateTime lastUpdate = default(DateTime);

		/// <summary>
		/// Constructor
		/// </summary>
		public MainWindow2()
		{
			AppActions.LogTimingCheckpoint(TrackerData.DecodeString2(306486439));
			// In the designer the constructor returns here, so no components, handlers or model
			// subscriptions are set up.
			if (SearchSiteExtensions.IsInDesignMode(new DependencyObject(), 482, 485))
				return;

			AppActions.LogTimingCheckpoint(TrackerData.DecryptString4(481312207));
			TelraRix.Services.Ping();
			AppActions.LogTimingCheckpoint(TrackerData.DecryptString(747579500));

			// Every handler attached below goes onto a control field, so this call has to come
			// before the wiring.
			InitializeComponent();
			AppActions.LogTimingCheckpoint(TrackerData.DecodeString6(2142989920));

			AppActions.QueueSettingsMigration();

			NullableBoolToVisibilityConverter.AttachPastingHandler(SearchTextBox, new DataObjectPastingEventHandler(OnSearchBoxPasting), 827, 889);
			// The rover list box and the rover data grid share OnRoverListGotFocus, so focus on
			// either takes the same path.
			ScalingHost.AddGotFocusHandler(RoverListBox2, new RoutedEventHandler(OnRoverListGotFocus), 866, 800);
			ScalingHost.AddGotFocusHandler(RoversDataGrid, new RoutedEventHandler(OnRoverListGotFocus), 434, 496);
			ScalingHost.AddGotFocusHandler(SearchComboBox, new RoutedEventHandler(ApplyDefaultMenuTexts), 444, 510);
			ScalingHost.AddGotFocusHandler(TorrentGrid, new RoutedEventHandler(UpdateDoubleClickActionText), 936, 1002);
			findTimer.Interval = 1000;
			findTimer.Elapsed += OnFindTimerElapsed;
			// The same HandleKeyDown serves both rover views, while the torrent grid gets its own
			// OnEnterKeyDown.
			SearchSiteIconConverter.AddPreviewKeyDownHandler(RoverListBox2, new KeyEventHandler(HandleKeyDown), 713, 766);
			SearchSiteIconConverter.AddPreviewKeyDownHandler(RoversDataGrid, new KeyEventHandler(HandleKeyDown), 422, 401);
			SearchSiteIconConverter.AddPreviewKeyDownHandler(TorrentGrid, new KeyEventHandler(OnEnterKeyDown), 743, 720);
			MessageWindow.AddKeyDownHandler(SearchComboBox, new KeyEventHandler(OnDeleteKeyDown), 670, 753);
			RoverWindow.AddLeftButtonHandler(RoversDataGrid, new MouseButtonEventHandler(OnResultsMouseDown), 743, 761);
			RoverData.AddMouseRightButtonHandler(RoversDataGrid, new MouseButtonEventHandler(OnRoverGridContextMenu), 998, 955);
			// Both right-button previews on the rover views go to handlers whose only action is to
			// call DetailsWindow.SetHandled with true on the event.
			MainWindow4.AddPreviewRightClick(RoversDataGrid, new MouseButtonEventHandler(OnRoverGridPreviewRightClick), 655, 678);
			MainWindow4.AddPreviewRightClick(RoverListBox2, new MouseButtonEventHandler(OnRoverListPreviewRightClick), 34, 11);
			RoverWindow.AddLeftButtonHandler(TorrentGrid, new MouseButtonEventHandler(OnTorrentGridMouseDown), 218, 196);
			RoverData.AddMouseRightButtonHandler(TorrentGrid, new MouseButtonEventHandler(OnTorrentGridRightClick), 940, 1009);
			RoverData.AddLoadedHandler(this, new RoutedEventHandler(finishLoading), 152, 223);
			EventLevelToIconConverter.AddClosingHandler(this, new CancelEventHandler(OnWindowClosing), 607, 530);
			EventLogWindow.AddSortingHandler(RoversDataGrid, new Microsoft.Windows.Controls.DataGridSortingEventHandler(OnGridSorting), 258, 264);
			EventLogWindow.AddSortingHandler(TorrentGrid, new Microsoft.Windows.Controls.DataGridSortingEventHandler(TorrentGrid_Sorting), 390, 396);
			MessageWindow.AddKeyDownHandler(SearchTextBox, new KeyEventHandler(OnSearchBoxKeyDown), 198, 169);
			MessageWindow.AddKeyDownHandler(CategoryComboBox, new KeyEventHandler(OnCategoryComboBoxKeyDown), 856, 823);
			OptionsWindow.AddClickHandler(QuickAddButton, new RoutedEventHandler(OnQuickAddClick), 361, 351);
			FileData.SubscribeSelectionChanged(RoversDataGrid, new SelectionChangedEventHandler(OnRoverSelectionChanged), 517, 566);
			FileData.SubscribeSelectionChanged(RoverListBox2, new SelectionChangedEventHandler(SyncGridSelectionFromList), 683, 664);
			FileData.SubscribeSelectionChanged(SearchComboBox, new SelectionChangedEventHandler(SearchComboBox_SelectionChanged), 86, 101);
			FileData.SubscribeSelectionChanged(TorrentGrid, new SelectionChangedEventHandler(OnTorrentSelectionChanged), 355, 336);
			MainWindow3.AddTextChangedHandler(this.FilterTextBox, new TextChangedEventHandler(OnSearchTextChanged), 601, 620);
			OptionsWindow.AddClickHandler(this.ClearFilterTextButton, new RoutedEventHandler(OnClearFilterTextClick), 677, 659);
			FileData.SubscribeSelectionChanged(this.RoverListBox, new SelectionChangedEventHandler(OnListSelectionChanged), 149, 166);
			// All four filter lists (action, category, status, timing) share OnFilterListChanged,
			// so a selection change in any of them runs through one handler.
			FileData.SubscribeSelectionChanged(ActionList, new SelectionChangedEventHandler(OnFilterListChanged), 1008, 963);
			FileData.SubscribeSelectionChanged(CategoryFilterListBox, new SelectionChangedEventHandler(OnFilterListChanged), 348, 367);
			FileData.SubscribeSelectionChanged(StatusListBox, new SelectionChangedEventHandler(OnFilterListChanged), 494, 477);
			FileData.SubscribeSelectionChanged(TimingListBox, new SelectionChangedEventHandler(OnFilterListChanged), 636, 591);
			// Checking and unchecking MatchAllRadio both go to OnMatchAllChanged, so it runs on
			// every state change. MatchAnyRadio gets no handler here.
			TrackerData.AddCheckedHandler(this.MatchAllRadio, new RoutedEventHandler(OnMatchAllChanged), 762, 665);
			NullableBoolToIntConverter.AddUncheckedHandler(this.MatchAllRadio, new RoutedEventHandler(OnMatchAllChanged), 879, 845);
			TrackerData.AddCheckedHandler(this.FilterToggle, new RoutedEventHandler(OnExpandLeftBarChecked), 332, 303);
			NullableBoolToIntConverter.AddUncheckedHandler(this.FilterToggle, new RoutedEventHandler(OnExpandLeftBarUnchecked), 533, 567);
			RoverData.AddMouseEnterHandler(this.FilterExpander, new MouseEventHandler(OnExpanderMouseEnter), 1019, 956);
			RoverData.AddMouseLeaveHandler(this.FilterExpander, new MouseEventHandler(OnExpanderMouseLeave), 797, 817);
			TrayNotification.AddCollapsedHandler(this.FilterExpander, new RoutedEventHandler(OnExpandLeftBarReset), 530, 632);
			SearchSiteIconConverter.AddSizeChangedHandler(this.LeftSidebarPanel, new SizeChangedEventHandler(OnLeftBarSizeChanged), 281, 367);
			RoverWindow.AddExpandedHandler(ActionExpander, new RoutedEventHandler(OnExpandActionChecked), 228, 192);
			TrayNotification.AddCollapsedHandler(ActionExpander, new RoutedEventHandler(OnExpandActionUnchecked), 182, 220);
			RoverWindow.AddExpandedHandler(CategoryExpander, new RoutedEventHandler(OnExpandCategoryChecked), 323, 359);
			TrayNotification.AddCollapsedHandler(CategoryExpander, new RoutedEventHandler(OnExpandCategoryUnchecked), 223, 181);
			// The status and timing expanders are wired with += directly. Their Expanded and
			// Collapsed pairing mirrors the action and category expanders above.
			StatusExpander.Expanded += new RoutedEventHandler(OnExpandStatusChecked);
			StatusExpander.Collapsed += new RoutedEventHandler(OnExpandStatusUnchecked);
			TimingExpander.Expanded += new RoutedEventHandler(OnExpandTimingChecked);
			TimingExpander.Collapsed += new RoutedEventHandler(OnExpandTimingUnchecked);
			StateChanged += new EventHandler(OnMainWindowStateChanged);
			((TelraRixApp)Application.Current).model.Rovers.CollectionChanged += new NotifyCollectionChangedEventHandler(OnRoversChanged);
			((TelraRixApp)Application.Current).model.PropertyChanged += new PropertyChangedEventHandler(OnModelRoversReplaced);
			((TelraRixApp)Application.Current).events.CollectionChanged += new NotifyCollectionChangedEventHandler(OnEventsChanged);
			(Application.Current as TelraRixApp).Activated += new EventHandler(SaveLastTrfActivated);
			this.SizeChanged += new SizeChangedEventHandler(UpdateLayout);
			this.AddZoomChanged(new EventHandler(OnLayoutRequested));
			CategoryComboBox.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
			ActionGrid.SizeChanged += new SizeChangedEventHandler(OnSizeChanged);
			// Header drags are split by grid: the rover grid goes to OnDragCompleted, and the
			// torrent grid to OnColumnDragCompleted, which schedules a final-pass save.
			RoversDataGrid.ColumnHeaderDragCompleted += new EventHandler<DragCompletedEventArgs>(OnDragCompleted);
			TorrentGrid.ColumnHeaderDragCompleted += new EventHandler<DragCompletedEventArgs>(OnColumnDragCompleted);

			// One descriptor for DataGridColumn.ActualWidthProperty serves both loops.
			// AddValueChanged registers per column instance, so only columns present at this point
			// get width handlers, and columns added later get none.
			PropertyDescriptor descriptor = DependencyPropertyDescriptor.FromProperty(Microsoft.Windows.Controls.DataGridColumn.ActualWidthProperty, typeof(Microsoft.Windows.Controls.DataGridColumn));

			// Every width change of a rover-grid column calls OnRoverColumnWidthChanged.
			foreach (Microsoft.Windows.Controls.DataGridColumn column in RoversDataGrid.Columns)
				descriptor.AddValueChanged(column, new EventHandler(OnRoverColumnWidthChanged));

			// Every width change of a torrent-grid column calls OnTorrentColumnWidthChanged. A single
			// drag can raise many of these calls.
			foreach (Microsoft.Windows.Controls.DataGridColumn column in TorrentGrid.Columns)
				descriptor.AddValueChanged(column, new EventHandler(OnTorrentColumnWidthChanged));

			AppActions.LogTimingCheckpoint(TrackerData.DecodeString6(2142989923));
			// Calls the state handler once with null sender and args, so its work applies to the
			// starting window state before any StateChanged event arrives.
			OnMainWindowStateChanged(null, null);
			AppActions.LogTimingCheckpoint(TrackerData.DecryptString2(1140769306));
		}

		/// <summary>
		/// Calls DetailsWindow.SetHandled with true on the preview right-click over the rover list
		/// box.
		/// </summary>
		private void OnRoverListPreviewRightClick(object sender, MouseButtonEventArgs e)
		{
			DetailsWindow.SetHandled(e, true, 911, 1015);
		}

		/// <summary>
		/// Does the same for the rover data grid as the list-box handler above.
		/// </summary>
		private void OnRoverGridPreviewRightClick(object sender, MouseButtonEventArgs e)
		{
			DetailsWindow.SetHandled(e, true, 914, 1002);
		}

		/// <summary>
		/// Re-applies the six status colours and then asks rovers, the selected search and the
		/// visible torrents to update. A new brush is built on every call, so changed colour
		/// settings take effect each time.
		/// </summary>
		public void RefreshAllLabels()
		{
			// Each colour setting string is parsed by ParseColor into a new SolidColorBrush and
			// set on the matching FilterItem. The six lines differ only in the filter and the
			// setting used.
			RoverSearch.SetFilterBrush(FinishedFilter, new SolidColorBrush(DateTimeToStringConverter2.ParseColor(TelraRix.Properties.Settings.Default.ColorFinished, 394, 475)), 141, 140);
			RoverSearch.SetFilterBrush(WaitingFilter, new SolidColorBrush(DateTimeToStringConverter2.ParseColor(TelraRix.Properties.Settings.Default.ColorWaiting, 850, 771)), 848, 849);
			RoverSearch.SetFilterBrush(NewFilter, new SolidColorBrush(DateTimeToStringConverter2.ParseColor(TelraRix.Properties.Settings.Default.ColorNew, 671, 718)), 709, 708);
			RoverSearch.SetFilterBrush(CurrentFilter, new SolidColorBrush(DateTimeToStringConverter2.ParseColor(TelraRix.Properties.Settings.Default.ColorCurrent, 747, 698)), 303, 302);
			RoverSearch.SetFilterBrush(LateFilter, new SolidColorBrush(DateTimeToStringConverter2.ParseColor(TelraRix.Properties.Settings.Default.ColorLate, 414, 463)), 751, 750);
			RoverSearch.SetFilterBrush(VeryLateFilter, new SolidColorBrush(DateTimeToStringConverter2.ParseColor(TelraRix.Properties.Settings.Default.ColorVeryLate, 532, 581)), 293, 292);

			// A null Rovers collection skips the loop instead of throwing. An empty one skips it
			// too.
			if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(91, 69)).model.Rovers != null
				&& ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(485, 507)).model.Rovers.Count > 0)
			{
				foreach (RoverData rover in ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(52, 42)).model.Rovers)
				{
					// SkipSetLabelCounts is raised only around UpdateFromChild and lowered
					// straight after. No try/finally surrounds it, so an exception from
					// UpdateFromChild leaves the flag true on that rover.
					rover.SkipSetLabelCounts = true;
					rover.UpdateFromChild(TrackerData.DecryptString4(481312204));
					rover.SkipSetLabelCounts = false;
				}
			}

			// An index above -1 means an item is selected. The cast below assumes every item of
			// SearchComboBox is a RoverSearch.
			if (SearchComboBox != null && DateTimeToStringConverter2.GetSelectedIndex(SearchComboBox, 219, 224) > -1)
			{
				RoverSearch search = (RoverSearch)RoverData.GetSelectedItem(SearchComboBox, 2, 122);
				// The flag is set on search.Parent, the rover that owns the search, not on the
				// search itself.
				search.Parent.SkipSetLabelCounts = true;
				search.UpdateFromChild(TrackerData.DecryptString2(1140769445));
				search.Parent.SkipSetLabelCounts = false;
			}

			// Returns when the grid, its Items, or the item count is missing or zero. Items is an
			// ItemCollection, which derives from CollectionView, so the cast holds for a DataGrid.
			if (TorrentGrid == null || TorrentGrid.Items == null || ((CollectionView)TorrentGrid.Items).Count <= 0)
				return;

			// The typed foreach casts each item to TorrentData, and any other item type throws
			// InvalidCastException.
			foreach (TorrentData torrent in TorrentGrid.Items)
				torrent.PublicUpdate(TrackerData.DecryptString(747579681));
		}

		/// <summary>
		/// Returns without marking anything when IsAutoStart is false. Example: one drag raises
		/// width changes A, B and C. A attaches the mouse-up handler and sets the flag, B and C
		/// find the flag set and attach nothing, and the mouse-up then schedules exactly one save
		/// with isLoading true and isFinalPass false.
		/// </summary>
		private void OnTorrentColumnWidthChanged(object sender, EventArgs e)
		{
			if (!((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(854, 840)).IsAutoStart)
				return;

			if (sender != null && !this.isTorrentColumnSavePending)
				NullableBoolToIntConverter.AttachPreviewMouseUpHandler(this, new MouseButtonEventHandler(OnTorrentColumnResizeMouseUp), 74, 94);

			// The flag is set even when no handler was attached, so later width changes attach
			// nothing until OnTorrentColumnResizeMouseUp clears it.
			this.isTorrentColumnSavePending = true;
		}

		/// <summary>
		/// Returns unless a width change has marked a save pending.
		/// </summary>
		private void OnTorrentColumnResizeMouseUp(object sender, MouseButtonEventArgs e)
		{
			if (!this.isTorrentColumnSavePending)
				return;

			// Clearing the flag before detaching and scheduling means the next width change
			// attaches a fresh mouse-up handler.
			this.isTorrentColumnSavePending = false;
			// A new delegate for the same method and target is passed. .NET delegate equality
			// compares target and method, so this matches the one attached earlier. After this,
			// later mouse-ups with no resize trigger no save.
			SearchEngineInfo.DetachMouseUpHandler(this, new MouseButtonEventHandler(OnTorrentColumnResizeMouseUp), 780, 866);
			ScheduleTorrentColumnSave(true, false);
		}

		/// <summary>
		/// A finished header drag schedules a save directly with isLoading false and isFinalPass
		/// true, and never touches the pending flag.
		/// </summary>
		private void OnColumnDragCompleted(object sender, DragCompletedEventArgs e)
		{
			ScheduleTorrentColumnSave(false, true);
		}

		/// <summary>
		/// Each call builds its own ColumnSaveState holding the two flags and this window as Owner,
		/// so queued saves do not share state.
		/// </summary>
		private void ScheduleTorrentColumnSave(bool isLoading, bool isFinalPass)
		{
			ColumnSaveState state = new ColumnSaveState();
			state.IsLoading = isLoading;
			state.IsFinalPass = isFinalPass;
			state.Owner = this;

			// Returns without queuing anything when IsAutoStart is false, matching the check in
			// OnTorrentColumnWidthChanged.
			if (!((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(166, 184)).IsAutoStart)
				return;

			if (DoubleToStringConverter.GetCurrentApplication(171, 181) == null)
				return;

			Dispatcher dispatcher = IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(412, 386), 874, 893);
			// BeginInvoke only queues SaveColumnSettings on the application's dispatcher, so the
			// save runs after this method and the calling event handler have returned. The empty
			// array supplies no arguments to the parameterless Action, and every call queues one
			// separate save.
			dispatcher.BeginInvoke(new Action(state.SaveColumnSettings), new object[0]);
		}
	}
}
