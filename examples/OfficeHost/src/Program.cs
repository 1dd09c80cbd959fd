// The example that does Office's part: starts the Office stand-in for one host (Excel unless the
// first argument names PowerPoint or Word), loads the add-ins registered for it and reads typed
// lines (select RANGE, type TEXT, click CONTROL-ID, run COMMAND-ID, menu TAG, signin USER, quit)
// until quit or the end of the input.
using System;

namespace OfficeHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Office office = new Office(args.Length > 0 ? args[0] : "Excel", Console.Out);
            office.Start();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!office.Execute(line))
                {
                    return 0;
                }
            }

            office.Quit();
            return 0;
        }
    }
}
