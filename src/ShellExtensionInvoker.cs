using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace cybero.ShellExtension.Composer
{
    /// <summary>
    /// Runs the shell extension's registrar, which lies beside the executable, and keeps its exit
    /// code: 0 is success, anything else a system error code.
    /// </summary>
    internal static class ShellExtensionInvoker
    {
        public const string REGISTRAR = "ShellExtensionRegistrar.exe";

        public static bool Register(string filename)
        {
            return Invoke("register", filename);
        }

        public static bool Unregister(string classID)
        {
            return Invoke("unregister", classID);
        }

        public static int LastError()
        {
            return lastError;
        }

        private static bool Invoke(string command, string argument)
        {
            string registrar = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, REGISTRAR);

            try
            {
                ProcessStartInfo info = new ProcessStartInfo(registrar, command + " \"" + argument + "\"")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                using (Process process = Process.Start(info))
                {
                    process.WaitForExit();
                    lastError = process.ExitCode;
                }
            }
            catch (Win32Exception exception)
            {
                // The registrar could not be started; its error code stands for the failure.
                lastError = exception.NativeErrorCode;
            }

            return lastError == 0;
        }

        private static int lastError;
    }
}
