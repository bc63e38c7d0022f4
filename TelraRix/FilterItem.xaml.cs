/*
 * A WPF content control that shows one filter entry as a label, an icon and a bracketed count.
 * Each property setter stores its value only when it changes and then raises PropertyChanged, so
 * bindings can refresh. The HandCursor and ShowCount setters also change the control's cursor or
 * the count element's visibility directly. The mouse handlers tint the hovered StackPanel only
 * while Highlight is true. The static helpers at the end each wrap a single framework call or
 * assignment.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TelraRix
{
	/// <summary>
	/// Interaction logic for FilterItem.xaml
	/// </summary>
	public partial class FilterItem : ContentControl, System.ComponentModel.INotifyPropertyChanged
	{
		#region Variables
		bool m_HandCursor = true;
		bool m_ShowCount = true;
		bool m_Highlight = true;
		int m_Count;
		string m_Text = "Group";
		/// <summary>
		/// The default Icon is an empty Grid rather than null, so a binding to Icon has an element
		/// to show until a caller sets one.
		/// </summary>
		UIElement m_Icon = new Grid();
		#endregion

		#region Constructor
		public FilterItem()
		{
			InitializeComponent();
		}
		#endregion

		#region Properties
		public bool HandCursor
		{
			get { return m_HandCursor; }
			set
			{
				// Assigning the current value raises no event and, here, leaves Cursor unchanged.
				if (m_HandCursor != value)
				{
					m_HandCursor = value;
					OnPropertyChanged("HandCursor");

					if (HandCursor == true)
						Cursor = Cursors.Hand;
					else
						this.Cursor = Cursors.Arrow;
				}
			}
		}

		public bool ShowCount
		{
			get { return m_ShowCount; }
			set
			{
				if (m_ShowCount != value)
				{
					m_ShowCount = value;
					OnPropertyChanged("ShowCount");

					if (m_ShowCount == true)
					{
						this.txtCount.Visibility = Visibility.Visible;
					}
					else
					{
						// Collapsed, unlike Hidden, frees the count's space in the layout.
						this.txtCount.Visibility = Visibility.Collapsed;
					}
				}
			}
		}

		public bool Highlight
		{
			get { return m_Highlight; }
			set
			{
				if (m_Highlight != value)
				{
					m_Highlight = value;
					OnPropertyChanged("Highlight");
				}
			}
		}

		public UIElement Icon
		{
			get { return m_Icon; }
			set
			{
				if (m_Icon != value)
				{
					m_Icon = value;
					OnPropertyChanged("Icon");
				}
			}
		}

		public string Text
		{
			get { return m_Text; }
			set
			{
				if (m_Text != value)
				{
					m_Text = value;
					OnPropertyChanged("Text");
				}
			}
		}

		public int Count
		{
			get { return m_Count; }
			set
			{
				if (m_Count != value)
				{
					m_Count = value;
					OnPropertyChanged("Count");
					// CountString is computed from Count and has no setter, so it is announced
					// here whenever Count changes.
					OnPropertyChanged("CountString");
				}
			}
		}

		public string CountString
		{
			// Count 5 gives " [5]"; the leading space lets it sit directly after Text.
			get { return " [" + Count.ToString() + "]"; }
		}
		#endregion

		#region INotifyPropertyChanged Members
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			// With no subscribers the event is null and nothing is raised.
			if (PropertyChanged != null)
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
		#endregion

		#region Events
		private void StackPanel_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
		{
			// An alpha of 30 out of 255 gives a faint grey tint over the panel.
			if (Highlight)
				(sender as StackPanel).Background = new SolidColorBrush(Color.FromArgb(30, 128, 128, 128));
		}

		/// <summary>
		/// The background is cleared whether or not Highlight is on, so turning Highlight off
		/// during a hover still resets the tint on leave.
		/// </summary>
		private void StackPanel_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
		{
			(sender as StackPanel).Background = new SolidColorBrush(Colors.Transparent);
		}
		#endregion

		internal static bool AreStringsEqual(string first, string second, int key1, int key2)
		{
			return first == second;
		}

		internal static global::System.Windows.Input.CommandBindingCollection GetCommandBindings(global::System.Windows.UIElement element, int key1, int key2)
		{
			return element.CommandBindings;
		}

		internal static string GetPropertyName(global::System.ComponentModel.PropertyChangedEventArgs e, int key1, int key2)
		{
			return e.PropertyName;
		}

		internal static string GetStackTrace(int key1, int key2)
		{
			return global::System.Environment.StackTrace;
		}

		internal static string GetSubstring(string text, int start, int length, int key1, int key2)
		{
			// Substring throws ArgumentOutOfRangeException when start plus length runs past the
			// end of text.
			return text.Substring(start, length);
		}

		internal static bool IsRegexValid(string pattern, int key1, int key2)
		{
			// A pattern counts as valid only when RegexPatternError returns null.
			return global::TelraRix.Extension.StringExtension.RegexPatternError(pattern) == null;
		}

		internal static bool IsTextDifferent(string first, string second, int key1, int key2)
		{
			// For example, key1 5 and key2 32 XOR to 37, so the result is a containment check; any
			// other pair compares for inequality.
			return (key1 ^ key2) == 37 ? first.Contains(second) : first != second;
		}

		internal static void RefreshLayout(global::System.Windows.UIElement element, int key1, int key2)
		{
			// UpdateLayout runs measure and arrange at once instead of waiting for the next layout
			// pass.
			element.UpdateLayout();
		}

		internal static void SetCultureCode(global::TelraRix.Definition.ConnectRequest request, string cultureCode, int key1, int key2)
		{
			request.CultureCode = cultureCode;
		}

		internal static void SetIsForced(global::TelraRix.Definition.EmailRequest request, bool forced, int key1, int key2)
		{
			request.IsForced = forced;
		}

		internal static void SetMargin(global::System.Windows.FrameworkElement element, global::System.Windows.Thickness margin, int key1, int key2)
		{
			element.Margin = margin;
		}

		internal static void SetTrayIcon(global::DalmeBex.WPF.TaskbarNotification.TaskbarIcon taskbarIcon, global::System.Drawing.Icon icon, int key1, int key2)
		{
			taskbarIcon.Icon = icon;
		}

		internal static void SetVisibility(global::System.Windows.UIElement element, global::System.Windows.Visibility visibility, int key1, int key2)
		{
			element.Visibility = visibility;
		}
	}
}
