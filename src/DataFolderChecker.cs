/*
 * Checks that a folder holds the data file named by the install context, and reports each outcome
 * through that context. An empty folder or a missing file gives an error, and a found file gives
 * an information message. Check returns true only in that last case.
 */
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Tells the user whether a folder holds the data file.
/// </summary>
internal sealed class DataFolderChecker
{
    private IInstallContext context;
    private string folder;

    public DataFolderChecker(IInstallContext context, string folder)
    {
        this.SetContext(context);
        this.SetFolder(folder);
    }

    public IInstallContext GetContext()
    {
        return this.context;
    }

    public void SetContext(IInstallContext value)
    {
        this.context = value;
    }

    public string GetFolder()
    {
        return this.folder;
    }

    public void SetFolder(string value)
    {
        this.folder = value;
    }

    public bool Check()
    {
        bool result = false;
        if (string.IsNullOrEmpty(this.GetFolder()))
        {
            this.GetContext().ShowError("No data folder is given.");
            return result;
        }
        // The separator is added only when it is missing, so a folder given with or without a
        // trailing separator yields the same file path.
        string dataFile = TextUtilities.PathText.EnsureTrailingSeparator(this.GetFolder()) + this.GetContext().GetDataFileName();
        if (!File.Exists(dataFile))
        {
            this.GetContext().ShowError(string.Format("The data file '{0}' was not found.", dataFile));
            return result;
        }
        this.GetContext().ShowMessage(string.Format("The data file '{0}' was found.", dataFile), this.GetContext().GetApplicationTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        result = true;
        return result;
    }
}
