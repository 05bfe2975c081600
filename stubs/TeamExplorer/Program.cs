// Stand-in for Team Explorer's registration, which is not available here: writes the registry
// keys that the add-on reads to find Team Explorer, its install folder and its servers.
// Usage: TeamExplorer <8.0|9.0|11.0> <server address> [install folder]
using System;
using System.IO;
using Microsoft.Win32;

namespace TeamSystemOutput
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2 || (args[0] != "8.0" && args[0] != "9.0" && args[0] != "11.0"))
            {
                Console.Error.WriteLine("Usage: TeamExplorer <8.0|9.0|11.0> <server address> [install folder]");
                return 2;
            }
            string version = args[0];
            string address = args[1];
            string installDir = args.Length > 2 ? args[2] : Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TeamExplorer", version);
            installDir = installDir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(installDir + "PrivateAssemblies");

            // Only InstallDir and the Team Explorer product key are written under the Visual
            // Studio key, which is far fewer values than an installed Team Explorer writes there.
            string studio = "Software\\Microsoft\\VisualStudio\\" + version;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(studio))
            {
                key.SetValue("InstallDir", installDir);
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(studio + "\\InstalledProducts\\Team Explorer"))
            {
                key.SetValue("Package", "Team Explorer");
            }
            if (version == "11.0")
            {
                Uri uri = new Uri(address);
                string host = uri.Host == "" ? "localhost" : uri.Host;
                string collection = Path.GetFileName(uri.LocalPath.TrimEnd('/', '\\'));
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(
                    studio + "\\TeamFoundation\\Instances\\" + host + "\\Collections\\" + collection))
                {
                    key.SetValue("Uri", address);
                }
            }
            else
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(studio + "\\TeamFoundation\\Servers"))
                {
                    key.SetValue(address, address);
                }
            }
            Console.WriteLine("Team Explorer " + version + " registered in " + installDir + " with the server " + address);
            return 0;
        }
    }
}
