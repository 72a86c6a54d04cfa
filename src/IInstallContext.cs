using System.Windows.Forms;

/// <summary>
/// What the setup window and its helpers need from the running setup: its settings, messages,
/// logs and the state of the program being set up.
/// </summary>
internal interface IInstallContext
{
    bool Initialize();
    void StartSetup();
    SetupSettings GetSettings();
    string GetApplicationTitle();
    string GetWorkDirectory();
    string GetDataFileName();
    string GetHelpFile();
    string GetProgramName();
    string GetSetupCommand();
    string GetServiceCommand();
    string GetServiceArguments();
    int GetInstallMode();
    bool IsServiceRegistered();
    bool CheckApplicationState(bool showResult, bool checkService);
    void ShowError(string message);
    DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
    void WriteLog(string message, bool isError);
    void WriteHistory(string message);
}
