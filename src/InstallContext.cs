/*
 * Serves the settings of one setup run to the setup window through IInstallContext, reading each
 * value by name from SetupSettings, where a missing value reads as an empty string. Initialize is
 * the gate: it requires a work directory, a data file name and a numeric install mode. Errors go
 * to the trace log and then through ShowMessage, which is virtual so a subclass can record
 * messages instead of showing a box.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

/// <summary>
/// The running setup, made from the command line and the application settings.
/// </summary>
internal class InstallContext : IInstallContext
{
    private SetupSettings settings;

    public InstallContext(string[] args, NameValueCollection appSettings)
    {
        this.settings = new SetupSettings(args, appSettings);
    }

    public SetupSettings GetSettings()
    {
        return this.settings;
    }

    public string GetApplicationTitle()
    {
        return this.settings.GetSetting("ApplicationTitle");
    }

    public string GetWorkDirectory()
    {
        return this.settings.GetSetting("WorkDirectory");
    }

    public string GetDataFileName()
    {
        return this.settings.GetSetting("DataFileName");
    }

    public string GetHelpFile()
    {
        return this.settings.GetSetting("HelpFile");
    }

    public string GetProgramName()
    {
        return this.settings.GetSetting("ProgramName");
    }

    public string GetSetupCommand()
    {
        return this.settings.GetSetting("SetupCommand");
    }

    public string GetServiceCommand()
    {
        return this.settings.GetSetting("ServiceCommand");
    }

    public string GetServiceArguments()
    {
        return this.settings.GetSetting("ServiceArguments");
    }

    public int GetInstallMode()
    {
        int mode = 0;
        // A missing or non-numeric install mode gives 0, since TryParse sets its out value to zero
        // on failure.
        int.TryParse(this.settings.GetSetting("InstallMode"), out mode);
        return mode;
    }

    public bool Initialize()
    {
        bool result = false;
        int mode = 0;
        // This only validates the settings; the parsed mode is not kept, and GetInstallMode parses
        // it again on each call.
        if (string.IsNullOrEmpty(this.GetWorkDirectory()) || string.IsNullOrEmpty(this.GetDataFileName()) || !int.TryParse(this.settings.GetSetting("InstallMode"), out mode))
        {
            this.ShowError("The settings WorkDirectory, DataFileName and InstallMode (a number) are required.");
            return result;
        }
        result = true;
        return result;
    }

    public void StartSetup()
    {
        this.WriteLog(string.Format("Setup started in install mode {0}.", this.GetInstallMode()), false);
    }

    public void ShowError(string message)
    {
        this.WriteLog(message, true);
        this.ShowMessage(message, this.GetApplicationTitle(), MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    public virtual DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        return MessageBox.Show(message, caption, buttons, icon);
    }

    public void WriteLog(string message, bool isError)
    {
        Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}", DateTime.Now, isError ? "ERROR" : "INFO", message));
    }

    public void WriteHistory(string message)
    {
        // Appends one timestamped line to history.txt in the work directory. The file is created
        // on first use, but the directory must already exist.
        File.AppendAllText(Path.Combine(this.GetWorkDirectory(), "history.txt"), string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, message, Environment.NewLine));
    }

    public bool IsServiceRegistered()
    {
        bool result = false;
        // The service name is the program's file name without its extension, so a program
        // "tool.exe" is looked up under the key Services\tool; an absent key means the service is
        // not registered.
        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + Path.GetFileNameWithoutExtension(this.GetProgramName())))
        {
            result = key != null;
        }
        return result;
    }

    public bool CheckApplicationState(bool showResult, bool checkService)
    {
        bool result = false;
        if (!File.Exists(this.GetProgramName()))
        {
            this.ShowError(string.Format("The program '{0}' was not found.", this.GetProgramName()));
            return result;
        }
        // The service is checked only when the caller asks and the install mode is 2, and only
        // after the program file itself has been found.
        if (checkService && this.GetInstallMode() == 2 && !this.IsServiceRegistered())
        {
            this.ShowError(string.Format("The service of '{0}' is not registered.", this.GetProgramName()));
            return result;
        }
        if (showResult)
        {
            this.ShowMessage(string.Format("The program '{0}' is ready.", this.GetProgramName()), this.GetApplicationTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        result = true;
        return result;
    }
}
