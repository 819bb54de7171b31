/*
 * Xamarin.Forms page with no logic beyond loading its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AdminApplication.Views
{
    public partial class QueryPage : ContentPage
    {
        public QueryPage()
        {
            // Loads the XAML markup; named controls exist only afterwards.
            InitializeComponent();
        }
    }
}
