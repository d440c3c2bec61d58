// Stand-in for the phone: does its part in starting Solitarie and no more, then prints what it
// showed and closes the application.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Phone.Shell;
using Solitarie;

namespace PhoneHost
{
    public static class Program
    {
        /// <summary>
        /// Reads the manifest, creates the application, raises Launching and navigates the
        /// application's frame to the manifest's start page.
        /// </summary>
        public static App Start()
        {
            XDocument manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"));
            string startPage = (string)manifest.Descendants("DefaultTask").First().Attribute("NavigationPage");
            App app = new App();
            PhoneApplicationService.Current.RaiseLaunching();
            app.RootFrame.Navigate(new Uri("/" + startPage, UriKind.Relative));
            return app;
        }

        public static void Main()
        {
            App app = Start();
            Console.WriteLine("Showing " + app.RootFrame.Content.GetType().FullName);
            Console.WriteLine(app.RootVisual == app.RootFrame ? "The frame is the root visual" : "The frame is not the root visual");
            app.RootFrame.Close();
        }
    }
}
