using System;
using System.Collections;
using System.Windows.Forms;

// キーと項目内容の一覧クラス
internal sealed class KeyValueStore
{
    /// <summary>
    /// Each entry is one string of key, separator and value; lookups scan it in insertion order, so
    /// the first matching key wins.
    /// </summary>
    private ArrayList myParticipationArrayList;

    //コンストラクタ
    public KeyValueStore()
    {
        this.myParticipationArrayList = new ArrayList();
    }

    #region Methods
    /// <summary>
    ///  一覧をクリアする
    /// </summary>
    public void Clear()
    {
        this.myParticipationArrayList.Clear();
    }
    /// <summary>
    ///  外部メソッド：キーに対する項目内容を取得する
    /// </summary>
    /// <param name="key">参照するキー</param>
    public string GetValue(string key)
    {
        // A missing key yields an empty string, not null, so callers cannot tell a missing key
        // from an empty value.
        string Param = string.Empty;
        int myIndex = FindIndex(key);
        if (myIndex != -1)
        {
            Param = this.myParticipationArrayList[myIndex].ToString();
            // Skips the key and the separator.
            Param = Param.Substring(key.Length + StringTable.Get(1574912574).Length);
        }
        return Param;
    }
    /// <summary>
    ///  キーに項目内容を設定する
    /// </summary>
    /// <param name="key">新規キー</param>
    /// <param name="data">項目内容</param>
    public void SetValue(string key, string data)
    {
        int myIndex = FindIndex(key);
        if (myIndex == -1)
        {
            // New keys go to the end, so ToText writes entries in the order they were first set.
            this.myParticipationArrayList.Add(key + StringTable.Get(1574912574) + data);
        }
        else
        {
            this.myParticipationArrayList[myIndex] = key + StringTable.Get(1574912574) + data;
        }
    }
    /// <summary>
    ///  キー検索..
    /// </summary>
    /// <param name="key">キー文字列</param>
    public int FindIndex(string key)
    {
        int myIndex = -1;
        int Index=0;
        foreach (string myStr in this.myParticipationArrayList)
        {
            // An entry no longer than the key cannot hold the key, separator and any value, so it
            // is skipped before the prefix test.
            if (myStr.Length > key.Length)
            {
                if (myStr.StartsWith(key + StringTable.Get(1574912574)))
                {
                    myIndex = Index;
                    break;
                }
            }
            Index++;
        }
        return myIndex;
    }
    /// <summary>
    ///  全データ取得..
    /// </summary>
    public string ToText()
    {
        string Param = default(string);
        string fileData = string.Empty;

        foreach (string myStr in this.myParticipationArrayList)
        {
            Param = myStr;
            // Every entry, including the last, ends with a newline, and an empty list gives an
            // empty string.
            fileData = fileData + Param + System.Environment.NewLine;
        }
        return fileData;
    }
    /// <summary>
    /// テキスト読込..
    /// </summary>
    /// <param name="forceNode">テキスト内容</param>
    public void LoadFromText(string forceNode)
    {
        this.Clear();

        //各行ごとに配列に登録する
        string[] Lines = forceNode.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string myStr in Lines)
        {
            this.myParticipationArrayList.Add(myStr);
        }
    }
    #endregion
}
