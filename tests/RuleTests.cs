/*
 * Unit tests for the settings file, the saved settings section, the install naming and the tab
 * control. Each test builds on a temporary TestSetup, so its files and registry key are removed
 * afterwards.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

public class RuleTests
{
    [Fact]
    public void IniFileKeepsEachSectionsKeysApartAndFallsBackToDefaults()
    {
        using (TestSetup setup = new TestSetup())
        {
            string path = Path.Combine(setup.Root, "test.cfg");
            IniFile file = new IniFile(path, true);
            file.SetValue("One", "Key", "first", false);
            file.SetValue("Two", "Key", "second", false);
            // Saving here writes both sections, so reopening the file below checks that the same
            // key name stays apart in each section.
            file.SetValue("Two", "Number", 42, true);
            file.SetValue("Two", "Text", "x1", true);
            file = new IniFile(path, true);
            Assert.Equal("first", file.GetValue("One", "Key", "none"));
            Assert.Equal("second", file.GetValue("Two", "Key", "none"));
            Assert.Equal(42, file.GetValue("Two", "Number", 7));
            // "x1" is not a number, so the numeric read falls back to 7. A missing key or a
            // missing section falls back to "none".
            Assert.Equal(7, file.GetValue("Two", "Text", 7));
            Assert.Equal("none", file.GetValue("One", "Number", "none"));
            Assert.Equal("none", file.GetValue("Three", "Key", "none"));

            string empty = Path.Combine(setup.Root, "empty.cfg");
            // A missing file loads as empty, and saving it writes an empty file.
            new IniFile(empty, true).Save();
            Assert.Equal(string.Empty, File.ReadAllText(empty));
        }
    }

    [Fact]
    public void IniSectionReadsAMissingKindAsDefault()
    {
        using (TestSetup setup = new TestSetup())
        {
            RecordingContext context = setup.Context();
            Directory.CreateDirectory(context.GetWorkDirectory());
            IniSection section = new IniSection(context, "Setup");
            // With no settings file in the work directory yet, Read is expected to replace the
            // Custom kind set here with Default and to leave the value empty.
            section.SetValueKind(SourceKind.Custom);
            section.Read();
            Assert.Equal(SourceKind.Default, section.GetValueKind());
            Assert.Equal(string.Empty, section.GetValue());
        }
    }

    /// <summary>
    /// Each row gives the saved kind, the detail text, the alternate name and the expected install
    /// name. For kind 3 the expected name has the "/" in the detail replaced by "_". The last row
    /// expects the default name when the alternate name is blank.
    /// </summary>
    [Theory]
    [InlineData(1, "My/Text", "Alt", "IPN2mm6Scheduler")]
    [InlineData(2, "My/Text", "Alt", "Altmm6Scheduler")]
    [InlineData(3, "My/Text", "Alt", "My_Text_Altmm6Scheduler")]
    [InlineData(2, "", " ", "IPN2mm6Scheduler")]
    public void PatchInstallerNamesTheInstallByTheSavedKind(int kind, string detail, string alternate, string expected)
    {
        using (TestSetup setup = new TestSetup())
        {
            setup.Settings["ge"] = alternate;
            RecordingContext context = setup.Context();
            setup.SaveSection(context, (SourceKind)kind, detail);
            PatchInstaller installer = new PatchInstaller(context);
            Assert.True(installer.Install());
            Assert.Equal(expected, installer.GetInstallName());
        }
    }

    [Fact]
    public void PatchInstallerWithoutTheDataFileReportsItAndWritesNothing()
    {
        using (TestSetup setup = new TestSetup())
        {
            RecordingContext context = setup.Context();
            setup.SaveSection(context, SourceKind.Default, string.Empty);
            // With the data file removed, Install is expected to report exactly one error, create
            // no file in the data folder, and leave the package file where it was.
            File.Delete(Path.Combine(setup.Data, "data.dat"));
            Assert.False(new PatchInstaller(context).Install());
            Assert.Single(context.Errors);
            Assert.Empty(Directory.GetFiles(setup.Data));
            Assert.True(File.Exists(setup.Settings["fw"]));
        }
    }

    [Fact]
    public void GuardedTabControlRefusesTheUsersTabChangeButNotSetSelectedTab()
    {
        using (Form form = new Form())
        {
            GuardedTabControl tabs = new GuardedTabControl();
            tabs.TabPages.Add(new TabPage());
            tabs.TabPages.Add(new TabPage());
            form.Controls.Add(tabs);
            form.Show();
            // With selection disabled, setting SelectedIndex should leave the first tab selected,
            // while SetSelectedTab still moves the selection.
            tabs.SetSelectionEnabled(false);
            tabs.SelectedIndex = 1;
            Assert.Equal(0, tabs.GetSelectedIndex());
            tabs.SetSelectedTab(tabs.TabPages[1]);
            Assert.Equal(1, tabs.GetSelectedIndex());
            tabs.SetSelectionEnabled(true);
            tabs.SelectedIndex = 0;
            Assert.Equal(0, tabs.GetSelectedIndex());
        }
    }
}
