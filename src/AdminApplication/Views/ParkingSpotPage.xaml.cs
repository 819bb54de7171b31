using Xamarin.Forms;

namespace AdminApplication.Views
{
    public partial class ParkingSpotPage : ContentPage
    {
        public ParkingSpotPage()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
