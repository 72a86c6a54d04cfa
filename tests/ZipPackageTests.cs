/*
 * Round-trips files from a source folder through an archive file into a target folder, with and
 * without a password. Each test builds its tree under the root from TestSetup, and Zip must run
 * first, since it writes the archive that the extract calls read.
 */
using System.IO;
using Xunit;

public class ZipPackageTests
{
    /// <summary>
    /// Writes three files into root/source but lists only two, so the unlisted third can show that
    /// only added entries reach root/archive.zip.
    /// </summary>
    private static ZipPackage Zip(string root, string password)
    {
        string source = Path.Combine(root, "source");
        Directory.CreateDirectory(source);
        File.WriteAllText(Path.Combine(source, "a+b.txt"), "one");
        File.WriteAllText(Path.Combine(source, "c.txt"), "two");
        File.WriteAllText(Path.Combine(source, "cxtxt"), "left out");
        ZipPackage zip = new ZipPackage(Path.Combine(root, "archive.zip"), source);
        zip.SetPassword(password);
        zip.AddEntry("a+b.txt");
        zip.AddEntry("c.txt");
        return zip;
    }

    /// <summary>
    /// The null case runs the same round trip with no password set.
    /// </summary>
    [Theory]
    [InlineData(null)]
    [InlineData("secret")]
    public void ListedFilesComeBackFromTheArchive(string password)
    {
        using (TestSetup setup = new TestSetup())
        {
            Assert.True(Zip(setup.Root, password).CreateArchive());
            string target = Path.Combine(setup.Root, "target");
            ZipPackage unzip = new ZipPackage(Path.Combine(setup.Root, "archive.zip"), target);
            unzip.SetPassword(password);
            Assert.True(unzip.ExtractArchive());
            // A count of exactly two shows that the unlisted cxtxt was not packed.
            Assert.Equal(2, Directory.GetFiles(target).Length);
            Assert.Equal("one", File.ReadAllText(Path.Combine(target, "a+b.txt")));
            Assert.Equal("two", File.ReadAllText(Path.Combine(target, "c.txt")));
        }
    }

    [Fact]
    public void AMissingListedFileFails()
    {
        using (TestSetup setup = new TestSetup())
        {
            ZipPackage zip = Zip(setup.Root, null);
            zip.AddEntry("missing.txt");
            Assert.False(zip.CreateArchive());
            // Only the end of the message is checked, so its opening wording may change.
            Assert.EndsWith("missing.txt' Does not exist", zip.GetErrorMessage());
        }
    }

    [Fact]
    public void AWrongPasswordFailsAndTheRightOneThenWorks()
    {
        using (TestSetup setup = new TestSetup())
        {
            Assert.True(Zip(setup.Root, "secret").CreateArchive());
            ZipPackage unzip = new ZipPackage(Path.Combine(setup.Root, "archive.zip"), Path.Combine(setup.Root, "target"));
            unzip.SetPassword("wrong");
            Assert.False(unzip.ExtractArchive());
            Assert.False(string.IsNullOrEmpty(unzip.GetErrorMessage()));
            // Reusing the same object after the failed extract shows that setting the right
            // password makes it usable again.
            unzip.SetPassword("secret");
            Assert.True(unzip.ExtractArchive());
        }
    }
}
