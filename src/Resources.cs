using System.Windows.Forms;

[System.Diagnostics.DebuggerNonUserCode]
[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class Resources
{
    private static System.Resources.ResourceManager resourceManager;
    private static System.Globalization.CultureInfo resourceCulture;

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    internal static System.Resources.ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceManager, null))
        {
            resourceManager = new System.Resources.ResourceManager("MoneyMail.Resources", typeof(Resources).Assembly);
        }
        return resourceManager;
    }

    internal static System.Globalization.CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }
    internal static void SetResourceCulture(System.Globalization.CultureInfo value)
    {
        resourceCulture = value;
    }
}
