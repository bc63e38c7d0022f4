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
		bool isLoaded, isRefreshing, isSearching, isDirty, isClosing2;

		System.Timers.Timer retryTimer;
		int retryCount;
		DateTime lastRefreshTime, lastSearch;

		public bool AutoSearch;
		bool isClosing;
		public Action RefreshCompleted;

		internal Menu MainMenu;
		internal MenuItem FileMenuItem;
		internal MenuItem FileMenuItem2;
		internal Grid DetailGrid;
		internal Grid DetailsGrid;
		internal MenuItem ExitMenuItem;
		internal MenuItem HelpMenuItem;
		internal MenuItem ExitMenuItem2;
		internal Border StatusBorder;
		internal MenuItem HelpMenuItem2;
		internal Image LogoImage;
		internal Grid ContentGrid;
		internal TextBox SearchTextBox2;
		internal Button SearchButton2;
		internal ToggleButton FilterToggle;
		internal RadioButton AnyRadio;
		internal RadioButton SortRadioButton;
		internal ListBox RoverListBox;
		internal Microsoft.Windows.Controls.DataGrid RoversDataGrid;
		internal ComboBox SearchComboBox;
		internal Grid LogGrid;
		internal TextBlock LogText;
	}
}
