using UnityEngine;

/// <summary>
/// The stage ledger (section = stage index, LvList = level name) and the level files, read from
/// Resources.
/// </summary>
public static class LvInfoManager
{
    static INIParser mLedgerReader = null;

    /// <summary>
    /// Opens the ledger on first use.
    /// </summary>
    public static INIParser LedgerReader
    {
        get
        {
            if (mLedgerReader == null)
                Init();

            return mLedgerReader;
        }
    }

    public static void Init()
    {
        mLedgerReader = new INIParser();
        mLedgerReader.OpenFromString((Resources.Load("LvLedger") as TextAsset).text);
    }

    /// <summary>
    /// Empty for an unknown index.
    /// </summary>
    public static string GetStageNameByIndex(int _index)
    {
        return LedgerReader.ReadValue(_index.ToString(), "LvList", string.Empty);
    }

    /// <summary>
    /// -1 for an unknown name.
    /// </summary>
    public static int GetStageIndexByName(string _name)
    {
        int _count = LedgerReader.CountSectionHasKey("LvList");
        for (int i = 0; i < _count; i++)
        {
            if (GetStageNameByIndex(i) == _name)
                return i;
        }
        return -1;
    }

    public static bool ContainsStageIndex(int _index)
    {
        return GetStageNameByIndex(_index) != string.Empty;
    }

    public static LvInfo LoadFromStageIndex(int _index)
    {
        return LoadFromIniFile(GetStageNameByIndex(_index));
    }

    /// <summary>
    /// Reads Resources/_name: [Lv] Star3, Star2; one section per block ("0", "1", ...) with
    /// Color, Type, X, Y (centre-relative). Null for an empty or unknown name.
    /// </summary>
    public static LvInfo LoadFromIniFile(string _name)
    {
        if (string.IsNullOrEmpty(_name))
            return null;

        TextAsset _text = Resources.Load(_name) as TextAsset;
        if (_text == null)
            return null;

        INIParser _reader = new INIParser();
        _reader.OpenFromString(_text.text);

        LvS[] _lvSetting = new LvS[_reader.CountSectionHasKey("Color")];
        for (int i = 0; i < _lvSetting.Length; i++)
        {
            string _section = i.ToString();
            int[] _pos = { _reader.ReadValue(_section, "X", 0), _reader.ReadValue(_section, "Y", 0) };

            _lvSetting[i] = new LvS(_pos
                , (Block.COLOR)_reader.ReadValue(_section, "Color", 0)
                , (Block.TYPE)_reader.ReadValue(_section, "Type", (int)Block.TYPE.NORMAL));
        }

        LvInfo _lvInfo = new LvInfo(_name, _lvSetting, _reader.ReadValue("Lv", "Star3", 0), _reader.ReadValue("Lv", "Star2", 0));
        _reader.Close();

        return _lvInfo;
    }
}
