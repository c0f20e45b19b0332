/// <summary>
/// Shows a two-box world raid tutorial to players below level 5, and skips it once they reach level
/// 5. Update opens the first box when the common checks pass, and the second click closes it and
/// ends the tutorial.
/// </summary>
public class fcTutorial_WorldRaid : fcTutorial
{
    public fcTutorial_WorldRaid()
    {
    }
    public override string GetName()
    {
        return "WorldRaid";
    }
    public override bool Update()
    {
        if (m_iTutorialStep == 0)
        {
            if (CheckRunCommon())
            {
                SetTutorialBox(0, "Tutorial_WorldRaid_0");
            }
        }
        return true;
    }
    public override bool CheckRun(bool bSetTutorial = false)
    {
        // Below level 5 this returns true only when bSetTutorial is true; otherwise it returns
        // false without skipping.
        if (fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel >= 5)
        {
            fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
            return false;
        }
        else if (bSetTutorial == true)
        {
            return true;
        }
        return false;
    }
    public override void ClickButton()
    {
        if (SetTutorialBox(1, "Tutorial_WorldRaid_1"))
        {
            return;
        }
        else if (m_iTutorialStep == 2)
        {
            fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
            fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
        }
    }
    public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
    {
    }
}
