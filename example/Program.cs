using System;
using System.IO;
using System.Windows;
using WPFOSD;

namespace Example
{
    /// <summary>
    /// Opens each window of the library in turn, as a calling program would.
    /// </summary>
    class Program
    {
        [STAThread]
        static void Main()
        {
            Application app = new Application();
            // The dialogs close before Run, so only the OnOffWnd's Closed handler ends the
            // application.
            app.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            GraphicsSwitchWnd graphicsSwitchWnd = new GraphicsSwitchWnd();
            graphicsSwitchWnd.VGAType = true;
            graphicsSwitchWnd.ShowDialog();
            Console.WriteLine("GraphicsSwitchWnd returnValue: " + graphicsSwitchWnd.returnValue);

            P2SettingWnd.P2ExecutePath = @"C:\Windows\notepad.exe";
            P2SettingWnd p2SettingWnd = new P2SettingWnd();
            p2SettingWnd.SetP2ExecutePath = PrintP2ExecutePath;
            p2SettingWnd.ShowDialog();

            OnOffWnd onOffWnd = new OnOffWnd();
            onOffWnd.ImagePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "placeholder.png");
            onOffWnd.Closed += delegate { app.Shutdown(); };
            onOffWnd.Show();
            app.Run();
        }

        static void PrintP2ExecutePath(string P2ExecutePath)
        {
            Console.WriteLine("P2SettingWnd path: \"" + P2ExecutePath + "\"");
        }
    }
}
