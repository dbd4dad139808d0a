// Stand-in for the third-party INIParser Unity script; hands on to ini-parser-netstandard.
using System.IO;
using IniParser.Model;
using IniParser.Parser;

public class INIParser
{
    IniData mData = new IniData();
    string mPath;

    public void Open(string path)
    {
        mPath = path;
        mData = File.Exists(path) ? new IniDataParser().Parse(File.ReadAllText(path)) : new IniData();
    }

    public void OpenFromString(string text)
    {
        mPath = null;
        mData = new IniDataParser().Parse(text);
    }

    public string ReadValue(string section, string key, string defaultValue)
    {
        KeyDataCollection _keys = mData.Sections[section];
        return _keys != null && _keys.ContainsKey(key) ? _keys[key] : defaultValue;
    }

    public int ReadValue(string section, string key, int defaultValue)
    {
        int _value;
        return int.TryParse(ReadValue(section, key, ""), out _value) ? _value : defaultValue;
    }

    public void WriteValue(string section, string key, string value)
    {
        mData.Sections.AddSection(section);
        mData[section][key] = value;
    }

    public int CountSectionHasKey(string key)
    {
        int _count = 0;
        foreach (SectionData _section in mData.Sections)
            if (_section.Keys.ContainsKey(key)) _count++;
        return _count;
    }

    public void Close()
    {
        if (mPath != null) File.WriteAllText(mPath, mData.ToString());
        mPath = null;
    }
}
