/*
 * Wraps SharpZipLib's FastZip to build an archive from a chosen list of files in one directory, or
 * to extract an archive into that directory. The constructor fixes both paths, and callers add
 * relative file names with AddEntry and may set a password before calling CreateArchive or
 * ExtractArchive. Both operations return false on failure and leave the reason in the error
 * message. The event handlers wired into FastZip can stop a run by setting the shared cancelled
 * flag, which each operation checks once FastZip returns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using System.IO;

internal sealed class ZipPackage
{
	/// <param name="zipFilePath">The path to the zip file, to be created or extracted to</param>
	/// <param name="targetFilePath">The directory to be zipped, or the directory to contain the extracted files</param>
	public ZipPackage(string zipFilePath,string targetFilePath)
	{
		this.SetArchivePath(zipFilePath);
		// The separator is appended so entries can be joined by plain concatenation: "C:\data"
		// becomes "C:\data\", and an entry "a.txt" then resolves to "C:\data\a.txt".
		this.SetSourceDirectory(AddTrailingCharacter (targetFilePath));
		this.SetSilent(false);
	}

	/// <summary>
	/// Reset at the start of each operation and set by the FastZip event handlers during a run; it
	/// is read only after FastZip returns.
	/// </summary>
	private bool cancelled;

	private string errorMessage;
	public string GetErrorMessage()
	{
		return this.errorMessage;
	}
	public void SetErrorMessage(string value)
	{
		errorMessage = value;
	}

	private string archivePath;
	public string GetArchivePath()
	{
		return this.archivePath;
	}
	public void SetArchivePath(string value)
	{
		archivePath = value;
	}

	private string sourceDirectory;
	public string GetSourceDirectory()
	{
		return this.sourceDirectory;
	}
	public void SetSourceDirectory(string value)
	{
		sourceDirectory = value;
	}

	private bool silent;
	public bool IsSilent()
	{
		return this.silent;
	}
	public void SetSilent(bool value)
	{
		silent = value;
	}

	/// <summary>
	/// Names relative to the source directory; they are only checked for existence when
	/// CreateArchive runs.
	/// </summary>
	private System.Collections.Generic.List<string> entries = new System.Collections.Generic.List<string>();

	private string password;
	public string GetPassword()
	{
		return this.password;
	}
	public void SetPassword(string value)
	{
		password = value;
	}

	public void AddEntry(string value)
	{
		this.entries.Add(value);
	}

	public bool CreateArchive()
	{
		bool fileResult = false;
		cancelled = false;
		// Any archive left from an earlier run is removed first; a failed delete is ignored here.
		this.TryDeleteFile(this.GetArchivePath());

		System.Text.StringBuilder filterBuilder = new System.Text.StringBuilder();
		foreach (string file in this.entries)
		{
			string path = this.GetSourceDirectory() + file;
			// Entries are checked in order, and the first missing one ends the run before any
			// archive work starts, with its full path put in the error message.
			if (System.IO.File.Exists(path) == false)
			{
				this.SetErrorMessage(string.Format("'{0}' Does not exist", path));
				return fileResult;
			}
			else
			{
				// Builds an anchored filter of the escaped full paths, such as "^C:\\data\\a\.txt$|...",
				// since FastZip matches it against each file's full path.
				if (filterBuilder.Length > 0)
				{
					filterBuilder.Append('|');
				}
				filterBuilder.Append("^" + System.Text.RegularExpressions.Regex.Escape(path) + "$");
			}
		}

		FastZipEvents events = new FastZipEvents();

		events.FileFailure = new FileFailureHandler(this.OnCreateFileFailure); 
		events.ProcessFile = new ProcessFileHandler(this.OnCreateProcessFile); 
		events.Progress = new ProgressHandler(this.OnCreateProgress); 

		FastZip zipper = new FastZip(events);

		if (!string.IsNullOrEmpty(this.GetPassword()))
		{
			zipper.Password = this.GetPassword();
		}
		
		try
		{
			// The recurse argument is false, so only files directly in the source directory can
			// match the filter.
			zipper.CreateZip(this.GetArchivePath(), this.GetSourceDirectory(), false, filterBuilder.ToString());
		}
		catch (Exception ex)
		{
			// In silent mode the exception text is not stored, so the error message keeps whatever
			// was set earlier. The partial archive is deleted either way.
			if (!this.IsSilent())
			{
				this.SetErrorMessage(ex.Message);
			}
			this.TryDeleteFile(this.GetArchivePath());
			return fileResult;
		}

		if (this.cancelled == true)
		{
			this.TryDeleteFile(this.GetArchivePath());
			return fileResult;
		}

		fileResult = true;
		return fileResult;
	}

	public bool ExtractArchive()
	{
		bool fileResult = false;
		cancelled = false;

		FastZipEvents events = new FastZipEvents();

		events.FileFailure = new FileFailureHandler(this.OnExtractFileFailure); 
		events.ProcessFile = new ProcessFileHandler(this.OnExtractProcessFile); 
		events.Progress = new ProgressHandler(this.OnExtractProgress); 

		FastZip zipper = new FastZip(events);

		if (!string.IsNullOrEmpty(this.GetPassword()))
		{
			zipper.Password = this.GetPassword();
		}
		
		string filter = null; 

		try
		{
			// No filter is passed. Unlike CreateArchive, a failed or cancelled extraction does not
			// remove files already written.
			zipper.ExtractZip(this.GetArchivePath(), this.GetSourceDirectory(),filter);
		}
		catch(Exception ex)
		{
			if (!this.IsSilent())
			{
				this.SetErrorMessage(ex.Message);
			}
			return fileResult;
		}
		if (this.cancelled == false)
		{
			fileResult = true;
		}
		return fileResult;
	}

	/// <summary>
	/// Tries to delete a file
	/// </summary>
	/// <param name="path">Full path to the file to be deleted</param>
	private bool TryDeleteFile(string path)
	{
		// Returns true when the file is absent or was deleted, and false only when the delete
		// throws; the callers here ignore the result.
		bool fileResult = false;
		if (File.Exists(path) == false)
		{
			fileResult = true;
			return fileResult;
		}
		try
		{ 
			File.Delete(path);
			fileResult = true;
		}
		catch { } //Don't throw any exceptions
		return fileResult;
	}

	private void OnCreateProcessFile(object sender, ScanEventArgs e)
	{
		// These process and progress handlers act only when the silent flag is set: they mark the
		// run cancelled, store a cancel message and ask FastZip to stop.
		if (this.IsSilent())
		{
			this.cancelled = true;
			this.SetErrorMessage("The operation was cancelled by the user");
			e.ContinueRunning = false;
		}
	}
	private void OnExtractProcessFile(object sender, ScanEventArgs e)
	{
		if (this.IsSilent())
		{
			this.cancelled = true;
			this.SetErrorMessage("The operation was cancelled by the user");
			e.ContinueRunning = false;
		}
	}
	private void OnCreateProgress(object sender, ProgressEventArgs e)
	{
		if (this.IsSilent())
		{
			this.cancelled = true;
			this.SetErrorMessage("The operation was cancelled by the user");
			e.ContinueRunning = false;
		}
	}
	private void OnExtractProgress(object sender, ProgressEventArgs e)
	{
		if (this.IsSilent())
		{
			this.cancelled = true;
			this.SetErrorMessage("The operation was cancelled by the user");
			e.ContinueRunning = false;
		}
	}

	private void OnCreateFileFailure(object sender, ScanFailureEventArgs e)
	{
		// A failure on any one file stops the whole run and records the file name together with
		// the exception message.
		this.cancelled = true;
		this.SetErrorMessage(string.Format("'{0}' caused '{1}'",e.Name ,e.Exception.Message));
		e.ContinueRunning = false;
	}
	private void OnExtractFileFailure(object sender, ScanFailureEventArgs e)
	{
		this.cancelled = true;
		this.SetErrorMessage(string.Format("'{0}' caused '{1}'", e.Name,e.Exception.Message));
		e.ContinueRunning = false;
	}

	private string AddTrailingCharacter(string sourceFilePath)
	{
		if (sourceFilePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) == false)
		{
			return sourceFilePath + System.IO.Path.DirectorySeparatorChar;
		}
		else
		{
			return sourceFilePath;
		}
	}
}
