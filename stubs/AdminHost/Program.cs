// Stand-in for the app's platform head: starts the App on the platform stand-in and opens each
// tab of its shell, printing the shell's title and each tab's title, page and view model.
using System;
using System.Collections.Generic;
using System.Linq;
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
            foreach (var content in Tabs(shell))
            {
                var page = ((IShellContentController)content).GetOrCreateContent();
                Console.WriteLine($"{content.Title}: {page.GetType().Name}, {page.BindingContext.GetType().Name}");
            }
        }

        /// <summary>
        /// The shell's tabs: the ShellContent of each section of each item.
        /// </summary>
        public static IEnumerable<ShellContent> Tabs(Shell shell)
        {
            return shell.Items.SelectMany(item => item.Items).SelectMany(section => section.Items);
        }
    }
}
