/*
 * Drives the Vehicles tab. A plate and state set on the view model look up the owner's contact,
 * either through the fixture's service or with the address pointed at a closed port, and Refresh
 * Values clears the form. Each test opens a fresh page and waits on the flag that a finished
 * lookup sets.
 */
using _460_Application.WebService;
using AdminApplication.ViewModels;
using Xamarin.Forms;
using Xunit;
using static AdminApplication.Tests.ParkingApiFixture;

namespace AdminApplication.Tests
{
    [Collection("App")]
    public class VehiclePageTests
    {
        private readonly ParkingApiFixture _fixture;

        public VehiclePageTests(ParkingApiFixture fixture)
        {
            _fixture = fixture;
        }

        private static (Page, VehicleViewModel) OpenVehiclesPage(string licensePlate, string state)
        {
            var page = OpenPage("Vehicles");
            var viewModel = (VehicleViewModel)page.BindingContext;
            viewModel.Stack1VehicleLicensePlate = licensePlate;
            viewModel.Stack1VehicleLicensePlateState = state;
            return (page, viewModel);
        }

        [Fact]
        public void FindsTheOwnersContactByPlateAndStateOrNoVehicle()
        {
            var (page, viewModel) = OpenVehiclesPage("ABC123", "WA");
            Assert.Equal(51, viewModel.Stack1States.Count);

            Press(page, "Find the owners contact information", () => viewModel.Stack1CurrentVehicleIsVisible);
            var owner = viewModel.Stack1CurrentVehicle.Account.Person;
            Assert.Equal("Ada Moss 555-0101", $"{owner.FirstName} {owner.LastName} {owner.PhoneNumber}");

            // The only vehicle is registered in WA, so the same plate under OR finds nothing and
            // hides the earlier result.
            viewModel.Stack1VehicleLicensePlateState = "OR";
            Press(page, "Find the owners contact information", () => viewModel.Stack1CurrentVehicleNotFoundIsVisible);
            Assert.False(viewModel.Stack1CurrentVehicleIsVisible);
        }

        [Fact]
        public void RefreshValuesEmptiesPlateAndStateAndHidesResults()
        {
            var (page, viewModel) = OpenVehiclesPage("ABC123", "WA");
            Press(page, "Find the owners contact information", () => viewModel.Stack1CurrentVehicleIsVisible);

            Press(page, "Refresh Values", () => !viewModel.Stack1CurrentVehicleIsVisible);

            // Refresh sets plate and state to null, not to empty strings.
            Assert.Null(viewModel.Stack1VehicleLicensePlate);
            Assert.Null(viewModel.Stack1VehicleLicensePlateState);
            Assert.False(viewModel.Stack1CurrentVehicleNotFoundIsVisible);
        }

        [Fact]
        public void UnreachableServiceShowsNotFound()
        {
            var (page, viewModel) = OpenVehiclesPage("ABC123", "WA");
            _fixture.WithServiceDown(() =>
            {
                // When nothing listens, Requests is expected to return a failing response rather
                // than throw, or .Result would raise the error here.
                Assert.False(new Requests().GetRequest("Vehicles/ABC123/WA").Result.IsSuccessStatusCode);
                // The page then reports not found instead of staying blank.
                Press(page, "Find the owners contact information", () => viewModel.Stack1CurrentVehicleNotFoundIsVisible);
            });
        }
    }
}
