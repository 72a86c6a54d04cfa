using System.IO;

/// <summary>
/// Text helpers for paths and file names.
/// </summary>
internal static class TextUtilities
{
    internal static class PathText
    {
        public static string EnsureTrailingSeparator(string path)
        {
            if (path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                return path;
            }
            return path + Path.DirectorySeparatorChar;
        }
    }

    internal static class PlainText
    {
        /// <summary>
        /// The text trimmed, or an empty string for null.
        /// </summary>
        public static string TrimOrEmpty(string text)
        {
            return (text ?? string.Empty).Trim();
        }

        /// <summary>
        /// The two texts joined by the separator.
        /// </summary>
        public static string Join(string text, string separator, string other)
        {
            return text + separator + other;
        }

        /// <summary>
        /// The text with each character that a file name cannot hold replaced, or an empty string
        /// for null.
        /// </summary>
        public static string ReplaceInvalidFileNameChars(string text, char replacement)
        {
            string result = text ?? string.Empty;
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                result = result.Replace(invalid, replacement);
            }
            return result;
        }
    }
}
