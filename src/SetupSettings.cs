/*
 * Holds the command-line mode and the application settings of one run. GetSetting is the single
 * lookup behind every named getter, and it returns an empty string for a missing value.
 */
using System;
using System.Collections.Specialized;

/// <summary>
/// The settings of one setup run: the command-line mode and the values of the application
/// settings that the install uses.
/// </summary>
internal sealed class SetupSettings
{
    private bool settingsMode;
    private NameValueCollection settings;

    public SetupSettings(string[] args, NameValueCollection settings)
    {
        this.settings = settings;
        // Settings mode is on when any argument equals /settings regardless of case, so /Settings
        // also counts. All other arguments are ignored.
        foreach (string arg in args)
        {
            if (string.Equals(arg, "/settings", StringComparison.OrdinalIgnoreCase))
            {
                this.settingsMode = true;
            }
        }
    }

    public bool IsSettingsMode()
    {
        return this.settingsMode;
    }

    public string GetIniPath()
    {
        return this.GetSetting("IniPath");
    }

    public string GetRegistrationArguments()
    {
        return this.GetSetting("RegistrationArguments");
    }

    public string GetSetupArguments()
    {
        return this.GetSetting("SetupArguments");
    }

    public string GetPackageFile()
    {
        return this.GetSetting("fw");
    }

    public string fy()
    {
        return this.GetSetting("fy");
    }

    public string fz()
    {
        return this.GetSetting("fz");
    }

    public string ga()
    {
        return this.GetSetting("ga");
    }

    public string GetAlternateName()
    {
        return this.GetSetting("ge");
    }

    public string GetSetting(string name)
    {
        // A key absent from the collection yields an empty string, never null.
        return this.settings[name] ?? string.Empty;
    }
}
