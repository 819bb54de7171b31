/*
 * Starts the Xamarin.Forms app by loading the resources declared in its XAML and then installing
 * an AppShell as the main page; the lifecycle hooks are empty.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AdminApplication
{
    public partial class App : Application
    {

        public App()
        {
            InitializeComponent();

            MainPage = new AppShell();
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
