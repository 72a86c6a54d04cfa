/*
 * UI tests that open SetupForm through FormDriver with a RecordingContext and drive its controls
 * by their private field names. A run started with /settings shows the settings page and waits for
 * the user. A run without it shows the progress page and is expected to close by itself. The
 * outside program is the TestSetup script, so each call the form makes is checked in the calls
 * file, which holds one line of arguments per call.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class SetupFormTests
{
    [Fact]
    public void OkSavesTheSettingsAndTheNextStartShowsThem()
    {
        using (TestSetup setup = new TestSetup())
        {
            // The switch is given as /Settings to show that it is matched without regard to case.
            SetupForm form = FormDriver.Open(setup.Context("/Settings"));
            FormDriver.Get<TextBox>(form, "folderTextBox").Text = setup.Data;
            FormDriver.Get<RadioButton>(form, "customRadioButton").Checked = true;
            FormDriver.Get<TextBox>(form, "customTextBox").Text = "My Text";
            FormDriver.Click(form, "okToolStripButton");
            Assert.True(FormDriver.WaitClosed(form, 5));
            // OK is expected to run the service command once, with /restart, and to add one line
            // to the history file.
            Assert.Equal("/restart\n", setup.ReadCalls());
            Assert.Single(File.ReadAllLines(Path.Combine(setup.Root, "work", "history.txt")));

            RecordingContext context = setup.Context("/settings");
            form = FormDriver.Open(context);
            // On the second start, the saved values are expected back: the folder with a trailing
            // separator added, the custom option checked, and its text box enabled.
            Assert.Same(FormDriver.Get<TabPage>(form, "settingsTabPage"), FormDriver.Get<GuardedTabControl>(form, "tabControl").GetSelectedTab());
            Assert.Equal(setup.Data + Path.DirectorySeparatorChar, FormDriver.Get<TextBox>(form, "folderTextBox").Text);
            Assert.True(FormDriver.Get<RadioButton>(form, "customRadioButton").Checked);
            Assert.Equal("My Text", FormDriver.Get<TextBox>(form, "customTextBox").Text);
            Assert.True(FormDriver.Get<TextBox>(form, "customTextBox").Enabled);
            Assert.Empty(context.Errors);
            form.Dispose();
        }
    }

    [Fact]
    public void OkRefusesAnEmptyFolderAndOneWithoutTheDataFile()
    {
        using (TestSetup setup = new TestSetup())
        {
            RecordingContext context = setup.Context("/settings");
            SetupForm form = FormDriver.Open(context);
            // The first click has an empty folder and the second a folder without data.dat. So two
            // errors are expected, the form stays open, and no settings file is written.
            FormDriver.Click(form, "okToolStripButton");
            FormDriver.Get<TextBox>(form, "folderTextBox").Text = setup.Root;
            FormDriver.Click(form, "okToolStripButton");
            Assert.Equal(2, context.Errors.Count);
            Assert.True(form.Visible);
            Assert.False(File.Exists(Path.Combine(setup.Root, "work", "IPN2Settings.cfg")));
            form.Dispose();
        }
    }

    [Fact]
    public void CancelClosesWithoutSavingAndOnlyTheCustomOptionEnablesItsText()
    {
        using (TestSetup setup = new TestSetup())
        {
            SetupForm form = FormDriver.Open(setup.Context("/settings"));
            TextBox custom = FormDriver.Get<TextBox>(form, "customTextBox");
            // Enabled is checked after each option change, because choosing the alternate option
            // must disable the text box again.
            Assert.False(custom.Enabled);
            FormDriver.Get<RadioButton>(form, "customRadioButton").Checked = true;
            Assert.True(custom.Enabled);
            FormDriver.Get<RadioButton>(form, "alternateRadioButton").Checked = true;
            Assert.False(custom.Enabled);
            FormDriver.Get<TextBox>(form, "folderTextBox").Text = setup.Data;
            FormDriver.Click(form, "cancelToolStripButton");
            Assert.True(FormDriver.WaitClosed(form, 5));
            Assert.False(File.Exists(Path.Combine(setup.Root, "work", "IPN2Settings.cfg")));
        }
    }

    [Fact]
    public void CheckDataFolderReportsWhetherTheFolderHoldsTheDataFile()
    {
        using (TestSetup setup = new TestSetup())
        {
            RecordingContext context = setup.Context("/settings");
            SetupForm form = FormDriver.Open(context);
            FormDriver.Get<TextBox>(form, "folderTextBox").Text = setup.Data;
            FormDriver.Click(form, "checkToolStripButton");
            Assert.Single(context.Infos);
            FormDriver.Get<TextBox>(form, "folderTextBox").Text = setup.Root;
            FormDriver.Click(form, "checkToolStripButton");
            // The error is expected to name the full path of the missing data file in the root
            // folder.
            Assert.Contains(Path.Combine(setup.Root, "data.dat"), context.Errors.Single());
            form.Dispose();
        }
    }

    [Fact]
    public void EnvironmentCheckReportsTheApplicationState()
    {
        using (TestSetup setup = new TestSetup())
        {
            RecordingContext context = setup.Context("/settings");
            SetupForm form = FormDriver.Open(context);
            FormDriver.Click(form, "environmentToolStripButton");
            Assert.Single(context.Infos);
            // The second check fails on the unregistered service and the third on the deleted
            // program. That gives two errors, while the one information message still comes from
            // the first check.
            setup.SetServiceRegistered(false);
            FormDriver.Click(form, "environmentToolStripButton");
            File.Delete(setup.Program);
            FormDriver.Click(form, "environmentToolStripButton");
            Assert.Single(context.Infos);
            Assert.Equal(2, context.Errors.Count);
            form.Dispose();
        }
    }

    [Fact]
    public void HelpOpensTheHelpFileInTheHelpViewer()
    {
        using (TestSetup setup = new TestSetup())
        {
            string viewer = Environment.GetEnvironmentVariable("MONO_HELP_VIEWER");
            // The help viewer variable points at the test script, so opening help records the help
            // file name in the calls file. The loop below polls up to 100 times at 50 ms, about
            // five seconds, for that line to appear.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", setup.Program);
            try
            {
                SetupForm form = FormDriver.Open(setup.Context("/settings"));
                FormDriver.Click(form, "helpToolStripButton");
                for (int i = 0; i < 100 && setup.ReadCalls() == string.Empty; i++)
                {
                    Thread.Sleep(50);
                }
                Assert.StartsWith("Setup.chm", setup.ReadCalls());
                form.Dispose();
            }
            finally
            {
                // The previous value is restored even when an assertion fails, so later tests see
                // the original viewer.
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            }
        }
    }

    [Fact]
    public void StartWithoutSettingsMovesThePackageAndWritesBothMarkers()
    {
        using (TestSetup setup = new TestSetup())
        {
            RecordingContext context = setup.Context();
            setup.SaveSection(context, SourceKind.Custom, "My Text");
            SetupForm form = FormDriver.Open(context);
            Assert.Same(FormDriver.Get<TabPage>(form, "progressTabPage"), FormDriver.Get<GuardedTabControl>(form, "tabControl").GetSelectedTab());
            // Without /settings, the form is expected to run the whole setup and close itself
            // within 15 seconds with no error.
            Assert.True(FormDriver.WaitClosed(form, 15));
            Assert.Empty(context.Errors);
            string[] calls = setup.ReadCalls().Split('\n');
            // The calls are expected in this order: the setup command with /install, then the
            // service command with /restart, then a third call whose line ends with the given
            // number.
            Assert.Equal(new[] { "/install", "/restart" }, calls.Take(2));
            Assert.EndsWith("1574916230", calls[2]);
            Assert.False(File.Exists(setup.Settings["fw"]));
            // Three files starting with bulk.xml are expected in the data folder: the moved
            // package ending in .zip, one empty file, and one non-empty settings file holding the
            // install name and the three values from the settings.
            string[] files = Directory.GetFiles(setup.Data, "bulk.xml*");
            Assert.Equal(3, files.Length);
            Assert.Equal("package", File.ReadAllText(files.Single(f => f.EndsWith(".zip"))));
            Assert.Single(files, f => new FileInfo(f).Length == 0);
            IniFile marker = new IniFile(files.Single(f => !f.EndsWith(".zip") && new FileInfo(f).Length > 0), true);
            string section = StringTable.Get(1574927573);
            Assert.Equal("My Text_Altmm6Scheduler", marker.GetValue(section, StringTable.Get(1574927497), string.Empty));
            Assert.Equal("fy-value", marker.GetValue(section, StringTable.Get(1574927520), string.Empty));
            Assert.Equal("fz-value", marker.GetValue(section, StringTable.Get(1574927536), string.Empty));
            Assert.Equal("ga-value", marker.GetValue(section, StringTable.Get(1574927490), string.Empty));
        }
    }

    [Fact]
    public void StartWithoutSettingsInModeOneEndsInItsError()
    {
        using (TestSetup setup = new TestSetup())
        {
            // Install mode 1 is expected to run only the setup command, end with the single error
            // looked up by its id, and leave the package in place.
            setup.Settings["InstallMode"] = "1";
            RecordingContext context = setup.Context();
            setup.SaveSection(context, SourceKind.Default, string.Empty);
            Assert.True(FormDriver.WaitClosed(FormDriver.Open(context), 15));
            Assert.Equal(StringTable.Get(1574916457), context.Errors.Single());
            Assert.Equal("/install\n", setup.ReadCalls());
            Assert.True(File.Exists(setup.Settings["fw"]));
        }
    }
}
