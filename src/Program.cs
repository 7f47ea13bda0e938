/*
 * Waits until the process whose id is given as the first argument has exited, checking every 100
 * ms, then starts msiexec on the MSI path from the second argument. If that file is missing, it
 * uses the third argument instead and appends an optional fourth argument as extra msiexec
 * options.
 */
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace SlimDxSetupLauncher
{
    class Program
    {
        static void Main(string[] args)
        {
            string CommandArgs = "";

            foreach (string s in args)
                CommandArgs += s + " ";

            int Id = 0;
            // A missing or non-numeric first argument leaves Id at 0, which skips the wait
            // entirely.
            try { Id = int.Parse(args[0]); } catch { }

            if (Id != 0)
            {
                // The loop ends only when no running process has the given id; errors while
                // listing processes are ignored and the check repeats.
                while (true)
                {
                    try
                    {
                        bool ProcessIsRunning = false;
                        Process[] Processes = Process.GetProcesses();
                        foreach (Process pro in Processes)
                        {
                            if (pro.Id == Id)
                                ProcessIsRunning = true;
                        }
                        if (!ProcessIsRunning)
                            break;
                    }
                    catch { }

                    Thread.Sleep(100);
                }
            }

            ProcessStartInfo Info = new ProcessStartInfo();
            Info.FileName = "msiexec";

            string MsiFile = args[1];

            if (!File.Exists(MsiFile))
            {
                MessageBox.Show("File not found:" + MsiFile + "\nUsing secondary file: " + args[2]);
                MsiFile = args[2];
            }

            // Quoting keeps paths with spaces intact, e.g. C:\a b\x.msi becomes /package "C:\a
            // b\x.msi".
            Info.Arguments = "/package \"" + MsiFile + "\"";

            // Only the fourth argument is passed on; any later arguments are ignored.
            if (args.Length > 3)
                Info.Arguments += " " + args[3];

            Info.CreateNoWindow = false;

            Process ps = new Process();
            ps.EnableRaisingEvents = false;
            ps.StartInfo = Info;
            // Main returns right after starting msiexec without waiting for it to finish.
            ps.Start();
        }
    }
}
