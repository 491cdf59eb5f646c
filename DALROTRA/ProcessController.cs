/*
 * Runs an external program on a worker thread while the calling thread keeps pumping window
 * messages, and lets other code cancel the run through the shared bExecuted flag. Callers set the
 * path and argument first, then call executeProcess, which records the window mode, starts
 * currentThread on a new thread and loops until that thread ends. currentThread starts the
 * program, publishes it in _proc so the loop can kill it, and leaves its exit code in ExitCode.
 * All state is static, so each run overwrites the previous one.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DALROTRA
{
    public class ProcessController
    {
        public static bool bExecuted;

        private static string path;

        private static string argument;

        public static int ExitCode;

        private static bool _NoWindow;

        private static Process _proc;

        public static void setExecutablePath(string exePath)
        {
            path = exePath;
        }

        public static string getExecutablePath()
        {
            return path;
        }

        public static void setExecutableArgument(string exeArgument)
        {
            argument = exeArgument;
        }

        public static string getExecutableArgument()
        {
            return argument;
        }

        public static void currentThread()
        {
            // This changes the current directory for the whole application, not just this thread,
            // so path must include a folder part.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(path));

            ExitCode = 0;

            using (Process proc = new Process())
            {
                proc.StartInfo.Arguments = argument;
                proc.StartInfo.FileName = path;
                proc.StartInfo.RedirectStandardOutput = false;
                proc.StartInfo.CreateNoWindow = _NoWindow;
                // CreateNoWindow only takes effect when UseShellExecute is false, so hiding the
                // window also turns the shell off.
                proc.StartInfo.UseShellExecute = !_NoWindow;
                proc.Start();
                // Published after Start so the polling loop can kill the program, and cleared
                // again once it exits.
                _proc = proc;
                proc.WaitForExit();

                ExitCode = proc.ExitCode;
                _proc = null;
            }
        }

        public static void executeProcess(bool noWindow = false)
        {
            _NoWindow = noWindow;
            _proc = null;

            Thread t = new Thread(currentThread);
            t.Start();

            // Busy-waits while pumping window messages so the screen stays responsive. Clearing
            // bExecuted makes the loop end the external program, then abort the worker if it is
            // still running, waiting up to two seconds each time.
            while (t.IsAlive)
            {
                // bExecuted must already be true before executeProcess is called, or the first
                // pass through the loop cancels the run.
                if (!bExecuted)
                {
                    Process running = _proc;
                    if (running != null)
                    {
                        try
                        {
                            running.Kill();
                        }
                        catch (InvalidOperationException) { }
                        catch (Win32Exception) { }
                        t.Join(2000);
                    }
                    if (t.IsAlive)
                    {
                        t.Abort();
                        t.Join(2000);
                    }
                }
                else
                {
                    Application.DoEvents();
                }
            }
        }
    }
}
