/*
 * Drives one awakening slot of a hero panel. Awake finds the child objects, attaches click and
 * press-up handlers and sets the button captions. SetData must then be called with a character and
 * a zero-based step: it clears the old icon, shows the level label, chooses which button is
 * visible from the configured step count, grade and existing awakening skill, and rebuilds the
 * skill list. SetSkillList gathers every skill the character's awakening group offers for that
 * step, merges those with the same skill type, abnormal type and target type into
 * AwakeningSkillInfo ranges, and renders each as a "-"-prefixed line exposed through
 * p_strSkillList. The Event_ methods receive the name of the touched object and open the material
 * panel or show the current skill's tooltip.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class fcUIM_Hero_Awakening_Info : MonoBehaviour {

	private const string _strBtnAwakening = "BtnAwaken";
	private const string _strBtnChange = "BtnChange";
	private const string _strBtnAdd = "Btn_Add";

	private const string _strAwakeniInfo = "AwakeniInfo";

	private GameObject _goIcon;
	private GameObject _goInstIcon;
	private GameObject _goBtnAwakening;
	private GameObject _goBtnChange;
	private GameObject _goBtnAdd;
	private UILabel _scBtnText;
	private UISprite _scBackGround;

	private fcCharacterObject _co;
	/// <summary>
	/// Zero-based slot index; it indexes m_AwakeningSkill directly, while awakening data rows and
	/// the configured step count use step + 1.
	/// </summary>
	private int _iStep;
	private fcDataInfoSkill _SkillData;

	#region Skill List
	List<AwakeningSkillInfo> _AwakeningList = new List<AwakeningSkillInfo>();
	private UILabel _scLabel;
	private List<string> _strSkillList = new List<string>();
	#endregion

	#region Property

	public GameObject p_goIcon
	{
		get {
			return _goIcon;
		}
	}


	public fcCharacterObject p_co
	{
		get {
			return _co;
		}
	}

	/// <summary>
	/// One rendered line per merged entry; it is empty until SetData has run with valid character
	/// data.
	/// </summary>
	public List<string> p_strSkillList
	{
		get
		{
			return this._strSkillList;
		}
	}

	#endregion


	private void Awake()
	{
		_goIcon = fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, "Icon" );

		_goBtnAwakening = fcUIEventButtonClick.AddCompoent( this.gameObject, _strBtnAwakening, true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( _goBtnAwakening, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Awakening" ) );

		_goBtnChange = fcUIEventButtonClick.AddCompoent( this.gameObject, _strBtnChange, true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( _goBtnChange, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Awakening_Change" ) );

		_goBtnAdd = fcSingleton<fcUIManager>.Instance.FindChild( this.gameObject, _strBtnAdd );		

		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>( _goBtnAdd, "Background", ref _scBackGround, false );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( _goBtnAdd, "Label", ref _scBtnText, false );

        // The info label is cleared here; it is not written again in this class.
        fcUIEventButtonPressUP.AddCompoent(this.gameObject, _strAwakeniInfo, true);
		GameObject goAwakeniInfo = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, _strAwakeniInfo);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(goAwakeniInfo, "Label", ref this._scLabel, false);
        this._scLabel.text = string.Empty;
    }
	
	// Use this for initialization
	void Start () {

	}

	public void SetData( fcCharacterObject co, int iStep )
	{
		_iStep = iStep;
		_co = co;

		// Destroys the icon from an earlier call so repeated SetData calls do not stack icons.
		if( _goInstIcon != null )
		{
			Destroy( _goInstIcon );
		}
		_SkillData = null;

		string strLevel = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Awakening_Level" );
		// Level shown is 30 plus step times m_iTranscendPlusMaxLevel; for example, step 2 with 10
		// gives 50.
		strLevel = strLevel.Replace( "{n}", (30 + ( _iStep ) * fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTranscendPlusMaxLevel).ToString() );


		_scBackGround.spriteName = "Img_20";
		_scBtnText.text = strLevel;

		// A step beyond the configured count shows only the add button, with the Img_25 background
		// and no text. A grade below Rare also shows only the add button but keeps the level text.
		if( ( _iStep + 1) > fcSingleton<fcDataManager>.Instance.m_OtherData.m_iAwakeningStep )
		{
			_scBackGround.spriteName = "Img_25";
			_scBtnText.text = string.Empty;
			fcSingleton<fcUIManager>.Instance.SetActive( _goBtnAdd, true );
			fcSingleton<fcUIManager>.Instance.SetActive( _goBtnAwakening, false );
			fcSingleton<fcUIManager>.Instance.SetActive( _goBtnChange, false );
		}
		else if( co.p_eGrade < fcE_GRADE_TYPE.Rare )
		{
			fcSingleton<fcUIManager>.Instance.SetActive( _goBtnAdd, true );
			fcSingleton<fcUIManager>.Instance.SetActive( _goBtnAwakening, false );
			fcSingleton<fcUIManager>.Instance.SetActive( _goBtnChange, false );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive( _goBtnAdd, false );
			fcSingleton<fcUIManager>.Instance.SetActive( _goBtnAwakening, true );
			fcSingleton<fcUIManager>.Instance.SetActive( _goBtnChange, false );
		}

		// When the character already has a skill for this step, its icon is shown, and the change
		// button replaces the awaken button regardless of the branch above.
		if( _co.p_CharacterData.m_AwakeningSkill[_iStep] != null && _co.p_CharacterData.m_AwakeningSkill[_iStep].m_iKey != 0 )
		{
			_SkillData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>( _co.p_CharacterData.m_AwakeningSkill[_iStep].m_iKey , fcE_DATAINFO_TYPE.Skill );

			if( _SkillData != null )
			{
				_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, _SkillData.m_strIconName + ".png",true,false, false);
				fcSingleton<fcUIManager>.Instance.SetActive( _goBtnAwakening, false );
				fcSingleton<fcUIManager>.Instance.SetActive( _goBtnChange, true );
			}
		}

		SetSkillList();

	}

	bool CheckMaterial()
	{
		// Repeats the step-count check from SetData, so a slot beyond the configured steps shows a
		// message instead of opening materials.
		if( fcSingleton<fcDataManager>.Instance.m_OtherData.m_iAwakeningStep < (_iStep + 1) )
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("UNDER_CONSTRUCT" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}

		if( fcUIManager.m_HeroUI.CheckAwakening(_co ) == false )
		{			
			return false;
		}

		return true;
	}

	void Event_Click( string strName )
	{
		// Both buttons run identical checks and open the same material panel with this character
		// and step; clicks are ignored while an awakening is in progress.
		if( strName == _strBtnAwakening )
		{
			if( fcUIManager.m_HeroUI.p_scHeroAwakening.p_bStartAwakening )
			{
				return ;
			}

			// 각성을 할 수 없을때
			if( CheckMaterial() == false )
			{
				return;
			}

			fcUIManager.m_HeroUI.p_scMaterial.Show( true );
			fcUIManager.m_HeroUI.p_scMaterial.SetData( _co, _iStep );
		}
		else if( strName == _strBtnChange )
		{
			if( fcUIManager.m_HeroUI.p_scHeroAwakening.p_bStartAwakening )
			{
				return ;
			}

			// 각성을 할 수 없을때
			if( CheckMaterial() == false )
			{
				return;
			}

			fcUIManager.m_HeroUI.p_scMaterial.Show( true );
			fcUIManager.m_HeroUI.p_scMaterial.SetData( _co, _iStep );
		}
	}

	void Event_MouseButtonPress( string strgoName )
	{

		// A press is ignored while a tooltip is already open or before SetData has set a
		// character.
		if( fcSingleton<fcUIManager>.Instance.IsShowTooltip() || _co == null )
		{
			return;
		}

		if( strgoName == _strAwakeniInfo )
		{
			if( _SkillData != null )
			{
				// The tooltip describes the skill the character already holds for this step, not
				// the merged candidate list.
				fcSingleton<fcUIManager>.Instance.ShowTooltip( _SkillData.GetToolTip(_co,false,true),
				                                              UnityEngine.Vector3.zero,fcE_TOOLTIP_ANCHOR.None,fcE_TOOLTIP_ANCHOR.None );
			}
		}
	}

	void Event_MouseButtonUp( string strGoName )
	{
        // Any press-up closes the tooltip, whichever object was pressed.
        fcSingleton<fcUIManager>.Instance.CloseTooltip();
	}	

	void SetSkillList()
	{
		if (this._co == null)
		{
			return;
		}
		fcDataInfoCharacter charInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(this._co.p_iCharacterKey, fcE_DATAINFO_TYPE.Character);
		if (charInfo == null)
		{
			return;
		}
		Dictionary<int, fcDataInfoAwakening> dicGroup = fcSingleton<fcDataManager>.Instance.m_OtherData.GetAwakeningGroup(charInfo.m_iAwakeningGroupKey);
		if (dicGroup == null)
		{
			return;
		}
		// The list is cleared only after the lookups succeed, so a failed lookup leaves the
		// previous entries in place.
		this._AwakeningList.Clear();
		foreach (KeyValuePair<int, fcDataInfoAwakening>  it in dicGroup)
		{
			if (it.Value.m_iAwakeningStep != this._iStep + 1)
			{
				continue;
			}
			// Each matching row contributes an inclusive key range; for example, keys 100 to 102
			// add three skills.
			for (int i = it.Value.m_iSkillKey; i <= it.Value.m_iSkillKeyEnd; i += 1)
			{
				fcDataInfoSkill skillInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(i, fcE_DATAINFO_TYPE.Skill);
				bool isExist = false;
				for (int j = 0; j < this._AwakeningList.Count; j += 1)
				{
					// A skill joins an entry only when all three types match, and merging only
					// widens that entry's min/max ranges.
					if (this._AwakeningList[j].m_eSkillType == skillInfo.m_eSkillType && this._AwakeningList[j].m_eAbnormalType == skillInfo.m_eAbnormalType
						&& this._AwakeningList[j].m_eTargetType == skillInfo.m_eTargetType)
					{
						isExist = true;
						this._AwakeningList[j].m_iDamage_Rate_Min = System.Math.Min(this._AwakeningList[j].m_iDamage_Rate_Min, skillInfo.m_iDamage_Rate);
						this._AwakeningList[j].m_iDamage_Rate_Max = System.Math.Max(this._AwakeningList[j].m_iDamage_Rate_Max, skillInfo.m_iDamage_Rate);
						this._AwakeningList[j].m_iVal_Param_Min = System.Math.Min(this._AwakeningList[j].m_iVal_Param_Min, skillInfo.m_iVal_Param);
						this._AwakeningList[j].m_iVal_Param_Max = System.Math.Max(this._AwakeningList[j].m_iVal_Param_Max, skillInfo.m_iVal_Param);
						this._AwakeningList[j].m_iTurn_Min = System.Math.Min(this._AwakeningList[j].m_iTurn_Min, skillInfo.m_iTurn);
						this._AwakeningList[j].m_iTurn_Max = System.Math.Max(this._AwakeningList[j].m_iTurn_Max, skillInfo.m_iTurn);
						this._AwakeningList[j].m_iRun_Rate_Min = System.Math.Min(this._AwakeningList[j].m_iRun_Rate_Min, skillInfo.m_iRun_Rate);
						this._AwakeningList[j].m_iRun_Rate_Max = System.Math.Max(this._AwakeningList[j].m_iRun_Rate_Max, skillInfo.m_iRun_Rate);
						this._AwakeningList[j].m_iVal_Num_Min = System.Math.Min(this._AwakeningList[j].m_iVal_Num_Min, skillInfo.m_iVal_Num);
						this._AwakeningList[j].m_iVal_Num_Max = System.Math.Max(this._AwakeningList[j].m_iVal_Num_Max, skillInfo.m_iVal_Num);
						this._AwakeningList[j].m_iVal_Rate_Min = System.Math.Min(this._AwakeningList[j].m_iVal_Rate_Min, skillInfo.m_iVal_Rate);
						this._AwakeningList[j].m_iVal_Rate_Max = System.Math.Max(this._AwakeningList[j].m_iVal_Rate_Max, skillInfo.m_iVal_Rate);
					}
				}
				// The first skill with a new type combination seeds both ends of every range, and
				// its key is the one GetToolTip reads flags from.
				if (isExist == false)
				{
					AwakeningSkillInfo newInfo = new AwakeningSkillInfo();
					newInfo.m_iKey = skillInfo.m_iKey;
					newInfo.m_eSkillType = skillInfo.m_eSkillType;
					newInfo.m_eAbnormalType = skillInfo.m_eAbnormalType;
					newInfo.m_eTargetType = skillInfo.m_eTargetType;
					newInfo.m_iDamage_Rate_Min = skillInfo.m_iDamage_Rate;
					newInfo.m_iDamage_Rate_Max = skillInfo.m_iDamage_Rate;
					newInfo.m_iVal_Param_Min = skillInfo.m_iVal_Param;
					newInfo.m_iVal_Param_Max = skillInfo.m_iVal_Param;
					newInfo.m_iTurn_Min = skillInfo.m_iTurn;
					newInfo.m_iTurn_Max = skillInfo.m_iTurn;
					newInfo.m_iRun_Rate_Min = skillInfo.m_iRun_Rate;
					newInfo.m_iRun_Rate_Max = skillInfo.m_iRun_Rate;
					newInfo.m_iVal_Num_Min = skillInfo.m_iVal_Num;
					newInfo.m_iVal_Num_Max = skillInfo.m_iVal_Num;
					newInfo.m_iVal_Rate_Min = skillInfo.m_iVal_Rate;
					newInfo.m_iVal_Rate_Max = skillInfo.m_iVal_Rate;
					this._AwakeningList.Add(newInfo);
				}
			}
		}
		this._strSkillList.Clear();
		for (int i = 0; i < this._AwakeningList.Count; i += 1)
		{
			string strToolTip = string.Empty;
			strToolTip = "-";
			// The character's level and defense feed the scaled count values computed inside
			// GetToolTip.
			strToolTip += this._AwakeningList[i].GetToolTip(this._co.p_iLevel, this._co.p_iDefense);
			this._strSkillList.Add(strToolTip);
		}
	}
}
