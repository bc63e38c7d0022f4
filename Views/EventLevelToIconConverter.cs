/*
 * Maps an EventLevels value to a bitmap loaded from a relative resource URI, for one-way WPF
 * bindings. The class also carries static helpers, each forwarding one property read, property
 * set, collection add or event subscription on WPF, Ookii dialog, WCF binding or request objects.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Ookii.Dialogs.Wpf;
using TelraRix;
using TelraRix.Definition;

namespace Views
{
	[ValueConversion(typeof(EventLevels), typeof(BitmapSource))]
	public class EventLevelToIconConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Unboxing throws when value is null or not an EventLevels. Each of the five named
			// levels loads its own relative URI through AppActions.LoadBitmapFrame, with true
			// passed as the second argument. Any other numeric value, such as one cast from an
			// undefined integer, reaches the default branch and throws.
			switch ((EventLevels)value)
			{
				case EventLevels.Debug:
					{
						return AppActions.LoadBitmapFrame(new Uri(TrackerData.DecryptString3(1354512421), UriKind.Relative), true);
					}

				case EventLevels.Log:
					{
						return AppActions.LoadBitmapFrame(new Uri(TrackerData.DecryptString4(481312013), UriKind.Relative), true);
					}

				case EventLevels.Information:
					{
						return AppActions.LoadBitmapFrame(new Uri(TrackerData.DecodeString5(30271818), UriKind.Relative), true);
					}

				case EventLevels.Warning:
					{
						return AppActions.LoadBitmapFrame(new Uri(TrackerData.DecodeString4(1906302313), UriKind.Relative), true);
					}

				case EventLevels.Error:
					{
						return AppActions.LoadBitmapFrame(new Uri(TrackerData.DecodeString(1703544182), UriKind.Relative), true);
					}

				default:
					{
						throw new Exception(TrackerData.DecodeString4(1906302312));
					}
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// No reverse mapping exists, so a TwoWay binding fails here when the target pushes a
			// value back.
			throw new NotSupportedException();
		}

		internal static double GetActualWidth(FrameworkElement element, int key, int check)
		{
			return element.ActualWidth;
		}

		internal static int GetSelectionStart(TextBox textBox, int key, int check)
		{
			return textBox.SelectionStart;
		}

		internal static void AddClosingHandler(Window window, CancelEventHandler handler, int key, int check)
		{
			// Adds to the Closing event, whose handler may cancel the close through its
			// CancelEventArgs. Calling this twice with the same handler subscribes it twice.
			window.Closing += handler;
		}

		internal static void SetIsHidden(DefinitionColumn column, bool isHidden, int key, int check)
		{
			column.IsHidden = isHidden;
		}

		internal static void AddColumnDefinition(ColumnDefinitionCollection columns, ColumnDefinition column, int key, int check)
		{
			columns.Add(column);
		}

		internal static void SetCheckPathExists(VistaFileDialog dialog, bool checkPathExists, int key, int check)
		{
			dialog.CheckPathExists = checkPathExists;
		}

		internal static void SetRecipient(EmailRequest request, string recipient, int key, int check)
		{
			request.To = recipient;
		}

		internal static void SetMaxBufferSize(BasicHttpBinding binding, int size, int key, int check)
		{
			binding.MaxBufferSize = size;
		}
	}
}
