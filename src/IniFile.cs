using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// A settings file of [section] lines, each followed by the lines of one KeyValueStore.
/// </summary>
internal sealed class IniFile
{
    private string path;
    private List<string> sectionNames = new List<string>();
    private Dictionary<string, KeyValueStore> sections = new Dictionary<string, KeyValueStore>();

    /// <param name="path">The settings file</param>
    /// <param name="load">Reads the file at once when it exists</param>
    public IniFile(string path, bool load)
    {
        this.path = path;
        // A missing file is read as empty. File.Exists is not used: under Mono it does not map the
        // backslash paths that the callers build, while opening the file does.
        if (load)
        {
            try
            {
                this.Load();
            }
            catch (FileNotFoundException)
            {
            }
            catch (DirectoryNotFoundException)
            {
            }
        }
    }

    private void Load()
    {
        string section = null;
        StringBuilder text = new StringBuilder();
        foreach (string line in File.ReadAllLines(this.path))
        {
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                this.LoadSection(section, text.ToString());
                section = line.Substring(1, line.Length - 2);
                text.Length = 0;
            }
            else
            {
                text.Append(line + Environment.NewLine);
            }
        }
        this.LoadSection(section, text.ToString());
    }

    private void LoadSection(string section, string text)
    {
        if (section != null)
        {
            this.GetSection(section).LoadFromText(text);
        }
    }

    private KeyValueStore GetSection(string section)
    {
        KeyValueStore store;
        if (!this.sections.TryGetValue(section, out store))
        {
            store = new KeyValueStore();
            this.sections.Add(section, store);
            this.sectionNames.Add(section);
        }
        return store;
    }

    /// <summary>
    /// Reads a value; a missing key gives the default.
    /// </summary>
    public string GetValue(string section, string key, string defaultValue)
    {
        KeyValueStore store;
        if (!this.sections.TryGetValue(section, out store) || store.FindIndex(key) == -1)
        {
            return defaultValue;
        }
        return store.GetValue(key);
    }

    /// <summary>
    /// Reads a number; a missing or non-numeric value gives the default.
    /// </summary>
    public int GetValue(string section, string key, int defaultValue)
    {
        int value;
        if (!int.TryParse(this.GetValue(section, key, string.Empty), out value))
        {
            value = defaultValue;
        }
        return value;
    }

    /// <summary>
    /// Sets a value, and writes the file at once when save is set.
    /// </summary>
    public void SetValue(string section, string key, string value, bool save)
    {
        this.GetSection(section).SetValue(key, value);
        if (save)
        {
            this.Save();
        }
    }

    public void SetValue(string section, string key, int value, bool save)
    {
        this.SetValue(section, key, value.ToString(), save);
    }

    /// <summary>
    /// Writes the file, an empty one when it has no sections.
    /// </summary>
    public void Save()
    {
        StringBuilder text = new StringBuilder();
        foreach (string section in this.sectionNames)
        {
            text.Append("[" + section + "]" + Environment.NewLine);
            text.Append(this.sections[section].ToText());
        }
        File.WriteAllText(this.path, text.ToString());
    }

    /// <summary>
    /// Lets the file's contents go.
    /// </summary>
    public void Close()
    {
        this.sections.Clear();
        this.sectionNames.Clear();
    }
}
