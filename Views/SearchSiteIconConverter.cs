/*
 * Finds the icon of the search site whose name matches a bound string, looking through the
 * SearchSites list of the running TelraRixApp, for one-way WPF bindings. The class also holds
 * static helpers that each forward a single call to WPF, networking, reflection or data objects.
 * Two of these helpers change process-wide ServicePointManager settings.
 */
using System;
using System.Globalization;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using TelraRix.Definition;

namespace Views
{
   [ValueConversion(typeof(string), typeof(BitmapImage))]
   public class SearchSiteIconConverter : IValueConverter
   {
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         string siteName = (string)value;
         // Assumes Application.Current is the TelraRixApp; any other application type fails
         // the cast.
         TelraRixApp app = (TelraRixApp)DoubleToStringConverter.GetCurrentApplication(191, 161);
         // A null or empty SearchSites list skips the search and goes straight to the exception
         // below.
         if (app.SearchSites != null && app.SearchSites.Count > 0)
         {
            foreach (SearchSite site in app.SearchSites)
            {
               // The site's definition name and the bound name both pass through
               // SubscriptionDialog.GetParentDirectory before FilterItem.AreStringsEqual compares
               // them. The first site that matches wins, so when several sites match, later
               // entries are never returned.
               if (TelraRix.FilterItem.AreStringsEqual(SubscriptionDialog.GetParentDirectory(HowOftenToVisibilityConverter.GetDefinitionName(site, 413, 467), 568, 559), SubscriptionDialog.GetParentDirectory(siteName, 736, 759), 522, 583))
               {
                  return site.Icon;
               }
            }
         }
         // Reaching this point means no site matched, and the binding gets an exception rather
         // than a fallback icon.
         throw new Exception(TelraRix.TrackerData.DecodeString4(1906302314));
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      {
         throw new NotSupportedException();
      }

      internal static string SubstringFrom(string text, int startIndex, int key, int check)
      {
         // Keeps everything from startIndex on: "abcdef" with 2 gives "cdef". A startIndex equal
         // to the length gives an empty string, and one below zero or past the length throws
         // ArgumentOutOfRangeException.
         return text.Substring(startIndex);
      }

      internal static void SetSecurityProtocol(SecurityProtocolType protocol, int key, int check)
      {
         // This and Expect100Continue below are global to the process and apply to connections
         // opened after they are set.
         ServicePointManager.SecurityProtocol = protocol;
      }

      internal static void SetExpect100Continue(bool expect, int key, int check)
      {
         ServicePointManager.Expect100Continue = expect;
      }

      internal static string GetTypeFullName(Type type, int key, int check)
      {
         return type.FullName;
      }

      internal static DispatcherOperation BeginInvokeOnDispatcher(Dispatcher dispatcher, Delegate method, DispatcherPriority priority, object[] args, int key, int check)
      {
         // Queues the call on the dispatcher's thread and returns at once. The returned
         // DispatcherOperation can be awaited or used to check status.
         return dispatcher.BeginInvoke(method, priority, args);
      }

      internal static void SetColumnName(DefinitionColumn column, string name, int key, int check)
      {
         column.Name = name;
      }

      internal static void AddItemsChangedHandler(ItemContainerGenerator generator, ItemsChangedEventHandler handler, int key, int check)
      {
         generator.ItemsChanged += handler;
      }

      internal static void SetWindowTitle(Window window, string title, int key, int check)
      {
         window.Title = title;
      }

      internal static void SetLanguage(GetAppVersionHistoryRequest request, string language, int key, int check)
      {
         request.Language = language;
      }

      internal static Type GetTypeFromProgId(string progId, int key, int check)
      {
         // Returns null rather than throwing when the ProgID is not registered.
         return Type.GetTypeFromProgID(progId);
      }

      internal static void AddPreviewKeyDownHandler(UIElement element, KeyEventHandler handler, int key, int check)
      {
         element.PreviewKeyDown += handler;
      }

      internal static void AddSizeChangedHandler(FrameworkElement element, SizeChangedEventHandler handler, int key, int check)
      {
         element.SizeChanged += handler;
      }

      internal static void RemoveElapsedHandler(System.Timers.Timer timer, System.Timers.ElapsedEventHandler handler, int key, int check)
      {
         timer.Elapsed -= handler;
      }

      internal static string GetMatchRegex(Reward reward, int key, int check)
      {
         return reward.MatchRegex;
      }

      internal static int GetLength(string text, int key, int check)
      {
         return text.Length;
      }
   }
}
