/*
 * Sets this window's size limits and then keeps them in step with the display. It also holds
 * static helpers that each do one property read, assignment, method call or event subscription. In
 * all but one helper the key and check arguments are ignored. In AddLeftButtonHandler their XOR
 * chooses which event gets the handler.
 */
using System;
using System.Collections;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using Microsoft.Win32;
using TelraRix;
using TelraRix.Definition;

namespace Views
{
	public class RoverWindow : Window
	{
		/// <summary>
		/// Caps the width and height from values that RoverData computes, then turns on
		/// high-quality bitmap scaling and pixel snapping.
		/// </summary>
		public RoverWindow()
		{
			RoverWindow window = this;
			Rect rect = RoverData.ႨႥ(709, 642);
			TelraRix.Properties.Resources.SetMaxWidth(window, RoverData.ႨႷ(ref rect, 999, 971), 240, 204);
			Rect rect2 = RoverData.ႨႥ(16, 87);
			this.MaxHeight = RoverData.ႨႷ(ref rect2, 617, 580);
			RenderOptions.SetBitmapScalingMode(this, BitmapScalingMode.HighQuality);
			base.SnapsToDevicePixels = true;
			// After this subscription, any later change to the display layout runs
			// UpdateSizeLimits again, so the caps follow the new screen setup.
			SystemEvents.DisplaySettingsChanged += this.OnDisplaySettingsChanged;
		}

		private void OnDisplaySettingsChanged(object sender, EventArgs e)
		{
			this.UpdateSizeLimits();
		}

		/// <summary>
		/// Unlike the constructor, this takes the height cap straight from
		/// SystemParameters.WorkArea, the desktop area that docked bars such as the taskbar leave
		/// free.
		/// </summary>
		private void UpdateSizeLimits()
		{
			RoverWindow window = this;
			Rect rect = RoverData.ႨႥ(386, 453);
			TelraRix.Properties.Resources.SetMaxWidth(window, RoverData.ႨႷ(ref rect, 189, 145), 611, 607);
			this.MaxHeight = SystemParameters.WorkArea.Height;
		}

		/// <summary>
		/// As in most helpers below, key and check have no effect here.
		/// </summary>
		internal static void SetElementEnabled(UIElement element, bool enabled, int key, int check)
		{
			element.IsEnabled = enabled;
		}

		internal static void AddLeftButtonHandler(UIElement element, MouseButtonEventHandler handler, int key, int check)
		{
			// For example, key 0 with check 30 gives 30 and subscribes to MouseLeftButtonDown, and
			// check 29 gives 29 and subscribes to MouseLeftButtonUp. Any other XOR result attaches
			// nothing.
			switch (check ^ key)
			{
			case 30:
				element.MouseLeftButtonDown += handler;
				break;
			case 29:
				element.MouseLeftButtonUp += handler;
				break;
			}
		}

		internal static int GetObjectCount(ManagementObjectCollection collection, int key, int check)
		{
			return collection.Count;
		}

		internal static object InvokeManagementMethod(ManagementObject managementObject, string methodName, object[] args, int key, int check)
		{
			return managementObject.InvokeMethod(methodName, args);
		}

		internal static XmlNode AppendXmlNode(XmlNode parent, XmlNode child, int key, int check)
		{
			return parent.AppendChild(child);
		}

		internal static string ConcatObjects(object first, object second, object third, int key, int check)
		{
			return string.Concat(first, second, third);
		}

		internal static string GetFormat(FormatEnding ending, int key, int check)
		{
			return ending.Format;
		}

		internal static int GetMatchCount(MatchCollection matches, int key, int check)
		{
			return matches.Count;
		}

		internal static bool IsLongerThan(TimeSpan first, TimeSpan second, int key, int check)
		{
			// The comparison is strict, so two equal spans return false.
			return first > second;
		}

		internal static string GetUpdateName(UpdateInfo info, int key, int check)
		{
			return info.Name;
		}

		internal static IEnumerator GetArrayEnumerator(Array array, int key, int check)
		{
			return array.GetEnumerator();
		}

		internal static void SetMacAddress(GetAppVersionHistoryRequest request, string mac, int key, int check)
		{
			request.Mac = mac;
		}

		internal static System.Drawing.Bitmap ConvertIconToBitmap(System.Drawing.Icon icon, int key, int check)
		{
			return icon.ToBitmap();
		}

		internal static void SetMaximum(RangeBase range, double maximum, int key, int check)
		{
			range.Maximum = maximum;
		}

		internal static string ReadFileText(string path, int key, int check)
		{
			// Loads the whole file into one string. File.ReadAllText throws if the path is missing
			// or cannot be read.
			return File.ReadAllText(path);
		}

		internal static void AddExpandedHandler(Expander expander, RoutedEventHandler handler, int key, int check)
		{
			expander.Expanded += handler;
		}

		internal static SubscriptionTypes GetSubscriptionType(Subscription subscription, int key, int check)
		{
			return subscription.SubscriptionType;
		}

		internal static int GetLength(string text, int key, int check)
		{
			return text.Length;
		}
	}
}
