using System;
using System.Windows;
using System.Windows.Input;
using TelraRix;

namespace Views {
	/// <summary>
	/// Interaction logic for RegisterLogIn.xaml
	/// </summary>
	public partial class SubscriptionWindow : SizeRestoringWindow {
		public SubscriptionWindow() : base(SizeToContent.Height, false, false) {
			AppActions.LogUiEvent( TrackerData.DecodeString2( 306486699 ), null );
			this.InitializeComponent();
			
			RoverData.Wire(this, Window_Loaded, 480, 423);
			this.KeyUp += SubscriptionWindow_KeyUp;
		}

		/// <summary>
		/// Closing happens when Escape is released, not when it is pressed.
		/// </summary>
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
			TelraRixApp app = (TelraRixApp)Application.Current;

			// Without a main window, these three fields are left unchanged.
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

			// Without a subscription, both subscription fields keep whatever text they already
			// had.
			if( app.CurrentSubscription == null )
				return;
			SubscriptionTypeText.Text = app.CurrentSubscription.SubscriptionType.ToString();

			// Adding the length to the start date gives the expiry, for example a 30-day length
			// from 1 March gives 31 March. It throws if the sum passes DateTime.MaxValue.
			DateTime expirationDate = app.CurrentSubscription.StartDate + app.CurrentSubscription.SubscriptionLength;

			// Only DateTime.MinValue gets the fixed text; any other date is shown in short-date
			// form.
			ExpiryDateText.Text = expirationDate == DateTime.MinValue ? TrackerData.DecryptString4( 481312058 ) : expirationDate.ToShortDateString();
		}
	}
}
