using Amib.Threading;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TelraRix;
using TelraRix.Definition;
namespace Views;
public class MainWindow4 : global::Views.MainWindow5, System.Windows.Markup.IComponentConnector
{
	internal TextBlock StatusText;
	internal Image DonateImage;
	private bool _contentLoaded;
	public MainWindow4()
	{
		AppActions.LogUiEvent(TrackerData.DecodeString4(1906302037), null);
		InitializeComponent();
		IntValueConverter.SetWindowIcon(this, AppActions.LoadDefaultImage(), 588, 632);
		RoverData.AddLoadedHandler(this, new System.Windows.RoutedEventHandler(OnLoaded), 85, 18);
		KeyUp += new System.Windows.Input.KeyEventHandler(OnKeyUp);
	}
	private void OnKeyUp(object? sender, System.Windows.Input.KeyEventArgs e)
	{
		if (HoverBubble.ReadKey(e, 854, 804) == System.Windows.Input.Key.Escape)
		{
			Close();
		}
	}
	private void OnLoaded(object? sender, System.Windows.RoutedEventArgs e)
	{
		AppActions.LogUiEvent(TrackerData.DecryptString4(481311768), null);
		RegisterLogIn.SetTextBlockText(StatusText, AppActions.BuildLabelText(false, false), 565, 566);
		((FrameworkElement)DonateImage).ToolTip = TelraRix.Properties.Settings.Default.DonateUrl;
	}
	private void OnHomePageClick(object? sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		(SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(285, 259), 464, 482) as MainWindow2).OnHomePageClick(sender, e);
	}
	private void OnForumsClick(object? sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		(SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(1000, 1014), 189, 143) as MainWindow2).OnForumsClick(sender, e);
	}
	private void OnContactClick(object? sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		(SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(1012, 1002), 433, 387) as MainWindow2).OnContactClick(sender, e);
	}
	private void OnPayPalClick(object? sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		(SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(648, 662), 937, 923) as MainWindow2).OnPayPalClick(sender, e);
	}
	private void OnFacebookClick(object? sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		(SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(443, 421), 244, 198) as MainWindow2).OnFacebookClick(sender, e);
	}
	private void OnTwitterClick(object? sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		(SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(298, 308), 308, 262) as MainWindow2).OnTwitterClick(sender, e);
	}
	private void OnYoutubeClick(object? sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		(SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(160, 190), 631, 581) as MainWindow2).OnYoutubeClick(sender, e);
	}
	private void OnAlternativeToClick(object? sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		(SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(865, 895), 943, 925) as MainWindow2).OnAlternativeToClick(sender, e);
	}
	[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public void InitializeComponent()
	{
		if (!_contentLoaded)
		{
			_contentLoaded = true;
			Uri resourceLocator = new Uri(TrackerData.DecryptString(747579461), System.UriKind.Relative);
			RoverData.LoadComponent(this, resourceLocator, 380, 315);
		}
	}
	[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
	[System.Diagnostics.DebuggerNonUserCode]
	internal System.Delegate CreateHandler(global::System.Type delegateType, string handler)
	{
		return (System.Delegate)HowOftenToVisibilityConverter.CreateHandler((System.Type)delegateType, (object)this, (string)handler, 836, 853);
	}
	[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	[System.Diagnostics.DebuggerNonUserCode]
	void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
	{
		switch (connectionId)
		{
			case 1:
				StatusText = (TextBlock)target;
				break;
			case 2:
				RoverWindow.AddLeftButtonHandler((Image)target, new System.Windows.Input.MouseButtonEventHandler(OnHomePageClick), 585, 596);
				break;
			case 3:
				RoverWindow.AddLeftButtonHandler((Image)target, new System.Windows.Input.MouseButtonEventHandler(OnForumsClick), 250, 231);
				break;
			case 4:
				RoverWindow.AddLeftButtonHandler((Image)target, new System.Windows.Input.MouseButtonEventHandler(OnContactClick), 948, 937);
				break;
			case 5:
				RoverWindow.AddLeftButtonHandler((Image)target, new System.Windows.Input.MouseButtonEventHandler(OnFacebookClick), 17, 12);
				break;
			case 6:
				RoverWindow.AddLeftButtonHandler((Image)target, new System.Windows.Input.MouseButtonEventHandler(OnTwitterClick), 254, 227);
				break;
			case 7:
				RoverWindow.AddLeftButtonHandler((Image)target, new System.Windows.Input.MouseButtonEventHandler(OnYoutubeClick), 909, 912);
				break;
			case 8:
				((System.Windows.UIElement)(Image)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnAlternativeToClick);
				break;
			case 9:
				DonateImage = (Image)target;
				((System.Windows.UIElement)DonateImage).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(OnPayPalClick);
				break;
			default:
				_contentLoaded = true;
				break;
		}
	}
	internal static string GetSearchPattern(TelraRix.Definition.SearchSite site, int key1, int key2)
	{
		switch (key2 ^ key1)
		{
			case 120:
				return site.UploaderCommentURLPattern;
			case 121:
				return site.RgxAgeFormat;
			default:
				return site.RgxFile;
		}
	}
	internal static string GetAssemblyName(System.Reflection.AssemblyName assemblyName, int key1, int key2)
	{
		return assemblyName.Name;
	}
	internal static void AddPreviewRightClick(System.Windows.UIElement element, System.Windows.Input.MouseButtonEventHandler handler, int key1, int key2)
	{
		element.PreviewMouseRightButtonDown += handler;
	}
	internal static System.TimeSpan GetElapsed(System.DateTime later, System.DateTime earlier, int key1, int key2)
	{
		return later - earlier;
	}
	internal static int GetAbsolute(int value, int key1, int key2)
	{
		return global::System.Math.Abs(value);
	}
	internal static bool ParseBool(string value, int key1, int key2)
	{
		return System.Convert.ToBoolean(value);
	}
	internal static bool IsDefaultDefinition(TelraRix.Definition.DefinitionBase definition, int key1, int key2)
	{
		return definition.IsDefault;
	}
	internal static void SetIconIndex(Microsoft.Windows.Shell.JumpTask task, int index, int key1, int key2)
	{
		task.IconResourceIndex = index;
	}
	internal static void ConfigureReaderQuotas(global::System.Xml.XmlDictionaryReaderQuotas quotas, int value, int key1, int key2)
	{
		switch (key2 ^ key1)
		{
			case 2:
				quotas.MaxDepth = value;
				break;
			case 3:
				quotas.MaxArrayLength = value;
				break;
		}
	}
	internal static Amib.Threading.IWorkItemResult QueueWork(Amib.Threading.Internal.WorkItemsGroupBase group, Amib.Threading.WorkItemCallback callback, object state, Amib.Threading.WorkItemPriority priority, int key1, int key2)
	{
		return group.QueueWorkItem(callback, state, priority);
	}
	internal static void AddTrayLeftMouseUpHandler(DalmeBex.WPF.TaskbarNotification.TaskbarIcon icon, System.Windows.RoutedEventHandler handler, int key1, int key2)
	{
		icon.TrayLeftMouseUp += handler;
	}
}
