/*
 * Shows two buff panels side by side, one for the previous time-attack buff and one for the
 * current buff, each with a select button. Awake finds each panel's labels and icon and attaches
 * labelled click buttons. show reads both buff keys from player info and looks each up as event
 * buff data. A panel is hidden when its key is not positive or no data is found. A click sends the
 * selection request, closes the result screen and then hides this object.
 */
using UnityEngine;


//-------------------------------------------------------------------
/// <summary>
/// 이전 차수 Buff 칸과 현재 차수 Buff 칸을 구성하고 선택 Button을 제공합니다.
/// </summary>
//-------------------------------------------------------------------
public class fcUIB_Battle_TimeAttackBuff : MonoBehaviour
{	
	/// <summary>
	/// Child names of the two buttons, which Event_Click compares against the clicked name.
	/// </summary>
	private const string	_Btn_PrevBuff						= "Button_Select1";
	private const string	_Btn_NewBuff						= "Button_Select2";


	private GameObject		_goPrevGroup						= null;
	private UILabel			_scPrevName							= null;
	private UILabel			_scPrevDesc							= null;
	private UISprite		_scPrevIcon							= null;

	private GameObject		_goNewGroup							= null;
	private UILabel			_scNewName							= null;
	private UILabel			_scNewDesc							= null;
	private UISprite		_scNewIcon							= null;


	void Awake()
	{
		_goPrevGroup								= fcUIManager.Instance.FindChild(gameObject, "Buff1");
		fcUIManager.Instance.FindComponent(_goPrevGroup, "Label_Title", ref _scPrevName);
		fcUIManager.Instance.FindComponent(_goPrevGroup, "Label_Desc", ref _scPrevDesc);
		fcUIManager.Instance.FindComponent(_goPrevGroup, "BG_BuffIcon", ref _scPrevIcon);

		// Attaches a click component to the named child and sets its caption from game text. The
		// second button below is set up the same way.
		GameObject goButton			= fcUIEventButtonClick.AddCompoent(gameObject, _Btn_PrevBuff);
		fcUIManager.Instance.SetUILabel(goButton, fcGameText.Instance.GetText("UI_Label_TimeAttack_Select_Prev"));

		_goNewGroup									= fcUIManager.Instance.FindChild(gameObject, "Buff2");
		fcUIManager.Instance.FindComponent(_goNewGroup, "Label_Title", ref _scNewName);
		fcUIManager.Instance.FindComponent(_goNewGroup, "Label_Desc", ref _scNewDesc);
		fcUIManager.Instance.FindComponent(_goNewGroup, "BG_BuffIcon", ref _scNewIcon);

		goButton					= fcUIEventButtonClick.AddCompoent(gameObject, _Btn_NewBuff);
		fcUIManager.Instance.SetUILabel(goButton, fcGameText.Instance.GetText("UI_Label_TimeAttack_Select_Change"));
	}

	public void show()
	{
		fcUIManager.Instance.SetActive(gameObject, true);

		int prevKey													= fcPlayerInfo.Instance.m_iPrevTimeattackBuffKey;
		// A key of zero or below skips the lookup entirely, which leaves prevInfo null and hides
		// the panel.
		fcDataInfoEventBuff prevInfo								= (0 < prevKey) ? fcDataManager.Instance.GetDataInfo<fcDataInfoEventBuff>(prevKey, fcE_DATAINFO_TYPE.EventBuff) : null;
		if (null == prevInfo)
		{
			_goPrevGroup.SetActive(false);
		}
		else
		{
			_goPrevGroup.SetActive(true);
			// The icon and title come from the buff type, while the description label shows the
			// buff's own name.
			_scPrevIcon.spriteName			= fcGAME_TYPE.GetTimeAttackBuffIcon(prevInfo.m_eBuffType);
			_scPrevName.text				= fcGAME_TYPE.GetTimeAttackBuffTypeString(prevInfo.m_eBuffType);
			_scPrevDesc.text				= prevInfo.GetName();
		}

		int newKey													= fcPlayerInfo.Instance.p_iTimeAttackBuffKey;
		fcDataInfoEventBuff newInfo									= (0 < newKey) ? fcDataManager.Instance.GetDataInfo<fcDataInfoEventBuff>(newKey, fcE_DATAINFO_TYPE.EventBuff) : null;
		if (null == newInfo)
		{
			_goNewGroup.SetActive(false);
		}
		else
		{
			_goNewGroup.SetActive(true);
			_scNewIcon.spriteName			= fcGAME_TYPE.GetTimeAttackBuffIcon(newInfo.m_eBuffType);
			_scNewName.text					= fcGAME_TYPE.GetTimeAttackBuffTypeString(newInfo.m_eBuffType);
			_scNewDesc.text					= newInfo.GetName();
		}
	}

	public void Close()
	{
		fcUIManager.Instance.SetActive(gameObject, false);
	}

	private void Event_Click(string strName)
	{
		if (_Btn_NewBuff == strName)
		{
			// true is sent for the new-buff button and false for the previous-buff button.
			fcNetManager.Instance.m_PacketHandler_System.TimeAttackRewardSelectReq(true);
			fcUIManager.m_BattleUI.p_scResult.Event_Click("4BTN_CloseButton");
		}
		else if (_Btn_PrevBuff == strName)
		{
			fcNetManager.Instance.m_PacketHandler_System.TimeAttackRewardSelectReq(false);
			fcUIManager.m_BattleUI.p_scResult.Event_Click("4BTN_CloseButton");
		}

		// Reached for every name, including unmatched ones, so any click hides this panel.
		Close();
	}
}
