/*
 * Fills two checkbox lists in the options window, SourcesPanel and OptionsPanel, from the
 * application's SearchSites (skipping deprecated ones), and writes the checked sites' SeriesId
 * values back through AppActions. Each populate method checks a box whose SeriesId is in its
 * stored id list, and checks every box when that list is empty. If nothing ends up checked, it
 * checks the first box. The save methods read the SearchSite placed in each checkbox's Tag during
 * population, so they rely on the matching populate call having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using TelraRix.Definition;

namespace Views
{
    public partial class OptionsWindow
    {
        public void PopulateSourcesPanel()
        {
            // Clearing first lets this be called again without duplicating boxes.
            SourcesPanel.Children.Clear();
            // The index i follows SearchSites, not the panel, so it keeps counting past skipped
            // deprecated sites.
            for(int i = 0; i < (System.Windows.Application.Current as TelraRixApp).SearchSites.Count; i++)
            {
                var site = (Application.Current as TelraRixApp).SearchSites[i];
                if (site.IsDeprecated) continue;

                CheckBox chkSite = new CheckBox();                
                chkSite.Tag = site;
                chkSite.HorizontalAlignment = HorizontalAlignment.Left;

                // Because the test uses i, a first visible site can still get the top margin: with
                // sites [deprecated A, B], B has i=1 and gets a 3-pixel top margin.
                if(i > 0)
                    chkSite.Margin = new Thickness(0, 3, 0, 0);

                // Column 0 is fixed at 16 pixels for the icon and column 1 takes the rest for the
                // name; MaxHeight 16 keeps each row at icon height.
                Grid grid = new Grid();
                grid.MaxHeight = 16;
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(16) });
                grid.ColumnDefinitions.Add(new ColumnDefinition());

                Image img = new Image()
                        {
                            Stretch = Stretch.Uniform,
                            Source = site.Icon
                        };

                img.SetValue(Grid.ColumnProperty, 0);

                var txtSite = new TextBlock() { Margin = new Thickness(5, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };

                txtSite.Text = site.Name;
                txtSite.SetValue(Grid.ColumnProperty, 1);
                grid.Children.Add(img);
                grid.Children.Add(txtSite);

                chkSite.Content = grid;

                chkSite.IsChecked = false;

                // The stored ids are reloaded for every site inside the loop.
                var defaultSites = AppActions.LoadSelectedSiteIds();                
                if (defaultSites.Contains(site.SeriesId))
                    chkSite.IsChecked = true;
                // An empty stored list means no saved choice, so every site starts checked.
                if (defaultSites.Count <= 0)
                    chkSite.IsChecked = true;


                SourcesPanel.Children.Add(chkSite);
            }

            //if nothing checked, then check the first site.
            if (SourcesPanel.Children.Count <= 0) return;
            // This fallback matters only when the stored list is non-empty but matches no listed
            // site.
            bool bChecked = false;
            // The cast in foreach assumes the panel holds only the checkboxes added above.
            foreach(CheckBox chkSite in SourcesPanel.Children)
            {
                if (chkSite.IsChecked == false) continue;
                bChecked = true;
                break;
            }
            if (!bChecked)
            {
                var firstSite = SourcesPanel.Children[0] as CheckBox;
                if (firstSite != null)
                    firstSite.IsChecked = true;
            }
        }

        /// <summary>
        /// Mirrors PopulateSourcesPanel for OptionsPanel, differing only in where the stored ids
        /// come from.
        /// </summary>
        public void PopulateSitesPanel()
        {
            OptionsPanel.Children.Clear();
            for (int i = 0; i < (System.Windows.Application.Current as TelraRixApp).SearchSites.Count; i++)
            {
                var site = (Application.Current as TelraRixApp).SearchSites[i];
                if (site.IsDeprecated) continue;
                
                CheckBox chkSite = new CheckBox();
                chkSite.Tag = site;
                chkSite.HorizontalAlignment = HorizontalAlignment.Left;

                if (i > 0)
                    chkSite.Margin = new Thickness(0, 3, 0, 0);

                Grid grid = new Grid();
                grid.MaxHeight = 16;
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(16) });
                grid.ColumnDefinitions.Add(new ColumnDefinition());

                Image img = new Image()
                {
                    Stretch = Stretch.Uniform,
                    Source = site.Icon
                };
                img.SetValue(Grid.ColumnProperty, 0);

                var txtSite = new TextBlock() { Margin = new Thickness(5, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };

                txtSite.Text = site.Name;
                txtSite.SetValue(Grid.ColumnProperty, 1);
                grid.Children.Add(img);
                grid.Children.Add(txtSite);

                chkSite.Content = grid;

                chkSite.IsChecked = false;
                // Ids here come from ParseSelectedSiteIds rather than LoadSelectedSiteIds.
                var defaultSites = AppActions.ParseSelectedSiteIds();
                if (defaultSites.Contains(site.SeriesId))
                    chkSite.IsChecked = true;
                if (defaultSites.Count <= 0)
                    chkSite.IsChecked = true;


                OptionsPanel.Children.Add(chkSite);
            }
            if (OptionsPanel.Children.Count <= 0) return;
            bool bChecked = false;
            foreach (CheckBox chkSite in OptionsPanel.Children)
            {
                if (chkSite.IsChecked == false) continue;
                bChecked = true;
                break;
            }
            if (!bChecked)
            {
                var firstSite = OptionsPanel.Children[0] as CheckBox;
                if (firstSite != null)
                    firstSite.IsChecked = true;
            }
        }

        /// <summary>
        /// Gathers SeriesId values in panel order and returns whatever SaveSelectedSiteIds reports.
        /// </summary>
        private bool SaveSiteSelection()
        {
            List<long> lstSelected = new List<long>();
            foreach(CheckBox chkSite in SourcesPanel.Children)
            {
                // Only IsChecked == true counts; false and null (indeterminate) are both skipped.
                if (chkSite.IsChecked != true) continue;
                // Tag holds the SearchSite assigned during PopulateSourcesPanel.
                lstSelected.Add((chkSite.Tag as SearchSite).SeriesId);
            }

            return AppActions.SaveSelectedSiteIds(lstSelected);
        }

        /// <summary>
        /// Same collection over OptionsPanel, saved through SaveSelectedSites instead.
        /// </summary>
        private bool SaveQuickSiteSelection()
        {
            List<long> lstSelected = new List<long>();
            foreach (CheckBox chkSite in OptionsPanel.Children)
            {
                if (chkSite.IsChecked != true) continue;
                lstSelected.Add((chkSite.Tag as SearchSite).SeriesId);
            }

            return AppActions.SaveSelectedSites(lstSelected);
        }

        /// <summary>
        /// Applies the format selection using weeklySelectAll.
        /// </summary>
        public void ApplyFilters()
        {
            ApplyFormatSelection(this.weeklySelectAll);
        }
    }
}
