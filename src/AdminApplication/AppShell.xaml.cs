/*
 * Loads the Shell's XAML layout, then registers four page types under their class names so Shell
 * navigation can open them by route string.
 */
using AdminApplication.Views;
using Xamarin.Forms;

namespace AdminApplication
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();

            // Route strings come from nameof, so renaming a page class changes the string that
            // navigation calls must use.
            Routing.RegisterRoute(nameof(ParkingSpotPage), typeof(ParkingSpotPage));
            Routing.RegisterRoute(nameof(ParkingLotPage), typeof(ParkingLotPage));
            Routing.RegisterRoute(nameof(VehiclePage), typeof(VehiclePage));
            Routing.RegisterRoute(nameof(QueryPage), typeof(QueryPage));
        }
    }
}
