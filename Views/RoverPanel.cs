using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DalmeBex.WPF.TaskbarNotification;
using TelraRix;
using TelraRix.Definition;

namespace Views
{
	public class RoverPanel : ContentControl, IComponentConnector
	{
		private bool contentLoaded;

		public RoverPanel()
		{
			this.InitializeComponent();
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (this.contentLoaded)
			{
				return;
			}
			this.contentLoaded = true;
			Uri resourceLocator = new Uri(TrackerData.DecryptString(747579757), UriKind.Relative);
			RoverData.LoadComponent(this, resourceLocator, 709, 642);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			this.contentLoaded = true;
		}

		internal static WindowState GetWindowState(Window window, int key, int check)
		{
			return window.WindowState;
		}

		internal static string GetModuleFileName(ProcessModule module, int key, int check)
		{
			return module.FileName;
		}

		internal static string GetProcessName(Process process, int key, int check)
		{
			return process.ProcessName;
		}

		internal static void MeasureElement(UIElement element, Size availableSize, int key, int check)
		{
			element.Measure(availableSize);
		}

		internal static bool IsElementEnabled(UIElement element, int key, int check)
		{
			return element.IsEnabled;
		}

		internal static object GetTag(FrameworkElement element, int key, int check)
		{
			return element.Tag;
		}

		internal static int FindLastIndexOf(string text, string value, int key, int check)
		{
			return text.LastIndexOf(value);
		}

		internal static int ConvertToInt32(string text, int key, int check)
		{
			return Convert.ToInt32(text);
		}

		internal static long GetSeriesId(UpdateInfo info, int key, int check)
		{
			return info.SeriesId;
		}

		internal static LogInStates GetLogInState(ConnectResponse response, int key, int check)
		{
			return response.LogInState;
		}

		internal static string GetText(TextBlock textBlock, int key, int check)
		{
			return textBlock.Text;
		}

		internal static object GetHeader(Microsoft.Windows.Controls.DataGridColumn column, int key, int check)
		{
			return column.Header;
		}

		internal static double GetLeft(Window window, int key, int check)
		{
			return window.Left;
		}

		internal static int FindLastIndexOfChar(string text, char value, int key, int check)
		{
			return text.LastIndexOf(value);
		}

		internal static void AddTrayClickHandler(TaskbarIcon icon, RoutedEventHandler handler, int key, int check)
		{
			switch (check ^ key)
			{
			case 24:
				icon.TrayBalloonTipClicked += handler;
				break;
			case 23:
				icon.TrayMouseDoubleClick += handler;
				break;
			}
		}

		internal static string GetPeriodLength(Subscription subscription, int key, int check)
		{
			return subscription.PeriodLength;
		}

		internal static bool DirectoryExists(string path, int key, int check)
		{
			return Directory.Exists(path);
		}
	}
}
