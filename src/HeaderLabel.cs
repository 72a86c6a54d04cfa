using System.Windows.Forms;

/// <summary>
/// Label for the title and subtitle of the progress page.
/// </summary>
internal sealed class HeaderLabel : Label
{
}
