using UnityEngine;

/// <summary>
/// How one abnormal (buff or debuff) type is shown on a hero: the effect prefab and icon for each
/// side, where the effect sits and whether it stays on the hero. Read from AbnormalList.txt, one
/// row per fcE_ABNORMAL_TYPE name.
/// </summary>
public class fcAbnormalInfo
{
	private const string ABNORMAL_LIST_LOAD_NAME = "AbnormalList.txt";

	public string							m_strBuffEffect		= string.Empty;
	public string							m_strDebuffEffect	= string.Empty;
	public string							m_strBuffIcon		= string.Empty;
	public string							m_strDeBuffIcon		= string.Empty;
	public fcE_CHARACTER_EFFECT_POSITION	m_eEffectPos		= fcE_CHARACTER_EFFECT_POSITION.None;
	public bool								m_bContinueEffect	= false;

	public static bool LoadAbnormalInfoList(fcDataLoader dataLoader)
	{
		if(!dataLoader.LoadText(ABNORMAL_LIST_LOAD_NAME))
			return false;

		fcDataSheet dataSheet = dataLoader.FindSheet(ABNORMAL_LIST_LOAD_NAME);
		if(dataSheet == null)
		{
			fcDebug.LogError("Error AbnormalList data!", "None");
			return false;
		}

		dataSheet.Begin();
		while(dataSheet.Next())
		{
			string strType = string.Empty;
			string strPos = string.Empty;
			fcAbnormalInfo info = new fcAbnormalInfo();

			if(!dataSheet.GetData("Type", ref strType)) return false;
			if(!dataSheet.GetData("BuffEffect", ref info.m_strBuffEffect)) return false;
			if(!dataSheet.GetData("DebuffEffect", ref info.m_strDebuffEffect)) return false;
			if(!dataSheet.GetData("BuffIcon", ref info.m_strBuffIcon)) return false;
			if(!dataSheet.GetData("DebuffIcon", ref info.m_strDeBuffIcon)) return false;
			if(!dataSheet.GetData("EffectPos", ref strPos)) return false;
			if(!dataSheet.GetData("ContinueEffect", ref info.m_bContinueEffect)) return false;

			info.m_strBuffEffect = info.m_strBuffEffect.Trim();
			info.m_strDebuffEffect = info.m_strDebuffEffect.Trim();
			info.m_strBuffIcon = info.m_strBuffIcon.Trim();
			info.m_strDeBuffIcon = info.m_strDeBuffIcon.Trim();
			info.m_eEffectPos = fcDataType.GetCharacterEffectPos(strPos.Trim());

			fcE_ABNORMAL_TYPE eType = fcDataType.GetAbnoralType(strType.Trim());
			if(eType == fcE_ABNORMAL_TYPE.None)
				return false;

			fcSingleton<fcDataManager>.Instance.SetAbnormalInfo((int)eType, info);
		}

		return true;
	}
}
