/*
 * Drives the Lots tab against the service that the shared fixture started. Each test opens a fresh
 * page, sets a date or weekday and a time window on the view model, presses a button by its text,
 * and waits on the visibility flag that the finished asynchronous search sets. Lots are compared
 * as Name:count strings, so both their order and their counts are checked.
 */
using System;
using System.Linq;
using AdminApplication.ViewModels;
using Xamarin.Forms;
using Xunit;
using static AdminApplication.Tests.ParkingApiFixture;

namespace AdminApplication.Tests
{
    [Collection("App")]
    public class LotPageTests
    {
        private static (Page, ParkingLotViewModel) OpenLotsPage()
        {
            var page = OpenPage("Lots");
            return (page, (ParkingLotViewModel)page.BindingContext);
        }

        /// <summary>
        /// Tomorrow from 9:00 to 11:00, B1 and B2 overlap the window, while A2 starts at 11:00 and
        /// A3 ends at 9:00. Reservations that only touch the window don't count, so A keeps 3 open
        /// spots and B keeps none.
        /// </summary>
        [Theory]
        [InlineData("Find the most open parking lots", true, new[] { "A:3", "B:0" })]
        [InlineData("Find the most filled parking lots", false, new[] { "B:2", "A:0" })]
        public void FindsMostOpenOrFilledLotsForADateAndTimeWindow(string button, bool open, string[] expected)
        {
            var (page, viewModel) = OpenLotsPage();
            viewModel.Stack1CurrentDate = Today.AddDays(1);
            viewModel.Stack1StartTime = TimeSpan.FromHours(9);
            viewModel.Stack1EndTime = TimeSpan.FromHours(11);

            Press(page, button, () => viewModel.Stack1OpenIsVisible || viewModel.Stack1TakenIsVisible);

            Assert.Equal(open, viewModel.Stack1OpenIsVisible);
            Assert.Equal(expected, viewModel.Stack1ParkingLots.Select(pair => $"{pair.Key.Name}:{pair.Value}"));
        }

        [Fact]
        public void FindsMostUsedLotsForCheckedDaysAndTimeWindow()
        {
            var (page, viewModel) = OpenLotsPage();
            // The boxes stand Monday to Sunday.
            Find<CheckBox>(page).ElementAt(((int)CheckedDay.DayOfWeek + 6) % 7).IsChecked = true;
            // On the checked weekday from 7:00 to 10:00, B2 counts its reservation on that day and
            // the one a week later, and A2 counts its 9:00 one. A2's 18:00 reservation and B1's
            // next-day one fall outside.
            viewModel.Stack2StartTime = TimeSpan.FromHours(7);
            viewModel.Stack2EndTime = TimeSpan.FromHours(10);

            Press(page, "Find the most used parking lots", () => viewModel.Stack2MostUsedIsVisible);

            Assert.Equal(new[] { "B:2", "A:1" }, viewModel.Stack2ParkingLots.Select(pair => $"{pair.Key.Name}:{pair.Value}"));
            // The weekday search fills only the second stack, so the first stack's open result
            // stays hidden.
            Assert.False(viewModel.Stack1OpenIsVisible);
        }

        [Fact]
        public void RefreshValuesResetsThePage()
        {
            var (page, viewModel) = OpenLotsPage();
            viewModel.Stack1CurrentDate = Today.AddDays(1);
            viewModel.Stack2IsSChecked = true;
            viewModel.Stack2EndTime = TimeSpan.FromHours(10);
            Press(page, "Find the most open parking lots", () => viewModel.Stack1OpenIsVisible);

            // The open result hides only once the reset has run, so waiting for that orders the
            // asserts after it.
            Press(page, "Refresh Values", () => !viewModel.Stack1OpenIsVisible);

            Assert.Equal(Today, viewModel.Stack1CurrentDate);
            Assert.Equal(Today.AddMonths(1), viewModel.Stack1MaxDate);
            Assert.False(viewModel.Stack2IsSChecked);
            Assert.Equal(new TimeSpan(23, 59, 0), viewModel.Stack2EndTime);
            Assert.Empty(viewModel.Stack1ParkingLots);
        }
    }
}
