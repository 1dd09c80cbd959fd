// The example that does Office's part: starts the Office stand-in for one host (Excel unless the
// first argument names PowerPoint or Word), loads the add-ins registered for it and reads typed
// lines (select RANGE, type TEXT, slide NOTES, click CONTROL-ID, run COMMAND-ID, menu TAG, signin
// USER, quit) until quit or the end of the input.
using System;
using System.Threading.Tasks;

namespace OfficeHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Office office = new Office(args.Length > 0 ? args[0] : "Excel", Console.Out);
            office.Start();

            // Office's message loop: while it waits for the user, the add-ins' calls onto its main
            // thread are served.
            Task<string> next = Task.Run(() => Console.ReadLine());
            while (true)
            {
                while (!next.Wait(50))
                {
                    office.Pump();
                }

                if (next.Result == null)
                {
                    break;
                }

                if (!office.Execute(next.Result))
                {
                    return 0;
                }

                next = Task.Run(() => Console.ReadLine());
            }

            office.Quit();
            return 0;
        }
    }
}
