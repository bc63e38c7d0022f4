/*
 * Keeps the main window's toolbars, status bar and left sidebar in step with the application
 * settings, and saves sidebar and expander state back to those settings. Each toggle command flips
 * a stored flag, saves it through AppActions.SaveSettings, then calls ApplyToolbarVisibility,
 * which rebuilds every visibility and menu check mark from the settings. The sidebar is shown or
 * hidden by reshaping the first two columns of ContentGrid3. Expanders open on hover and close on
 * leave unless FilterToggle is checked, and their check handlers write one bool setting each.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Timers;
using System.Windows.Interop;
using Properties = TelraRix.Properties;

namespace Views
{
    public partial class MainWindow2 : MainWindow5, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Flips the stored flag rather than reading the menu item, so the setting stays the single
        /// source of truth; ApplyToolbarVisibility then syncs both the toolbar and its check mark
        /// from it.
        /// </summary>
        private void ExecutePluginsCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Properties.Settings.Default.IsVisiblePluginsToolbar = !Properties.Settings.Default.IsVisiblePluginsToolbar;
            AppActions.SaveSettings();
            ApplyToolbarVisibility();
            e.Handled = true;
        }

        /// <summary>
        /// Always enabled; marking the query handled stops it from routing on to other handlers.
        /// </summary>
        private void CanExecutePluginsCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void ExecuteToolsCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Properties.Settings.Default.IsVisibleToolsToolbar = !Properties.Settings.Default.IsVisibleToolsToolbar; AppActions.SaveSettings();
            ApplyToolbarVisibility();
            e.Handled = true;
        }

        private void CanExecuteToolsCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Reads all four visibility settings and pushes each into its control and menu item, so
        /// running it after any single toggle leaves the whole layout consistent, and running it
        /// twice changes nothing.
        /// </summary>
        private void ApplyToolbarVisibility()
        {
            //Status Bar
            FooterGrid.Visibility = Properties.Settings.Default.IsVisibleStatusBar ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            StatusBarMenuItem.IsChecked = Properties.Settings.Default.IsVisibleStatusBar;

            //Left Sidebar
            if (Properties.Settings.Default.IsVisibleLeftSidebar)
            {
                ApplyLeftSidebarLayout();
            }
            else
            {
                CollapseLeftSidebar();
            }
            // Set after the layout call so the menu check mark matches whichever branch ran.
            LeftSidebarMenuItem.IsChecked = Properties.Settings.Default.IsVisibleLeftSidebar;

            //Plugins Toolbar
            PluginsToolBar.Visibility = Properties.Settings.Default.IsVisiblePluginsToolbar ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            PluginsToolbarMenuItem.IsChecked = Properties.Settings.Default.IsVisiblePluginsToolbar;

            //Tools Toolbar
            ToolsToolBar.Visibility = Properties.Settings.Default.IsVisibleToolsToolbar ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed ;
            ToolsToolbarMenuItem.IsChecked = Properties.Settings.Default.IsVisibleToolsToolbar;
        }

        /// <summary>
        /// Column 0 holds the sidebar, clamped to 160–400 px and sized to the saved leftBarWidth,
        /// while column 1 takes the rest. WPF applies Min/Max to Width, so a saved 250 renders as
        /// 250 px but a saved 500 renders as 400 px.
        /// </summary>
        private void ApplyLeftSidebarLayout()
        {
            ContentGrid3.ColumnDefinitions[0].MinWidth = 160;
            ContentGrid3.ColumnDefinitions[0].MaxWidth = 400;
            ContentGrid3.ColumnDefinitions[0].Width = new GridLength(Properties.Settings.Default.leftBarWidth);
            ContentGrid3.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);

            LeftSidebarPanel.Visibility = System.Windows.Visibility.Visible;
            ColorSplitter.Visibility = System.Windows.Visibility.Visible;

            // The 4 px left margin keeps ColorGrid clear of the visible splitter;
            // CollapseLeftSidebar sets it back to 0.
            ColorGrid.Margin = new Thickness(4, 0, 0, 0);
        }

        /// <summary>
        /// Undoes every clamp from ApplyLeftSidebarLayout: MinWidth 0 and an unbounded MaxWidth let
        /// the column shrink, and default(GridLength) is Auto sizing, so with the panel collapsed
        /// the column takes no width.
        /// </summary>
        private void CollapseLeftSidebar()
        {
            ContentGrid3.ColumnDefinitions[0].MinWidth = 0;
            ContentGrid3.ColumnDefinitions[0].MaxWidth = double.PositiveInfinity;
            ContentGrid3.ColumnDefinitions[0].Width = default(GridLength);
            ContentGrid3.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);

            LeftSidebarPanel.Visibility = System.Windows.Visibility.Collapsed;
            ColorSplitter.Visibility = System.Windows.Visibility.Collapsed;

            ColorGrid.Margin = new Thickness(0);

            // Only the hide path calls ResetFilterLists; showing the sidebar does not.
            ResetFilterLists();
        }

        /// <summary>
        /// Saves the panel's ActualWidth, which ApplyLeftSidebarLayout later restores as the column
        /// width. It saves only when IsAutoStart is true and the width changed, so a height-only
        /// resize writes nothing.
        /// </summary>
        private void OnLeftBarSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (((TelraRixApp)Application.Current).IsAutoStart && e.WidthChanged)
            {
                Properties.Settings.Default.leftBarWidth = LeftSidebarPanel.ActualWidth;
                AppActions.SaveSettings();
            }
        }

        /// <summary>
        /// Sender is cast with as, so this handler must be attached to an Expander.
        /// </summary>
        private void OnExpanderMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (sender as Expander).IsExpanded = true;
            e.Handled = true;
        }

        private void OnExpanderMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // While FilterToggle is checked, panels stay open after the mouse leaves. IsChecked is
            // a nullable bool, so comparing with true treats null like unchecked.
            if (!(FilterToggle.IsChecked == true))
                (sender as Expander).IsExpanded = false;
            e.Handled = true;
        }

        /// <summary>
        /// A row span of 1 here and 2 in the unchecked handler switches ContentGrid's height; the
        /// state is saved as ExpandLeftBar.
        /// </summary>
        private void OnExpandLeftBarChecked(object sender, RoutedEventArgs e)
        {
            ContentGrid.SetValue(Grid.RowSpanProperty, 1);
            Properties.Settings.Default.ExpandLeftBar = true;
            AppActions.SaveSettings();
        }

        private void OnExpandLeftBarUnchecked(object sender, RoutedEventArgs e)
        {
            ContentGrid.SetValue(Grid.RowSpanProperty, 2);
            Properties.Settings.Default.ExpandLeftBar = false;
            AppActions.SaveSettings();
        }

        /// <summary>
        /// Unchecking FilterToggle lets OnExpanderMouseLeave close expanders again.
        /// </summary>
        private void OnExpandLeftBarReset(object sender, RoutedEventArgs e)
        {
            FilterToggle.IsChecked = false;
        }

        /// <summary>
        /// Each Checked/Unchecked pair writes one bool setting and saves at once. Only the
        /// Unchecked handlers mark the event handled, so the Checked events keep routing.
        /// </summary>
        private void OnExpandTimingChecked(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.ExpandTiming = true;
            AppActions.SaveSettings();
        }

        private void OnExpandTimingUnchecked(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.ExpandTiming = false;
            AppActions.SaveSettings();
            e.Handled = true;
        }

        private void OnExpandStatusChecked(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.ExpandStatus = true;
            AppActions.SaveSettings();
        }

        private void OnExpandStatusUnchecked(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.ExpandStatus = false;
            AppActions.SaveSettings();
            e.Handled = true;
        }

        private void OnExpandCategoryChecked(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.ExpandCategory = true;
            AppActions.SaveSettings();
        }

        private void OnExpandCategoryUnchecked(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.ExpandCategory = false;
            AppActions.SaveSettings();
            e.Handled = true;
        }

        private void OnExpandActionChecked(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.ExpandAction = true;
            AppActions.SaveSettings();
        }

        /// <summary>
        /// Last pair of its kind, mirroring the ones above for ExpandAction.
        /// </summary>
        private void OnExpandActionUnchecked(object sender, RoutedEventArgs e)
        {
            Properties.Settings.Default.ExpandAction = false;
            AppActions.SaveSettings();
            e.Handled = true;
        }
    }
}
