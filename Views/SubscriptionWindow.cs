/*
 * Fills this window's text fields from values on the running application object and, when one
 * exists, from its current subscription. The window also closes when Escape is pressed. The
 * constructor registers a loaded handler, which logs a UI event and then calls
 * RefreshSubscriptionDetails. That method is public, so it can be called again later to repaint
 * the fields. The static members at the end each return the result of one framework call.
 */
using System;
using System.Windows;
using System.Windows.Input;
using TelraRix;

namespace Views {
	/// <summary>
	/// Interaction logic for SubscriptionWindow.xaml
	/// </summary>
	public partial class SubscriptionWindow : SizeRestoringWindow {
		public SubscriptionWindow() : base(SizeToContent.Height, false, false) {
			AppActions.LogUiEvent( TrackerData.DecodeString2( 306486699 ), null );
			this.InitializeComponent();
			
			RoverData.AddLoadedHandler(this, Window_Loaded, 480, 423);
			this.KeyUp += SubscriptionWindow_KeyUp;
		}

		private void SubscriptionWindow_KeyUp(object sender, KeyEventArgs e) {
			if(e.Key == Key.Escape) {
				Close();
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e) {
			AppActions.LogUiEvent( TrackerData.DecryptString4( 481312061 ), null );
			RefreshSubscriptionDetails();
		}

		public void RefreshSubscriptionDetails() {
			// The cast throws InvalidCastException if the running application is not a
			// TelraRixApp.
			TelraRixApp app = (TelraRixApp)Application.Current;

			// These three fields are written only while a main window exists; otherwise they keep
			// whatever text they already had.
			if( app.MainWindow != null ) {
				NameText.Text = app.Port.ToString();
				EmailText.Text = app.ProxyPort.ToString();
				IdText.Text = app.WindowWidth.ToString();
			}
			ProductText.Text = app.MaxConnections.ToString();
			VersionText.Text = app.ActiveConnections.ToString();
			PlanText.Text = app.RetryLimit.ToString();
			RegionText.Text = app.TimeoutSeconds.ToString();
			CurrentVersionText.Text = app.Priority.ToString();

			// Without a subscription, the type and expiry fields are not touched, so values from
			// an earlier refresh stay visible.
			if( app.CurrentSubscription == null )
				return;
			SubscriptionTypeText.Text = app.CurrentSubscription.SubscriptionType.ToString();

			// For example, a start of 1 March plus a 30-day length gives an expiry of 31 March.
			DateTime expirationDate = app.CurrentSubscription.StartDate + app.CurrentSubscription.SubscriptionLength;

			// A result equal to DateTime.MinValue shows a fixed decoded string instead of a
			// formatted date.
			ExpiryDateText.Text = expirationDate == DateTime.MinValue ? TrackerData.DecryptString4( 481312058 ) : expirationDate.ToShortDateString();
		}

		internal static string ConcatValues(object[] values, int key1, int key2)
		{
			return string.Concat(values);
		}

		internal static global::System.Reflection.AssemblyName GetAssemblyName(global::System.Reflection.Assembly assembly, int key1, int key2)
		{
			return assembly.GetName();
		}

		internal static global::System.Windows.Controls.ContextMenu GetContextMenu(global::System.Windows.FrameworkElement element, int key1, int key2)
		{
			return element.ContextMenu;
		}

		internal static global::System.DateTime GetCurrentTime(int key1, int key2)
		{
			return global::System.DateTime.Now;
		}

		internal static global::System.DayOfWeek GetDayOfWeek(ref global::System.DateTime date, int key1, int key2)
		{
			return date.DayOfWeek;
		}

		internal static int GetIntPtrSize(int key1, int key2)
		{
			return global::System.IntPtr.Size;
		}

		internal static global::System.Windows.Window GetMainWindow(global::System.Windows.Application application, int key1, int key2)
		{
			return application.MainWindow;
		}

		internal static bool IsVersionValid(global::TelraRix.Definition.ConnectResponse response, int key1, int key2)
		{
			return response.VersionValid;
		}

		internal static global::System.Windows.Media.Imaging.BitmapFrame LoadBitmapFrame(global::System.Uri uri, int key1, int key2)
		{
			return global::System.Windows.Media.Imaging.BitmapFrame.Create(uri);
		}
	}
}
