using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Ookii.Dialogs.Wpf;
using TelraRix;
using TelraRix.Extension;

namespace Views
{
	public partial class MainWindow2 : MainWindow5
	{
		/// <summary>
		/// These flags have no locking, so any code that sets them from a timer thread has to go
		/// through the Dispatcher first.
		/// </summary>
		bool isTorrentColumnSavePending, isRoverColumnSavePending, isSearching, isDirty, showGettingPreparedNext;

		/// <summary>
		/// System.Timers.Timer raises Elapsed on a pool thread. Its handler must go through the
		/// Dispatcher before it touches any of the controls below.
		/// </summary>
		System.Timers.Timer findTimer;
		int findStartIndex;
		DateTime lastRefreshTime, lastSearch;

		public bool AutoSearch;
		bool isClosing;
		public Action SaveCompleted;

		internal Menu MainMenu;
		internal MenuItem SearchViewMenuItem;
		internal MenuItem StatusBarMenuItem;
		internal Grid DetailGrid;
		internal Grid DetailsGrid;
		internal MenuItem PluginsToolbarMenuItem;
		internal MenuItem SearchProviderMenuItem;
		internal MenuItem ToolsToolbarMenuItem;
		internal Border StatusBorder;
		internal MenuItem ChangePasswordMenuItem;
		internal Image LogoImage;
		internal Grid ContentGrid;
		internal TextBox FilterTextBox;
		internal Button ClearFilterTextButton;
		internal ToggleButton FilterToggle;
		internal RadioButton MatchAllRadio;
		internal RadioButton MatchAnyRadio;
		internal ListBox RoverListBox;
		internal Microsoft.Windows.Controls.DataGrid RoversDataGrid;
		internal ComboBox SearchComboBox;
		internal Grid BusyGrid;
		internal TextBlock BusyText;
	}
}
