/*
 * Defines the reward variants a game event set can carry. Each one takes a single integer in
 * SetData and builds its text in GetDesc from a localized template whose placeholder it replaces.
 * The gold, hero and random-box types raise a shared flag on the event manager in SetData and
 * lower it in Release. The Notify variants keep the same data and text but touch no manager state.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public class fcGEReward_Add_Gold : fcGEReward
{
    int _iBonus = 0;

    override public void SetData(int iData)
    {
        _iBonus = iData;
        // Raising the flag here makes IsCaratShopEvent report a carat shop event for as long as
        // the reward lives.
        fcGameEventManager.Instance.m_bGameEventAddGold = true;
    }
    override public string GetDesc()
    {
        string result = fcGameText.Instance.GetText("GameEvent_Reward_AddGold");
        result = result.Replace("{Value}", _iBonus.ToString());
        return result;
    }
    override public void Release()
    {
        fcGameEventManager.Instance.m_bGameEventAddGold = false;
    }
}

public class fcGEReward_Notify_Add_Gold : fcGEReward
{
    int _iBonus = 0;

    /// <summary>
    /// Same text as the gold reward, but no manager flag is raised.
    /// </summary>
    override public void SetData(int iData)
    {
        _iBonus = iData;
    }
    override public string GetDesc()
    {
        string result = fcGameText.Instance.GetText("GameEvent_Reward_AddGold");
        result = result.Replace("{Value}", _iBonus.ToString());
        return result;
    }
}

public class fcGEReward_Add_Reserved_Hero : fcGEReward 
{
    int _iHeroIndex = 0;
    string _strHeroName = string.Empty;
    string _strHeroGradeImoticon = string.Empty;

    /// <summary>
    /// Looks up the character by index for its name and grade text. If the character is missing,
    /// both strings stay empty and the hero flag is not raised.
    /// </summary>
    override public void SetData(int iData)
    {
        _iHeroIndex = iData;

        fcDataInfoCharacter charData = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(_iHeroIndex, fcE_DATAINFO_TYPE.Character);
        if (charData != null)
        {
            _strHeroName = charData.m_strName;
            _strHeroGradeImoticon = fcGAME_TYPE.GetGradeName(charData.m_eGradeType);
            fcGameEventManager.Instance.m_bGameEventAddHero = true;
        }
    }
    override public string GetDesc()
    {
        string result = fcGameText.Instance.GetText("GameEvent_Reward_AddHero");

        string param = _strHeroGradeImoticon + " " + _strHeroName;

        result = result.Replace("{Value}", param);

        return result;
    }
    override public void Release()
    {
        // Lowers the flag even when SetData found no character and never raised it.
        fcGameEventManager.Instance.m_bGameEventAddHero = false;
    }
}

public class fcGEReward_Notify_Add_Reserved_Hero : fcGEReward 
{
    int _iHeroIndex = 0;
    string _strHeroName = string.Empty;
    string _strHeroGradeImoticon = string.Empty;

    override public void SetData(int iData)
    {
        _iHeroIndex = iData;

        fcDataInfoCharacter charData = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(_iHeroIndex, fcE_DATAINFO_TYPE.Character);
        if (charData != null)
        {
            _strHeroName = charData.m_strName;
            _strHeroGradeImoticon = fcGAME_TYPE.GetGradeName(charData.m_eGradeType);
        }
    }
    override public string GetDesc()
    {
        string result = fcGameText.Instance.GetText("GameEvent_Reward_AddHero");
        string param = _strHeroGradeImoticon + " " + _strHeroName;

        result = result.Replace("{Value}", param);

        return result;
    }
}

public class fcGEReward_Add_Hero : fcGEReward
{
    fcE_GRADE_TYPE _eGrade_Type;
    string _strHeroGradeImoticon = string.Empty;

    override public void SetData(int iData)
    {
        // The integer is used directly as a grade value.
        _eGrade_Type =(fcE_GRADE_TYPE)iData;
        _strHeroGradeImoticon = fcGAME_TYPE.GetGradeName(_eGrade_Type);
        fcGameEventManager.Instance.m_bGameEventAddHero = true;
    }
    override public string GetDesc()
    {
        // The template key ends with the grade enum's name, so each grade needs its own text
        // entry, and GetText logs an error for a missing one.
        string key = "GameEvent_Reward_AddHero_" + _eGrade_Type.ToString();
        string result = fcGameText.Instance.GetText(key);

        result = result.Replace("{Value}", _strHeroGradeImoticon);

        return result;
    }
    override public void Release()
    {
        fcGameEventManager.Instance.m_bGameEventAddHero = false;
    }
}

public class fcGEReward_Notify_Add_Hero : fcGEReward
{
    fcE_GRADE_TYPE _eGrade_Type;
    string _strHeroGradeImoticon = string.Empty;

    override public void SetData(int iData)
    {
        _eGrade_Type = (fcE_GRADE_TYPE)iData;
        _strHeroGradeImoticon = fcGAME_TYPE.GetGradeName(_eGrade_Type);
    }
    override public string GetDesc()
    {
        string key = "GameEvent_Reward_AddHero_" + _eGrade_Type.ToString();
        string result = fcGameText.Instance.GetText(key);

        result = result.Replace("{Value}", _strHeroGradeImoticon);

        return result;
    }
}

public class fcGEReward_Add_RandomBox : fcGEReward
{
    override public void SetData(int iData)
    {
        // The integer argument is ignored, and only the flag is raised.
        fcGameEventManager.Instance.m_bGameEventAddRandomBox = true;
    }
    override public string GetDesc()
    {
        string result = fcGameText.Instance.GetText("GameEvent_Reward_AddRandombox");
        return result;
    }
    override public void Release()
    {
        fcGameEventManager.Instance.m_bGameEventAddRandomBox = false;
    }
}

public class fcGEReward_Notify_Add_RandomBox : fcGEReward
{
    /// <summary>
    /// The integer argument is ignored here too.
    /// </summary>
    override public void SetData(int iData)
    {
    }
    override public string GetDesc()
    {
        string result = fcGameText.Instance.GetText("GameEvent_Reward_AddRandombox");
        return result;
    }
}


public class fcGEReward_DarkCoin_Drop_Rate : fcGEReward
{
    int _iRate = 0;

    override public void SetData(int iData)
    {
        _iRate = iData;
    }
    override public string GetDesc()
    {
        string result = fcGameText.Instance.GetText("GameEvent_Reward_DarkCoinDrop");
        // The rate is formatted by ConvertRateByPercent before it fills {rate}.
        result = result.Replace("{rate}", fcGAME_TYPE.ConvertRateByPercent(_iRate));
        return result;
    }
}
