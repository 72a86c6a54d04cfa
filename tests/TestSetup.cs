/*
 * Test fixtures. RecordingContext keeps the real InstallContext but records its messages.
 * TestSetup builds a temporary root with a data folder, a package, a shell script used as the
 * outside program, and a registry service key for that script. FormDriver opens, clicks and waits
 * on SetupForm through reflection and the message loop. Tests run one at a time because they share
 * the registry and the environment.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The real InstallContext, with its message boxes recorded instead of shown.
/// </summary>
internal sealed class RecordingContext : InstallContext
{
    public List<string> Errors = new List<string>();
    public List<string> Infos = new List<string>();

    public RecordingContext(string[] args, NameValueCollection settings) : base(args, settings)
    {
    }

    /// <summary>
    /// Error-icon messages go to Errors and all others to Infos. OK is returned as if the user had
    /// clicked it, so no box blocks the test.
    /// </summary>
    public override DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        (icon == MessageBoxIcon.Error ? this.Errors : this.Infos).Add(message);
        return DialogResult.OK;
    }
}

/// <summary>
/// A temporary work directory, data folder, package and outside program (a script that records
/// its arguments), with the service of that program registered.
/// </summary>
internal sealed class TestSetup : IDisposable
{
    /// <summary>
    /// A fresh GUID folder under the temp path keeps each test's files apart.
    /// </summary>
    public readonly string Root = Path.Combine(Path.GetTempPath(), "setup-test-" + Guid.NewGuid().ToString("N"));
    public readonly string Program;
    public readonly string Data;
    public readonly NameValueCollection Settings = new NameValueCollection();
    private readonly string serviceKey;

    public TestSetup()
    {
        this.Data = Path.Combine(this.Root, "data");
        Directory.CreateDirectory(this.Data);
        File.WriteAllText(Path.Combine(this.Data, "data.dat"), "data");
        File.WriteAllText(Path.Combine(this.Root, "package.zip"), "package");
        string name = "prog" + Guid.NewGuid().ToString("N");
        this.Program = Path.Combine(this.Root, name + ".sh");
        // The script appends its arguments as one line to the calls file, so each run of the
        // setup, service or help program leaves one line there.
        File.WriteAllText(this.Program, "#!/bin/sh\necho \"$*\" >> '" + this.Calls + "'\n");
        // The script must be executable to be started directly, which needs a chmod command on the
        // path.
        Process.Start("chmod", "+x " + this.Program).WaitForExit();
        // The key name is the script name without its extension, which is how IsServiceRegistered
        // looks it up.
        this.serviceKey = @"SYSTEM\CurrentControlSet\Services\" + name;
        this.SetServiceRegistered(true);
        string[] values = {
            "ApplicationTitle", "Setup", "WorkDirectory", Path.Combine(this.Root, "work"), "DataFileName", "data.dat",
            "HelpFile", "Setup.chm", "ProgramName", this.Program, "SetupCommand", this.Program, "SetupArguments", "/install",
            "ServiceCommand", this.Program, "ServiceArguments", "/restart", "RegistrationArguments", "/register",
            "InstallMode", "2", "IniPath", "Setup", "fw", Path.Combine(this.Root, "package.zip"),
            "fy", "fy-value", "fz", "fz-value", "ga", "ga-value", "ge", "Alt" };
        // The array holds name and value pairs, so stepping by two stores values[1] under
        // values[0], values[3] under values[2], and so on.
        for (int i = 0; i < values.Length; i += 2)
        {
            this.Settings[values[i]] = values[i + 1];
        }
    }

    public string Calls
    {
        get { return Path.Combine(this.Root, "calls.txt"); }
    }

    public string ReadCalls()
    {
        return File.Exists(this.Calls) ? File.ReadAllText(this.Calls) : string.Empty;
    }

    public void SetServiceRegistered(bool registered)
    {
        if (registered)
        {
            Registry.LocalMachine.CreateSubKey(this.serviceKey).Close();
        }
        else
        {
            // Passing false makes deleting an absent key do nothing, so unregistering both in a
            // test and in Dispose does not throw.
            Registry.LocalMachine.DeleteSubKeyTree(this.serviceKey, false);
        }
    }

    public RecordingContext Context(params string[] args)
    {
        return new RecordingContext(args, this.Settings);
    }

    /// <summary>
    /// Saves the settings page's section as the OK button does.
    /// </summary>
    public void SaveSection(RecordingContext context, SourceKind kind, string detail)
    {
        // A fresh setup has no work directory yet, so it is created before the section is written.
        Directory.CreateDirectory(context.GetWorkDirectory());
        IniSection section = new IniSection(context, context.GetSettings().GetIniPath());
        // The folder is saved with a trailing separator, matching what the settings page shows
        // after loading.
        section.SetValue(this.Data + Path.DirectorySeparatorChar);
        section.SetValueKind(kind);
        section.SetDetail(detail);
        section.Write();
    }

    public void Dispose()
    {
        this.SetServiceRegistered(false);
        Directory.Delete(this.Root, true);
    }
}

internal static class FormDriver
{
    /// <summary>
    /// Shows the form as Main does, which runs its Load.
    /// </summary>
    public static SetupForm Open(RecordingContext context)
    {
        SetupForm form = new SetupForm(context);
        form.Show();
        // Handles the messages queued by Show before the test touches the controls.
        Application.DoEvents();
        return form;
    }

    public static T Get<T>(SetupForm form, string field)
    {
        // Controls are read from SetupForm's private instance fields by name, so renaming a field
        // breaks every test that uses it.
        return (T)typeof(SetupForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }

    public static void Click(SetupForm form, string button)
    {
        Get<ToolStripButton>(form, button).PerformClick();
        Application.DoEvents();
    }

    /// <summary>
    /// Runs the message loop until the form has closed or the time is up; true when it closed.
    /// </summary>
    public static bool WaitClosed(SetupForm form, int seconds)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!form.IsDisposed && form.Visible && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        // The form counts as closed when it is disposed or hidden; it is disposed here in either
        // case.
        bool closed = form.IsDisposed || !form.Visible;
        form.Dispose();
        return closed;
    }
}
