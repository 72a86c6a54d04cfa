/// <summary>
/// Where the install name comes from: the default name, the alternate name or the user's text.
/// </summary>
internal enum SourceKind
{
    Default = 1,
    Alternate = 2,
    Custom = 3
}
