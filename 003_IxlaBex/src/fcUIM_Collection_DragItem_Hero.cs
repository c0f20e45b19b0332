/*
 * Drives one cell in the hero collection grid, which shows a hero, a question-mark placeholder, a
 * reward icon, or nothing. Awake caches the child sprites and a draw depth one above the "BG"
 * sprite, and every icon texture the cell creates uses that depth. Each SetData overload first
 * destroys the previous icon, so a cell can be refilled. The reward overload sends hero rewards
 * back to the character overload. A click on a cell that holds a character opens the collection
 * preview, and pressing a material cell shows a tooltip with the name built in SetData(reward).
 */
using UnityEngine;

public class fcUIM_Collection_DragItem_Hero : MonoBehaviour
{
	private GameObject			_goIcon;
	private GameObject			_goInstIcon;
	private UISprite			_scMaster;
	private UISprite			_scGrade;

	private fcDataInfoCharacter _dc;
	private bool				_bMaterial = false;
	private int					_iBGDepth = 0;
	private string				_MaterialName = string.Empty;

	void Awake()
	{
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "MasterMarking", ref _scMaster);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "Grade", ref _scGrade);
		_goIcon = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Icon");

		// The collider centre is moved to z -3, the same z that SetData gives each created icon.
		BoxCollider col = gameObject.GetComponent<BoxCollider>();
		if(col != null)
		{
			Vector3 vPos = col.center;
			vPos.z = -3.0f;
			col.center = vPos;
		}

		// The sprite depth found under "BG" plus one is the depth for every icon texture, so the
		// icon draws above the background.
		_iBGDepth = fcUIManager.GetSpriteDepth(gameObject, "BG") + 1;
	}

	public void SetData(fcDataInfoCharacter dc, bool bQuestionMark = false)
	{
		if(null != _goInstIcon)
		{
			Destroy(_goInstIcon);
			_goInstIcon = null;
		}

		_dc = dc;
		// A null character or the placeholder flag clears _dc, so OnClick does nothing for this
		// cell. Only the placeholder gets a texture, and a null character leaves the Icon child
		// empty.
		if(null == dc || true == bQuestionMark)
		{
			_dc = null;
			fcSingleton<fcUIManager>.Instance.SetActive(_scGrade.gameObject, false);
			_scMaster.enabled = false;
			if(true == bQuestionMark)
			{
				_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, "UI_Mark.png");
				_goInstIcon.GetComponent<UITexture>().depth = _iBGDepth;
			}
			return;
		}

		_scMaster.enabled = false;
		fcSingleton<fcUIManager>.Instance.SetActive(_scGrade.gameObject, true);
		_scGrade.spriteName = fcGAME_TYPE.GetGradeSpritename(dc.m_eGradeType);
		_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, _dc.m_strIconName + ".png");
		_goInstIcon.GetComponent<UITexture>().depth = _iBGDepth;

		// -1 하는 이유는 infodata에서는 heroindex가 1부터 시작을 한다.
		fcHeroCollectionInfo info = fcPlayerInfo.Instance.p_HeroCollection[_dc.m_iPlayerIndex - 1];
		// Flag 1 shows "UI_New" only while m_bNew is set and then clears it on the shared player
		// entry, so the marker appears once. This also changes what the group row's IsNewHero
		// reports later. Flag 2 shows "UI_Master". Any other value greys the icon and hides the
		// grade.
		if(info.m_collectionFlag == 1)
		{
			if(info.m_bNew)
			{
				_scMaster.spriteName = "UI_New";
				_scMaster.enabled = true;
				info.m_bNew = false;
			}
		}
		else if(info.m_collectionFlag == 2)
		{
			_scMaster.spriteName = "UI_Master";
			_scMaster.enabled = true;
		}
		else
		{
			UITexture tex = _goInstIcon.gameObject.GetComponent<UITexture>();
			tex.color = Color.gray;
			fcSingleton<fcUIManager>.Instance.SetActive(_scGrade.gameObject, false);
		}

		Vector3 v = _goInstIcon.transform.localPosition;
		v.z = -3.0f;
		_goInstIcon.transform.localPosition = v;
	}

	/// <summary>
	/// Returns false only when a Hero or Item reward key has no data entry. In that case no icon is
	/// created and _bMaterial stays true.
	/// </summary>
	public bool SetData(fcDataInfoReward reward)
	{
		_dc = null;
		_bMaterial = true;
		_scMaster.enabled = false;
		fcSingleton<fcUIManager>.Instance.SetActive(_scGrade.gameObject, false);
		if(null != _goInstIcon)
		{
			Destroy(_goInstIcon);
			_goInstIcon = null;
		}

		// The name starts as the localized "RewardType_" text for the enum name. The Item case
		// replaces it, and the grade cases fill its "{Grade}" placeholder.
		_MaterialName = fcSingleton<fcGameText>.Instance.GetText("RewardType_" + reward.m_eRewardType.ToString());
		// Count marks "no grade". The grade sprite is shown below only if a case replaced it.
		fcE_GRADE_TYPE	gradeType = fcE_GRADE_TYPE.Count;
		switch(reward.m_eRewardType)
		{
		case fcE_REWARD_TYPE.Hero:
		{
			fcDataInfoCharacter dc = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(reward.m_iRewardKey, fcE_DATAINFO_TYPE.Character);
			if(dc == null)
			{
				return false;
			}
			// Hero rewards behave as normal character cells: they are clickable and have no press
			// tooltip.
			_bMaterial = false;
			SetData(dc);
			return true;
		}
		case fcE_REWARD_TYPE.Item:
		{
			fcDataInfoItem item = fcDataManager.Instance.GetDataInfo<fcDataInfoItem>(reward.m_iRewardKey, fcE_DATAINFO_TYPE.Item);
			if(item == null)
			{
				return false;
			}
			_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, item.m_strIconName + ".png");
			gradeType = item.m_eGradeType;
			_MaterialName = fcGAME_TYPE.GetGradeName(item.m_eGradeType) + " " + item.m_strName;
			fcSingleton<fcUIManager>.Instance.CreateUIEffectItemGrade(item.m_eGradeType, _goInstIcon);
		}
			break;
		case fcE_REWARD_TYPE.HeroGrade:
		case fcE_REWARD_TYPE.HeroContinent:
			_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, "UI_HeroCommon.png");
			// The reward key is read as a grade value. For example, key 3 becomes grade 3, which
			// sets both the grade sprite and the name passed to "{Grade}".
			gradeType = (fcE_GRADE_TYPE)reward.m_iRewardKey;
			_MaterialName = _MaterialName.Replace("{Grade}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)reward.m_iRewardKey));
			break;
		case fcE_REWARD_TYPE.ItemGrade:
			_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, "UI_Reward_Item.png");
			gradeType = (fcE_GRADE_TYPE)reward.m_iRewardKey;
			_MaterialName = _MaterialName.Replace("{Grade}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)reward.m_iRewardKey));
			break;
		case fcE_REWARD_TYPE.Material5:
			_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, "UI_Reward_Advancement.png");
			break;
		case fcE_REWARD_TYPE.Material6:
			_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, "UI_Reward_RandomAdvancement.png");
			break;
		case fcE_REWARD_TYPE.Material7:
			_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, "UI_Reward_Enhancement.png");
			break;
		default:
			// Any other reward type uses a file named from its enum name, in the form "UI_Reward_"
			// + name + ".png".
			_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture(_goIcon, "UI_Reward_" + reward.m_eRewardType.ToString() + ".png");
			break;
		}

		if(gradeType != fcE_GRADE_TYPE.Count)
		{
			_scGrade.spriteName = fcGAME_TYPE.GetGradeSpritename(gradeType);
			fcSingleton<fcUIManager>.Instance.SetActive(_scGrade.gameObject, true);
		}

		if(null != _goInstIcon)
		{
			Vector3 v = _goInstIcon.transform.localPosition;
			v.z = -3.0f;
			_goInstIcon.transform.localPosition = v;
		}

		return true;
	}

	void OnClick()
	{
		if(null == _dc)
		{
			return;
		}

		// The last argument is true only when the current UI index is 6 and the hero screen is on
		// collection part 1.
		fcUIManager.m_Collection.p_scPreview.SetData(_dc, null, false, (fcSingleton<fcUIManager>.Instance.m_iCurUI == 6 && fcUIManager.m_Collection.p_scHero.p_iCollectionPart == 1));
		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
	}

	void OnPress(bool pressed)
	{
		if(pressed)
		{
			if(true == _bMaterial)
			{
				fcSingleton<fcUIManager>.Instance.ShowTooltip(_MaterialName, Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
			}
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.CloseTooltip();
		}
	}
}
