// Stand-in for the licence registration tool that AboutController runs as LicenseRegistration.exe
// with -productCode:<code> -auiNumber:<AUI>. There is no licence server here, so it reads its two
// arguments, says that it refused, and always exits with 1, the code for "no success".
using System;
using System.Linq;

namespace LicenseRegistration
{
    public static class Program
    {
        private const int REGISTRATION_NO_SUCCESS_EXIT_CODE = 1;

        public static int Main(string[] args)
        {
            string productCode = Argument(args, "-productCode:");
            string auiNumber = Argument(args, "-auiNumber:");
            Console.WriteLine("Licence registration stand-in: registration of product {0} with AUI {1} refused.", productCode, auiNumber);
            return REGISTRATION_NO_SUCCESS_EXIT_CODE;
        }

        private static string Argument(string[] args, string name)
        {
            return args.Where(a => a.StartsWith(name, StringComparison.OrdinalIgnoreCase)).Select(a => a.Substring(name.Length)).FirstOrDefault() ?? "(none)";
        }
    }
}
