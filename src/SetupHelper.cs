using System;
using System.Diagnostics;
using System.Threading.Tasks;

/// <summary>
/// Runs the outside programs of the setup and waits for them.
/// </summary>
internal static class SetupHelper
{
    /// <summary>
    /// Runs the program and waits for it. True on exit code 0; otherwise the message holds its
    /// error output, or the reason it could not start.
    /// </summary>
    public static bool Run(string command, string arguments, out string message)
    {
        return Run(command, arguments, -1, out message);
    }

    /// <summary>
    /// Runs the program and waits at most the given number of seconds for it.
    /// </summary>
    public static bool Run(string command, string arguments, int seconds)
    {
        string message;
        return Run(command, arguments, seconds * 1000, out message);
    }

    private static bool Run(string command, string arguments, int milliseconds, out string message)
    {
        bool result = false;
        message = string.Empty;
        try
        {
            ProcessStartInfo info = new ProcessStartInfo(command, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            using (Process process = Process.Start(info))
            {
                Task<string> error = process.StandardError.ReadToEndAsync();
                if (!process.WaitForExit(milliseconds))
                {
                    message = string.Format("'{0}' did not finish in time.", command);
                    return result;
                }
                process.WaitForExit();
                message = error.Result;
                result = process.ExitCode == 0;
            }
        }
        catch (Exception ex)
        {
            message = ex.Message;
        }
        return result;
    }
}
