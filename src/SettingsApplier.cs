/// <summary>
/// Makes the program take the saved settings: in install mode 2 the service command is run.
/// </summary>
internal sealed class SettingsApplier
{
    private IInstallContext context;

    public SettingsApplier(IInstallContext context)
    {
        this.SetContext(context);
    }

    public IInstallContext GetContext()
    {
        return this.context;
    }

    public void SetContext(IInstallContext value)
    {
        this.context = value;
    }

    public bool Apply()
    {
        bool result = false;
        string message = string.Empty;
        if (this.GetContext().GetInstallMode() == 2 && !SetupHelper.Run(this.GetContext().GetServiceCommand(), this.GetContext().GetServiceArguments(), out message))
        {
            this.GetContext().ShowError(message);
            return result;
        }
        result = true;
        return result;
    }
}
