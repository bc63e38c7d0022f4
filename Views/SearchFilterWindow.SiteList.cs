/*
 * Rebuilds the window's site filter list. The site panel is emptied, then refilled with one check
 * box per non-deprecated search site of the running application, and each box shows the site's
 * icon and name. Initial check states come from the window's rover fields: all boxes go
 * indeterminate when a rover list is present. Otherwise the selected rover's site series ids
 * decide, or, without a selected rover, the stored site selection. Exceptions are reported as a
 * debug event rather than thrown.
 */
#pragma warning disable CS0108 // hides inherited member
#pragma warning disable CS0109 // member does not hide an accessible member

namespace Views
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Microsoft.Windows.Controls;
    using TelraRix;
    using TelraRix.Definition;
    
	public partial class SearchFilterWindow : MainWindow5
	{
        public void BuildSiteCheckBoxes()
        {
            try
            {
                // Collects the displayed name of each checked box, read from the TextBlock in
                // column 1 of its content grid, before the panel is cleared.
                ObservableCollection<string> checkedSites = new ObservableCollection<string>();

                // Both loops over the panel cast every child to CheckBox, so a child of any other
                // type throws into the catch below.
                foreach (CheckBox siteBox in RoverSearch.GetChildren(SitePanel, 0, 0))
                {
                    if (siteBox.IsChecked == true)
                    {
                        checkedSites.Add(((siteBox.Content as Grid).Children[1] as TextBlock).Text);
                    }
                }

                ClearChildren(RoverSearch.GetChildren(SitePanel, 0, 0), 0, 0);

                // Counts every site in the application's list, deprecated ones included, so only
                // the box for the list's first site skips the 3-unit top margin; if that site is
                // deprecated, the first shown box still gets the margin.
                int siteIndex = 0;
                foreach (SearchSite site in ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(0, 0)).SearchSites)
                {                                        
                    if (!Services.IsDeprecatedDefinition(site, 11, 5))
                    {                             
                        CheckBox siteCheckBox = new CheckBox();

                        // The site object is kept as the box's Tag; the state pass below reads its
                        // SeriesId back from there.
                        SubscriptionDialog.SetTag(siteCheckBox, site, 0, 0);
                        ScalingHost.SetHorizontalAlignment(siteCheckBox, HorizontalAlignment.Left, 0, 0);

                        if (siteIndex > 0)
                        {
                            FilterItem.SetMargin(siteCheckBox, new Thickness(0, 3, 0, 0), 0, 0);
                        }

                        Grid siteGrid = new Grid();
                        MainWindow2.SetMaxSize(siteGrid, 16, 173, 149);
                        // Two columns: a fixed 16-unit icon column at index 0 and a second column,
                        // holding the name, that takes the remaining width.
                        ColumnDefinition iconColumn = new ColumnDefinition();
                        iconColumn.SetWidth(new GridLength(16));
                        EventLevelToIconConverter.AddColumnDefinition(IntToStringConverter2.GetColumnDefinitions(siteGrid, 0, 0), iconColumn, 0, 0);
                        EventLevelToIconConverter.AddColumnDefinition(IntToStringConverter2.GetColumnDefinitions(siteGrid, 0, 0), new ColumnDefinition(), 0, 0);

                        Image siteImage = new Image();
                        ImageSource siteIcon = ChangePassword.GetSiteIcon(site, 0, 0);
                        IntToStringConverter2.SetImageSource(siteImage, siteIcon, 0, 0);
                        Services.SetImageStretch(siteImage, Stretch.Uniform, 96, 10);
                        CommentData.SetPropertyValue(siteImage, Grid.ColumnProperty, 0, 0, 0);

                        TextBlock siteName = new TextBlock();
                        FilterItem.SetMargin(siteName, new Thickness(5, 0, 0, 0), 0, 0);
                        NullableBoolToVisibilityConverter.SetVerticalAlignment(siteName, VerticalAlignment.Center, 0, 0);
                        RegisterLogIn.SetTextBlockText(siteName, HowOftenToVisibilityConverter.GetDefinitionName(site, 0, 0), 0, 0);
                        CommentData.SetPropertyValue(siteName, Grid.ColumnProperty, 1, 0, 0);

                        DateTimeToStringConverter.AddElement(RoverSearch.GetChildren(siteGrid, 0, 0), siteImage, 0, 0);
                        DateTimeToStringConverter.AddElement(RoverSearch.GetChildren(siteGrid, 0, 0), siteName, 0, 0);
                       
                        CommentView.SetContent(siteCheckBox, siteGrid, 0, 0);
                        DateTimeToStringConverter.AddElement(RoverSearch.GetChildren(SitePanel, 0, 0), siteCheckBox, 0, 0);
                    }

                    siteIndex++;
                }

                // With a rover list present, every box is set to the indeterminate state (null)
                // and no other selection rule runs.
                if (this.roverList != null)
                {
                    foreach (CheckBox siteBox in RoverSearch.GetChildren(SitePanel, 0, 0))
                    {
                        siteBox.IsChecked = null;
                    }
                }
                else
                {
                    foreach (CheckBox siteBox in RoverSearch.GetChildren(SitePanel, 0, 0))
                    {
                        // A selected rover with at least one site limits checks to its
                        // SiteSeriesIds; with zero sites every box ends up checked.
                        if (this.selectedRover != null)
                        {
                            if (this.selectedRover.SitesCount > 0)
                            {
                                if (!this.selectedRover.SiteSeriesIds.Contains((siteBox.Tag as SearchSite).SeriesId))
                                {
                                    siteBox.IsChecked = false;
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            // With no selected rover, the stored selection decides; an empty
                            // stored list checks every box. The list is loaded again for each box.
                            if (AppActions.LoadSelectedSiteIds().Count > 0)
                            {
                                if (!AppActions.LoadSelectedSiteIds().Contains((siteBox.Tag as SearchSite).SeriesId))
                                {
                                    siteBox.IsChecked = false;
                                    continue;
                                }
                            }
                        }

                        // Reached only when no rule above excluded the site.
                        siteBox.IsChecked = true;
                    }

                    // Keeps at least one site checked. For example, stored ids that match none of
                    // three shown sites leave all three unchecked, so the first box is checked.
                    if (SitePanel.Children.Count > 0)
                    {
                        bool anySiteChecked = false;

                        foreach (CheckBox checkBox in SitePanel.Children)
                        {
                            if (checkBox.IsChecked == true)
                            {
                                anySiteChecked = true;
                            }
                        }

                        if (!anySiteChecked)
                        {
                            if (SitePanel.Children[0] is CheckBox)
                            {
                                (SitePanel.Children[0] as CheckBox).IsChecked = true;
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Any failure while building or checking lands here and is dispatched as a
                // debug-level event with id 3001 and the exception attached; the panel may then be
                // left partly built.
                AppActions.DispatchEvent(new Event(3001, "R4", EventLevels.Debug, "RR: Search Filter", null, null, ex, null, null, null, null), true, false, true);
            }
        }

        public void RefreshFormats()
        {
            // Rebuilds the format list, passing the current isDirty value.
            RebuildFormatList(isDirty);
        }
	}
}
