/*
 * Builds visual effects from prefabs: a prefab is loaded by name, instantiated, given an
 * fcEffectObject component and has its particle sizes scaled. LoadEffectListInfo reads a data
 * sheet that maps each fcE_BATTLE_EFFECT value to a prefab name in _EffectList, and
 * CreateBattleEffect looks that name up, so the list must be loaded before any battle effect is
 * made. The Get*Effect helpers turn a transcend level or grade into a battle effect, returning MAX
 * for no effect.
 */
using UnityEngine;
using System;

/// <summary>
/// Holds the prefab name stored in one _EffectList slot.
/// </summary>
public class fcEffectList_info
{
	public string m_strEffect = string.Empty;
}

public static class g_EffectManager
{
	private const string EFFECT_LIST_LOAD_NAME = "EffectList.txt";

	public static fcEffectObject CreateEffect(string effectName, float fScale = 1.0f)
	{
		GameObject original = fcSingleton<fcResourceManager>.Instance.LoadPrefab(effectName);
		if (original == null)
			return null;
		
		// Instantiate names the copy with a "(Clone)" suffix, so the prefab's name is copied back
		// below.
		GameObject gameObject = GameObject.Instantiate(original) as GameObject;

		gameObject.name = original.name;
		
		fcEffectObject effectComponent = gameObject.GetComponent<fcEffectObject>();

		if (effectComponent == null)
			effectComponent = gameObject.AddComponent<fcEffectObject>();
		
		//Manager에서 Scale을 조정하고
		if(fScale != 0.0f)
		{
			ParticleSystem[] Childparticle = gameObject.GetComponentsInChildren<ParticleSystem>();
			
			if (Childparticle.Length > 0)
			{
				foreach (ParticleSystem particle in Childparticle)
					particle.startSize = particle.startSize * fScale;
				
				effectComponent.SetParticleSystem(Childparticle);
			}
		}

		return effectComponent;
	}

	public static fcEffectObject CreateEffect(string effectName, Vector3 position, Quaternion rotation, float fScale = 1.0F)
	{
		fcEffectObject newEffect = CreateEffect(effectName, fScale);
		if (newEffect == null)
			return null;

		// The position is added to the prefab's own position, so it acts as an offset: a prefab
		// saved at (0,1,0) and created at (5,0,0) lands at (5,1,0). The rotation is applied on top
		// of the prefab's rotation.
		newEffect.gameObject.transform.position += position;
		newEffect.gameObject.transform.rotation = rotation * newEffect.gameObject.transform.rotation;

		return newEffect;
	}

	static bool SetEffectData(fcDataSheet dataSheet)
	{

		string strName = string.Empty;
		string strObjName = string.Empty;
		string strLoadScene = string.Empty;

		// All three columns must be present or the row is rejected. LoadScene is read and trimmed
		// but not stored.
		if (!dataSheet.GetData("Name", ref strName))
			return false;
		strName = strName.Trim();

		if (!dataSheet.GetData("ObjName", ref strObjName))
			return false;
		strObjName = strObjName.Trim();

		if (!dataSheet.GetData("LoadScene", ref strLoadScene))
			return false;
		strLoadScene = strLoadScene.Trim();

		bool bResult = false;

		// Name is matched against each enum value's name, and the matching value's number is the
		// slot that receives ObjName. A later row with the same Name overwrites the earlier slot.
		for (int eTemp = 0; eTemp < (int)fcE_BATTLE_EFFECT.MAX; ++eTemp)
		{
			if (strName == (fcE_BATTLE_EFFECT)eTemp + "")
			{
				fcEffectList_info info = new fcEffectList_info();
				info.m_strEffect = strObjName;
				_EffectList[eTemp] = info;
				bResult = true;
				break;
			}
		}

		if (bResult == false)
		{
			fcDebug.LogError("Error SetEffectData data!" + strObjName);
			return false;
		}

		return true;
	}

	public static bool LoadEffectListInfo(fcDataLoader dataLoader)
	{
		if (!dataLoader.LoadText(EFFECT_LIST_LOAD_NAME))
			return false;

		fcDataSheet dataSheet = dataLoader.FindSheet(EFFECT_LIST_LOAD_NAME);
		if (dataSheet == null)
		{
			fcDebug.LogError("Error EffectList data!");
			return false;
		}

		dataSheet.Begin();

		// A failing row is logged by SetEffectData but does not stop the loop, and completeness is
		// checked afterwards.
		while (dataSheet.Next())
			SetEffectData(dataSheet);

		// Every enum value below MAX needs a row. Otherwise loading fails at the first empty slot.
		for(int i=0;i < (int)fcE_BATTLE_EFFECT.MAX;++i)
		{
			fcE_BATTLE_EFFECT eTemp = (fcE_BATTLE_EFFECT)i;

			if(_EffectList[i] == null)
			{
				fcDebug.LogError("Error EffectList data null !" + eTemp.ToString());
				return false;
			}
		}

		return true;
	}

	public static fcEffectObject CreateBattleEffect(fcE_BATTLE_EFFECT eType, float fScale = 1.0F)
	{
		// Needs LoadEffectListInfo to have filled the slot for eType. MAX is the array length, so
		// it is not a valid eType here.
		return CreateEffect(_EffectList[(int)eType].m_strEffect,fScale);
	}

	public static fcEffectObject CreateBattleEffect(fcE_BATTLE_EFFECT eType, Vector3 position, Quaternion rotation , float fScale = 1.0F)
	{
	
		return CreateEffect(_EffectList[(int)eType].m_strEffect, position, rotation, fScale);
	}
	
	public static void CreateShadow(GameObject goParent, Vector3 vScale)
	{
		GameObject original = fcSingleton<fcResourceManager>.Instance.LoadPrefab("Shadow.prefab");
		if (original != null)
		{
			// The shadow sits 0.01 above the parent's pivot with no rotation. Its scale is set
			// before parenting, and assigning transform.parent keeps the world scale, so the
			// shadow ends at twice vScale in world space whatever the parent's scale.
			GameObject gameObject = GameObject.Instantiate(original,goParent.transform.position+( Vector3.up * 0.01f),Quaternion.identity) as GameObject;
			gameObject.name = original.name;
			gameObject.transform.localScale = vScale * 2.0f;
			gameObject.transform.parent = goParent.transform;
		}
	}

	public static fcE_BATTLE_EFFECT GetTranscendEffect(int iTranscend)
	{
		switch(iTranscend)
		{
		case 1:	return fcE_BATTLE_EFFECT.TranscendEffect;
		case 2: return fcE_BATTLE_EFFECT.TranscendEffect2;
		case 3: return fcE_BATTLE_EFFECT.TranscendEffect3;
		case 4: return fcE_BATTLE_EFFECT.TranscendEffect4;
		}

		// Levels other than 1 to 4 return MAX, meaning no effect.
		return fcE_BATTLE_EFFECT.MAX;
	}

	public static fcE_BATTLE_EFFECT GetHeroGradeEffect(fcE_GRADE_TYPE eGrade)
	{
		switch(eGrade)
		{
		case fcE_GRADE_TYPE.AncientEpic:	return fcE_BATTLE_EFFECT.ClassEffect1;
		case fcE_GRADE_TYPE.AncientUnique: return fcE_BATTLE_EFFECT.ClassEffect2;
		case fcE_GRADE_TYPE.AncientLegend: return fcE_BATTLE_EFFECT.ClassEffect3;
		}
		
		return fcE_BATTLE_EFFECT.MAX;
	}

	public static fcE_BATTLE_EFFECT GetItemGradeEffect(fcE_GRADE_TYPE eGrade)
	{
		switch(eGrade)
		{
		case fcE_GRADE_TYPE.AncientEpic:	return fcE_BATTLE_EFFECT.ItemGradeEffect1;
		case fcE_GRADE_TYPE.AncientUnique: return fcE_BATTLE_EFFECT.ItemGradeEffect2;
		case fcE_GRADE_TYPE.AncientLegend: return fcE_BATTLE_EFFECT.ItemGradeEffect3;
		}		

		return fcE_BATTLE_EFFECT.MAX;
	}
	
	/// <summary>
	/// Indexed by the integer value of fcE_BATTLE_EFFECT. Slots stay null until LoadEffectListInfo
	/// fills them.
	/// </summary>
	public static fcEffectList_info[] _EffectList = new fcEffectList_info[(int)fcE_BATTLE_EFFECT.MAX];

	public static bool m_bInit = false;
}
