// Stand-in for the app's platform head: starts the App on the platform stand-in and opens each
// tab of its shell, printing the shell's title and each tab's title, page and view model.
using System;
using AdminApplication;
using Xamarin.Forms;

namespace AdminHost
{
    public static class Program
    {
        public static void Main()
        {
            PlatformServices.Init();
            var shell = (Shell)new App().MainPage;
            Console.WriteLine(shell.Title);
            foreach (var item in shell.Items)
            {
                foreach (var section in item.Items)
                {
                    foreach (var content in section.Items)
                    {
                        var page = ((IShellContentController)content).GetOrCreateContent();
                        Console.WriteLine($"{content.Title}: {page.GetType().Name}, {page.BindingContext.GetType().Name}");
                    }
                }
            }
        }
    }
}
