/*
 * Runs the setup window, with a context built from the command-line arguments and the application
 * settings.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        Application.Run(new SetupForm(new InstallContext(args, ConfigurationManager.AppSettings)));
    }
}
