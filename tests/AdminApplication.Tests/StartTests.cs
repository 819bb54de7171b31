/*
 * Builds the App as the platform head does, then checks the shell title and, in tab order, each
 * tab's title, page type and view-model type.
 */
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace AdminApplication.Tests
{
    [Collection("App")]
    public class StartTests
    {
        [Fact]
        public void AppShellOpensEachTabWithItsPageAndViewModel()
        {
            var shell = (Shell)new App().MainPage;

            var tabs = AdminHost.Program.Tabs(shell).Select(content =>
            {
                // GetOrCreateContent builds each page on demand, so this also shows that every
                // page can be created with its binding context set.
                var page = ((IShellContentController)content).GetOrCreateContent();
                return $"{content.Title}: {page.GetType().Name}, {page.BindingContext.GetType().Name}";
            });

            Assert.Equal("Parking Information", shell.Title);
            Assert.Equal(new[]
            {
                "Spots: ParkingSpotPage, ParkingSpotViewModel",
                "Lots: ParkingLotPage, ParkingLotViewModel",
                "Vehicles: VehiclePage, VehicleViewModel",
                "Run a Query: QueryPage, QueryViewModel"
            }, tabs);
        }
    }
}
