namespace Views;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using TelraRix;

public partial class MainWindow2 : MainWindow5, System.Windows.Markup.IComponentConnector
{
    private void OnTorrentGridRightClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        var source = (DependencyObject)TelraRix.UpdateProgress.GetEventSource(e, 953, 909);

        while (source != null
            && !(source is Microsoft.Windows.Controls.DataGridRow)
            && !(source is Microsoft.Windows.Controls.Primitives.DataGridColumnHeader))
        {
            source = global::Views.NullableBoolToVisibilityConverter.GetVisualParent(source, 347, 288);
        }

        if (source == null)
        {
            return;
        }

        if (source is Microsoft.Windows.Controls.DataGridRow)
        {
            var row = (source as Microsoft.Windows.Controls.DataGridRow);

            var torrent = global::Views.MessageWindow.GetDataContext(row, 998, 983) as TorrentData;

            if (!SearchEngineInfo.GetSelectedItems(TorrentGrid, 450, 428).Contains(torrent))
            {
                global::Views.NullableBoolToIntConverter.SetSelectedItem(TorrentGrid, torrent, 432, 487);
            }

            var menu = (global::Views.SearchFilterWindow.FindResourceByKey(this, TrackerData.DecryptString4(481311773), 77, 55) as ContextMenu);

            MenuItem primaryItem = null;

            MenuItem secondaryItem = null;

            foreach (FrameworkElement item in (System.Collections.IEnumerable)RoverSearch.GetItems(menu, 996, 980))
            {
                if (!(item is MenuItem))
                {
                    continue;
                }

                if (TelraRix.FilterItem.AreStringsEqual(global::Views.NullableBoolToIntConverter.GetElementName(item, 687, 668), TrackerData.DecodeString2(306486521), 93, 16))
                {
                    primaryItem = (item as MenuItem);

                    continue;
                }

                if (TelraRix.FilterItem.AreStringsEqual(global::Views.NullableBoolToIntConverter.GetElementName(item, 907, 952), TrackerData.DecodeString2(306486522), 298, 359))
                {
                    secondaryItem = (item as MenuItem);
                }
            }

            if (primaryItem != null && secondaryItem != null)
            {
                if (TelraRix.FilterItem.AreStringsEqual(TelraRix.Properties.Settings.Default.TorrentDoubleClickAction, TrackerData.DecryptString3(1354512660), 539, 598))
                {
                    TrayNotification.SetInputGestureText(primaryItem, TrackerData.DecodeString5(30271589), 188, 220);
                    TrayNotification.SetInputGestureText(secondaryItem, TrackerData.DecodeString4(1906302040), 370, 274);
                }
                else if (TelraRix.FilterItem.AreStringsEqual(TelraRix.Properties.Settings.Default.TorrentDoubleClickAction, TrackerData.DecodeString(1703543901), 657, 732))
                {
                    TrayNotification.SetInputGestureText(primaryItem, TrackerData.DecryptString4(481311770), 336, 304);
                    TrayNotification.SetInputGestureText(secondaryItem, TrackerData.DecodeString5(30271588), 185, 217);
                }
            }

            TrackerData.SetIsOpen(menu, true, 288, 353);
        }
        else if (source is Microsoft.Windows.Controls.Primitives.DataGridColumnHeader)
        {
            var columnMenu = new System.Windows.Controls.ContextMenu();

            TelraRix.PortableSettingsProvider.SetPlacement(columnMenu, System.Windows.Controls.Primitives.PlacementMode.MousePoint, 156, 219);

            System.Collections.Generic.IEnumerator<Microsoft.Windows.Controls.DataGridColumn> columns = TorrentGrid.Columns.GetEnumerator();

            try
            {
                while (columns.MoveNext())
                {
                    var column = columns.Current;

                    if ((string)column.Header == TrackerData.DecodeString2(306486523))
                    {
                        continue;
                    }

                    var columnItem = new System.Windows.Controls.MenuItem();

                    columnItem.Header = column.Header;

                    columnItem.IsCheckable = true;

                    if (column.Visibility == Visibility.Visible)
                    {
                        columnItem.IsChecked = true;
                    }
                    else
                    {
                        columnItem.IsChecked = false;
                    }

                    ((System.Windows.UIElement)columnItem).PreviewMouseLeftButtonUp += OnColumnMenuItemClick2;

                    ((System.Windows.Controls.ItemsControl)columnMenu).Items.Add(columnItem);
                }
            }
            finally
            {
                if (columns != null)
                {
                    columns.Dispose();
                }
            }

            columnMenu.IsOpen = true;
        }
    }

    private void OnColumnMenuItemClick2(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        var header = global::Views.DetailsWindow.GetHeader(sender as MenuItem, 657, 738) as string;

        var hiddenColumns = global::Views.AppActions.LoadLeftHiddenColumns();

        if (TelraRix.PortableSettingsProvider.GetIsChecked(sender as MenuItem, 834, 838))
        {
            hiddenColumns.Add(header);
        }
        else if (hiddenColumns != null)
        {
            if (hiddenColumns.Count > 0)
            {
                hiddenColumns.Remove(header);
            }
        }

        global::Views.AppActions.SaveLeftHiddenColumns(hiddenColumns);

        ApplyColumnVisibility();
    }

    private void ApplyColumnVisibility()
    {
        var hiddenColumns = global::Views.AppActions.LoadLeftHiddenColumns();

        System.Collections.Generic.IEnumerator<Microsoft.Windows.Controls.DataGridColumn> columns = TorrentGrid.Columns.GetEnumerator();

        try
        {
            while (columns.MoveNext())
            {
                var column = columns.Current;

                if (hiddenColumns.Contains((string)global::Views.RoverPanel.GetHeader(column, 646, 671)))
                {
                    global::Views.OptionsWindow.SetColumnVisibility(column, System.Windows.Visibility.Collapsed, 769, 784);

                    continue;
                }

                global::Views.OptionsWindow.SetColumnVisibility(column, System.Windows.Visibility.Visible, 563, 546);
            }
        }
        finally
        {
            if (columns != null)
            {
                columns.Dispose();
            }
        }
    }

    private void OnLinkMouseEnter(object sender, MouseEventArgs e)
    {
        global::Views.CommentView.SetForeground(sender as System.Windows.Controls.TextBlock, new SolidColorBrush(global::Views.SubscriptionDialog.SelectStatusColor(331, 368)), 418, 447);
        e.Handled = true;
    }

    private void OnLinkMouseLeave(object sender, MouseEventArgs e)
    {
        global::Views.CommentView.SetForeground(sender as System.Windows.Controls.TextBlock, new SolidColorBrush(global::Views.SubscriptionDialog.SelectStatusColor(819, 777)), 954, 935);
        e.Handled = true;
    }

    private void OnHomeLinkClick(object sender, MouseButtonEventArgs e)
    {
        global::Views.AppActions.OpenPageInBrowser(TelraRix.Properties.Settings.Default.HomePageUrl);
        global::Views.DetailsWindow.SetHandled(e, true, 247, 143);
    }

    private void OnPopupBorderClick(object sender, MouseButtonEventArgs e)
    {
        if (global::Views.AppActions.IsMachineLoggedIn())
        {
            TrackerData.SetIsOpen(global::Views.SubscriptionWindow.GetContextMenu((System.Windows.Controls.Border)sender, 561, 624), true, 169, 232);
            TelraRix.Model.AddLostFocusHandler((System.Windows.Controls.Border)sender, new RoutedEventHandler(OnPopupClosed), 396, 445);
        }
        else
        {
            global::Views.AppActions.ShowLogInWindow(0);
        }

        e.Handled = true;
    }

    private void OnPopupClosed(object sender, RoutedEventArgs e)
    {
        global::Views.RoverPanel2.DetachLostFocus((System.Windows.Controls.Border)sender, new RoutedEventHandler(OnPopupClosed), 562, 556);
        global::Views.SubscriptionWindow.GetContextMenu((System.Windows.Controls.Border)sender, 769, 832).IsOpen = false;
    }

    private void OnDefinitionManagerClick(object sender, RoutedEventArgs e)
    {
        global::Views.AppActions.ShowDefinitionManager();
        TrackerData.SetIsOpen(AccountContextMenu, false, 261, 324);
        e.Handled = true;
    }

    private void OnChangePasswordClick(object sender, RoutedEventArgs e)
    {
        global::Views.AppActions.ShowChangePassword();
        TrackerData.SetIsOpen(AccountContextMenu, false, 869, 804);
        e.Handled = true;
    }

    private void OnLogOffClick(object sender, RoutedEventArgs e)
    {
        global::Views.AppActions.SendLogOffRequest();
        TrackerData.SetIsOpen(AccountContextMenu, false, 774, 839);
        e.Handled = true;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public void InitializeComponent()
    {
        if (isLoaded2)
        {
            return;
        }

        isLoaded2 = true;

        var resourceLocator = new Uri(TrackerData.DecodeString6(2142990230), 
            System.UriKind.Relative);

        RoverData.LoadComponent(this, resourceLocator, 228, 163);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    internal System.Delegate CreateEventDelegate(System.Type delegateType, string handler)
    {
        return global::Views.HowOftenToVisibilityConverter.CreateHandler(delegateType, this, handler, 56, 41);
    }
}
