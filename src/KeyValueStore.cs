/*
 * Holds an ordered list of text lines, each stored as a key, a separator string from StringTable
 * and a value joined into one string. GetValue and SetValue both find entries through FindIndex,
 * which matches the key followed by that separator. ToText writes one entry per line, and
 * LoadFromText replaces the list with the non-empty lines of such text.
 */
using System;
using System.Collections;
using System.Windows.Forms;

// キーと項目内容の一覧クラス
internal sealed class KeyValueStore
{
    /// <summary>
    /// Each element is the whole line key + separator + value, kept in insertion or load order.
    /// </summary>
    private ArrayList entries;

    //コンストラクタ
    public KeyValueStore()
    {
        this.entries = new ArrayList();
    }

    #region Methods
    /// <summary>
    ///  一覧をクリアする
    /// </summary>
    public void Clear()
    {
        this.entries.Clear();
    }
    /// <summary>
    ///  外部メソッド：キーに対する項目内容を取得する
    /// </summary>
    /// <param name="key">参照するキー</param>
    public string GetValue(string key)
    {
        string value = string.Empty;
        int myIndex = FindIndex(key);
        if (myIndex != -1)
        {
            // When the key is not found the result stays the empty string. Example: with a
            // one-character separator, key "ab" and entry "ab" + separator + "xy", Substring(3)
            // returns "xy".
            value = this.entries[myIndex].ToString();
            // Skips the key and the separator.
            value = value.Substring(key.Length + StringTable.Get(1574912574).Length);
        }
        return value;
    }
    /// <summary>
    ///  キーに項目内容を設定する
    /// </summary>
    /// <param name="key">新規キー</param>
    /// <param name="data">項目内容</param>
    public void SetValue(string key, string data)
    {
        int myIndex = FindIndex(key);
        // A new key is appended at the end, while an existing key is rewritten in place and keeps
        // its position.
        if (myIndex == -1)
        {
            this.entries.Add(key + StringTable.Get(1574912574) + data);
        }
        else
        {
            this.entries[myIndex] = key + StringTable.Get(1574912574) + data;
        }
    }
    /// <summary>
    ///  キー検索..
    /// </summary>
    /// <param name="key">キー文字列</param>
    public int FindIndex(string key)
    {
        int myIndex = -1;
        int index=0;
        // Returns the position of the first matching entry, or -1. If loaded text holds a key
        // twice, later copies are never reached.
        foreach (string myStr in this.entries)
        {
            if (myStr.Length > key.Length)
            {
                if (myStr.StartsWith(key + StringTable.Get(1574912574)))
                {
                    myIndex = index;
                    break;
                }
            }
            index++;
        }
        return myIndex;
    }
    /// <summary>
    ///  全データ取得..
    /// </summary>
    public string ToText()
    {
        string fileData = string.Empty;

        foreach (string myStr in this.entries)
        {
            // Every entry, including the last, is followed by NewLine, and an empty list yields
            // the empty string.
            fileData = fileData + myStr + System.Environment.NewLine;
        }
        return fileData;
    }
    /// <summary>
    /// テキスト読込..
    /// </summary>
    /// <param name="text">テキスト内容</param>
    public void LoadFromText(string text)
    {
        // Clearing first makes a load replace the list instead of merging into it. Blank lines are
        // dropped by RemoveEmptyEntries.
        this.Clear();

        //各行ごとに配列に登録する
        string[] lines = text.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string myStr in lines)
        {
            this.entries.Add(myStr);
        }
    }
    #endregion
}
