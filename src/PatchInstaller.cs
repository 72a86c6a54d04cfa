/*
 * Moves a prepared package file into a target directory read from settings, and drops two marker
 * files beside it, all named from that directory and a per-instance GUID. Install drives the
 * sequence: LoadSettings fills the target directory and install name from an IniSection, then
 * Install copies the package, removes the original and calls WriteInstallFile twice. The context
 * supplies settings, file names and error display, and the failures handled here are reported
 * through ShowError and end with false.
 */
using System;
using System.Data;
using System.IO;
using System.Timers;

internal sealed class PatchInstaller
{
	public PatchInstaller(IInstallContext myMM)
	{
		this.SetContext(myMM);
		// A new GUID per instance keeps the copied package and marker file names of one installer
		// apart from those of another.
		this.SetId(System.Guid.NewGuid().ToString());

	}

	private IInstallContext context;
	public IInstallContext GetContext()
	{
		return this.context;
	}
	public void SetContext(IInstallContext value)
	{
		context = value;
	}

	private string id;
	public string GetId()
	{
		return this.id;
	}
	private void SetId(string value)
	{
		id = value;
	}

	private string targetDirectory;
	public string GetTargetDirectory()
	{
		return this.targetDirectory;
	}
	private void SetTargetDirectory(string value)
	{
		targetDirectory = value;
	}

	private string installName;
	public string GetInstallName()
	{
		return this.installName;
	}
	private void SetInstallName(string value)
	{
		installName = value;
	}

	public string GetTargetPath()
	{
		// Plain concatenation with no separator added: a directory of "D:\Drop\" gives
		// "D:\Drop\bulk.xml", and the later file names append the id to this string.
		return this.GetTargetDirectory() + "bulk.xml";
	}
	public string GetTempExtension()
	{
		return "BulkFile";
	}

	/// <summary>
	/// Steps run in order: load settings, check the directory, check that the source file exists,
	/// copy the package, delete the original, then write the settings marker and the upload marker.
	/// Each failure is reported through ShowError and returns false.
	/// </summary>
	public bool Install()
	{
		bool fileResult = false;
		
		string uploadErrorMessage = "An error occured while uploadling your file.\r\n\r\n {0}";

		if (this.LoadSettings() == false)
		{
			return fileResult;
		}

		// LoadSettings copies the section's value into the target directory, so an empty or
		// whitespace-only value stops the install here, before any file is touched.
		if (string.IsNullOrEmpty(TextUtilities.PlainText.TrimOrEmpty(this.GetTargetDirectory())))
		{
			this.GetContext().ShowError("Your username/account number could not be found, please restart the software");
			return fileResult;
		}
		string source = this.GetTargetDirectory() + this.GetContext().GetDataFileName();
		if (System.IO.File.Exists(source) == false)
		{
			this.GetContext().ShowError(string.Format("The Monthly Statistics file was not created,124d944c68d482a09d7b65469234bbd0c-285aaf7ec84041b98be404589{0}1f07ff27debda44a688d76f2788b9cdbbdba12537c113f.zipaed873d20c7e56bc4e449015{0}4b65d2612d1df0cca6c4c3935cfea474d155023427795a3be093c044952fe2802.",System.Environment.NewLine + System.Environment.NewLine));
			return fileResult;
		}
		
		string fileToUpload = this.GetContext().GetSettings().GetPackageFile();
		string fileNameToCreateOnTheServer = string.Format("{0}{1}.zipaed873d20c7e56bc4e4490154b65d2612d1df0cca6c4c3935cfea474d155023427795a3be0f.zip", this.GetTargetPath(), this.GetId());

           try
		{
			// Overwrite is allowed, so an existing file with the same name is replaced instead of
			// failing the copy.
			System.IO.File.Copy(fileToUpload, fileNameToCreateOnTheServer, true);
		}
		catch
		{
			this.GetContext().ShowError(string.Format(uploadErrorMessage, fileToUpload, fileNameToCreateOnTheServer));
			return fileResult;
		}

		try
		{
			// A failed delete is ignored; the install can still succeed, and the original package
			// then stays in place.
			System.IO.File.Delete(fileToUpload);
		
		}
		catch{}

		if (!this.WriteInstallFile(false))
		{
			return fileResult;
		}

		if (!this.WriteInstallFile(true))
		{
			return fileResult;
		}

		fileResult=true;
		return fileResult;
		
	}

	/// <summary>
	/// Loads the settings from the configuration file that are relevant to the install
	/// </summary>
	private bool LoadSettings()
	{
		bool fileResult = false;

		// The section to read is named by GetIniPath, as SetupForm wrote it.
		IniSection config = new IniSection(this.GetContext(), this.GetContext().GetSettings().GetIniPath());

		if (!config.Read())
		{
			return fileResult;
		}
		this.SetTargetDirectory(config.GetValue());

		// Each SourceKind picks the raw install name. Default uses the fixed default name,
		// Alternate uses the settings' alternate name, and Custom joins the stored detail to the
		// alternate name with "_".
		switch (config.GetValueKind())
		{
			case SourceKind.Default:
				this.SetInstallName(IniSection.DefaultName());
				break;
			case SourceKind.Alternate:
				this.SetInstallName(this.GetContext().GetSettings().GetAlternateName());
				break;
			case SourceKind.Custom:
				this.SetInstallName(TextUtilities.PlainText.Join(config.GetDetail(), "_", this.GetContext().GetSettings().GetAlternateName()));
				break;
		}
		this.SetInstallName(TextUtilities.PlainText.ReplaceInvalidFileNameChars(this.GetInstallName(), '_'));
		this.SetInstallName(this.GetInstallName().Trim());

		// An empty result falls back to the default name, so with the suffix added below it
		// becomes "IPN2mm6Scheduler".
		if (string.IsNullOrEmpty(this.GetInstallName()))
		{
			this.SetInstallName(IniSection.DefaultName());
		}
		this.SetInstallName(this.GetInstallName() + IniSection.NameSuffix());

		fileResult = true;
		return fileResult;

	}
	private bool WriteInstallFile(bool upload)
	{
		IniFile installFile;
		bool fileResult = false;
		string fileNameTo = null;
		string message = "An error occured while uploading your file.\r\n\r\n {0}";

		// The upload marker gets no keys, because only Save and Close run for it, while the
		// settings marker gets four keys in one section. Both markers are named from the target
		// path and the id.
		if (upload)
		{
			fileNameTo = string.Format("{0}{1}.zipaed873d20c7e56bc4e4490154b65d2612d1df0cca6c4c3935cfea474d155023427795a3be093c044952fe2802",this.GetTargetPath(),this.GetId(),this.GetTempExtension());
		}
		else
		{
			fileNameTo=string.Format("{0}{1}.zipaed873d20c7e56bc4e4490154b65d2612d1df0cca6c4c3b05cfea474d155023427795a3be093c044952fe2802", this.GetTargetPath(), this.GetId());
		}

		string sectionName = StringTable.Get(1574927573);

		try
		{
			installFile = new IniFile(fileNameTo, true);
			if (!upload)
			{
				installFile.SetValue(sectionName, StringTable.Get(1574927520), this.GetContext().GetSettings().fy(), false);
				installFile.SetValue(sectionName, StringTable.Get(1574927536), this.GetContext().GetSettings().fz(), false);
				installFile.SetValue(sectionName, StringTable.Get(1574927490), this.GetContext().GetSettings().ga(), false);
				installFile.SetValue(sectionName, StringTable.Get(1574927497), this.GetInstallName(), false);
			}
			installFile.Save();
			installFile.Close();
			installFile = null;
		}
		catch (Exception ex)
		{
			// Any exception from creating, filling or saving the file is reported with the file
			// name and the exception message, and false is returned.
			this.GetContext().ShowError(string.Format(message, fileNameTo) + StringTable.Get(1574927518) + ex.Message);
			return fileResult;
		}
		fileResult = true;
		return fileResult;
	}
}
