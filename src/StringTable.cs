/// <summary>
/// Stand-in for the program's hidden string table: each id is returned as its digits. It decodes
/// nothing.
/// </summary>
internal static class StringTable
{
    public static string Get(int id)
    {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
