/*
 * A WPF panel that shows one rover entry and passes its mouse actions to the main window. Hovering
 * over the toggle border shows the filter border until the pointer leaves. The apply button
 * deletes this panel's entry through the main window, and double-clicks and right-button releases
 * are forwarded there too. The static helpers are one-line wrappers around framework calls.
 */
#pragma warning disable
using TelraRix;

 using System.Windows;
 using System.Windows.Controls;
 using System.Windows.Input;
 
 using Microsoft.Win32;
 
 using TelraRix.Definition;
 
 namespace Views
 {
     /// <summary>
     /// Interaction logic for RoverPanel2.xaml
     /// </summary>
     public partial class RoverPanel2 : ContentControl
     {
         public RoverPanel2()
         {
             InitializeComponent();
             this.ToggleBorder.MouseEnter += OnToggleMouseEnter;
             this.ToggleBorder.MouseLeave += OnToggleMouseLeave;
             this.ApplyButton.Click += OnApplyClick;
 
             this.MouseLeftButtonDown += OnLeftButtonDown;
             this.MouseRightButtonUp += OnRightButtonUp;
             // Marking each preview press and release on LayoutGrid as handled stops it before it
             // tunnels to the grid's children. It also keeps the panel's own bubbling mouse
             // handlers from running for clicks inside the grid.
             LayoutGrid.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(delegate(object sender, MouseButtonEventArgs e) { e.Handled = true; });
             LayoutGrid.PreviewMouseRightButtonDown += new MouseButtonEventHandler(delegate(object sender, MouseButtonEventArgs e) { e.Handled = true; });
             LayoutGrid.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(delegate(object sender, MouseButtonEventArgs e) { e.Handled = true; });
             LayoutGrid.PreviewMouseRightButtonUp += delegate(object sender, MouseButtonEventArgs e) { e.Handled = true; };
         }
 
         void OnRightButtonUp(object sender, MouseButtonEventArgs e)
         {
             // Right-button releases go to the main window's context-menu handler only when a main
             // window exists.
             if (Application.Current.MainWindow != null)
                 ((Application.Current.MainWindow as MainWindow2)).OnRoverGridContextMenu(sender, e);
         }
 
         void OnLeftButtonDown(object sender, MouseButtonEventArgs e)
         {
             // A ClickCount above one means a double or later click, so single clicks are ignored.
             if (e.ClickCount > 1 && Application.Current.MainWindow != null)
                 ((Application.Current.MainWindow as MainWindow2)).OnResultsMouseDown(sender, e);
         }
 
         void OnToggleMouseEnter(object sender, MouseEventArgs e)
         {
             // The filter border stays visible only while the pointer is over the toggle border.
             this.FilterBorder.Visibility = Visibility.Visible;
         }
 
         void OnToggleMouseLeave(object sender, MouseEventArgs e)
         {
             this.FilterBorder.Visibility = Visibility.Collapsed;
         }
 
         void OnApplyClick(object sender, RoutedEventArgs e)
         {
             // This entry must be selected in the main list before the delete call, which removes
             // whatever is selected at that point.
             if (Application.Current.MainWindow is MainWindow2)
             {
                 (Application.Current.MainWindow as MainWindow2).RoverListBox2.SelectedItem = this.DataContext as RoverData;
                 (Application.Current.MainWindow as MainWindow2).DeleteSelectedRovers();
             }
             // Marking the click handled stops it from bubbling to parent elements.
             e.Handled = true;
         }

         /// <summary>
         /// Detaching removes only the given handler instance from LostFocus.
         /// </summary>
         internal static void DetachLostFocus(global::System.Windows.UIElement element, global::System.Windows.RoutedEventHandler handler, int key1, int key2)
         {
             element.LostFocus -= handler;
         }

         /// <summary>
         /// The question-mark system icon serves as the default icon.
         /// </summary>
         internal static global::System.Drawing.Icon GetDefaultIcon(int key1, int key2)
         {
             return global::System.Drawing.SystemIcons.Question;
         }

         internal static int GetDownloadLimit(global::TelraRix.Definition.Subscription subscription, int key1, int key2)
         {
             return subscription.DownloadLimit;
         }

         internal static string[] GetLaunchArguments(int key1, int key2)
         {
             return global::System.Environment.GetCommandLineArgs();
         }

         /// <summary>
         /// The subkey is opened read-only, and a missing subkey yields null.
         /// </summary>
         internal static global::Microsoft.Win32.RegistryKey OpenRegistrySubKey(global::Microsoft.Win32.RegistryKey key, string name, int key1, int key2)
         {
             return key.OpenSubKey(name);
         }

         internal static void SetCachePolicy(global::System.Net.WebRequest request, global::System.Net.Cache.RequestCachePolicy policy, int key1, int key2)
         {
             request.CachePolicy = policy;
         }
     }
 }
