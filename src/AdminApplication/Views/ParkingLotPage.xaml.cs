/*
 * Xamarin.Forms page whose layout is defined in compiled XAML, with no logic of its own.
 */
using Parking_Project.Models;
using AdminApplication.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AdminApplication.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParkingLotPage : ContentPage
    {
        public ParkingLotPage()
        {
            // Creates the controls declared in the page's XAML markup.
            InitializeComponent();
        }

    }
}
