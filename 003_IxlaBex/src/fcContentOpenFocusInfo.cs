/// <summary>
/// 開啟內容的焦點資訊 //專用處理介面回顯
/// </summary>
public class fcContentOpenFocusInfo
{
    /// <summary>
    /// Every flag starts false, and the matching property below reads and writes it directly with
    /// no checks or side effects. Any mix of flags may be true at the same time.
    /// </summary>
    private bool _isFocusRaidMain = false;
    private bool _isFocusRaidNormal = false;
    private bool _isFocusRaidDark = false;
    private bool _isFocusRaidNormalExplain = false;
    private bool _isFocusRaidDarkExplain = false;

    /// <summary>
    /// The dungeon flags follow the raid layout: a main flag plus normal and dark flags, each
    /// paired with an explain flag.
    /// </summary>
    private bool _isFocusDungeonMain = false;
    private bool _isFocusDungeonNormal = false;
    private bool _isFocusDungeonNormalExplain = false;
    private bool _isFocusDungeonDark = false;
    private bool _isFocusDungeonDarkExplain = false;

    /// <summary>
    /// Arena, time attack and expedition each have one flag and one explain flag. The event dungeon
    /// has no explain flag.
    /// </summary>
    private bool _isFocusArena = false;
    private bool _isFocusArenaExplain = false;

    private bool _isFocusTimeAttack = false;
    private bool _isFocusTimeAttackExplain = false;

    private bool _isFocusEventDungeon = false;  //活動副本

    private bool _isFocusExpedition = false;    //遠征
    private bool _isFocusExpeditionExplain = false; //遠征說明

    #region 屬性

    /// <summary>
    /// A setter only stores its own value and never clears other flags. A caller that wants a
    /// single focus must clear the rest, for example with Reset.
    /// </summary>
    public bool isFocusRaidMain
    {
        get { return _isFocusRaidMain; }
        set { _isFocusRaidMain = value; }
    }
    public bool isFocusRaidNormal
    {
        get { return _isFocusRaidNormal; }
        set { _isFocusRaidNormal = value; }
    }
    public bool isFocusRaidDark
    {
        get { return _isFocusRaidDark; }
        set { _isFocusRaidDark = value; }
    }
    public bool isFocusRaidNormalExplain
    {
        get { return _isFocusRaidNormalExplain; }
        set { _isFocusRaidNormalExplain = value; }
    }
    public bool isFocusRaidDarkExplain
    {
        get { return _isFocusRaidDarkExplain; }
        set { _isFocusRaidDarkExplain = value; }
    }

    /// <summary>
    /// Each property is a plain pass-through, so reading one right after setting it returns the
    /// value just set.
    /// </summary>
    public bool isFocusDungeonMain
    {
        get { return _isFocusDungeonMain; }
        set { _isFocusDungeonMain = value; }
    }
    public bool isFocusDungeonNormal
    {
        get { return _isFocusDungeonNormal; }
        set { _isFocusDungeonNormal = value; }
    }
    public bool isFocusDungeonNormalExplain
    {
        get { return _isFocusDungeonNormalExplain; }
        set { _isFocusDungeonNormalExplain = value; }
    }
    public bool isFocusDungeonDark
    {
        get { return _isFocusDungeonDark; }
        set { _isFocusDungeonDark = value; }
    }
    public bool isFocusDungeonDarkExplain
    {
        get { return _isFocusDungeonDarkExplain; }
        set { _isFocusDungeonDarkExplain = value; }
    }

    public bool isFocusArena
    {
        get { return _isFocusArena; }
        set { _isFocusArena = value; }
    }
    public bool isFocusArenaExplain
    {
        get { return _isFocusArenaExplain; }
        set { _isFocusArenaExplain = value; }
    }

    public bool isFocusTimeAttack
    {
        get { return _isFocusTimeAttack; }
        set { _isFocusTimeAttack = value; }
    }
    public bool isFocusTimeAttackExplain
    {
        get { return _isFocusTimeAttackExplain; }
        set { _isFocusTimeAttackExplain = value; }
    }

    public bool isFocusEventDungeon
    {
        get { return _isFocusEventDungeon; }
        set { _isFocusEventDungeon = value; }
    }

    public bool isFocusExpedition
    {
        get { return _isFocusExpedition; }
        set { _isFocusExpedition = value; }
    }
    public bool isFocusExpeditionExplain
    {
        get { return _isFocusExpeditionExplain; }
        set { _isFocusExpeditionExplain = value; }
    }
    #endregion

    /// <summary>
    /// 重置所有資訊
    /// </summary>
    public void Reset()
    {
        // Sets all seventeen flags back to false, the same state as a new instance, so one object
        // can be reused. A flag added to this class needs a line here too, or it will keep its
        // value across Reset calls.
        _isFocusRaidMain = false;
        _isFocusRaidNormal = false;
        _isFocusRaidDark = false;
        _isFocusRaidNormalExplain = false;
        _isFocusRaidDarkExplain = false;

        _isFocusDungeonMain = false;
        _isFocusDungeonNormal = false;
        _isFocusDungeonDark = false;
        _isFocusDungeonNormalExplain = false;
        _isFocusDungeonDarkExplain = false;

        _isFocusArena = false;
        _isFocusArenaExplain = false;

        _isFocusTimeAttack = false;
        _isFocusTimeAttackExplain = false;

        _isFocusEventDungeon = false;

        _isFocusExpedition = false;
        _isFocusExpeditionExplain = false;
    }
}
