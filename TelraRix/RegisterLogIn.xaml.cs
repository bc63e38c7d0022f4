/*
 * Runs the dialog that signs a user in, creates an account or requests a password reset, with one
 * tab for log-in and one for registration. Each action follows the same path: a command or click
 * handler checks the fields, serializes a request object and passes it to Services.SendMessage
 * with a callback. The callback moves onto the application dispatcher, and an On...Complete method
 * decodes the response and shows a message for each known result. A disabled button or the
 * resetPasswordAllowed flag blocks a second request until the first one returns, and unknown
 * results or transport errors are logged and close the window. A successful log-in writes the
 * user's state into the running TelraRixApp.
 */
#region Using Directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

using TelraRix.Definition;
using TelraRix.Extension;
using TelraRix.Properties;

using Views;

#endregion



namespace TelraRix {
	//
	// The RegisterLogIn window
	//

	public partial class RegisterLogIn : SizeRestoringWindow {

		/// <summary>
		/// Routed command for signing in, bound to CommandBindingLogInOnCanExecute and
		/// CommandBindingLogInExecuted.
		/// </summary>
		public static readonly RoutedCommand LogInCommand = new RoutedCommand("LogIn", typeof(RegisterLogIn));

		/// <summary>
		/// Routed command for registering, bound to CommandBindingCreateAccountOnCanExecute and
		/// CommandBindingCreateAccountExecuted.
		/// </summary>
		public static readonly RoutedCommand CreateAccountCommand = new RoutedCommand("CreateAccount", typeof(RegisterLogIn));

		/// <summary>
		/// Set to false while a reset-password request is pending and set back to true in
		/// OnResetPasswordComplete, so repeated clicks send only one request.
		/// </summary>
		private bool resetPasswordAllowed = true;

		//
		// The constructor of the window
		//

		public RegisterLogIn(int tabIndex = 0)
			: base(SizeToContent.Height, false, false) {

			// Logs the window's creation as a UI event before any controls exist.
			AppActions.LogUiEvent("new RegisterLogIn", null);

			// Must run before any control field is used, because InitializeComponent creates
			// authTabs, the text boxes and the buttons.
			InitializeComponent();
			Icon = AppActions.LoadDefaultImage();

			//
			// Subscribe the SelectionChanged event
			//
			authTabs.SelectionChanged += TabControlMainOnSelectionChanged;

			// A non-negative index selects that tab and focuses resetUsernameTextBox; a negative
			// index keeps the current tab and focuses usernameTextBox. The default argument 0
			// takes the first branch. The handler is subscribed first so a changed index also
			// updates the title and default button, but if the index does not change no event
			// fires.
			if (tabIndex > -1) {
				authTabs.SelectedIndex = tabIndex;
				resetUsernameTextBox.Focus();
			}
			else {
				usernameTextBox.Focus();
			}

			// Prefills the log-in name only when the app holds a stored name in DownloadUrl and
			// UpdateMessage matches the text of MachineHasValidUserRememberUsername. Focusing the
			// password box is queued at Loaded priority so it happens after the constructor's own
			// Focus calls.
			if (!string.IsNullOrEmpty(((TelraRixApp)Application.Current).DownloadUrl) && ((TelraRixApp)Application.Current).UpdateMessage == LogInStates.MachineHasValidUserRememberUsername.ToString()) {
				usernameTextBox.Text = ((TelraRixApp)Application.Current).DownloadUrl;
				if (Application.Current != null) Application.Current.Dispatcher.BeginInvoke((Action)(() => {
					if (Application.Current != null && Application.Current.MainWindow != null) passwordBox.Focus();
				}), DispatcherPriority.Loaded);
			}

			// Escape closes the dialog from any focused control, because KeyUp bubbles up to the
			// window.
			KeyUp += (s, e) => {
				if (e.Key == System.Windows.Input.Key.Escape)
					Close();
			};
		}

		/// <summary>
		/// Index 0 is the log-in tab and any other index is treated as registration. The matching
		/// button becomes IsDefault so Enter triggers the visible tab's action.
		/// </summary>
		void TabControlMainOnSelectionChanged(object s, SelectionChangedEventArgs e) {
			if (authTabs.SelectedIndex == 0) {
				Title = Properties.Resources.LogIn;
				registerButton.IsDefault = false;
				logInButton.IsDefault = true;
			}
			else {
				Title = Properties.Resources.CreateAccount;
				logInButton.IsDefault = false;
				registerButton.IsDefault = true;
			}
		}


		//
		// Occurs  to indicate whether the command is allowed to be executed on its command target.
		//
		private void CommandBindingCreateAccountOnCanExecute(object sender, CanExecuteRoutedEventArgs e) {
			// The create command stays disabled until the username, e-mail and both password
			// fields are non-empty. Handled stops the query from routing further.
			e.CanExecute = !string.IsNullOrEmpty(resetUsernameTextBox.Text)
				&& !string.IsNullOrEmpty(emailTextBox.Text)
				&& !string.IsNullOrEmpty(confirmPasswordBox.Password)
				&& !string.IsNullOrEmpty(newPasswordBox.Password);
			e.Handled = true;
		}

		//
		// Occurs when this command is invoked.
		//
		private void CommandBindingCreateAccountExecuted(object sender, ExecutedRoutedEventArgs e) {
			// Checks the passwords locally before any request is sent; on a mismatch the button
			// stays enabled so the user can correct them.
			if (confirmPasswordBox.Password != newPasswordBox.Password) {
				ShowMessage(Properties.Resources.PasswordsDoNotMatch, Properties.Resources.ErrorCreatingTheAccount, MessageBoxImage.Warning);
				return;
			}

			// Disabled until OnRegisterComplete re-enables it, which prevents duplicate
			// registrations while the request is pending.
			registerButton.IsEnabled = false;

			var registerRequest = new RegisterRequest
			{
				MachineId = ((TelraRixApp)Application.Current).ContentLength,
				Username = resetUsernameTextBox.Text,
				Email = emailTextBox.Text,
				Password = confirmPasswordBox.Password
			};

			// Because the two passwords were just found equal, sending confirmPasswordBox's value
			// is the same as sending newPasswordBox's.
			var registerRequestJson = registerRequest.SerializeToString();
			Services.SendMessage("Register", registerRequestJson, SendMessageRegisterCallback);
		}

		/// <summary>
		/// Queues the completion on the application dispatcher before any control is touched. It
		/// does nothing once Application.Current is null.
		/// </summary>
		private void SendMessageRegisterCallback(string response, Exception error) {
			if (Application.Current == null) return;
			Application.Current.Dispatcher.BeginInvoke((Action)(() => OnRegisterComplete(response, error)));
		}

		private void OnRegisterComplete(string response, Exception error) {
			// If the application or its main window is gone, it returns before the button is
			// re-enabled.
			if (Application.Current == null || Application.Current.MainWindow == null) return;

			if (error != null) {
				// Both a transport error and an unrecognised result code go to the same logging
				// path, which also closes the window.
				KeyBindingCreateAccountExecutedException(error);
			}
			else {
				var registerResponse = StringExtension.DeserializeFromString<RegisterResponse>(response);
				var result = registerResponse.Response;

				if (result == RegisterResponses.UserAlreadyRegistered) {
					ShowMessage("This username is already registered.", "Create account", MessageBoxImage.Information);
				}
				else if (result == RegisterResponses.Error) {
					ShowMessage("The account could not be created. Please try again later.", "Create account", MessageBoxImage.Information);
				}
				else if (result == RegisterResponses.EmailExists) {
					ShowMessage("An account with this e-mail address already exists.", "Create account", MessageBoxImage.Information);
				}
				else if (result == RegisterResponses.PasswordTooShort) {
					ShowMessage("The password is too short.", "Create account", MessageBoxImage.Information);
				}
				else if (result == RegisterResponses.PasswordNotComplexEnough) {
					ShowMessage("The password is not complex enough.", "Create account", MessageBoxImage.Information);
				}
				else if (result == RegisterResponses.UserNotActivated) {
					ShowMessage("The account is not activated yet. Please check your e-mail.", "Create account", MessageBoxImage.Information);
				}
				else if (result == RegisterResponses.Success) {
					ShowMessage("Your account has been created. Please check your e-mail to activate it.", "Create account", MessageBoxImage.Information);
					// On success the form is cleared and the first tab is selected, which also
					// switches the title and default button back to log-in.
					resetUsernameTextBox.Text = string.Empty;
					emailTextBox.Text = string.Empty;
					confirmPasswordBox.Password = string.Empty;
					newPasswordBox.Password = string.Empty;
					authTabs.SelectedIndex = 0;
				}
				else {
					KeyBindingCreateAccountExecutedException(null);
				}
			}

			registerButton.IsEnabled = true;
		}

		/// <summary>
		/// Logs event 12002 at Debug level with the exception, which is null for an unknown result
		/// code, then warns the user and closes the dialog.
		/// </summary>
		private void KeyBindingCreateAccountExecutedException(Exception exception) {
			AppActions.DispatchEvent(new Event(12002, "RegisterLogIn.xaml.cs/ExecutedRoutedEventHandler", EventLevels.Debug, "RegisterLogIn", "ErrorFocusingButton", null, exception, null, null, null, null), true, false, true);
			ShowMessage(Properties.Resources.ErrorCreatingTheAccount, Properties.Resources.BugWasFound, MessageBoxImage.Warning);
			Close();
		}

		//
		// Occurs  to indicate whether the command is allowed to be executed on its command target.
		//
		private void CommandBindingLogInOnCanExecute(object sender, CanExecuteRoutedEventArgs e) {
			// Log-in is enabled only when both the name field and the password are non-empty.
			e.CanExecute = !string.IsNullOrEmpty(usernameTextBox.Text) && !string.IsNullOrEmpty(passwordBox.Password);
			e.Handled = true;
		}

		//
		// Occurs when this command is invoked.
		//
		private void CommandBindingLogInExecuted(object sender, ExecutedRoutedEventArgs e) {
			// Disabled until OnLogInComplete runs, which blocks a second submission.
			logInButton.IsEnabled = false;

			var logInRequest = new LogInRequest();

			logInRequest.MachineId = ((TelraRixApp)Application.Current).ContentLength;
			logInRequest.UsernameOrEmail = usernameTextBox.Text;
			logInRequest.Password = passwordBox.Password;
			// IsChecked is a nullable bool, so both unchecked and indeterminate count as false.
			logInRequest.KeepMeSignedIn = keepMeSignedInCheckBox.IsChecked == true;

			var logInRequestJson = logInRequest.SerializeToString();
			Services.SendMessage("LogIn", logInRequestJson, DefaultSendMessageLogInCallback);
		}

		/// <summary>
		/// Moves the log-in result onto the dispatcher, in the same way as the register callback.
		/// </summary>
		private void DefaultSendMessageLogInCallback(string response, Exception error) {
			if (Application.Current == null) return;
			Application.Current.Dispatcher.BeginInvoke((Action)(() => OnLogInComplete(response, error)));
		}

		private void OnLogInComplete(string response, Exception error) {
			if (Application.Current == null || Application.Current.MainWindow == null) return;

			if (error != null) {
				KeyBindingLogInExecutedException(error);
			}
			else {
				var logInResponse = StringExtension.DeserializeFromString<LogInResponse>(response);
				var result = logInResponse.Response;

				if (result == LogInResponses.InvalidCredentials) {
					ShowMessage("The username or password is incorrect.", "Log in", MessageBoxImage.Information);
				}
				else if (result == LogInResponses.Error) {
					ShowMessage("Log in failed. Please try again later.", "Log in", MessageBoxImage.Information);
				}
				else if (result == LogInResponses.UserLoggedIn) {
					// On success the dialog closes first, then the app records MachineLoggedIn in
					// UpdateMessage, the user id in TotalBytes and the username in DownloadUrl.
					// The main window must be a MainWindow2 for the title cast to succeed.
					Close();
					var application = (TelraRixApp)Application.Current;
					application.UpdateMessage = LogInStates.MachineLoggedIn.ToString();
					application.TotalBytes = logInResponse.UserId;
					application.DownloadUrl = logInResponse.Username;
					((MainWindow2)Application.Current.MainWindow).TitleTextBlock.Text = application.DownloadUrl;
				}
				else {
					KeyBindingLogInExecutedException(null);
				}
			}

			logInButton.IsEnabled = true;
		}

		/// <summary>
		/// Logs event 12004 with the exception, or null for an unknown result, shows the log-in
		/// error and closes the dialog.
		/// </summary>
		private void KeyBindingLogInExecutedException(Exception exception) {
			AppActions.DispatchEvent(new Event(12004, "RegisterLogIn.xaml.cs/ExecutedRoutedEventHandler", EventLevels.Debug, "RegisterLogIn", "LogInUserException", null, exception, null, null, null, null), true, false, true);
			ShowMessage(Properties.Resources.ErrorLogInTheUser, Properties.Resources.BugWasFound, MessageBoxImage.Warning);
			Close();
		}


		/// <summary>
		/// Needs a name or e-mail in the log-in field. The empty check runs before the
		/// pending-request check, so the warning appears even while a reset is in flight.
		/// </summary>
		private void OnLinkForgotPasswordClick(object sender, MouseButtonEventArgs e) {
			ResetPasswordRequest resetPasswordRequest = null;

			if (string.IsNullOrEmpty(usernameTextBox.Text)) {
				ShowMessage(Properties.Resources.LogInIncorrect, Properties.Resources.ErrorResetPassUser, MessageBoxImage.Warning);
				return;
			}

			if (!resetPasswordAllowed) return;

			resetPasswordAllowed = false;

			resetPasswordRequest = new ResetPasswordRequest();
			resetPasswordRequest.UsernameOrEmail = usernameTextBox.Text;

			var resetPasswordRequestJson = resetPasswordRequest.SerializeToString();
			Services.SendMessage("ResetPassword", resetPasswordRequestJson, SendMessageResetPasswordCallback);
		}

		/// <summary>
		/// Moves the reset result onto the dispatcher, in the same way as the other callbacks.
		/// </summary>
		private void SendMessageResetPasswordCallback(string response, Exception error) {
			if (Application.Current == null) return;
			Application.Current.Dispatcher.BeginInvoke((Action)(() => OnResetPasswordComplete(response, error)));
		}

		/// <summary>
		/// Returns early, without clearing the pending flag, when the app or its main window is
		/// gone.
		/// </summary>
		private void OnResetPasswordComplete(string response, Exception error) {
			if (Application.Current == null || Application.Current.MainWindow == null) return;

			if (error != null) {
				OnlinkForgotPasswordExecutedException(error);
			}
			else {
				var resetPasswordResponse = StringExtension.DeserializeFromString<ResetPasswordResponse>(response);
				var result = resetPasswordResponse.Response;

				if (result == ResetPasswordResponses.NotValidUsernameOrEmail) {
					ShowMessage("The username or e-mail address is not valid.", "Reset password", MessageBoxImage.Information);
				}
				else if (result == ResetPasswordResponses.Error) {
					ShowMessage("The password could not be reset. Please try again later.", "Reset password", MessageBoxImage.Information);
				}
				else if (result == ResetPasswordResponses.Success) {
					ShowMessage("An e-mail with instructions to reset your password has been sent.", "Reset password", MessageBoxImage.Information);
				}
				else {
					OnlinkForgotPasswordExecutedException(null);
				}
			}

			// Allows another reset request after any handled response, including errors.
			resetPasswordAllowed = true;
		}

		/// <summary>
		/// Logs event 12005 with the exception, or null for an unknown result, shows the reset
		/// error and closes the dialog.
		/// </summary>
		private void OnlinkForgotPasswordExecutedException(Exception exception) {
			AppActions.DispatchEvent(new Event(12005, "RegisterLogIn.xaml.cs/ExecutedRoutedEventHandler", EventLevels.Debug, "RegisterLogIn", "ResetPasswordException", null, exception, null, null, null, null), true, false, true);
			ShowMessage(Properties.Resources.ErrorResetPassUser, Properties.Resources.BugWasFound, MessageBoxImage.Warning);
			Close();
		}

		/// <summary>
		/// Shows a modal MessageWindow owned by this dialog, so every result message blocks it
		/// until dismissed.
		/// </summary>
		private void ShowMessage(string text, string caption, MessageBoxImage image) {
			MessageWindow.ShowDialog(this, text, caption, image, null, null, null, null, null, false);
		}

		/// <summary>
		/// Returns string.Concat of the first two arguments; the two int arguments do not affect
		/// the result.
		/// </summary>
		internal static string ConcatStrings(object first, object second, int key1, int key2)
		{
			return string.Concat(first, second);
		}

		/// <summary>
		/// Deletes the file at path through File.Delete.
		/// </summary>
		internal static void DeleteFile(string path, int key1, int key2)
		{
			global::System.IO.File.Delete(path);
		}

		/// <summary>
		/// Returns the length of the matched text.
		/// </summary>
		internal static int GetCaptureLength(global::System.Text.RegularExpressions.Match match, int key1, int key2)
		{
			return match.Length;
		}

		/// <summary>
		/// Returns the Subscription of the given connect response.
		/// </summary>
		internal static global::TelraRix.Definition.Subscription GetSubscription(global::TelraRix.Definition.ConnectResponse response, int key1, int key2)
		{
			return response.Subscription;
		}

		/// <summary>
		/// Returns the TimeBeforePromotePopup value of the given connect response.
		/// </summary>
		internal static global::System.TimeSpan GetTimeBeforePromotePopup(global::TelraRix.Definition.ConnectResponse response, int key1, int key2)
		{
			return response.TimeBeforePromotePopup;
		}

		/// <summary>
		/// Replaces all attributes of the file-system entry with the given value.
		/// </summary>
		internal static void SetFileAttributes(global::System.IO.FileSystemInfo info, global::System.IO.FileAttributes attributes, int key1, int key2)
		{
			info.Attributes = attributes;
		}

		/// <summary>
		/// Sets whether the open-file dialog allows more than one file to be chosen.
		/// </summary>
		internal static void SetMultiselect(global::Ookii.Dialogs.Wpf.VistaOpenFileDialog dialog, bool value, int key1, int key2)
		{
			dialog.Multiselect = value;
		}

		/// <summary>
		/// Assigns the text to the given TextBlock.
		/// </summary>
		internal static void SetTextBlockText(global::System.Windows.Controls.TextBlock textBlock, string text, int key1, int key2)
		{
			textBlock.Text = text;
		}
	}
}
