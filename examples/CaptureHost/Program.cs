// The capture host's part, and no more: it captures the screen, creates the add-on, hands it the
// package and preferences folders, then runs one menu item (0 New Work Item, 1 Update Work Item,
// 2 Options, 3 Help), the package options for "options", or Output() when none is given.
using System;
using System.IO;
using SNAGITLib;
using TeamSystemOutput;

namespace CaptureHostExample
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            CaptureHost host = new CaptureHost(CaptureHost.CaptureScreen(), snagImageFileType.snagImageFileTypePng);
            string packageDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string prefsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CaptureHost", "TeamSystemOutput");

            COutput output = new COutput();
            output.InitializeComponent(host, null, componentInitializeType.componentInitializeNormal);
            output.SetComponentCategoryPreferences(new CapturePreferences("TeamSystemOutput", packageDir, prefsDir, "Software\\CaptureHost\\TeamSystemOutput"));
            Console.WriteLine(output.GetOutputMenuData());

            if (args.Length == 0)
            {
                output.Output();
            }
            else if (args[0] == "options")
            {
                output.ShowPackageOptionsUI();
            }
            else
            {
                output.SelectOutputMenuItem(args[0]);
            }
        }
    }
}
