using System;
using DorsaVio.Functions;

namespace Example
{
    /// <summary>
    /// Loads the user settings and prints the theme and language; given the path of a .vcd file,
    /// offers that card for import into the contacts.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            RunTime._configManager._loadUserConfig();
            Console.WriteLine("Theme: " + RunTime._configManager.__themeName);
            Console.WriteLine("Language: " + RunTime._configManager.__language);

            if (args.Length > 0)
            {
                ContactHelper._importContactVCD(args[0]);
                Console.WriteLine("Card offered for import: " + args[0]);
            }
        }
    }
}
