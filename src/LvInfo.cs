/// <summary>
/// One level: its name, its blocks and the turn limits for three and two stars.
/// </summary>
public class LvInfo
{
    protected string mName;
    protected LvS[] mLvSetting;
    protected int mStar3;
    protected int mStar2;

    public LvInfo(string _name, LvS[] _lvSetting, int _star3, int _star2)
    {
        mName = _name;
        mLvSetting = _lvSetting;
        mStar3 = _star3;
        mStar2 = _star2;
    }

    public string GetName { get { return mName; } }
    public LvS[] GetLvSetting { get { return mLvSetting; } }
    public int GetStar3 { get { return mStar3; } }
    public int GetStar2 { get { return mStar2; } }
}
