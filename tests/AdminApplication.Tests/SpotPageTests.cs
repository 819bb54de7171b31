/*
 * Exercises the Spots tab: choosing a lot and a spot with its two pickers, finding who holds a
 * spot now, listing open, taken and most-used spots, resetting the page, and searching with the
 * service unreachable. Each test first waits for the page to load both lots, then presses a button
 * by its text and waits on the flag that the finished search sets. Spots are compared by lot name
 * plus spot number, such as B2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AdminApplication.ViewModels;
using Parking_Project.Models;
using Xamarin.Forms;
using Xunit;
using static AdminApplication.Tests.ParkingApiFixture;

namespace AdminApplication.Tests
{
    [Collection("App")]
    public class SpotPageTests
    {
        /// <summary>
        /// Kept for WithServiceDown, which swaps PARKING_API_URL on the shared fixture.
        /// </summary>
        private readonly ParkingApiFixture _fixture;

        public SpotPageTests(ParkingApiFixture fixture)
        {
            _fixture = fixture;
        }

        private static (Page, ParkingSpotViewModel) OpenSpotsPage()
        {
            var page = OpenPage("Spots");
            var viewModel = (ParkingSpotViewModel)page.BindingContext;
            // The lots arrive asynchronously after the page opens, and the pickers need them; the
            // data holds exactly two lots.
            WaitUntil(() => viewModel.ParkingLots?.Count == 2);
            return (page, viewModel);
        }

        private static void PickSpot(Page page, int lotIndex, int spotIndex)
        {
            var pickers = Find<Picker>(page).ToList();
            // The lot is picked first because its selection fills the second picker with that
            // lot's spot numbers.
            pickers[0].SelectedIndex = lotIndex;
            pickers[1].SelectedIndex = spotIndex;
        }

        private static IEnumerable<string> Names(IEnumerable<ParkingSpot> spots)
        {
            // Relies on each returned spot having its ParkingLot filled in.
            return spots.Select(spot => $"{spot.ParkingLot.Name}{spot.SpotNumber}");
        }

        [Fact]
        public void PickersListTheLotsAndSpotsAndRefreshValuesResetsThePage()
        {
            var (page, viewModel) = OpenSpotsPage();
            var pickers = Find<Picker>(page).ToList();
            Assert.Equal(new[] { "A", "B" }, pickers[0].Items);

            // Lot index 1 is B, and spot index 0 is its spot number 1.
            PickSpot(page, 1, 0);
            Assert.Equal(new[] { "1", "2" }, pickers[1].Items);
            Assert.Equal(1, viewModel.Stack1ParkingSpot.SpotNumber);
            viewModel.Stack2StartTime = TimeSpan.FromHours(9);
            viewModel.Stack3IsMChecked = true;
            Press(page, "Find open parking spots", () => viewModel.Stack2OpenIsVisible);

            var loadedLots = viewModel.ParkingLots;
            // Refresh replaces the lots collection, so a new reference shows that the reload is
            // done.
            Press(page, "Refresh Values", () => viewModel.ParkingLots != loadedLots);
            Assert.Equal(2, viewModel.ParkingLots.Count);
            Assert.Null(viewModel.Stack1ParkingLot);
            Assert.Null(viewModel.Stack1ParkingSpot);
            Assert.Equal(TimeSpan.Zero, viewModel.Stack2StartTime);
            Assert.False(viewModel.Stack3IsMChecked);
            Assert.False(viewModel.Stack2OpenIsVisible);
            Assert.Empty(viewModel.Stack2ParkingSpots);
        }

        [Fact]
        public void FindsWhoHasTheSpotReservedNowOrThatNobodyHas()
        {
            var (page, viewModel) = OpenSpotsPage();
            // A1 is reserved today from 0:00 to 23:59:59, so it is held at nearly any hour; the
            // end time is shown as 23:59.
            PickSpot(page, 0, 0);
            Press(page, "Find who has the spot reserved", () => viewModel.Stack1CurrentIsVisible);
            var reservation = viewModel.Stack1CurrentSpotReservation;
            Assert.Equal("A1", Names(new[] { reservation.ParkingSpot }).Single());
            Assert.Equal("ABC123", reservation.Vehicle.LicensePlate);
            Assert.Equal("555-0101", reservation.Vehicle.Account.Person.PhoneNumber);
            Assert.Equal($"{Today:d}, 00:00 - 23:59", viewModel.Stack1CurrentSpotReservationParameters);
            Assert.False(viewModel.Stack1CurrentNotFoundIsVisible);

            // A2 has no reservation today, so the not-found flag shows and the earlier result
            // hides.
            PickSpot(page, 0, 1);
            Press(page, "Find who has the spot reserved", () => viewModel.Stack1CurrentNotFoundIsVisible);
            Assert.False(viewModel.Stack1CurrentIsVisible);
        }

        /// <summary>
        /// B1 and B2 overlap tomorrow from 9:00 to 11:00, while A2 from 11:00 and A3 until 9:00
        /// only touch the window.
        /// </summary>
        [Theory]
        [InlineData("Find open parking spots", true, new[] { "A1", "A2", "A3" })]
        [InlineData("Find taken parking spots", false, new[] { "B1", "B2" })]
        public void FindsOpenOrTakenSpotsForADateAndTimeWindow(string button, bool open, string[] expected)
        {
            var (page, viewModel) = OpenSpotsPage();
            viewModel.Stack2CurrentDate = Today.AddDays(1);
            viewModel.Stack2StartTime = TimeSpan.FromHours(9);
            viewModel.Stack2EndTime = TimeSpan.FromHours(11);

            Press(page, button, () => viewModel.Stack2OpenIsVisible || viewModel.Stack2TakenIsVisible);

            Assert.Equal(open, viewModel.Stack2OpenIsVisible);
            Assert.Equal(expected, Names(viewModel.Stack2ParkingSpots));
        }

        [Fact]
        public void FindsMostUsedSpotsForCheckedDaysAndTimeWindow()
        {
            var (page, viewModel) = OpenSpotsPage();
            // The boxes stand Monday to Sunday.
            Find<CheckBox>(page).ElementAt(((int)CheckedDay.DayOfWeek + 6) % 7).IsChecked = true;
            viewModel.Stack3StartTime = TimeSpan.FromHours(7);
            viewModel.Stack3EndTime = TimeSpan.FromHours(10);

            Press(page, "Find most used parking spots", () => viewModel.Stack3MostUsedIsVisible);

            // Spots with no use in the window still appear, with 0, after the used ones.
            Assert.Equal(new[] { "B2:2", "A2:1", "A1:0", "A3:0", "B1:0" },
                viewModel.Stack3ParkingSpots.Select(pair => $"{Names(new[] { pair.Key }).Single()}:{pair.Value}"));
        }

        [Fact]
        public void FailedRequestShowsAnEmptyList()
        {
            var (page, viewModel) = OpenSpotsPage();
            viewModel.Stack2CurrentDate = Today.AddDays(1);
            // With the port closed, the search still ends and shows the taken result, but with an
            // empty list.
            _fixture.WithServiceDown(() =>
                Press(page, "Find taken parking spots", () => viewModel.Stack2TakenIsVisible));
            Assert.Empty(viewModel.Stack2ParkingSpots);
        }
    }
}
