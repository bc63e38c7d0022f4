using System;
using System.Collections.Generic;
using System.Linq;
using TelraRix.Extension;
using Xunit;

namespace TelraRix.Tests
{
    // The rover file job: SaveRoversWorker writes rovers.SerializeToString() (MainWindow2.RoverFileSave.cs:307),
    // AppActions.ReadSanitizedFile cleans the text it reads (AppActions.SettingsStorage.cs:353) and ParseTrfFiles
    // turns it into content.DeserializeFromString<List<RoverData>>() (AppActions.Networking.cs:135).
    // Those AppActions methods cannot run under Mono (see the README), so the test joins their
    // steps in the same order.
    public class RoverFileTests
    {
        private static List<RoverData> SaveAndOpen(List<RoverData> rovers)
        {
            string content = rovers.SerializeToString();
            content = StringExtension.CleanNonVisibleAsciiCharacters(content);
            return content.DeserializeFromString<List<RoverData>>();
        }

        [Fact]
        public void TwoRoversSurviveSaveAndOpen()
        {
            var daily = new RoverData
            {
                Search = "The  Wire", Category = "TV", HowOften = HowOftens.Daily, DailyDays = "nyyyyyn",
                Action = Actions.Alert, Rank = 2, Status = Statuses.Started,
                DateNextExpectedSuccess = new DateTime(2024, 3, 5, 20, 0, 0),
            };
            daily.SiteSeriesIds.AddRange(new long[] { 4, 9 });
            daily.FormatSeriesIds.Add(7);
            var once = new RoverData { Search = "Amélie", HowOften = HowOftens.Once, Rank = 1 };

            List<RoverData> opened = SaveAndOpen(new List<RoverData> { daily, once });

            Assert.Equal(2, opened.Count);
            RoverData first = opened[0];
            Assert.Equal(daily.GUID, first.GUID);
            Assert.Equal("The Wire", first.SearchFixed);
            Assert.Equal(HowOftens.Daily, first.HowOften);
            Assert.Equal("nyyyyyn", first.DailyDays);
            Assert.Equal(new long[] { 4, 9 }, first.SiteSeriesIds);
            Assert.Equal(new long[] { 7 }, first.FormatSeriesIds);
            Assert.Equal(Actions.Alert, first.Action);
            Assert.Equal(Statuses.Started, first.Status);
            Assert.Equal(daily.DateNextExpectedSuccess, first.DateNextExpectedSuccess);
            Assert.Equal(new[] { 2, 1 }, opened.Select(r => r.Rank));
            Assert.Equal(once.GUID, opened[1].GUID);
            Assert.Equal("Amélie", opened[1].Search);
            Assert.Empty(opened[1].SiteSeriesIds);
        }

        // The rover editor's schedule combo lists Enum.GetValues(HowOftens) and handles each
        // member (SearchFilterWindow.Validate.cs, .ControlState.cs); Start and Stop know only Stopped and Started.
        [Fact]
        public void ScheduleAndStatusChoicesAreThoseTheEditorHandles()
        {
            Assert.Equal(new[] { HowOftens.Once, HowOftens.Daily, HowOftens.Weekly }, Enum.GetValues(typeof(HowOftens)).Cast<HowOftens>());
            Assert.Equal(new[] { Statuses.Stopped, Statuses.Started }, Enum.GetValues(typeof(Statuses)).Cast<Statuses>());
        }

        // The filtered export (FilterWindow.ApplyFilterClick) removes results under a points limit
        // from a DeepCopy, an XML round trip of the rovers and their results.
        [Fact]
        public void ResultsKeepTheirPointsThroughTheExportCopy()
        {
            var copy = new List<TorrentData> { new TorrentData { Title = "a", Points = 40 } }.DeepCopy();

            Assert.Equal(40, copy[0].Points);
        }
    }
}
