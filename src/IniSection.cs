/*
 * Holds one named profile of three settings (a value, a SourceKind and a detail string) and moves
 * it to and from a "Section_<name>" section of IPN2Settings.cfg in the context's work directory.
 * The name is encoded once in the constructor. Read and Write each open, use and close their own
 * IniFile, so no file stays open between calls.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

internal sealed  class IniSection
{
	private IInstallContext context;
	private string sectionName;
	private string settingValue;
	private SourceKind valueKind;
	private string detail;
	public IniSection(IInstallContext myMM,string configurationSectionName)
	{
		SetContext(myMM);
		// Encoding the name here means every later Read and Write uses the same section key.
		SetSectionName(EncodeSectionName(configurationSectionName));
	}

	public static string DefaultName()
	{
		return "IPN2";
	}

	public static string NameSuffix()
	{
		return "mm6Scheduler";
	}

	public IInstallContext GetContext()
	{
		return this.context;
	}
	public void SetContext(IInstallContext value)
	{
		context = value;
	}

	public string GetSectionName()
	{
		return this.sectionName;
	}
	private void SetSectionName(string value)
	{
		sectionName = value;
	}

	public string GetValue()
	{
		return this.settingValue;
	}
	public void SetValue(string value)
	{
		settingValue = value;
	}

	public SourceKind GetValueKind()
	{
		return this.valueKind;
	}
	public void SetValueKind(SourceKind value)
	{
		valueKind = value;
	}

	public string GetDetail()
	{
		return this.detail;
	}
	public void SetDetail(string value)
	{
		detail = value;
	}

	public string BuildFileName()
	{
		// A backslash is inserted between the parts, so a work directory of "C:\Work" gives
		// "C:\Work\IPN2Settings.cfg".
		return context.GetWorkDirectory() + "\\IPN2Settings.cfg";
	}


	/// <summary>
	/// Loads three keys from the section "Section_" plus the encoded name. Missing keys fall back
	/// to an empty string, or to Default for the kind. Always returns true.
	/// </summary>
	public bool Read()
	{
		IniFile configFile = new IniFile(this.BuildFileName(), true);
		
		this.SetValue(configFile.GetValue(string.Format("Section_{0}", this.GetSectionName()), "UserName", string.Empty));
		// The stored integer is cast straight to SourceKind, so a number outside the enum is kept
		// as an unnamed value rather than rejected.
		this.SetValueKind((SourceKind)configFile.GetValue(string.Format("Section_{0}", this.GetSectionName()), "TypeOfNameOnMailItem", (int)SourceKind.Default));
		SetDetail(configFile.GetValue(string.Format("Section_{0}", this.GetSectionName()), "NameOnMailItem", string.Empty));
		
		configFile.Close();
		configFile = null;

		return true;
	}

	public bool Write()
	{
		IniFile configFile = new IniFile(this.BuildFileName(), true);
		
		configFile.SetValue(string.Format("Section_{0}", this.GetSectionName()), "UserName", GetValue(), false);
		configFile.SetValue(string.Format("Section_{0}", this.GetSectionName()), "TypeOfNameOnMailItem", (int)GetValueKind(), false);
		configFile.SetValue(string.Format("Section_{0}", this.GetSectionName()), "NameOnMailItem", GetDetail(), false);
           
		// Save is called before Close when writing, while Read calls only Close.
		configFile.Save();
		configFile.Close();
		configFile = null;

		return true;
	}

	private string EncodeSectionName(string sectionName)
	{
		// XmlConvert.EncodeName escapes characters that are not valid in an XML name as _xHHHH_
		// sequences. For example, "my profile" becomes "my_x0020_profile", so a name with spaces
		// still forms one section key.
		return System.Xml.XmlConvert.EncodeName(sectionName);
	}
}
